/*
 * Two test classes. HelpTests opens the version and plugin information dialogs from the main
 * form's menu and reads what they show. LibraryTests builds the configuration, language, settings
 * and plugin classes directly on the tests' folder, with no Browser at all. Its constructor only
 * deletes the config files, so every manager a test creates starts from defaults. A save is
 * checked by creating a new instance on the same folder and reading the value back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using RenviRia.SharpWebBrowser.Plugin_Connecter;
using Xunit;

namespace SharpWebBrowser.Tests
{
    public class HelpTests : IDisposable
    {
        Browser b;

        public HelpTests()
        {
            // Deletes the config files before the form starts, so the dialogs see default
            // settings.
            Browser.Clean();
            b = new Browser();
        }

        public void Dispose()
        {
            b.Dispose();
        }

        [Fact]
        public void VersionInfoShowsTheProgramAndTheMachine()
        {
            Modal.Run(() => b.Click("menuVerInfoToolStripMenuItem"), f =>
            {
                // The version dialog holds a single TextBox, and each part must appear somewhere
                // in its text.
                string text = f.Controls.OfType<TextBox>().Single().Text;
                // The build date comes from the write time of the assembly file.
                foreach (string part in new[] { "SharpWebBrowser 1.0.0\r\nBranch : trunk",
                                                "Build Date : " + File.GetLastWriteTime(typeof(MainForm).Assembly.Location),
                                                "File Location : ", "Windows Version : ", "Total Physical Memory : ", "Total Virtual Memory : " })
                    Assert.Contains(part, text);
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void PluginInfoListsEveryModule()
        {
            Modal.Run(() => b.Click("menuPlgInfoToolStripMenuItem"), f =>
            {
                Assert.Equal("プラグイン情報", f.Text);
                // Each row is its sub-item texts joined with " | ", so the four columns read name
                // | version | author | file.
                var rows = f.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                            .Select(i => string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
                Assert.Equal(new[] {
                    "SharpWebBrowser Core | 1.0.0 | example-dev | SharpWebBrowser.exe",
                    "SharpWebBrowser.exe | 1.0.0.0 | tortato | SharpWebBrowser.exe",
                    "SharpWebBrowser.exe | 1.0.0.0 | tortato | SharpWebBrowser.exe",
                    "BookmarkManager | 1.0.0.0 | tortato | SharpWebBrowser.exe",
                    "WebBrowserController | 1.0.0.0 | tortato | SharpWebBrowser.exe" }, rows);
                ((Button)f.AcceptButton).PerformClick();
            });
        }
    }

    public class LibraryTests
    {
        static readonly string Dir = Browser.Dir;

        public LibraryTests()
        {
            // No Browser is built, so only the files on disk are reset between tests.
            Browser.Clean();
        }

        [Fact]
        public void ConfigurationManagerGettersConvertAndMissingKeysGiveDefaults()
        {
            var cm = new ConfigurationManager(Dir);
            // A fresh manager has IsFirstRun true, reachable both by index 0 and by key.
            Assert.True(cm.GetBool(0));
            Assert.True(cm.GetBool("IsFirstRun"));
            cm.Set("n", "42");
            cm.Add("flag", "1");
            // Add refuses a key that already exists and leaves its value, which is why "n" still
            // reads 42.
            Assert.False(cm.Add("n", "7"));
            Assert.Equal(42, cm.GetInt32("n"));
            // GetObj converts to the type asked for, here the string "42" to the int 42.
            Assert.Equal(42, cm.GetObj("n", typeof(int)));
            Assert.Equal("42", cm.GetStr("n"));
            Assert.True(cm.GetBool("flag"));
            Assert.Equal(string.Empty, cm.GetStr("flag"));
            // Each of "0", "false" and "False" reads as false.
            foreach (string text in new[] { "0", "false", "False" })
            {
                cm.Set("flag", text);
                Assert.False(cm.GetBool("flag"));
            }
            cm.Set("flag", "yes");
            // Text outside the known forms throws rather than reading as false.
            Assert.Throws<InvalidCastException>(() => cm.GetBool("flag"));

            Assert.Null(cm.Get("missing"));
            Assert.Equal(string.Empty, cm.GetStr("missing"));
            // A missing key gives these defaults: null, the empty string, -1 and false.
            Assert.Equal(-1, cm.GetInt32("missing"));
            Assert.False(cm.GetBool("missing"));
            Assert.False(cm.ChangeIndex("missing", "other"));
            // ChangeIndex renames a key and keeps its value, and SolveIndex finds the key by its
            // value: "42" gives "m".
            Assert.True(cm.ChangeIndex("n", "m"));
            Assert.Equal("m", cm.SolveIndex("42"));
            Assert.True(cm.Remove("m"));
            Assert.False(cm.IsContains("m"));
        }

        [Fact]
        public void ReadOnlyManagerRefusesChangesAndCurrent2ReadOnlyCopiesMemory()
        {
            var cm = new ConfigurationManager(Dir);
            cm.Set("HomePage", "http://home.example/");
            // The second argument makes the manager read-only, so every change throws
            // ReadOnlyException.
            var ro = new ConfigurationManager(Dir, true);
            Assert.Throws<ReadOnlyException>(() => ro.Add("a", 1));
            Assert.Throws<ReadOnlyException>(() => ro.Set("a", 1));
            Assert.Throws<ReadOnlyException>(() => ro.Remove("IsFirstRun"));
            // The copy takes cm's values from memory, including HomePage, which was never saved.
            ConfigurationManager copy = cm.Current2ReadOnly();
            Assert.Equal("http://home.example/", copy.GetStr("HomePage"));
            // A new manager reads only the file, so the unsaved HomePage is absent.
            Assert.False(new ConfigurationManager(Dir).IsContains("HomePage"));
        }

        [Fact]
        public void SavedValuesLoadAgainWithTheirKinds()
        {
            var cm = new ConfigurationManager(Dir);
            cm.Set("WindowState", FormWindowState.Maximized);
            cm.Set("WindowWidth", 800);
            // '<' and '&' must survive the save and load round trip.
            cm.Set("Name", "a < b & c");
            Assert.True(cm.Save());
            var again = new ConfigurationManager(Dir);
            // Get returns the enum itself, not its text.
            Assert.Equal(FormWindowState.Maximized, again.Get("WindowState"));
            Assert.Equal(800, again.GetInt32("WindowWidth"));
            Assert.Equal("a < b & c", again.GetStr("Name"));
            // The three keys set plus one key present by default.
            Assert.Equal(4, again.Count);
        }

        [Fact]
        public void NewTabModeSurvivesSaveAndLoadUnderEveryName()
        {
            foreach (object mode in new object[] { TabOpenMode.Blank, TabOpenMode.Homepage, TabOpenMode.SpecifyAddress, "eDefaultConfig" })
            {
                var cm = new ConfigurationManager(Dir);
                cm.Set("NewTabOpenMode", mode);
                cm.Save();
                // The name "eDefaultConfig" loads as Homepage, and the enum values load as
                // themselves.
                TabOpenMode expected = mode is string ? TabOpenMode.Homepage : (TabOpenMode)mode;
                Assert.Equal(expected, new ConfigurationManager(Dir).GetObj("NewTabOpenMode", typeof(TabOpenMode)));
                // Get without a type also returns the enum.
                Assert.Equal(expected, new ConfigurationManager(Dir).Get("NewTabOpenMode"));
            }
        }

        [Fact]
        public void XmlSerializerManagerWritesAndReadsItsDictionaryInsideTheRoot()
        {
            // Deleted first, so Load starts from an empty dictionary and Get gives null.
            File.Delete(Path.Combine(Dir, "Serialized.config"));
            // The file name is joined to the folder as given, and "Root" names the XML root
            // element.
            var cm = new ConfigurationManagerWithXmlSerializer(Dir, "\\Serialized.config", "Root");
            cm.Load();
            Assert.Null(cm.Get("text"));
            cm.Set("text", "abc");
            cm.Set("number", 3);
            cm.Save();
            // The serialized form puts each entry inside the root as an item holding a key
            // element.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?><Root><item><key><string>text</string>",
                              File.ReadAllText(Path.Combine(Dir, "Serialized.config")));
            var again = new ConfigurationManagerWithXmlSerializer(Dir, "\\Serialized.config", "Root");
            again.Load();
            Assert.Equal("abc", again.GetStr("text"));
            Assert.Equal(3, again.GetInt32("number"));
            // A different root name makes Load throw XmlException on the same file.
            Assert.Throws<System.Xml.XmlException>(() => new ConfigurationManagerWithXmlSerializer(Dir, "\\Serialized.config", "Other").Load());
        }

        [Fact]
        public void LanguageManagerFallsBackToTheKey()
        {
            var cm = new ConfigurationManager(Dir);
            cm.Set("Language", "English");
            // The language comes from the manager's "Language" setting.
            var lm = new LanguageManager(Dir, cm);
            // A known key gets its English text.
            Assert.Equal("Settings", lm.Get("ConfigurationManager_FormName"));
            // An unknown key comes back unchanged.
            Assert.Equal("NoSuchKey", lm.Get("NoSuchKey"));
            Assert.Equal(2, lm.GetConfFiles().Length);
        }

        [Fact]
        public void SwbSettingConvertsValuesAndSavesThem()
        {
            var s = new SWB_Setting(Dir);
            // Values are given as strings and converted on load, e.g. "Maximized" to the enum and
            // "42" to an int.
            s.AddValue("WindowState", "Maximized");
            s.AddValue("NewTabOpenMode", "any");
            s.AddValue("On", "True");
            s.AddValue("Off", "False");
            s.AddValue("Count", "42");
            s.AddValue("Text", "abc1");
            // "1.5" and "99999999999", which is beyond Int32, stay strings.
            s.AddValue("Version", "1.5");
            s.AddValue("Big", "99999999999");
            s.AddBookmark("One", "http://one.example/");
            // A missing key throws exactly Exception, not a subclass.
            Assert.Throws<Exception>(() => s.GetValue("missing"));
            s.SaveSettings();

            var again = new SWB_Setting(Dir);
            again.LoadSettings();
            Assert.Equal(FormWindowState.Maximized, again.GetValue("WindowState"));
            Assert.Equal(TabOpenMode.any, again.GetValue("NewTabOpenMode"));
            Assert.Equal(true, again.GetValue("On"));
            Assert.Equal(false, again.GetValue("Off"));
            Assert.Equal(42, again.GetValue("Count"));
            Assert.Equal("abc1", again.GetValue("Text"));
            Assert.Equal("1.5", again.GetValue("Version"));
            Assert.Equal("99999999999", again.GetValue("Big"));
            // GetURI takes an integer key, and the first bookmark is 0.
            Assert.Equal("http://one.example/", again.GetURI(0).Uri);
        }

        [Fact]
        public void SwbSettingBookmarkKeysStayContiguous()
        {
            var s = new SWB_Setting(Dir);
            s.AddBookmark(new BookmarkItem("Work", "", "/", BookmarkItemBase.BookmarkItemType.Folder));
            s.AddBookmark(new BookmarkItem("Sub", "", "/Work", BookmarkItemBase.BookmarkItemType.Folder));
            s.AddBookmark(new BookmarkItem("A", "http://a.example/", "/Work", BookmarkItemBase.BookmarkItemType.Item));
            s.AddBookmark(new BookmarkItem("B", "http://b.example/", "/Work/Sub", BookmarkItemBase.BookmarkItemType.Item));
            s.AddBookmark("Top", "http://top.example/");
            // A null name adds nothing, so the keys stay 0 to 4 for Work, Sub, A, B and Top.
            s.AddBookmark(null, "http://ignored.example/");

            // SetBookmark finds an entry by its old name, then changes both its name and its URI.
            s.SetBookmark("Top", "Top2", "http://top2.example/");
            Assert.Equal("http://top2.example/", s.GetURI("Top2").Uri);

            BookmarkItem work = s.GetURI("Work");
            work.Name = "Job";
            // Renaming the folder moves every path under it: "/Work/Sub" becomes "/Job/Sub".
            s.ChangeFolderInfo("/Work", work);
            Assert.Equal(new[] { "/", "/Job", "/Job", "/Job/Sub", "/" }, s.GetURIList().Values.Select(i => i.Folder));

            s.RemoveBookmarkItem(s.GetURI("A"));
            // Removing "A" at key 2 renumbers the rest, so the keys stay 0 to 3.
            Assert.Equal(new[] { 0, 1, 2, 3 }, s.GetURIList().Keys);
            // Removing a folder also removes its subfolder and all they hold, leaving "Top2" alone
            // at key 0.
            s.RemoveBookmarkFolder(s.GetURI("Job"));
            Assert.Equal(new[] { "Top2" }, s.GetURIList().Values.Select(i => i.Name));
            Assert.Equal(new[] { 0 }, s.GetURIList().Keys);
            s.AddBookmark("Next", "http://next.example/");
            // The next added bookmark takes the next free key, 1.
            Assert.Equal("Next", s.GetURI(1).Name);

            s.AddBookmark(new BookmarkItem("Many", "", "/", BookmarkItemBase.BookmarkItemType.Folder));
            // 130 entries in one folder, all of them removed with it.
            for (int i = 0; i < 130; i++)
                s.AddBookmark(new BookmarkItem("M" + i, "http://m.example/", "/Many", BookmarkItemBase.BookmarkItemType.Item));
            s.RemoveBookmarkFolder(s.GetURI("Many"));
            Assert.Equal(new[] { "Top2", "Next" }, s.GetURIList().Values.Select(i => i.Name));
        }

        [Fact]
        public void PluginsRefuseTheConnectersKeys()
        {
            var connecterKey = new Guid("{00000000-0000-0000-0000-000000000001}");
            // Constructing with this key throws.
            Assert.Throws<Exception>(() => new LanguageSelecter(Dir, connecterKey, this));

            var twitter = new SWB_TwitterAPI(connecterKey, this);
            // A plugin built with this key isn't authenticated, and GuidAuth rejects another key.
            Assert.Null(Private.Get<object>(twitter, "authenticatedClass"));
            Assert.False(twitter.GuidAuth(new Guid("{00000000-0000-0000-0000-000000000003}")));

            var setting = new SWB_Setting(Dir);
            new TwitterAPI(setting);
            // A TwitterAPI built on settings without the key writes IsTwitterEnabled as false.
            Assert.Equal(false, setting.GetValue("IsTwitterEnabled"));

            setting.SetValue("IsTwitterEnabled", true);
            var connecter = new TwitterAPI(setting);
            // With the setting true, the connecter creates its plugin in the private "twitter"
            // field, unauthenticated and not initializing.
            var plugin = Private.Get<SWB_TwitterAPI>(connecter, "twitter");
            Assert.NotNull(plugin);
            Assert.Null(Private.Get<object>(plugin, "authenticatedClass"));
            Assert.False(Private.Get<bool>(plugin, "isInitializing"));
        }
    }
}
