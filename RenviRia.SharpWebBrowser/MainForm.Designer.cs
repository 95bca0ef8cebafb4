namespace RenviRia.SharpWebBrowser
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuNewTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCloseTabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPrintToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuBookmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuInetOptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuConfigToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuVerInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlgInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.labelURL = new System.Windows.Forms.ToolStripLabel();
            this.tbURL = new ToolStripSpringTextBox();
            this.butNavi = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.btGoBack = new System.Windows.Forms.ToolStripButton();
            this.btGoForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btReload = new System.Windows.Forms.ToolStripButton();
            this.btGoHome = new System.Windows.Forms.ToolStripButton();
            this.btStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPageConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.btAddBookmark = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSearch = new ToolStripSpringTextBox();
            this.btSearch = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuBrowserToolStripMenuItem,
            this.menuBookmarkToolStripMenuItem,
            this.menuToolToolStripMenuItem,
            this.menuHelpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(592, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuBrowserToolStripMenuItem
            // 
            this.menuBrowserToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuNewTabToolStripMenuItem,
            this.menuOpenToolStripMenuItem,
            this.menuCloseTabToolStripMenuItem,
            this.menuSaveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.menuPageSetupToolStripMenuItem,
            this.menuPrintPreviewToolStripMenuItem,
            this.menuPrintToolStripMenuItem,
            this.toolStripSeparator2,
            this.menuExitToolStripMenuItem});
            this.menuBrowserToolStripMenuItem.Name = "menuBrowserToolStripMenuItem";
            this.menuBrowserToolStripMenuItem.Size = new System.Drawing.Size(86, 20);
            this.menuBrowserToolStripMenuItem.Text = "MenuBrowser";
            // 
            // menuNewTabToolStripMenuItem
            // 
            this.menuNewTabToolStripMenuItem.Name = "menuNewTabToolStripMenuItem";
            this.menuNewTabToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuNewTabToolStripMenuItem.Text = "MenuNewTab";
            this.menuNewTabToolStripMenuItem.Click += new System.EventHandler(this.menuNewTabToolStripMenuItem_Click);
            // 
            // menuOpenToolStripMenuItem
            // 
            this.menuOpenToolStripMenuItem.Name = "menuOpenToolStripMenuItem";
            this.menuOpenToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuOpenToolStripMenuItem.Text = "MenuOpen";
            this.menuOpenToolStripMenuItem.Click += new System.EventHandler(this.menuOpenToolStripMenuItem_Click);
            // 
            // menuCloseTabToolStripMenuItem
            // 
            this.menuCloseTabToolStripMenuItem.Name = "menuCloseTabToolStripMenuItem";
            this.menuCloseTabToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuCloseTabToolStripMenuItem.Text = "MenuCloseTab";
            this.menuCloseTabToolStripMenuItem.Click += new System.EventHandler(this.menuCloseTabToolStripMenuItem_Click);
            // 
            // menuSaveAsToolStripMenuItem
            // 
            this.menuSaveAsToolStripMenuItem.Name = "menuSaveAsToolStripMenuItem";
            this.menuSaveAsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuSaveAsToolStripMenuItem.Text = "MenuSaveAs";
            this.menuSaveAsToolStripMenuItem.Click += new System.EventHandler(this.menuSaveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
            // 
            // menuPageSetupToolStripMenuItem
            // 
            this.menuPageSetupToolStripMenuItem.Name = "menuPageSetupToolStripMenuItem";
            this.menuPageSetupToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuPageSetupToolStripMenuItem.Text = "MenuPageSetup";
            this.menuPageSetupToolStripMenuItem.Click += new System.EventHandler(this.menuPageSetupToolStripMenuItem_Click);
            // 
            // menuPrintPreviewToolStripMenuItem
            // 
            this.menuPrintPreviewToolStripMenuItem.Name = "menuPrintPreviewToolStripMenuItem";
            this.menuPrintPreviewToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuPrintPreviewToolStripMenuItem.Text = "MenuPrintPreview";
            this.menuPrintPreviewToolStripMenuItem.Click += new System.EventHandler(this.menuPrintPreviewToolStripMenuItem_Click);
            // 
            // menuPrintToolStripMenuItem
            // 
            this.menuPrintToolStripMenuItem.Name = "menuPrintToolStripMenuItem";
            this.menuPrintToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuPrintToolStripMenuItem.Text = "MenuPrint";
            this.menuPrintToolStripMenuItem.Click += new System.EventHandler(this.menuPrintToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(160, 6);
            // 
            // menuExitToolStripMenuItem
            // 
            this.menuExitToolStripMenuItem.Name = "menuExitToolStripMenuItem";
            this.menuExitToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.menuExitToolStripMenuItem.Text = "MenuExit2";
            this.menuExitToolStripMenuItem.Click += new System.EventHandler(this.menuExitToolStripMenuItem_Click);
            // 
            // menuBookmarkToolStripMenuItem
            // 
            this.menuBookmarkToolStripMenuItem.Name = "menuBookmarkToolStripMenuItem";
            this.menuBookmarkToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.menuBookmarkToolStripMenuItem.Text = "MenuBookmark";
            // 
            // menuToolToolStripMenuItem
            // 
            this.menuToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuInetOptionToolStripMenuItem,
            this.menuWUToolStripMenuItem,
            this.menuConfigToolStripMenuItem});
            this.menuToolToolStripMenuItem.Name = "menuToolToolStripMenuItem";
            this.menuToolToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
            this.menuToolToolStripMenuItem.Text = "MenuTool";
            // 
            // menuInetOptionToolStripMenuItem
            // 
            this.menuInetOptionToolStripMenuItem.Name = "menuInetOptionToolStripMenuItem";
            this.menuInetOptionToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.menuInetOptionToolStripMenuItem.Text = "menuInetOption";
            this.menuInetOptionToolStripMenuItem.Click += new System.EventHandler(this.menuInetOptionToolStripMenuItem_Click);
            // 
            // menuWUToolStripMenuItem
            // 
            this.menuWUToolStripMenuItem.Name = "menuWUToolStripMenuItem";
            this.menuWUToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.menuWUToolStripMenuItem.Text = "MenuWU";
            this.menuWUToolStripMenuItem.Click += new System.EventHandler(this.menuWUToolStripMenuItem_Click);
            // 
            // menuConfigToolStripMenuItem
            // 
            this.menuConfigToolStripMenuItem.Name = "menuConfigToolStripMenuItem";
            this.menuConfigToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.menuConfigToolStripMenuItem.Text = "menuConfig";
            this.menuConfigToolStripMenuItem.Click += new System.EventHandler(this.menuConfigToolStripMenuItem_Click);
            // 
            // menuHelpToolStripMenuItem
            // 
            this.menuHelpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuVerInfoToolStripMenuItem,
            this.menuPlgInfoToolStripMenuItem});
            this.menuHelpToolStripMenuItem.Name = "menuHelpToolStripMenuItem";
            this.menuHelpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.menuHelpToolStripMenuItem.Text = "MenuHelp";
            // 
            // menuVerInfoToolStripMenuItem
            // 
            this.menuVerInfoToolStripMenuItem.Name = "menuVerInfoToolStripMenuItem";
            this.menuVerInfoToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.menuVerInfoToolStripMenuItem.Text = "MenuVerInfo";
            this.menuVerInfoToolStripMenuItem.Click += new System.EventHandler(this.menuVerInfoToolStripMenuItem_Click);
            // 
            // menuPlgInfoToolStripMenuItem
            // 
            this.menuPlgInfoToolStripMenuItem.Name = "menuPlgInfoToolStripMenuItem";
            this.menuPlgInfoToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.menuPlgInfoToolStripMenuItem.Text = "MenuPlgInfo";
            this.menuPlgInfoToolStripMenuItem.Click += new System.EventHandler(this.menuPlgInfoToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 6);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 350);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(592, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(450, 18);
            this.statusLabel.Spring = true;
            this.statusLabel.Text = "StatusLabel";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(125, 17);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelURL,
            this.tbURL,
            this.butNavi});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(592, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // labelURL
            // 
            this.labelURL.Name = "labelURL";
            this.labelURL.Size = new System.Drawing.Size(54, 22);
            this.labelURL.Text = "LabelURL";
            // 
            // tbURL
            // 
            this.tbURL.Name = "tbURL";
            this.tbURL.Size = new System.Drawing.Size(456, 25);
            this.tbURL.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbURL_KeyPress);
            // 
            // butNavi
            // 
            this.butNavi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butNavi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butNavi.Name = "butNavi";
            this.butNavi.Size = new System.Drawing.Size(48, 22);
            this.butNavi.Text = "butNavi";
            this.butNavi.Click += new System.EventHandler(this.butNavi_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btGoBack,
            this.btGoForward,
            this.toolStripSeparator4,
            this.btReload,
            this.btGoHome,
            this.btStop,
            this.toolStripSeparator5,
            this.btPrint,
            this.btAddBookmark,
            this.toolStripSeparator6,
            this.tbSearch,
            this.btSearch});
            this.toolStrip2.Location = new System.Drawing.Point(0, 49);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(592, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btGoBack
            // 
            this.btGoBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGoBack.Name = "btGoBack";
            this.btGoBack.Size = new System.Drawing.Size(84, 22);
            this.btGoBack.Text = "btGoBack.Text";
            this.btGoBack.Click += new System.EventHandler(this.btGoBack_ButtonClick);
            // 
            // btGoForward
            // 
            this.btGoForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGoForward.Name = "btGoForward";
            this.btGoForward.Size = new System.Drawing.Size(99, 22);
            this.btGoForward.Text = "btGoForward.Text";
            this.btGoForward.Click += new System.EventHandler(this.btGoForward_ButtonClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btReload
            // 
            this.btReload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btReload.Name = "btReload";
            this.btReload.Size = new System.Drawing.Size(79, 22);
            this.btReload.Text = "btReload.Text";
            this.btReload.Click += new System.EventHandler(this.btReload_Click);
            // 
            // btGoHome
            // 
            this.btGoHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGoHome.Name = "btGoHome";
            this.btGoHome.Size = new System.Drawing.Size(62, 22);
            this.btGoHome.Text = "btGoHome";
            this.btGoHome.Click += new System.EventHandler(this.btGoHome_Click);
            // 
            // btStop
            // 
            this.btStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(67, 22);
            this.btStop.Text = "btStop.Text";
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // btPrint
            // 
            this.btPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPrintPreview,
            this.menuPageConfig});
            this.btPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(55, 22);
            this.btPrint.Text = "btPrint";
            this.btPrint.ButtonClick += new System.EventHandler(this.btPrint_ButtonClick);
            // 
            // menuPrintPreview
            // 
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Size = new System.Drawing.Size(186, 22);
            this.menuPrintPreview.Text = "menuPrintPreview.Text";
            this.menuPrintPreview.Click += new System.EventHandler(this.menuPrintPreview_Click);
            // 
            // menuPageConfig
            // 
            this.menuPageConfig.Name = "menuPageConfig";
            this.menuPageConfig.Size = new System.Drawing.Size(186, 22);
            this.menuPageConfig.Text = "menuPageConfig.Text";
            this.menuPageConfig.Click += new System.EventHandler(this.menuPageConfig_Click);
            // 
            // btAddBookmark
            // 
            this.btAddBookmark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAddBookmark.Name = "btAddBookmark";
            this.btAddBookmark.Size = new System.Drawing.Size(115, 22);
            this.btAddBookmark.Text = "btAddBookmark.Text";
            this.btAddBookmark.Click += new System.EventHandler(this.btAddBookmark_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 6);
            // 
            // tbSearch
            // 
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(100, 22);
            this.tbSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbSearch_KeyPress);
            // 
            // btSearch
            // 
            this.btSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(79, 16);
            this.btSearch.Text = "btSearch.Text";
            this.btSearch.Click += new System.EventHandler(this.btSearch_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 74);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(592, 276);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SWB_Exit);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuBrowserToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPrintToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuWUToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuExitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuToolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuVerInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuBookmarkToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel labelURL;
        private ToolStripSpringTextBox tbURL;
        private System.Windows.Forms.ToolStripButton butNavi;
        private System.Windows.Forms.ToolStrip toolStrip2;
        internal System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripMenuItem menuPlgInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuNewTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuOpenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuCloseTabToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuPageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btGoBack;
        private System.Windows.Forms.ToolStripButton btGoForward;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btReload;
        private System.Windows.Forms.ToolStripButton btGoHome;
        private System.Windows.Forms.ToolStripButton btStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSplitButton btPrint;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem menuPageConfig;
        private System.Windows.Forms.ToolStripButton btAddBookmark;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private ToolStripSpringTextBox tbSearch;
        private System.Windows.Forms.ToolStripButton btSearch;
        private System.Windows.Forms.ToolStripMenuItem menuInetOptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuConfigToolStripMenuItem;
    }
}
