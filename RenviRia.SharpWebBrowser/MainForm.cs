/*
 * Runs the main browser window. MainForm_Load builds the configuration, language,
 * browser-controller and bookmark managers in dependency order, restores the saved window,
 * registers version info and opens a first tab at the home page. Each tab page added here holds
 * one WebBrowser_NewWindowHacked created by the controller, and new-window requests are redirected
 * into fresh tabs rather than separate windows. Typed text goes through WB_Navigate, which either
 * navigates to it as an address or fills it into the search template in query. The flags
 * isAddingTab, isRemovingTab and isTabClosing are shared by the tab methods, so that AutoTabRemove
 * does not prune pages while tabs are being added or closed. AutoTabRemove runs on every selection
 * change and after a failed toolbar action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.Devices;
using System.Diagnostics;
using System.IO;
using System.Drawing;

using RenviRia.SharpWebBrowser.Dialogs;

namespace RenviRia.SharpWebBrowser
{
    public partial class MainForm : Form, IMainControl
    {
        /// <summary>
        /// Application name used as the window-title suffix, as the caption of the exit
        /// confirmation box and as the plain title when a page has no document title.
        /// </summary>
        internal const string strName = "SharpWebBrowser";
        private const string strWU = "http://update.microsoft.com";
        private const string strAboutBlank = "about:blank";

        /// <summary>
        /// Full path of the running executable, appended to the version dialog's description in
        /// MainForm_Load.
        /// </summary>
        private readonly string strLoc = Application.ExecutablePath;
        /// <summary>
        /// Argument string for rundll32.exe that opens INETCPL.CPL through shell32's
        /// Control_RunDLL; menuInetOptionToolStripMenuItem_Click passes it to Process.Start. The
        /// Windows folder is resolved from the windir variable when the form is constructed.
        /// </summary>
        private readonly string strInetCpl = " /d " + Environment.GetEnvironmentVariable("windir")
                                                       + "\\System32\\shell32.dll,Control_RunDLL INETCPL.CPL";

        /// <summary>
        /// OS name and version read in the constructor and shown only in the version dialog,
        /// together with the two memory totals below.
        /// </summary>
        private string strWinVer;
        private int intPMem;
        private long lngVmem;
        /// <summary>
        /// Search URL template with a {0} slot for the escaped term. MainForm_Load sets it from the
        /// EnableSearchProvider setting, or from a built-in default when that key is absent;
        /// WB_Navigate and btSearch_Click fill it with String.Format.
        /// </summary>
        internal string query;

        /// <summary>
        /// Browser controller that creates and tracks the WebBrowser_NewWindowHacked controls; it
        /// is constructed in MainForm_Load after the language manager, because its constructor
        /// takes that manager.
        /// </summary>
        private WebBrowserController wc;
        private BookmarkManager bm;
        /// <summary>
        /// Configuration store. It is created first in MainForm_Load, because the window restore,
        /// the language manager and the tab-opening mode all read from it.
        /// </summary>
        private ConfigurationManager cm;
        private VerInfoDialog frmVer;
        internal PluginInfo frmPlgInfo;
        /// <summary>
        /// Language manager; SetText pulls every localized string from it, and it is created only
        /// after cm, because its constructor takes the configuration manager.
        /// </summary>
        internal LanguageManager lnsel;

        private Microsoft.VisualBasic.Devices.ComputerInfo pcInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
        /// <summary>
        /// Set while a tab is being created, so that the SelectedIndexChanged fired by adding and
        /// selecting the page does not let AutoTabRemove drop the new page before its browser has a
        /// URL.
        /// </summary>
        private bool isAddingTab = false;
        /// <summary>
        /// Set while AutoTabRemove removes pages; each removal can fire SelectedIndexChanged, which
        /// calls AutoTabRemove again, and this flag makes that nested call do nothing.
        /// </summary>
        private bool isRemovingTab = false;
        /// <summary>
        /// Set only around RemoveTab when it is called from the File menu, so that the selection
        /// change caused by the removal does not also start pruning.
        /// </summary>
        private bool isTabClosing = false;
        /// <summary>
        /// Localized strings filled by SetText; they are read later by dialogs, the tab context
        /// menu and the bookmark code rather than assigned straight to controls.
        /// </summary>
        private string strCloseConfirm;
        private string strNoItem;
        private string strError;
        private string strAddTab;
        private string strRemoveTab;
        private string strNoTitlePage;
        private string strOpenFileDialog;
        private string strPropGeneric;
        private string strOpenBookmarkDropDown;
        private string strEditBookmarkDropDown;
        private string strRemoveBookmarkDropDown;
        private string editFolderText;
        private string removeFolderText;
        private string createFolderText;
        private string strAddBookmarkToolStripMenuItemText;
        private string strRemoveConfirm;
        private string strFolderRemoveConfirm;
        /// <summary>
        /// Command-line arguments kept from the constructor; MainForm_Load navigates to the first
        /// one, if present and non-empty, after the home tab exists.
        /// </summary>
        private string[] cLineArgs;

        /// <summary>
        /// Raised only by the WindowState2 setter; MainForm_Load subscribes
        /// MainForm_WindowStateChanged to it, so a state change set through that property triggers
        /// the same layout pass as a resize.
        /// </summary>
        private EventHandler WindowStateChanged;

        #region Dispose用メソッド
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Only components created by the designer are released here; other resources are
            // disposed in SWB_Exit before Dispose is called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
       
        /// <summary>
        /// MainFormのコンストラクタです。
        /// </summary>
        /// <param name="args">起動時に渡された引数が入ります。</param>
        public MainForm(string[] args)
        {
            strWinVer = pcInfo.OSFullName + "  " + pcInfo.OSVersion;
            // The byte counts are converted to KB before the cast. For example, 8 GiB gives
            // 8,388,608 KB. A 64-bit process's virtual memory (128 TiB) does not fit in an int.
            intPMem = (int)(pcInfo.TotalPhysicalMemory / 1024);
            // InitializeComponent creates every control declared in the designer half of the
            // class, so it must run before any control is touched. The arguments are only stored
            // here; they are used once the form loads.
            lngVmem = (long)(pcInfo.TotalVirtualMemory / 1024);
            InitializeComponent();
            cLineArgs = args;
        }

        /// <summary>
        /// 言語ファイルから読み込んだ文字列を各コントロールに付加するメソッドです。
        /// </summary>
        private void SetText()
        {
            #region 直接指定

            // Strings kept in fields are looked up by key and stored here, because they are used
            // later outside this method: in message boxes, the context menu, the open dialog and
            // bookmark handling.
            strCloseConfirm = lnsel.GetValue("strCloseConfirm");
            strNoItem = lnsel.GetValue("strNoItem");
            strError = lnsel.GetValue("strError");
            strAddTab = lnsel.GetValue("strAddTab");
            strRemoveTab = lnsel.GetValue("strRemoveTab");
            strNoTitlePage = lnsel.GetValue("strNoTitlePage");


            #endregion

            #region メニューバー

            // Every assignment reads a key from the current language file. Because MainForm_Load
            // also registers this method with the language manager through AppendDelegate, the
            // manager can call it again later to relabel all controls.
            this.Text = lnsel.GetValue("MainForm.Text");
            menuBrowserToolStripMenuItem.Text = lnsel.GetValue("MenuBrowser.Text");
            menuBookmarkToolStripMenuItem.Text = lnsel.GetValue("MenuBookmark.Text");
            menuToolToolStripMenuItem.Text = lnsel.GetValue("MenuTool.Text");
            menuHelpToolStripMenuItem.Text = lnsel.GetValue("MenuHelp.Text");

            // メインアイテム

            labelURL.Text = lnsel.GetValue("LabelURL.Text");
            butNavi.Text = lnsel.GetValue("butNavi.Text");

            // サブアイテム

            menuPrintPreviewToolStripMenuItem.Text = lnsel.GetValue("MenuPrintPreview.Text");
            menuPrintToolStripMenuItem.Text = lnsel.GetValue("MenuPrint.Text");
            menuWUToolStripMenuItem.Text = lnsel.GetValue("MenuWU.Text");
            menuExitToolStripMenuItem.Text = lnsel.GetValue("MenuExit2.Text");
            // This text is only stored, not assigned to any control here, unlike the menu items
            // around it.
            strAddBookmarkToolStripMenuItemText = lnsel.GetValue("MenuBookmarkAdd.Text");
            menuVerInfoToolStripMenuItem.Text = lnsel.GetValue("MenuVerInfo.Text");

            #region File Menu

            menuNewTabToolStripMenuItem.Text = lnsel.GetValue("menuNewTabToolStripMenuItem.Text");
            menuOpenToolStripMenuItem.Text = lnsel.GetValue("menuOpenToolStripMenuItem.Text");
            menuCloseTabToolStripMenuItem.Text = lnsel.GetValue("menuCloseTabToolStripMenuItem.Text");
            menuSaveAsToolStripMenuItem.Text = lnsel.GetValue("menuSaveAsToolStripMenuItem.Text");
            menuPageSetupToolStripMenuItem.Text = lnsel.GetValue("menuPageSetupToolStripMenuItem.Text");
            strOpenFileDialog = lnsel.GetValue("strOpenFileDialog");
            // The plugin-info menu item is labelled with the key Core_PluginInfo_Text, which does
            // not follow the "name.Text" pattern of the other keys.
            menuPlgInfoToolStripMenuItem.Text = lnsel.GetValue("Core_PluginInfo_Text");

            #endregion

            strPropGeneric = lnsel.GetValue("strPropGeneric");

            #region Bookmark Menu

            strOpenBookmarkDropDown = lnsel.GetValue("strOpenBookmarkDropDown");
            strEditBookmarkDropDown = lnsel.GetValue("strEditBookmarkDropDown");
            strRemoveBookmarkDropDown = lnsel.GetValue("strRemoveBookmarkDropDown");
            editFolderText = lnsel.GetValue("editFolderText");
            removeFolderText = lnsel.GetValue("removeFolderText");
            createFolderText = lnsel.GetValue("createFolderText");
            strRemoveConfirm = lnsel.GetValue("strRemoveConfirm");
            strFolderRemoveConfirm = lnsel.GetValue("strFolderRemoveConfirm");

            #endregion

            #endregion

            btReload.Text = lnsel.GetValue("btReload.Text");
            btGoHome.Text = lnsel.GetValue("btGoHome.Text");
            btStop.Text = lnsel.GetValue("btStop.Text");
            btPrint.Text = lnsel.GetValue("btPrint.Text");
            menuPrintPreview.Text = lnsel.GetValue("menuPrintPreview.Text");
            menuPageConfig.Text = lnsel.GetValue("menuPageConfig.Text");
            btAddBookmark.Text = lnsel.GetValue("btAddBookmark.Text");
            btSearch.Text = lnsel.GetValue("btSearch.Text");
            btGoBack.Text = lnsel.GetValue("btGoBack.Text");
            btGoForward.Text = lnsel.GetValue("btGoForward.Text");
            menuInetOptionToolStripMenuItem.Text = lnsel.GetValue("menuInetOption.Text");
            menuConfigToolStripMenuItem.Text = lnsel.GetValue("menuConfig.Text");
        }
        
        /// <summary>
        /// Configファイルの初回生成時に基本設定を行います。
        /// </summary>
        private void DoConfigInitialize()
        {
            // Add creates each key with its first-run value. Window size and state come from the
            // designer defaults at this point, and the location starts at 0,0. Setting IsFirstRun
            // to false ends this path, so MainForm_Load restores the saved values on later starts.
            cm.Add("WindowState", WindowState.ToString());
            cm.Add("WindowWidth", Size.Width);
            cm.Add("WindowHeight", Size.Height);
            cm.Add("Language", "Japanese");
            cm.Add("LocationX", 0);
            cm.Add("LocationY", 0);
            cm.Add("NewTabOpenMode", TabOpenMode.eDefaultConfig.ToString());
            cm.Add("HomePage", "http://www.google.com");
            cm.Add("EnableSearchProvider", "http://www.google.com/search?hl=ja&q={0}");
            cm.Set("IsFirstRun", false);
        }

        /// <summary>
        /// 設定を保存するメソッドです。
        /// </summary>
        private void SaveSettings()
        {
            // The state is always stored, but size and location only while the window is Normal.
            // When the form is maximized, the last normal bounds stay saved, so restoring it does
            // not keep the maximized size.
            cm.Set("WindowState", WindowState);
            if (WindowState == FormWindowState.Normal)
            {
                cm.Set("WindowWidth", Size.Width);
                cm.Set("WindowHeight", Size.Height);
                cm.Set("LocationX", Location.X);
                cm.Set("LocationY", Location.Y);
            }
            // The configuration is written before the bookmarks, and SWB_Exit calls this method
            // only after the controller and tab control have been disposed.
            cm.Save();

            bm.Save();
        }

        /// <summary>
        /// MainFormのLoadイベントをハンドルします。
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The form stays hidden while the managers are built and the first tab is created; it
            // is made visible again near the end of this method. AddTab(object, EventArgs) checks
            // Visible to decide between the configured new-tab mode and the home page.
            this.Visible = false;
            frmVer = new VerInfoDialog(Program.strBranch,Program.BuildDateTime);
            cm = new ConfigurationManager(Application.StartupPath);

            // The configuration and bookmark Save methods are also hooked into Program's save
            // events, so Program can save them without going through SaveSettings.
            Program.OnSaveSettings += new Program.SaveSettings(cm.Save);

            // IsFirstRun is True while no configuration has been written yet. The defaults are
            // then created and the flag is cleared, so later starts restore the saved window
            // instead.
            if (cm.GetBool("IsFirstRun") == true)
            {
                DoConfigInitialize();
            }
            else
            {
                // Saved bounds are restored first and the saved state afterwards. A stored
                // Minimized state is skipped, so the window never starts minimized; for a Normal
                // or Maximized value the stored state is applied.
                Size = new Size(cm.GetInt32("WindowWidth"), cm.GetInt32("WindowHeight"));
                Location = new Point(cm.GetInt32("LocationX"), cm.GetInt32("LocationY"));
                if ( (FormWindowState)cm.GetObj("WindowState", typeof(FormWindowState)) != FormWindowState.Minimized )
                    WindowState = (FormWindowState)cm.GetObj("WindowState", typeof(FormWindowState));
            }

            if (cm.IsContains("EnableSearchProvider"))
                query = cm.GetStr("EnableSearchProvider");else
                query = "http://www.google.com/search?hl=ja&q={0}";

            // Order matters here: the language manager needs cm, SetText needs the language
            // manager, and the controller and bookmark manager both take the language manager.
            // Only once all of them exist are they registered with each other.
            lnsel = new LanguageManager(Application.StartupPath, cm);
            lnsel.AppendDelegate(new LmgrAppender(SetText));

            SetText();
            cm.SetLangMgr(lnsel);
            wc = new WebBrowserController(lnsel);
            // The controller is given the URL box, tab control, status label and progress bar, so
            // it can update that part of the window for the browsers it creates.
            wc.RegisterMainForm(this, tbURL, tabControl1, statusLabel, toolStripProgressBar1);
            bm = new BookmarkManager(Application.StartupPath, lnsel, this);

            Program.OnSaveBookmark += new Program.SaveBookmark(bm.Save);
            
            // Whenever the bookmark manager reports a change, the Bookmark menu is rebuilt through
            // LoadBookmarkItems; the explicit call below fills it for the first time.
            bm.BookmarkItemChanged += new BookmarKItemChangedEventHandler(LoadBookmarkItems);
            
            frmPlgInfo = new PluginInfo(lnsel);
            frmPlgInfo.AddVersionInfo("SharpWebBrowser Core", Application.ProductVersion,
                                    "example-dev", System.Reflection.Assembly.GetExecutingAssembly().GetName().Name+".exe");

            // GetVersion returns a string array whose first four entries are passed to
            // AddVersionInfo in the same order as the core entry above. One line is added per
            // manager: configuration, language, bookmarks and the browser controller.
            string[] ver;
            ver = cm.GetVersion();
            frmPlgInfo.AddVersionInfo(ver[0], ver[1], ver[2], ver[3]);

            ver = lnsel.GetVersion();
            frmPlgInfo.AddVersionInfo(ver[0], ver[1], ver[2], ver[3]);

            ver = bm.GetVersion();
            frmPlgInfo.AddVersionInfo(ver[0], ver[1], ver[2], ver[3]);

            ver = wc.GetVersion();
            frmPlgInfo.AddVersionInfo(ver[0], ver[1], ver[2], ver[3]);

            LoadBookmarkItems();

            // Two property sheets are attached to the configuration dialog before
            // RegistProperty2CMgr lets the language manager register its own.
            cm.AddPropertySheet(new PropertySheet(cm, lnsel, this));
            cm.AddPropertySheet(new BehaveProp(cm, lnsel));
            lnsel.RegistProperty2CMgr();

            // The first tab goes straight to the HomePage setting; AddTab(string) ignores the
            // new-tab mode.
            AddTab(cm.GetStr("HomePage"));
            frmVer.textBoxDescription.Text += "\r\nFile Location : " + strLoc;
            frmVer.textBoxDescription.Text += "\r\nWindows Version : " + strWinVer;
            frmVer.textBoxDescription.Text += "\r\nTotal Physical Memory : " + intPMem + "KB";
            frmVer.textBoxDescription.Text += "\r\nTotal Virtual Memory : " + lngVmem + "KB";
            // When no arguments were given, reading cLineArgs[0] throws and the empty catch skips
            // the navigation. A first argument is passed to WB_Navigate, which loads it in the tab
            // just opened.
            try
            {
                if (cLineArgs[0] != string.Empty)
                    WB_Navigate(cLineArgs[0]);
            }
            catch { }
            // The tab strip gets a right-click menu with two entries, bound to AddTab(object,
            // EventArgs) and RemoveTab, labelled with the localized strings loaded by SetText.
            MenuItem menuItem1 = new MenuItem(strAddTab, AddTab);
            MenuItem menuItem2 = new MenuItem(strRemoveTab, RemoveTab);
            MenuItem[] myTabPageMenu =
				{
					menuItem1, menuItem2
				};
            tabControl1.ContextMenu = new ContextMenu(myTabPageMenu);
            this.Visible = true;

            // Layout is left suspended after loading; MainForm_Resize lets pending layout run once
            // on each size change and then suspends it again.
            SuspendLayout();
            SizeChanged += new EventHandler(MainForm_Resize);
            WindowStateChanged += new EventHandler(MainForm_WindowStateChanged);
        }

        /// <summary>
        /// Wrapper around WindowState whose setter also raises WindowStateChanged, which Form does
        /// not raise for a state change. Setting it runs MainForm_Resize via
        /// MainForm_WindowStateChanged; the getter returns WindowState unchanged.
        /// </summary>
        public FormWindowState WindowState2
        {
            get
            {
                return WindowState;
            }
            set
            {
                base.WindowState = value;
                WindowStateChanged(this, new EventArgs());
            }
        }

        void MainForm_WindowStateChanged(object sender, EventArgs e)
        {
            MainForm_Resize(sender, e);
        }

        /// <summary>
        /// Layout stays suspended between calls: ResumeLayout(true) performs the pending layout for
        /// the new size, and SuspendLayout then holds later layout requests until the next resize
        /// or WindowState2 change.
        /// </summary>
        void MainForm_Resize(object sender, EventArgs e)
        {
            ResumeLayout(true);
            SuspendLayout();
        }

        /// <summary>
        /// 終了を圧力を掛けるためのMethod
        /// </summary>
        private void menuExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The exit menu calls the closing handler directly with its own event arguments,
            // reason ApplicationExitCall and Cancel false. If the user picks Cancel, only this
            // local object is marked, so nothing further happens and the form stays open.
            FormClosingEventArgs eventArgs = new FormClosingEventArgs(CloseReason.ApplicationExitCall,false);
            SWB_Exit(sender, eventArgs);
        }

        /// <summary>
        /// 終了時のイベント処理
        /// </summary>
        private void SWB_Exit(object sender, FormClosingEventArgs e)
        {
            // When Program has flagged a thread exception, the form is only hidden, with no
            // confirmation and no saving, and the close is not cancelled.
            if (Program.isCalledThreadException)
            {
                Hide();
                return;
            }
            
            DialogResult result = MessageBox.Show(strCloseConfirm, strName,MessageBoxButtons.OKCancel);
            
            // OK tears everything down and exits. With a selected tab, the controller is disposed,
            // a COMException from it is only logged, and then the tab control is disposed and
            // settings and bookmarks are saved. Without a selected tab the form is disposed and
            // the application exits without saving.
            if (result == DialogResult.OK)
            {
                Visible = false;
                if (tabControl1.SelectedTab != null)
                {
                    try
                    {
                        wc.Dispose();
                    }
                    catch (COMException)
                    {
                        Console.WriteLine("WebBrowserController could NOT handle COMException!");
                    }
                    tabControl1.Dispose();
                    SaveSettings();
                    Dispose();
                    Application.Exit();
                }
                else
                {
                    Dispose();
                    Application.Exit();
                }
            }
            else
            {
                // Cancel keeps the form open when this runs as the FormClosing handler.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 新規タブを追加します。
        /// </summary>
        /// <param name="sender">object型のオブジェクトが入ります。</param>
        private void AddTab(object sender, EventArgs e)
        {
            // Used by the New Tab menu, the tab context menu and SelectedIndexChanged when no tab
            // is selected. The flag stays set until navigation has started, so selection-change
            // pruning skips the page while its URL is still null.
            isAddingTab = true;
            TabPage tabPage = new TabPage();
            WebBrowser_NewWindowHacked webBrowser = wc.CreateControl();
            tabPage.Controls.Add(webBrowser);
            webBrowser.RegisterAsBrowser = true;
            webBrowser.NewWindow2 += new WebBrowserNewWindow2EventHandler(webBrowser_NewWindow2);
            tabControl1.Controls.Add(tabPage);
            // The new page is the last control, so Count - 1 selects it; selecting fires
            // SelectedIndexChanged while isAddingTab is still true.
            tabControl1.SelectTab(tabControl1.Controls.Count - 1);

            // While the form is visible, the NewTabOpenMode setting picks the first page: eEmpty
            // opens about:blank, eDefaultConfig the HomePage setting and eAnyPage the
            // AnyPageInNewTab setting. Any other value starts no navigation. While the form is
            // hidden, the home page is always used.
            if (this.Visible)
                switch ((TabOpenMode)cm.GetObj("NewTabOpenMode", typeof(TabOpenMode)))
                {
                    case TabOpenMode.eEmpty:
                        webBrowser.Navigate(strAboutBlank);
                        break;
                    case TabOpenMode.eDefaultConfig:
                        webBrowser.Navigate(cm.GetStr("HomePage"));
                        break;
                    case TabOpenMode.eAnyPage:
                        webBrowser.Navigate(cm.GetStr("AnyPageInNewTab"));
                        break;
                }
            else webBrowser.Navigate(cm.GetStr("HomePage"));

            isAddingTab = false;
        }

        /// <summary>
        /// Public variant that always navigates to the given URI, whatever NewTabOpenMode says;
        /// MainForm_Load uses it for the home page and the Open menu uses it to show a file in a
        /// new tab.
        /// </summary>
        public void AddTab(string uri)
        {
            isAddingTab = true;
            TabPage tabPage = new TabPage();
            WebBrowser_NewWindowHacked webBrowser = wc.CreateControl();
            tabPage.Controls.Add(webBrowser);
            webBrowser.RegisterAsBrowser = true;
            webBrowser.NewWindow2 += new WebBrowserNewWindow2EventHandler(webBrowser_NewWindow2);
            tabControl1.Controls.Add(tabPage);
            tabControl1.SelectTab(tabControl1.Controls.Count - 1);

            webBrowser.Navigate(uri);

            isAddingTab = false;
        }
        

        /// <summary>
        /// 新規タブを追加します。
        /// </summary>
        private void AddTab()
        {
            isAddingTab = true;
            TabPage tabPage = new TabPage();
            WebBrowser_NewWindowHacked webBrowser = wc.CreateControl();
            tabPage.Controls.Add(webBrowser);
            webBrowser.RegisterAsBrowser = true;
            webBrowser.NewWindow2 += new WebBrowserNewWindow2EventHandler(webBrowser_NewWindow2);
            webBrowser.Navigate(strAboutBlank);
            tabControl1.TabPages.Add(tabPage);
            tabControl1.SelectTab(tabControl1.TabPages.Count - 1);

            isAddingTab = false;
        }

        /// <summary>
        /// タブを削除するメソッドです。
        /// </summary>
        /// <param name="sender">object型のオブジェクトが入ります。</param>
        private void RemoveTab(object sender, EventArgs e)
        {
            // The browser is unregistered from the controller before its page is removed. A page
            // with no controls is removed directly. The removed page is then disposed, so its
            // window handle is freed.
            TabPage page = this.tabControl1.SelectedTab;
            // A page that has no browser is removed directly. Whenever SelectedIndexChanged runs
            // with no selected page left, it adds a fresh tab.
            if( tabControl1.SelectedTab.Controls.Count !=0 )
                wc.RemoveControl((WebBrowser_NewWindowHacked)tabControl1.SelectedTab.Controls[0]);
            tabControl1.TabPages.Remove(page);
            page.Dispose();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pruning runs first, so the fields below are read from the page that is selected
            // after any dead pages are gone.
            AutoTabRemove();

            // The status text is cleared and the progress bar hidden before the selected browser's
            // state is copied in. If nothing is selected, a new tab is opened instead.
            statusLabel.Text = string.Empty;
            toolStripProgressBar1.Visible = false;
            if (tabControl1.SelectedTab == null)
            {
                AddTab(sender, e);
            }
            else
            {
                // The loop runs once per control on the page, and every page built by the AddTab
                // methods holds exactly one browser. Title, status text and URL are copied into
                // the window. For example, title "News" shows as "News - SharpWebBrowser", and an
                // empty title shows the name alone.
                foreach (WebBrowser_NewWindowHacked wbnwh in tabControl1.TabPages[tabControl1.SelectedIndex].Controls)
                {
                    statusLabel.Text = wbnwh.StatusText;
                    if (wbnwh.DocumentTitle == "")
                    {
                        this.Text = strName;
                    }
                    else
                    {
                        this.Text = wbnwh.DocumentTitle + " - " + strName;
                    }
                    try
                    {
                        // Url is null before the first navigation, so ToString throws and the URL
                        // box is cleared instead.
                        tbURL.Text = wbnwh.Url.ToString();
                    }
                    catch
                    {
                        tbURL.Text = string.Empty;
                    }
                    // Insecure or Unknown encryption keeps the normal window colour; any other
                    // encryption level paints the URL box khaki.
                    if (wbnwh.EncryptionLevel == WebBrowserEncryptionLevel.Insecure ||
                        wbnwh.EncryptionLevel == WebBrowserEncryptionLevel.Unknown)
                        tbURL.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
                    else
                        tbURL.BackColor = System.Drawing.Color.Khaki;
                }
            }
        }

        private void tbURL_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter, which arrives as a carriage return, starts navigation; other keys are
            // typed into the box normally.
            if (e.KeyChar == '\r')
            {
                WB_Navigate(tbURL.Text);
            }
        }

        /// <summary>
        /// Drops every tab whose first control cannot give a URL: either the page has no control or
        /// its browser's Url is null. It does nothing while a tab is being added, removed or
        /// closed.
        /// </summary>
        private void AutoTabRemove()
        {
            if (!(isAddingTab || isRemovingTab || isTabClosing))
            {
                foreach (TabPage page in tabControl1.TabPages)
                {
                    try
                    {
                        // The value is never used; reading it is only a probe, and any exception
                        // marks the page for removal.
                        string enumURL = ((WebBrowser_NewWindowHacked)page.Controls[0]).Url.OriginalString;
                    }
                    catch
                    {
                        isRemovingTab = true;
                        tabControl1.TabPages.Remove(page);
                    }
                }
                // The flag is cleared only after the loop, so SelectedIndexChanged calls caused by
                // the removals return without nested pruning.
                isRemovingTab = false;
            }
        }

        /// <summary>
        /// 入力されたテキストからスキームを取得し、
        /// WebBrowserController.Control.Navigateメソッドに渡し、ページ遷移を行います。
        /// </summary>
        /// <param name="uri">string型の空でないブラウザコントロールに対応したURI</param>
        public void WB_Navigate(string uri)
        {
            // With no selected tab, one is created first, so the loop below always has a browser
            // to navigate.
            if (tabControl1.SelectedTab == null)
                AddTab(null, new EventArgs());

            foreach (WebBrowser_NewWindowHacked wbnwh in tabControl1.SelectedTab.Controls)
            {
                if (((Regex.IsMatch(uri, @"[.]+") && !Regex.IsMatch(uri, @"[.]$")) // 最後の.をチェック ドメイン名には付けない。
                     || Regex.IsMatch(uri, @"^(about:)") || Regex.IsMatch(uri, @"^http://") // about ページもチェックする。
                     || Regex.IsMatch(uri, @"^localhost")) // httpではない、localhostにも対応
                    || Regex.IsMatch(uri, @"^https://"))
                {
                    wbnwh.Navigate(uri);
                }
                else
                {
                    // The term is escaped before it is put into the {0} slot of the query template,
                    // so that "#", "&", "+" or "%" cannot cut it short or change it. For example,
                    // "c#" becomes "c%23".
                    uri = Uri.EscapeDataString(uri);
                    wbnwh.Navigate(String.Format(query, uri));
                }
                // Focus moves from the URL box into the page after navigating.
                wbnwh.Focus();
            }
        }

        /// <summary>
        /// URL欄の横にあるボタンから渡されたテキストを元に、ページ遷移を試します。
        /// </summary>
        /// <param name="sender">テキストが入ります。</param>
        private void butNavi_Click(object sender, EventArgs e)
        {
            WB_Navigate(tbURL.Text);
        }
        
        /// <summary>
        /// お気に入りを読み込むメソッドです。
        /// </summary>
        private void LoadBookmarkItems()
        {
           
            // The whole Bookmark menu is cleared and rebuilt from the bookmark manager, so
            // repeated calls do not duplicate entries.
            menuBookmarkToolStripMenuItem.DropDownItems.Clear();
            menuBookmarkToolStripMenuItem.DropDownItems.AddRange(bm.GetMenu(menuStrip1));
        }

        /// <summary>
        /// 新規ウィンドウを抑制し、新規タブを開くメソッドです。
        /// </summary>
        /// <param name="sender">SenderBrowserの型を持つオブジェクトで、AxWebBrowserのオーナーオブジェクトが返ります。</param>
        /// <param name="e">WebBrowserNewWindow2EventArgsの型を持つオブジェクトで、.NET FW標準のNewWindow2EventArgsが返ります。</param>
        void webBrowser_NewWindow2(object sender, WebBrowserNewWindow2EventArgs e)
        {
            // A new tab is created first and then taken back as the last page. Its browser is the
            // only control there, so the loop leaves wbnwh pointing at it.
            this.AddTab();

            WebBrowser_NewWindowHacked wbnwh = null;
            foreach (WebBrowser_NewWindowHacked webWnd in tabControl1.TabPages[tabControl1.TabPages.Count - 1].Controls)
            {
                wbnwh = webWnd;
            }
            // Handing the new browser's Application object back as ppDisp makes the requested
            // window load in this tab instead of in a separate window.
            e.ppDisp = wbnwh.Application;
            wbnwh.RegisterAsBrowser = true;
        }

        #region Menu Handler

        /// <summary>
        /// SharpWebBrowserのバージョン情報を表示します
        /// </summary>
        /// <param name="sender"></param>
        private void menuVerInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmVer.ShowDialog();
        }
        /// <summary>
        /// Windows Updateを開きます。
        /// </summary>
        /// <param name="sender"></param>
        private void menuWUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WB_Navigate(strWU);
        }

        /// <summary>
        /// 印刷画面を開きます。
        /// </summary>
        /// <param name="sender">object型の変数</param>
        private void menuPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Like the other menu and toolbar actions, this works on the selected tab's browser;
            // the toolbar versions catch failures, this one does not.
            foreach (WebBrowser_NewWindowHacked wbnwh in tabControl1.SelectedTab.Controls)
            {
                wbnwh.ShowPrintDialog();
            }
        }

        /// <summary>
        /// 印刷プレビューを表示します。
        /// </summary>
        /// <param name="sender">object型の変数</param>
        private void menuPrintPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (WebBrowser_NewWindowHacked wbnwh in tabControl1.SelectedTab.Controls)
            {
                wbnwh.ShowPrintPreviewDialog();
            }
        }
        /// <summary>
        /// プラグイン情報を表示します。
        /// </summary>
        /// <param name="sender">object型の変数</param>
        private void menuPlgInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmPlgInfo.ShowDialog();
        }

        #region File Menu
        private void menuNewTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddTab(sender, e);
        }

        private void menuOpenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only an existing single file can be picked. FileName stays empty when the dialog is
            // cancelled, so nothing opens.
            OpenFileDialog fd;
            fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.CheckFileExists = true;
            fd.CheckPathExists = true;
            fd.AutoUpgradeEnabled = true;
            fd.Title = strOpenFileDialog;
            fd.ShowDialog();

            if (fd.FileName != "")
            {
                // The Behavior_Open setting decides where the file opens: "Current" loads it into
                // the selected tab through WB_Navigate, which accepts the path because it contains
                // a dot; any other value opens it in a new tab.
                if (cm.GetStr("Behavior_Open") == "Current")
                {
                    WB_Navigate(fd.FileName);
                }
                else
                {
                    AddTab(fd.FileName);
                }
            }
        }

        private void menuCloseTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The closing flag is held only for the duration of RemoveTab, so the selection change
            // it triggers does not start AutoTabRemove.
            isTabClosing = true;
            RemoveTab(sender, e);
            isTabClosing = false;
        }

        private void menuSaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ((WebBrowser_NewWindowHacked)tabControl1.SelectedTab.Controls[0]).ShowSaveAsDialog();
        }

        private void menuPageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ((WebBrowser_NewWindowHacked)tabControl1.SelectedTab.Controls[0]).ShowPageSetupDialog();
        }

        #endregion

        #region Tool Menu
        private void menuConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cm.ShowConfigDialog();
        }

        private void menuInetOptionToolStripMenuItem_Click(object sender, EventArgs e)
        {            
            // rundll32.exe is located through SystemRoot, and the argument string built from
            // windir in strInetCpl is passed to it.
            string rundll = Environment.GetEnvironmentVariable("SystemRoot") + "\\System32\\rundll32.exe";
            Process.Start(rundll, strInetCpl);            
        }
        #endregion
        #endregion //Menu Handler

        #region Toolbar Handler

        /// <summary>
        /// Each toolbar action below casts the selected page's first control to WebBrowser. Any
        /// exception, such as a page with no browser or no selected tab, is swallowed and
        /// AutoTabRemove is run to drop pages that have no URL.
        /// </summary>
        private void btReload_Click(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).Refresh();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void btGoHome_Click(object sender, EventArgs e)
        {
            try
            {
                WB_Navigate(cm.GetStr("HomePage"));
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).Stop();
                // The progress bar is hidden only when Stop succeeded; after a failure only the
                // pruning runs.
                toolStripProgressBar1.Visible = false;
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void btPrint_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).ShowPrintDialog();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void menuPrintPreview_Click(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).ShowPrintPreviewDialog();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void menuPageConfig_Click(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).ShowPageSetupDialog();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void btAddBookmark_Click(object sender, EventArgs e)
        {
            // The bookmark is built from the selected tab's title and URL; unlike the other
            // toolbar actions, this one has no exception handling.
            WebBrowser browser = (WebBrowser)tabControl1.SelectedTab.Controls[0];
            bm.addBookmarkMenu_Click(browser.DocumentTitle, browser.Url.ToString());
        }

        private void btSearch_Click(object sender, EventArgs e)
        {
            string word = Uri.EscapeDataString(tbSearch.Text);
            WB_Navigate(String.Format(query, word));
        }

        private void btGoBack_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).GoBack();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void btGoForward_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                ((WebBrowser)tabControl1.SelectedTab.Controls[0]).GoForward();
            }
            catch
            {
                AutoTabRemove();
            }
        }

        private void tbSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.KeyChar == '\r')
            {
                btSearch_Click(sender, e);
            }
        }

        #endregion
    }
}
