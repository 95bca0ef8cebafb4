/*
 * A modal dialog for naming a bookmark folder and choosing its parent folder in a tree built from
 * the bookmark manager's folders. ShowDialog(item, mode) records the item's original name and
 * parent, then shows the form. Its Load handler rebuilds the tree and preselects the item's
 * parent. On OK, the chosen name and parent are written back into the same item. DialogResult
 * tells the caller whether anything changed. Callers must use the two-argument ShowDialog, because
 * the Load handler and the OK handler both read the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser {
    public class EditFolder : Form {
        public enum EditMode {
            Add,
            Modify
        }
        /// <summary>
        /// Full path of the folder being edited, e.g. Folder "/etc" and Name "hoge" give
        /// "/etc/hoge", while a root-level "hoge" gives "/hoge".
        /// </summary>
        public string oldFolder;
        private string oldName;
        public string oldPath;
        private EditMode editMode = EditMode.Add;
        public BookmarkItem item;
        private BookmarkManager bm;
        private string strBookmarkRoot;

        private Button OKbutton;
        private Button Cancelbutton;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbBMName;
        private Label lbBookmarkEdit;
        private Label lbBMFolder;
        private TreeView treeView1;
        private System.ComponentModel.IContainer components = null;

        public EditFolder(BookmarkManager bmgr, ILangMgr lnsel) {
            InitializeComponent();
            bm = bmgr;
            // "/" makes TreeNode.FullPath use the same separator as stored folder paths, which the
            // Modify branch of the OK handler relies on.
            treeView1.PathSeparator = "/";
            treeView1.HideSelection = false;
            // Subscribed after the designer's Load handler, so focus is set after the tree has
            // been rebuilt.
            Load += EditFolder_Load;

            // ここからロケール限定パート
            strBookmarkRoot = lnsel.Get("Core_BookmarkEdit_strBookmarkRoot");
            this.Text = lnsel.Get("Core_BookmarkEdit_Text");
            lbBookmarkEdit.Text = lnsel.Get("Core_BookmarkFolder_lbBookmarkEdit.Text");
            lbBMFolder.Text = lnsel.Get("Core_BookmarkEdit_lbBMFolder.Text");
            OKbutton.Text = lnsel.Get("Generic_OK");
            Cancelbutton.Text = lnsel.Get("Generic_Cancel");
            // ここまでロケール限定パート

            Init();
        }

#region Edit_Function
        private void EditFolder_Load(object sender, EventArgs e) {
            tbBMName.Focus();
        }
        /// <summary>
        /// 編集ダイアログの表示
        /// </summary>
        /// <param name="editItem">編集対象</param>
        /// <param name="mode">編集モード</param>
        public void ShowDialog(BookmarkItem edititem, EditMode mode) {
            // These fields must be set before the form loads, since the Load handler reads
            // item.Name and item.Folder.
            item = edititem;
            editMode = mode;
            oldFolder = item.Folder == "/" ? "/" + item.Name : item.Folder + "/" + item.Name;
            oldName = item.Name;
            oldPath = item.Folder;
            edititem.Extension = ".dir";
            ShowDialog();
        }

        private void Cancelbutton_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void OKbutton_Click(object sender, EventArgs e) {
            switch (editMode) {
            case EditMode.Add:
                // 追加モードだったら普通にそのまま実行
                DialogResult = DialogResult.OK;
                item.Name = tbBMName.Text;
                item.Uri = string.Empty;
                // A node's Name is its key, which is the folder's full path ("/" for the root), so
                // no conversion is needed.
                item.Folder = treeView1.SelectedNode.Name;
                break;
            case EditMode.Modify:
            default:
                item.Name = tbBMName.Text;
                item.Uri = string.Empty;     // Folderの場合は強制的に空扱いにする

                // Unlike Add, this uses the display texts, which equal the folder names below the
                // root label.
                string tmpFolder = treeView1.SelectedNode.FullPath;
                // FullPath joins node texts with "/", starting with the root label, so removing
                // the label from the start gives the parent path. Root "Bookmarks" with FullPath
                // "Bookmarks/etc" gives "/etc".
                tmpFolder = tmpFolder.Substring(strBookmarkRoot.Length);

                // A folder at the root has oldPath "/", but selecting the root gives tmpFolder "",
                // so that case never matches here and is settled further down.
                if (tmpFolder == oldPath) { // 親フォルダが変わっていない
                    if (item.Name == oldName) { // フォルダ名も変わっていない
                        // なにもすることはなし
                        DialogResult = DialogResult.Cancel;
                        Close();
                        break;
                    }
                } else {
                    // /etc/hogehoge/ --> /etc/のように「上部フォルダに移動した」時はTreeView上ではフォルダが消える
                    if (tmpFolder == oldPath + oldName || tmpFolder == oldPath + "/" + oldName) {    // /etc/hogehoge/ --> /etc/ に変更した場合
                        tmpFolder = oldPath;    // /etc/hogehoge/ --> /etc
                        item.Folder = tmpFolder;
                    } else {
                        // After this, the result is OK only if the parent or the name differs. For
                        // example, choosing the root for a root-level folder with the same name
                        // sets Folder to "/" again and yields Cancel.
                        if (tmpFolder == "") { // ルートにあるフォルダ直下の場合
                            item.Folder = "/";
                        } else {
                            item.Folder = tmpFolder;
                        }
                    }
                }
            
                // 戻り値
                if (item.Folder == oldPath && item.Name == oldName) {
                    // なんにも変わってない
                    DialogResult = DialogResult.Cancel;
                } else {
                    // 実戻り値
                    DialogResult = DialogResult.OK;
                }
                break;
            }

            // Runs for every path through the switch, including the unchanged case, which has
            // already closed the form.
            Close();
        }
#endregion

#region Browse_Select
        /// <summary>
        /// Runs before EditFolder_Load. Init is repeated here so the tree reflects the manager's
        /// current bookmarks when the dialog opens.
        /// </summary>
        private void BookmarkFolderDialog_Load(object sender, EventArgs e) {
            Init();
            tbBMName.Text = item.Name;
            // The root has key "/", and folder nodes are keyed by full path, so the item's parent
            // is found by searching keys recursively.
            TreeNode tmpNode = treeView1.Nodes["/"];
            if (item.Folder != "/")
                tmpNode = tmpNode.Nodes.Find(item.Folder, true).FirstOrDefault();

            treeView1.SelectedNode = tmpNode;
            if (treeView1.SelectedNode.Nodes.Count != 0)
                treeView1.SelectedNode.Expand();
        }
#endregion

#region Initialize
        /// <summary>
        /// Node keys are full paths ("/a", "/a/b") and node texts are folder names, and the other
        /// handlers depend on both.
        /// </summary>
        private void Init() {
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add("/", strBookmarkRoot);

            Dictionary<int, BookmarkItem> BookmarkList = bm.GetBookmarkList();
            var ParentNodes = new Dictionary<string, List<BookmarkItem>>();

            // Folder items are grouped by parent path, so each group can be attached under one
            // parent node.
            foreach (var BookmarkItem in BookmarkList.Values) {
                if (BookmarkItem.Type == BookmarkItemBase.BookmarkItemType.Folder) {
                    if (BookmarkItem.Folder == "/") {
                        if (!ParentNodes.ContainsKey("/"))
                            ParentNodes.Add("/", new List<BookmarkItem>());
                        ParentNodes["/"].Add(BookmarkItem);
                    } else {
                        if (!ParentNodes.ContainsKey(BookmarkItem.Folder))
                            ParentNodes.Add(BookmarkItem.Folder, new List<BookmarkItem>());
                        ParentNodes[BookmarkItem.Folder].Add(BookmarkItem);
                    }
                }
            }
            
            // A child can be visited before its parent exists. In that case the parent lookup
            // fails, the catch sets flag, and another pass runs. A pass in which every pending
            // node attaches ends the loop.
            bool flag = true;
            byte counter = 0;
            do {
                flag = false;
                foreach (string key in ParentNodes.Keys) {
                    foreach (BookmarkItem tmpB in ParentNodes[key]) {
                        if (key == "/") {
                            if (treeView1.Nodes.Find("/" + tmpB.Name, true).Count() == 0)
                                treeView1.Nodes["/"].Nodes.Add("/" + tmpB.Name, tmpB.Name);
                        } else {
                            if (treeView1.Nodes.Find(tmpB.Folder + "/" + tmpB.Name, true).Count() == 0) {
                                TreeNode tmpNode_parent = treeView1.Nodes["/"];
                                try {
                                    // The search starts below the root, which works because
                                    // root-level folders are handled by the branch above.
                                    if (tmpNode_parent.Nodes.Find(tmpB.Folder, true).Count() == 0)
                                        throw new InvalidOperationException();

                                    tmpNode_parent = tmpNode_parent.Nodes.Find(tmpB.Folder, true).First();
                                    tmpNode_parent.Nodes.Add(tmpB.Folder + "/" + tmpB.Name, tmpB.Name);
                                } catch {
                                    flag = true;
                                }
                            }
                        }
                    }
                }
                if (flag) counter++;
                // counter counts passes that still had an unattached folder. After 127 such
                // passes, for example when a parent folder never appears, the loop stops with a
                // message and a partial tree.
                if (counter == 127) {
                    MessageBox.Show("Failure Bookmark Foler Edit Dialog Initialize");
                    break;
                }
            } while (flag);
        }
#endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer wires the buttons and the folder-tree Load handler here. Setting
        /// CancelButton lets the Esc key trigger Cancelbutton.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "EditFolder";
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbBMName = new System.Windows.Forms.TextBox();
            this.lbBookmarkEdit = new System.Windows.Forms.Label();
            this.lbBMFolder = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(3, 3);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(74, 22);
            this.OKbutton.TabIndex = 0;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(83, 3);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 22);
            this.Cancelbutton.TabIndex = 1;
            this.Cancelbutton.Text = "Cancelbutton.Text";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.OKbutton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Cancelbutton, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(197, 193);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(161, 28);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tbBMName
            // 
            this.tbBMName.Location = new System.Drawing.Point(22, 24);
            this.tbBMName.Name = "tbBMName";
            this.tbBMName.Size = new System.Drawing.Size(333, 19);
            this.tbBMName.TabIndex = 5;
            // 
            // lbBookmarkEdit
            // 
            this.lbBookmarkEdit.AutoSize = true;
            this.lbBookmarkEdit.Location = new System.Drawing.Point(12, 9);
            this.lbBookmarkEdit.Name = "lbBookmarkEdit";
            this.lbBookmarkEdit.Size = new System.Drawing.Size(110, 12);
            this.lbBookmarkEdit.TabIndex = 6;
            this.lbBookmarkEdit.Text = "lbBookmarkEdit.Text";
            // 
            // lbBMFolder
            // 
            this.lbBMFolder.AutoSize = true;
            this.lbBMFolder.Location = new System.Drawing.Point(12, 52);
            this.lbBMFolder.Name = "lbBMFolder";
            this.lbBMFolder.Size = new System.Drawing.Size(88, 12);
            this.lbBMFolder.TabIndex = 9;
            this.lbBMFolder.Text = "lbBMFolder.Text";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(22, 67);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(333, 116);
            this.treeView1.TabIndex = 10;
            // 
            // EditFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(370, 233);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.lbBMFolder);
            this.Controls.Add(this.lbBookmarkEdit);
            this.Controls.Add(this.tbBMName);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = this.Text;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.BookmarkFolderDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
