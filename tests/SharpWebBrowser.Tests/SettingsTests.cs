/*
 * Exercises the settings dialog from end to end through a Browser test harness. Each test opens
 * the dialog by clicking the configuration menu item and drives its controls from a callback that
 * Modal.Run hands the open Form. It then checks what Browser.Config or a restarted Browser
 * reports. The constructor wipes saved state with Browser.Clean before building a fresh Browser,
 * so defaults such as the Google home page hold at the start of each test. Restarts are done with
 * b.Exit followed by a new Browser, which is how the tests check that settings persist in the
 * config file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using RenviRia.SharpWebBrowser.Dialogs;
using Xunit;

namespace SharpWebBrowser.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Reassigned by tests that restart the browser, after Exit has been called on the old
        /// instance; Dispose releases only the instance held at the end.
        /// </summary>
        Browser b;

        public SettingsTests()
        {
            // Clean runs before the Browser is built so that the new instance reads no config left
            // by an earlier test; the default values asserted below depend on this.
            Browser.Clean();
            b = new Browser();
        }

        public void Dispose()
        {
            b.Dispose();
        }

        /// <summary>
        /// Modal.Run gets the click that opens the dialog plus the answers. The first answer drives
        /// the settings form, and in the provider test the following Reply answers handle the
        /// prompts that form raises.
        /// </summary>
        void Settings(params Action<Form>[] answers)
        {
            Modal.Run(() => b.Click("menuConfigToolStripMenuItem"), answers);
        }

        /// <summary>
        /// Searches nested containers (second argument true) and takes the first match, so a name
        /// missing from the form throws an index error instead of yielding null.
        /// </summary>
        static T Find<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Pages are switched by setting the selection of the form's listBox1, whose three entries
        /// the first test checks in order; listBox1 is looked up only among the form's direct
        /// children.
        /// </summary>
        static void Page(Form f, int index)
        {
            ((ListBox)f.Controls["listBox1"]).SelectedIndex = index;
        }

        static void Press(Form f, string button)
        {
            // PerformClick raises the button's Click handler, so the dialog's own logic runs.
            Find<Button>(f, button).PerformClick();
        }

        [Fact]
        public void OkAndApplyCommitEveryPageAndCancelNone()
        {
            // Cancel must discard edits on two pages: the home page typed on page 0 and the open
            // mode chosen on page 1 both stay at their defaults afterwards.
            Settings(f =>
            {
                Assert.Equal(new[] { "全般", "動作", "言語" }, ((ListBox)f.Controls["listBox1"]).Items.Cast<string>());
                Find<TextBox>(f, "textBox2").Text = "http://home.example/";
                Page(f, 1);
                Find<RadioButton>(f, "rbCurrent").Checked = true;
                Press(f, "Cancelbutton");
            });
            // The default home page has no trailing slash, and the default open mode is an empty
            // string.
            Assert.Equal("http://www.google.com", b.Config.GetStr("HomePage"));
            Assert.Equal(string.Empty, b.Config.GetStr("Behavior_Open"));

            Settings(f =>
            {
                Page(f, 0);
                // button1 fills textBox2 with the Google address, with a trailing slash unlike the
                // stored default, and button2 fills it with about:blank.
                Press(f, "button1");
                Assert.Equal("http://www.google.com/", Find<TextBox>(f, "textBox2").Text);
                Press(f, "button2");
                Assert.Equal("about:blank", Find<TextBox>(f, "textBox2").Text);
                Find<TextBox>(f, "textBox2").Text = "http://home.example/";
                Page(f, 1);
                Find<RadioButton>(f, "rbCurrent").Checked = true;
                // Apply writes to Config at once while the dialog stays open; the later switch to
                // NewTab is then committed by OK and overrides the applied value.
                Press(f, "Applybutton");
                Assert.Equal("Current", b.Config.GetStr("Behavior_Open"));
                Find<RadioButton>(f, "rbNewTab").Checked = true;
                Press(f, "OKbutton");
            });
            Assert.Equal("http://home.example/", b.Config.GetStr("HomePage"));
            Assert.Equal("NewTab", b.Config.GetStr("Behavior_Open"));
        }

        [Fact]
        public void NewTabModeSurvivesARestart()
        {
            Settings(f =>
            {
                Page(f, 0);
                // radioButton2 is the default new-tab choice; choosing radioButton3 with a URL in
                // textBox1 makes new tabs open that URL, as the final assertion shows.
                Assert.True(Find<RadioButton>(f, "radioButton2").Checked);
                Find<RadioButton>(f, "radioButton3").Checked = true;
                Find<TextBox>(f, "textBox1").Text = "http://any.example/";
                Press(f, "OKbutton");
            });
            // Exit comes before the next Browser is built, so the choice is written out and read
            // back in, which proves it persisted.
            b.Exit();
            b = new Browser();
            Settings(f =>
            {
                Page(f, 0);
                Assert.True(Find<RadioButton>(f, "radioButton3").Checked);
                Assert.Equal("http://any.example/", Find<TextBox>(f, "textBox1").Text);
                Press(f, "Cancelbutton");
            });
            b.Click("menuNewTabToolStripMenuItem");
            // Engine.Calls records navigation requests; the last one shows that the new tab went
            // to the saved URL.
            Assert.Equal("Go http://any.example/", Engine.Calls.Last());
        }

        [Fact]
        public void GeneralPageLoadsTheHomePageAndProvidersWithoutANewTabMode()
        {
            b.Exit();
            string file = System.IO.Path.Combine(Browser.Dir, "SWBCore2.config");
            // Drops every line mentioning NewTabOpenMode from the file that Exit wrote, so the
            // next Browser starts without that key; the General page must still load the home page
            // and the providers.
            System.IO.File.WriteAllLines(file, System.IO.File.ReadAllLines(file).Where(l => !l.Contains("NewTabOpenMode")));
            b = new Browser();
            Settings(f =>
            {
                Page(f, 0);
                Assert.Equal("http://www.google.com", Find<TextBox>(f, "textBox2").Text);
                Assert.Equal(new[] { "Google", "Yahoo! Japan" }, InPage<ListBox>(0, "listBox1").Items.Cast<string>());
                Press(f, "Cancelbutton");
            });
        }

        static T InPage<T>(int page, string name) where T : Control
        {
            // Reads the control from the page object in ConfigurationManagerBase.propsheet rather
            // than from the form, so it works for pages not currently placed in the form.
            return (T)((Control)ConfigurationManagerBase.propsheet[page]).Controls.Find(name, true)[0];
        }

        [Fact]
        public void SearchProvidersAreCheckedRemovedAfterAskingAndChosen()
        {
            Settings(f =>
            {
                Page(f, 0);
                var list = InPage<ListBox>(0, "listBox1");
                // None of the next four adds changes the list: empty fields, an ftp address, a
                // query without {0} and the existing name Google are each refused, as the
                // assertion after them shows.
                Press(f, "btAddSearchProvider");
                Find<TextBox>(f, "tbSearchName").Text = "Good";
                Find<TextBox>(f, "tbSearchQuery").Text = "ftp://good.example/?q={0}";
                Press(f, "btAddSearchProvider");
                Find<TextBox>(f, "tbSearchQuery").Text = "http://good.example/?q=";
                Press(f, "btAddSearchProvider");
                Find<TextBox>(f, "tbSearchName").Text = "Google";
                Find<TextBox>(f, "tbSearchQuery").Text = "http://good.example/?q={0}";
                Press(f, "btAddSearchProvider");
                Assert.Equal(new[] { "Google", "Yahoo! Japan" }, list.Items.Cast<string>());
                Find<TextBox>(f, "tbSearchName").Text = "Good";
                Press(f, "btAddSearchProvider");
                Assert.Equal(new[] { "Google", "Yahoo! Japan", "Good" }, list.Items.Cast<string>());
                list.SelectedIndex = 1;
                // Removal asks first: the last two replies, No then Yes, leave all three entries
                // on the first press and remove the selected Yahoo! Japan entry on the second.
                Press(f, "btRemoveSearchProvider");
                Assert.Equal(3, list.Items.Count);
                Press(f, "btRemoveSearchProvider");
                Assert.Equal(new[] { "Google", "Good" }, list.Items.Cast<string>());
                // The entry selected when OK is pressed becomes the active provider, and Config
                // stores its query template rather than its name.
                list.SelectedIndex = 1;
                Press(f, "OKbutton");
            }, Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK), Modal.Reply(DialogResult.OK),
               Modal.Reply(DialogResult.No), Modal.Reply(DialogResult.Yes));
            Assert.Equal("http://good.example/?q={0}", b.Config.GetStr("EnableSearchProvider"));

            b.Exit();
            b = new Browser();
            b.Item<ToolStripTextBox>("tbSearch").Text = "mono";
            b.Click("btSearch");
            Assert.Equal("Go http://good.example/?q=mono", Engine.Calls.Last());
            Settings(f =>
            {
                Page(f, 0);
                Assert.Equal(new[] { "Google", "Good" }, InPage<ListBox>(0, "listBox1").Items.Cast<string>());
                // The active provider is shown as the selected entry when the dialog reopens.
                Assert.Equal("Good", InPage<ListBox>(0, "listBox1").SelectedItem);
                Press(f, "Cancelbutton");
            });
        }

        [Fact]
        public void LanguageSwitchesEveryOpenScreenAtOnce()
        {
            Settings(f =>
            {
                Page(f, 2);
                var combo = InPage<ComboBox>(2, "comboBox1");
                // Sorted before comparing, so the check does not depend on the order in which the
                // combo box lists languages.
                Assert.Equal(new[] { "English", "Japanese" }, combo.Items.Cast<string>().OrderBy(x => x));
                Assert.Equal("Japanese", combo.SelectedItem);
                combo.SelectedItem = "English";
                // Apply alone relabels the open dialog before OK, including pages other than the
                // one shown.
                Press(f, "Applybutton");
                Assert.Equal("Settings", f.Text);
                Assert.Equal("Cancel", Find<Button>(f, "Cancelbutton").Text);
                Assert.Equal("Display language", InPage<GroupBox>(2, "groupBox1").Text);
                Assert.Equal("Open a blank page", InPage<RadioButton>(0, "radioButton1").Text);
                Assert.Equal("Open in the current tab", InPage<RadioButton>(1, "rbCurrent").Text);
                Press(f, "OKbutton");
            });
            // The main menu, the plugin info form, the existing tab title and the bookmark menu
            // are all relabelled without a restart.
            Assert.Equal("&File", b.Item<ToolStripMenuItem>("menuBrowserToolStripMenuItem").Text);
            Assert.Equal("Plugin info", b.Form.frmPlgInfo.Text);
            Assert.Equal("Untitled page", b.Tabs.SelectedTab.Text);
            Assert.Equal("Add bookmark", b.Item<ToolStripMenuItem>("menuBookmarkToolStripMenuItem").DropDownItems[0].Text);
            // Dialogs opened after the switch also come up in English.
            Modal.Run(() => b.Item<ToolStripMenuItem>("menuBookmarkToolStripMenuItem").DropDownItems[0].PerformClick(), f =>
            {
                Assert.Equal("Edit bookmark", f.Text);
                Press(f, "Cancelbutton");
            });

            b.Exit();
            b = new Browser();
            // English remains after a restart, so the language choice was saved.
            Assert.Equal("&File", b.Item<ToolStripMenuItem>("menuBrowserToolStripMenuItem").Text);
            Assert.Equal("Add bookmark", b.Item<ToolStripMenuItem>("menuBookmarkToolStripMenuItem").DropDownItems[0].Text);
        }

        /// <summary>
        /// Minimal property sheet that counts Load and Commit calls and reports its control Name as
        /// the sheet name; Load is declared new because UserControl already has a member named
        /// Load.
        /// </summary>
        class Sheet : UserControl, ISWBPropertySheet
        {
            public int Loads, Commits;

            public string GetPropertySheetName()
            {
                return Name;
            }

            public void Commit()
            {
                Commits++;
            }

            public new void Load()
            {
                Loads++;
            }
        }

        [Fact]
        public void ConfigDialogShowsPagesByTitleAndCommitsThemAll()
        {
            // Built directly instead of through the menu, so the test controls which sheets are
            // added.
            var config = new Config(b.Form);
            Sheet one = new Sheet(), two = new Sheet();
            config.AddPropertySheet(one, "One");
            config.AddPropertySheet(two, "Two");
            // Adding a second sheet under an existing title throws ArgumentException.
            Assert.Throws<ArgumentException>(() => config.AddPropertySheet(new Sheet(), "One"));
            Modal.Run(() => config.ShowDialog(), f =>
            {
                Assert.Equal("設定", f.Text);
                Assert.Equal("One", one.Parent.Text);
                // A sheet gets a parent only once its page is selected: two has none until page 1
                // is chosen.
                Assert.Null(two.Parent);
                Page(f, 1);
                Assert.Equal("Two", two.Parent.Text);
                Press(f, "Applybutton");
                Press(f, "Cancelbutton");
            });
            // Each sheet is loaded once per showing, and Apply committed both before Cancel, which
            // commits nothing more, leaving every count at 1.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { one.Loads, two.Loads, one.Commits, two.Commits });
            Modal.Run(() => config.ShowDialog(), f => Press(f, "OKbutton"));
            // A second showing loads each sheet again and OK commits both, bringing every count to
            // 2.
            Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { one.Loads, two.Loads, one.Commits, two.Commits });
        }
    }
}
