/*
 * Owns each browser it creates until RemoveControl or Dispose, and routes six browser events to
 * handlers that update the main window. The handlers that touch the window only act for the
 * selected tab's browser, which they find by comparing the browser's parent with the selected
 * TabPage. RegisterMainForm supplies those window controls. Before it is called, only the tab text
 * is updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// Creates the tabs' browsers and keeps the main window in step with them: the tab's text with
    /// its page's title, and the address box, window title, status label, progress bar and address
    /// colour with the browser of the selected tab.
    /// </summary>
    public class WebBrowserController : ISWBModules, IDisposable
    {
        private LanguageManager lnsel;
        private Form form;
        private ToolStripTextBox tbURL;
        private TabControl tabControl;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;
        /// <summary>
        /// Every browser from CreateControl that has not yet been removed. This list drives the
        /// language refresh and Dispose.
        /// </summary>
        private List<WebBrowser_NewWindowHacked> browsers = new List<WebBrowser_NewWindowHacked>();

        public WebBrowserController(LanguageManager lnsel)
        {
            this.lnsel = lnsel;
            // Untitled tabs take the new language's text at once.
            lnsel.AppendDelegate(new LmgrAppender(delegate { browsers.ForEach(SetTabText); }));
        }

        /// <summary>
        /// Until this runs, tabControl is null, so IsSelected returns false for every browser.
        /// </summary>
        public void RegisterMainForm(Form form, ToolStripTextBox tbURL, TabControl tabControl,
                                     ToolStripStatusLabel statusLabel, ToolStripProgressBar progressBar)
        {
            this.form = form;
            this.tbURL = tbURL;
            this.tabControl = tabControl;
            this.statusLabel = statusLabel;
            this.progressBar = progressBar;
        }

        public WebBrowser_NewWindowHacked CreateControl()
        {
            var browser = new WebBrowser_NewWindowHacked();
            browser.Dock = DockStyle.Fill;
            // A browser gets its tab text as soon as it is put on a TabPage, before any page
            // loads, because ParentChanged shares the title handler.
            browser.ParentChanged += Browser_Changed;
            browser.DocumentTitleChanged += Browser_Changed;
            browser.Navigated += Browser_Navigated;
            // Browser_Navigated takes plain EventArgs, so it can serve both events, and both need
            // the address box and its colour refreshed.
            browser.EncryptionLevelChanged += Browser_Navigated;
            browser.StatusTextChanged += Browser_StatusTextChanged;
            browser.ProgressChanged += Browser_ProgressChanged;
            browsers.Add(browser);
            return browser;
        }

        public void RemoveControl(WebBrowser_NewWindowHacked browser)
        {
            // The browser leaves the list before it is disposed, so a later language change skips
            // it. A browser that is not in the list is still disposed.
            browsers.Remove(browser);
            browser.Dispose();
        }

        public void Dispose()
        {
            // Each listed browser is disposed and the list is emptied, so a second Dispose call
            // does nothing.
            foreach (WebBrowser_NewWindowHacked browser in browsers)
                browser.Dispose();
            browsers.Clear();
        }

        private bool IsSelected(WebBrowser browser)
        {
            // A browser counts as not selected when the tab control is missing, has no selected
            // tab, or is not the browser's parent.
            return tabControl != null && tabControl.SelectedTab != null && browser.Parent == tabControl.SelectedTab;
        }

        private void SetTabText(WebBrowser browser)
        {
            // Browsers that are not on a TabPage are skipped.
            if (browser.Parent is TabPage)
                browser.Parent.Text = browser.DocumentTitle == "" ? lnsel.Get("strNoTitlePage") : browser.DocumentTitle;
        }

        private void Browser_Changed(object sender, EventArgs e)
        {
            var browser = (WebBrowser)sender;
            SetTabText(browser);
            // A title of "Example" gives "Example - " and then the product name. An empty title
            // shows the product name alone.
            if (IsSelected(browser))
                form.Text = browser.DocumentTitle == "" ? MainForm.strName : browser.DocumentTitle + " - " + MainForm.strName;
        }

        private void Browser_Navigated(object sender, EventArgs e)
        {
            var browser = (WebBrowser)sender;
            if (!IsSelected(browser))
                return;
            // Url is null before the first navigation, and the box then shows an empty string.
            tbURL.Text = browser.Url == null ? string.Empty : browser.Url.ToString();
            // As on a tab switch, only an encrypted page tints the address box.
            if (browser.EncryptionLevel == WebBrowserEncryptionLevel.Insecure ||
                browser.EncryptionLevel == WebBrowserEncryptionLevel.Unknown)
                tbURL.BackColor = Color.FromKnownColor(KnownColor.Window);
            else
                tbURL.BackColor = Color.Khaki;
        }

        private void Browser_StatusTextChanged(object sender, EventArgs e)
        {
            var browser = (WebBrowser)sender;
            if (IsSelected(browser))
                statusLabel.Text = browser.StatusText;
        }

        private void Browser_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (!IsSelected((WebBrowser)sender))
                return;
            // The bar shows only while a page loads; -1 or a full count means done.
            progressBar.Visible = e.CurrentProgress > 0 && e.CurrentProgress < e.MaximumProgress;
            if (progressBar.Visible)
            {
                // Maximum is set before Value so the new Value lies in range, with 0 < Value <
                // Maximum guaranteed above. For 40 of 100, Maximum becomes 100 and then Value
                // becomes 40.
                progressBar.Maximum = (int)e.MaximumProgress;
                progressBar.Value = (int)e.CurrentProgress;
            }
        }

        public string[] GetVersion()
        {
            var asm = Assembly.GetExecutingAssembly();
            // The order is name, version, author, file, which matches ISWBModules and the columns
            // of the plugin info dialog. The third entry is a fixed author string.
            return new[] { GetType().Name, asm.GetName().Version.ToString(), "tortato", asm.ManifestModule.Name };
        }
    }
}
