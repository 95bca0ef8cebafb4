/*
 * Checks the main form's navigation, tabs, page commands, file opening, exit and error handling.
 * Tests click its tool strip items or call its private handlers directly, then read Engine.Calls,
 * the navigation calls that the tabs' browsers received. The constructor clears Calls after the
 * Browser has started, so the first tab's own start-up load isn't counted. Modal.Run answers any
 * dialog a command opens, and Config exposes the form's ConfigurationManager so that a test can
 * change a setting before the command that reads it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using Xunit;

namespace SharpWebBrowser.Tests
{
    public class BrowserTests : IDisposable
    {
        Browser b;

        public BrowserTests()
        {
            Browser.Clean();
            b = new Browser();
            Engine.Calls.Clear();
        }

        public void Dispose()
        {
            b.Dispose();
        }

        void Type(string box, string text)
        {
            b.Item<ToolStripTextBox>(box).Text = text;
            // Calls the box's KeyPress handler directly with '\r', as pressing Enter in it would,
            // so the handler's name must be the box name plus "_KeyPress".
            Private.Call(b.Form, box + "_KeyPress", null, new KeyPressEventArgs('\r'));
        }

        [Fact]
        public void AddressBarNavigatesAddressesAndSearchesOtherText()
        {
            // Addresses with a host, a port or a scheme go through unchanged.
            Type("tbURL", "example.org");
            Type("tbURL", "localhost:8080");
            Type("tbURL", "about:blank");
            // "end." is searched, not opened, so the ending dot alone doesn't make text an
            // address.
            Type("tbURL", "end.");
            // The button path takes the box text as it is, without a key press.
            b.Item<ToolStripTextBox>("tbURL").Text = "c# tips";
            b.Click("butNavi");
            // The query is escaped: '#' becomes %23 and the space %20, e.g. "c# tips" becomes
            // "c%23%20tips".
            Assert.Equal(new[] { "Go example.org", "Go localhost:8080", "Go about:blank",
                                 "Go http://www.google.com/search?hl=ja&q=end.",
                                 "Go http://www.google.com/search?hl=ja&q=c%23%20tips" }, Engine.Calls);
        }

        [Fact]
        public void SearchBoxUsesTheChosenProvidersTemplate()
        {
            // The form's query template has {0} replaced by the escaped text, e.g. "f#" gives
            // "...?q=f%23".
            b.Form.query = "http://search.example/?q={0}";
            Type("tbSearch", "f#");
            b.Item<ToolStripTextBox>("tbSearch").Text = "mono";
            b.Click("btSearch");
            Assert.Equal(new[] { "Go http://search.example/?q=f%23", "Go http://search.example/?q=mono" }, Engine.Calls);
        }

        [Fact]
        public void NewTabOpensThePageOfTheNewTabMode()
        {
            // With the default mode a new tab loads the home page.
            b.Click("menuNewTabToolStripMenuItem");
            b.Config.Set("NewTabOpenMode", TabOpenMode.Blank);
            // Context menu item 0 also opens a tab, and the mode is read when the tab opens, so
            // Blank gives about:blank.
            b.Tabs.ContextMenu.MenuItems[0].PerformClick();
            b.Config.Set("NewTabOpenMode", TabOpenMode.SpecifyAddress);
            b.Config.Set("AnyPageInNewTab", "http://any.example/");
            b.Click("menuNewTabToolStripMenuItem");
            // The first tab plus the three opened ones.
            Assert.Equal(4, b.Tabs.TabCount);
            Assert.Equal(new[] { "Go http://www.google.com", "Go about:blank", "Go http://any.example/" }, Engine.Calls);
            Assert.Equal("無題のページ", b.Tabs.SelectedTab.Text);
        }

        [Fact]
        public void ClosingTabsLeavesAtLeastOne()
        {
            b.Click("menuNewTabToolStripMenuItem");
            WebBrowser second = b.Current;
            b.Click("menuCloseTabToolStripMenuItem");
            // The closed tab's browser is disposed along with it.
            Assert.Equal(1, b.Tabs.TabCount);
            Assert.True(second.IsDisposed);
            b.Tabs.ContextMenu.MenuItems[1].PerformClick();
            // Closing the only tab keeps the count at 1.
            Assert.Equal(1, b.Tabs.TabCount);
            Assert.Equal("Go http://www.google.com", Engine.Calls.Last());
        }

        [Fact]
        public void TabSwitchShowsTheSelectedPage()
        {
            Type("tbURL", "https://secure.example/");
            b.Click("menuNewTabToolStripMenuItem");
            b.Item<ToolStripTextBox>("tbURL").Text = "typed";
            // Selection changes are handled through events, which DoEvents lets run before the
            // checks.
            b.Tabs.SelectedIndex = 0;
            Application.DoEvents();
            Assert.Equal(2, b.Tabs.TabCount);
            // Switching back restores that tab's address, replacing the text typed while the other
            // tab was shown.
            Assert.Equal("https://secure.example/", b.Item<ToolStripTextBox>("tbURL").Text);
            Assert.Equal("SharpWebBrowser", b.Form.Text);
            Assert.True(string.IsNullOrEmpty(b.Item<ToolStripStatusLabel>("statusLabel").Text));
        }

        [Fact]
        public void ControllerFollowsOnlyTheSelectedTabsBrowser()
        {
            WebBrowser first = b.Current;
            b.Click("menuNewTabToolStripMenuItem");
            var bar = b.Item<ToolStripProgressBar>("toolStripProgressBar1");
            var url = b.Item<ToolStripTextBox>("tbURL");
            url.Text = "typed";
            // Events raised by the first, unselected tab's browser must change neither the
            // progress bar nor the address box.
            Private.Call(first, "OnProgressChanged", new WebBrowserProgressChangedEventArgs(50, 100));
            Private.Call(first, "OnNavigated", new WebBrowserNavigatedEventArgs(first.Url));
            Assert.False(bar.Visible);
            Assert.Equal("typed", url.Text);

            Private.Call(b.Current, "OnProgressChanged", new WebBrowserProgressChangedEventArgs(50, 100));
            Assert.True(bar.Visible);
            // Progress 50 of 100 shows the bar with value 50, and reaching 100 of 100 hides it.
            Assert.Equal(50, bar.Value);
            Private.Call(b.Current, "OnProgressChanged", new WebBrowserProgressChangedEventArgs(100, 100));
            Assert.False(bar.Visible);
            // The encryption level is set through the base type's private field, so the next
            // navigation reports a secure page.
            b.Current.GetType().BaseType.GetField("securityLevel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(b.Current, WebBrowserEncryptionLevel.Bit128);
            Private.Call(b.Current, "OnNavigated", new WebBrowserNavigatedEventArgs(b.Current.Url));
            // The address box takes the browser's Url, here in Uri form with a trailing slash.
            Assert.Equal("http://www.google.com/", url.Text);
            // A 128-bit level colours the address box Khaki.
            Assert.Equal(Color.Khaki, url.BackColor);
        }

        [Fact]
        public void PageCommandsReachTheSelectedBrowser()
        {
            foreach (string name in new[] { "btGoBack", "btGoForward", "btReload", "btStop", "btGoHome" })
                b.Click(name);
            // Each button makes exactly one call, in click order, and home navigates to the home
            // page.
            Assert.Equal(new[] { "Back", "Forward", "Reload", "Stop", "Go http://www.google.com" }, Engine.Calls);
            // Mono's browser has no printing or saving: the commands reach it and it refuses.
            foreach (string name in new[] { "menuPrintToolStripMenuItem", "menuPrintPreviewToolStripMenuItem",
                                            "menuPageSetupToolStripMenuItem", "menuSaveAsToolStripMenuItem" })
                Assert.Throws<NotImplementedException>(() => b.Item<ToolStripItem>(name).PerformClick());
            // Unlike the print menu items, the print button returns here without an exception, and
            // it opens no tab.
            b.Click("btPrint");
            Assert.Equal(1, b.Tabs.TabCount);
        }

        [Fact]
        public void OpenLoadsAFileInANewTabOrTheCurrentOne()
        {
            // The file lives in the tests' folder, so its full path is what the dialog receives.
            string file = Path.Combine(Browser.Dir, "page.html");
            File.WriteAllText(file, "<html></html>");
            Action<Form> choose = f =>
            {
                // The modal form is the dialog's window, and the FileDialog behind it is reached
                // through that window's private "owner" field.
                var dialog = Private.Get<FileDialog>(f, "owner");
                Private.Get<Control>(dialog, "fileNameComboBox").Text = file;
                Private.Get<Button>(dialog, "openSaveButton").PerformClick();
            };
            // With the default setting the file opens in a new tab, giving 2 tabs.
            Modal.Run(() => b.Click("menuOpenToolStripMenuItem"), choose);
            Assert.Equal(2, b.Tabs.TabCount);
            b.Config.Set("Behavior_Open", "Current");
            // Behavior_Open set to "Current" loads into the selected tab, so the count stays at 2.
            Modal.Run(() => b.Click("menuOpenToolStripMenuItem"), choose);
            Assert.Equal(2, b.Tabs.TabCount);
            Assert.Equal(new[] { "Go " + file, "Go " + file }, Engine.Calls.Where(c => c.StartsWith("Go")));
        }

        [Fact]
        public void ExitAsksAndCancelKeepsTheWindow()
        {
            // Cancel on the exit confirm keeps the window open, and nothing is written.
            Modal.Run(() => b.Form.Close(), Modal.Reply(DialogResult.Cancel));
            Assert.True(b.Form.Visible);
            Assert.False(File.Exists(Path.Combine(Browser.Dir, "Bookmark.config")));
            // OK closes and disposes the form, and saves both settings and bookmarks.
            Modal.Run(() => b.Form.Close(), Modal.Reply(DialogResult.OK));
            Assert.True(b.Form.IsDisposed);
            Assert.Contains("<IsFirstRun>False<", File.ReadAllText(Path.Combine(Browser.Dir, "SWBCore2.config")));
            Assert.True(File.Exists(Path.Combine(Browser.Dir, "Bookmark.config")));
        }

        [Fact]
        public void InternetOptionsRunsRundll32AndWindowsUpdateNavigates()
        {
            string root = Path.Combine(Browser.Dir, "root"), log = Path.Combine(root, "args");
            // A shell script named rundll32.exe under a folder given as SystemRoot records the
            // arguments it is started with into the log file.
            Directory.CreateDirectory(Path.Combine(root, "System32"));
            string script = Path.Combine(root, "System32", "rundll32.exe");
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s' \"$*\" > '" + log + "'\n");
            // Without the execute bit the script couldn't be started.
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("SystemRoot", root);
            // A log left by an earlier run would pass the check before the command runs.
            File.Delete(log);
            b.Click("menuInetOptionToolStripMenuItem");
            // The process runs on its own, so the test polls for up to 100 × 50 ms = 5 seconds.
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(50);
            // Mono drops the backslashes of the Windows path on its way to the script.
            Assert.Equal("/d System32shell32.dll,Control_RunDLL INETCPL.CPL", File.ReadAllText(log));

            // Windows Update is a plain navigation in the current tab.
            b.Click("menuWUToolStripMenuItem");
            Assert.Equal("Go http://update.microsoft.com", Engine.Calls.Last());
        }

        [Fact]
        public void PopUpOpensInANewTab()
        {
            // A null Activex object with Cancel false, as a page's pop-up would raise it.
            var e = new WebBrowserNewWindow2EventArgs(null, false);
            Private.Call(b.Current, "OnNewWindow2", e);
            // The pop-up gets its own tab at index 1, and that tab is selected.
            Assert.Equal(2, b.Tabs.TabCount);
            Assert.Equal(1, b.Tabs.SelectedIndex);
            Assert.True(((WebBrowser_NewWindowHacked)b.Current).RegisterAsBrowser);
            // The event isn't cancelled, so the pop-up goes ahead in the new tab's browser.
            Assert.False(e.Cancel);
        }

        [Fact]
        public void UnhandledErrorTellsSavesAndEndsWithoutTheConfirm()
        {
            // Only one answer is given, so Modal.Run fails if the error report is followed by any
            // other modal window, such as the exit confirm.
            Modal.Run(() => Program.Application_ThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("boom"))),
                      Modal.Reply(DialogResult.OK));
            // The flag is set, and both config files are written before the window ends.
            Assert.True(Program.isCalledThreadException);
            Assert.Contains("<IsFirstRun>False<", File.ReadAllText(Path.Combine(Browser.Dir, "SWBCore2.config")));
            Assert.True(File.Exists(Path.Combine(Browser.Dir, "Bookmark.config")));
            // The form's closing is handled through queued messages, which DoEvents lets run.
            Application.DoEvents();
            Assert.False(b.Form.Visible);
        }
    }
}
