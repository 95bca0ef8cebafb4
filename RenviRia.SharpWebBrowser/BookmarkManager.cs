using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// Builds the Bookmark menu and runs its commands. The bookmarks are kept by SWB_Setting and
    /// saved to Bookmark.config in the start-up folder.
    /// </summary>
    public class BookmarkManager : ISWBModules
    {
        private SWB_Setting setting;
        private ILangMgr lnsel;
        private IMainControl main;

        /// <summary>
        /// Raised after every change, so that the menu is built again.
        /// </summary>
        public event BookmarKItemChangedEventHandler BookmarkItemChanged;

        public BookmarkManager(string path, ILangMgr lnsel, IMainControl main)
        {
            this.lnsel = lnsel;
            this.main = main;
            // The menu is built again in the new language.
            lnsel.AppendDelegate(new LmgrAppender(OnChanged));
            setting = new SWB_Setting(path);
            // LoadSettings opens SWBCore.config, which SaveSettings writes beside Bookmark.config.
            if (File.Exists(path + "\\SWBCore.config"))
                setting.LoadSettings();
        }

        public Dictionary<int, BookmarkItem> GetBookmarkList()
        {
            return setting.GetURIList();
        }

        public void Save()
        {
            setting.SaveSettings();
        }

        /// <summary>
        /// The items of the Bookmark menu: add, create folder, then the folders and bookmarks of
        /// the root.
        /// </summary>
        public ToolStripItem[] GetMenu(MenuStrip menu)
        {
            var items = new List<ToolStripItem>();
            items.Add(new ToolStripMenuItem(lnsel.Get("MenuBookmarkAdd.Text"), null,
                delegate { addBookmarkMenu_Click(string.Empty, string.Empty); }));
            items.Add(new ToolStripMenuItem(lnsel.Get("createFolderText"), null, createFolder_Click));
            items.AddRange(GetItems("/"));
            return items.ToArray();
        }

        /// <summary>
        /// The entries of one folder; a folder holds its own entries, then edit and remove.
        /// </summary>
        private List<ToolStripItem> GetItems(string folder)
        {
            var items = new List<ToolStripItem>();
            foreach (KeyValuePair<int, BookmarkItem> pair in setting.GetURIList())
            {
                if (pair.Value.Folder != folder)
                    continue;
                var menuItem = new DropDownItemWithID(pair.Key);
                menuItem.Text = pair.Value.Name;
                if (pair.Value.Type == BookmarkItemBase.BookmarkItemType.Folder)
                {
                    menuItem.DropDownItems.AddRange(GetItems(FolderPath(pair.Value)).ToArray());
                    menuItem.DropDownItems.Add(lnsel.Get("editFolderText"), null, editFolder_Click);
                    menuItem.DropDownItems.Add(lnsel.Get("removeFolderText"), null, removeFolder_Click);
                }
                else
                {
                    menuItem.DropDownItems.Add(lnsel.Get("strOpenBookmarkDropDown"), null, open_Click);
                    menuItem.DropDownItems.Add(lnsel.Get("strEditBookmarkDropDown"), null, edit_Click);
                    menuItem.DropDownItems.Add(lnsel.Get("strRemoveBookmarkDropDown"), null, remove_Click);
                }
                items.Add(menuItem);
            }
            if (items.Count == 0)
                items.Add(new ToolStripMenuItem(lnsel.Get("strNoItem")) { Enabled = false });
            return items;
        }

        /// <summary>
        /// A folder's own path, as its entries store it in Folder: "/etc", "/etc/sub".
        /// </summary>
        private static string FolderPath(BookmarkItem folder)
        {
            return folder.Folder == "/" ? "/" + folder.Name : folder.Folder + "/" + folder.Name;
        }

        /// <summary>
        /// The ID of the bookmark or folder whose drop-down holds the clicked command.
        /// </summary>
        private static int OwnerID(object sender)
        {
            return ((DropDownItemWithID)((ToolStripItem)sender).OwnerItem).ID;
        }

        private void OnChanged()
        {
            if (BookmarkItemChanged != null)
                BookmarkItemChanged();
        }

        public void addBookmarkMenu_Click(string title, string url)
        {
            var item = new BookmarkItem(title, url);
            var dialog = new EditDialog(this, lnsel);
            dialog.ShowDialog(item, EditDialog.EditMode.Add);
            if (dialog.DialogResult == DialogResult.OK)
            {
                setting.AddBookmark(item);
                OnChanged();
            }
        }

        private void createFolder_Click(object sender, EventArgs e)
        {
            var item = new BookmarkItem(string.Empty, string.Empty, "/", BookmarkItemBase.BookmarkItemType.Folder);
            var dialog = new EditFolder(this, lnsel);
            dialog.ShowDialog(item, EditFolder.EditMode.Add);
            if (dialog.DialogResult == DialogResult.OK)
            {
                setting.AddBookmark(item);
                OnChanged();
            }
        }

        private void open_Click(object sender, EventArgs e)
        {
            main.WB_Navigate(setting.GetURI(OwnerID(sender)).Uri);
        }

        private void edit_Click(object sender, EventArgs e)
        {
            int id = OwnerID(sender);
            var dialog = new EditDialog(this, lnsel);
            dialog.ShowDialog(setting.GetURI(id), EditDialog.EditMode.Modify);
            if (dialog.DialogResult == DialogResult.OK)
            {
                setting.SetBookmark(id, dialog.item);
                OnChanged();
            }
        }

        private void remove_Click(object sender, EventArgs e)
        {
            Remove(sender, "strRemoveConfirm", setting.RemoveBookmarkItem);
        }

        private void editFolder_Click(object sender, EventArgs e)
        {
            int id = OwnerID(sender);
            var dialog = new EditFolder(this, lnsel);
            dialog.ShowDialog(setting.GetURI(id), EditFolder.EditMode.Modify);
            if (dialog.DialogResult == DialogResult.OK)
            {
                // The folder's bookmarks move from its old path to the new one.
                setting.ChangeFolderInfo(dialog.oldFolder, dialog.item);
                setting.SetBookmark(id, dialog.item);
                OnChanged();
            }
        }

        private void removeFolder_Click(object sender, EventArgs e)
        {
            Remove(sender, "strFolderRemoveConfirm", setting.RemoveBookmarkFolder);
        }

        /// <summary>
        /// Removes the entry after a Yes to the confirm, whose {0} takes its name.
        /// </summary>
        private void Remove(object sender, string confirm, Action<BookmarkItem> remove)
        {
            BookmarkItem item = setting.GetURI(OwnerID(sender));
            if (MessageBox.Show(string.Format(lnsel.Get(confirm), item.Name), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                remove(item);
                OnChanged();
            }
        }

        public string[] GetVersion()
        {
            var asm = Assembly.GetExecutingAssembly();
            return new[] { GetType().Name, asm.GetName().Version.ToString(), "tortato", asm.ManifestModule.Name };
        }
    }
}
