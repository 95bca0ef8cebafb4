/*
 * Drives the bookmark menu through its dialogs, then checks both the menu tree and the list held
 * in the form's private "bm" field. Each test starts from deleted config files and a new Browser.
 * Entry walks the menu by item texts. Edit answers a modal edit dialog by choosing the target
 * folder in the dialog's tree by its path key, then filling the fields. Menu[0] opens the
 * add-bookmark dialog and Menu[1] the add-folder dialog, and the entries after them are folders
 * and bookmarks, each with its own submenu of commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using Xunit;

namespace SharpWebBrowser.Tests
{
    public class BookmarkTests : IDisposable
    {
        Browser b;

        public BookmarkTests()
        {
            // Config files are deleted before the form is built, so every test starts with no
            // saved bookmarks.
            Browser.Clean();
            b = new Browser();
        }

        public void Dispose()
        {
            // Browser.Dispose closes the form without saving, so nothing this test adds is loaded
            // by the next one.
            b.Dispose();
        }

        ToolStripItemCollection Menu
        {
            // Read through the form's private field on every access, and all items are kept, so
            // indices and counts match what the user sees.
            get { return b.Item<ToolStripMenuItem>("menuBookmarkToolStripMenuItem").DropDownItems; }
        }

        /// <summary>
        /// The menu entry at a path of texts, e.g. "etc", "sub", "Example".
        /// </summary>
        ToolStripMenuItem Entry(params string[] path)
        {
            // Each text picks one entry at the current level and then descends into its submenu,
            // e.g. "etc", "sub", "Deep" passes through two folders.
            ToolStripItemCollection items = Menu;
            ToolStripMenuItem entry = null;
            foreach (string text in path)
            {
                // Single throws when no entry or several entries at a level have the text, so a
                // missing or duplicate name fails the test here.
                entry = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = entry.DropDownItems;
            }
            // An empty path returns null, since the loop never runs.
            return entry;
        }

        string[] Texts(ToolStripItemCollection items)
        {
            // Cast keeps every item, not only menu items, so the array lines up with Menu.Count
            // and with indices into the collection.
            return items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Fills an edit dialog, chooses the folder by its key ("/" for the root) and clicks OK.
        /// </summary>
        static Action<Form> Edit(string folder, params string[] nameValues)
        {
            return f =>
            {
                // Find searches nested controls, and indexing [0] throws when the tree is absent,
                // which the catch in Modal.Run turns into a failed test.
                var tree = (TreeView)f.Controls.Find("treeView1", true)[0];
                // Tree nodes are found by their key, a full path such as "/etc/sub", so a folder
                // that doesn't exist yet makes this index throw.
                tree.SelectedNode = tree.Nodes.Find(folder, true)[0];
                // Fill runs only after the folder is chosen, so the OK click saves the entry into
                // that folder.
                Modal.Fill("OKbutton", nameValues)(f);
            };
        }

        void AddFolder(string name, string parent)
        {
            Modal.Run(() => Menu[1].PerformClick(), Edit(parent, "tbBMName", name));
        }

        void AddBookmark(string name, string uri, string folder)
        {
            Modal.Run(() => Menu[0].PerformClick(), Edit(folder, "tbBMName", name, "tbBMURI", uri));
        }

        /// <summary>
        /// Folder "etc" holding folder "sub" holding bookmark "Deep".
        /// </summary>
        void Nest()
        {
            // The order matters: each folder must exist before a later dialog can select it by
            // path.
            AddFolder("etc", "/");
            AddFolder("sub", "/etc");
            AddBookmark("Deep", "http://deep.example/", "/etc/sub");
        }

        [Fact]
        public void MenuAddsBookmarksOnlyOnOk()
        {
            // A new menu holds the two commands plus a single entry shown while there are no
            // bookmarks.
            Assert.Equal(new[] { "ブックマークに追加", "フォルダを作成", "(なし)" }, Texts(Menu));
            // Cancel with a typed name must add nothing, so the count stays at 3.
            Modal.Run(() => Menu[0].PerformClick(), Modal.Fill("Cancelbutton", "tbBMName", "Nothing"));
            Assert.Equal(3, Menu.Count);
            AddBookmark("Example", "http://example.org/", "/");
            // The first real bookmark takes the place of the no-bookmark entry.
            Assert.Equal(new[] { "ブックマークに追加", "フォルダを作成", "Example" }, Texts(Menu));
            // Later tests use these positions: 0 opens, 1 edits and 2 removes a bookmark.
            Assert.Equal(new[] { "開く", "編集", "削除" }, Texts(Entry("Example").DropDownItems));
        }

        [Fact]
        public void NestedFoldersHoldTheirBookmarksAndOpenThem()
        {
            Nest();
            // A folder's submenu lists its contents first, then two folder commands, so their
            // indices move as content is added.
            Assert.Equal(new[] { "sub", "フォルダを編集", "フォルダを削除" }, Texts(Entry("etc").DropDownItems));
            Assert.Equal(new[] { "Deep", "フォルダを編集", "フォルダを削除" }, Texts(Entry("etc", "sub").DropDownItems));
            // Calls made while building the tree are dropped, so only the open command's
            // navigation is checked.
            Engine.Calls.Clear();
            Entry("etc", "sub", "Deep").DropDownItems[0].PerformClick();
            Assert.Equal(new[] { "Go http://deep.example/" }, Engine.Calls);
        }

        [Fact]
        public void EditingABookmarkInANestedFolderKeepsItThere()
        {
            Nest();
            // Index 1 of a bookmark is its edit command; the dialog comes up without the folder
            // tree choice being changed.
            Modal.Run(() => Entry("etc", "sub", "Deep").DropDownItems[1].PerformClick(),
                      Modal.Fill("OKbutton", "tbBMName", "Deeper", "tbBMURI", "http://deeper.example/"));
            // Single fails if the rename left the old entry or made two.
            BookmarkItem item = Private.Get<BookmarkManager>(b.Form, "bm").GetBookmarkList().Values.Single(i => i.Name == "Deeper");
            Assert.Equal("/etc/sub", item.Folder);
            Assert.Equal("http://deeper.example/", item.Uri);
            Assert.NotNull(Entry("etc", "sub", "Deeper"));
        }

        [Fact]
        public void RemovingAsksFirst()
        {
            Nest();
            AddBookmark("Top", "http://top.example/", "/");
            Modal.Run(() => Entry("Top").DropDownItems[2].PerformClick(), Modal.Reply(DialogResult.No));
            Modal.Run(() => Entry("etc").DropDownItems[2].PerformClick(), Modal.Reply(DialogResult.No));
            // Both No answers left everything: two commands plus "etc" and "Top".
            Assert.Equal(4, Menu.Count);
            Modal.Run(() => Entry("Top").DropDownItems[2].PerformClick(), Modal.Reply(DialogResult.Yes));
            // Removing "etc" also removes "sub" and "Deep" inside it, so the list ends empty and
            // the no-bookmark entry comes back.
            Modal.Run(() => Entry("etc").DropDownItems[2].PerformClick(), Modal.Reply(DialogResult.Yes));
            Assert.Equal(new[] { "ブックマークに追加", "フォルダを作成", "(なし)" }, Texts(Menu));
            Assert.Empty(Private.Get<BookmarkManager>(b.Form, "bm").GetBookmarkList());
        }

        [Fact]
        public void RenamedFolderTakesItsBookmarksAlong()
        {
            Nest();
            AddBookmark("Near", "http://near.example/", "/etc");
            AddFolder("deeper", "/etc/sub");
            // Here "etc" holds "sub" and "Near", so index 2 is its edit command rather than its
            // remove command as in RemovingAsksFirst.
            Modal.Run(() => Entry("etc").DropDownItems[2].PerformClick(), Modal.Fill("OKbutton", "tbBMName", "misc"));
            // The renamed folder keeps its contents in the order they were added: the folder "sub"
            // before the later bookmark "Near".
            Assert.Equal(new[] { "sub", "Near", "フォルダを編集", "フォルダを削除" }, Texts(Entry("misc").DropDownItems));
            Assert.NotNull(Entry("misc", "sub", "Deep"));
            Modal.Run(() => Entry("misc", "sub", "deeper").DropDownItems[1].PerformClick(), Modal.Fill("OKbutton", "tbBMName", "deepest"));
            // The nested folder's rename also keeps the order of creation, "Deep" first.
            Assert.Equal(new[] { "Deep", "deepest", "フォルダを編集", "フォルダを削除" }, Texts(Entry("misc", "sub").DropDownItems));
        }

        [Fact]
        public void BookmarksAreSavedOnExitAndLoadedOnStart()
        {
            AddFolder("etc", "/");
            AddBookmark("Near", "http://near.example/", "/etc");
            // Exit answers the confirm with OK, which saves; the new Browser then loads the saved
            // files from the same folder.
            b.Exit();
            b = new Browser();
            Assert.Equal(new[] { "ブックマークに追加", "フォルダを作成", "etc" }, Texts(Menu));
            // Keys follow the order of adding: folder "etc" is 0 and "Near" is 1.
            Assert.Equal("http://near.example/", Private.Get<BookmarkManager>(b.Form, "bm").GetBookmarkList()[1].Uri);
            Assert.NotNull(Entry("etc", "Near"));
        }
    }
}
