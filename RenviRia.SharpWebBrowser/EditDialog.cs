/*
 * Shows a modal dialog that edits one bookmark's name, address and parent folder, with the folders
 * drawn as a tree below the text boxes. A caller passes the item and a mode to ShowDialog. On
 * load, Init builds the folder tree from the manager's bookmark list, and the item's current
 * folder is selected. OK writes the text boxes and the chosen folder back into that same item and
 * closes with OK. The caller then reads DialogResult and the item field to store the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace RenviRia.SharpWebBrowser
{
    public class EditDialog : Form
    {
        public enum EditMode
        {
            Add,
            Modify
        }
        /// <summary>
        /// Chooses how OKbutton_Click reads the folder: the node key in Add mode, or FullPath
        /// without the root label in Modify mode.
        /// </summary>
        private EditMode editMode;

        /// <summary>
        /// The caller's own object, not a copy; OK edits it in place, and BookmarkManager reads it
        /// back through this field after the dialog closes.
        /// </summary>
        public BookmarkItem item;
        private BookmarkManager bm;

        /// <summary>
        /// Label of the root node; Modify mode cuts exactly this many characters from the start of
        /// FullPath, so it must be the same text Init gives the root.
        /// </summary>
        private string strBookmarkRoot;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tbBMURI = new System.Windows.Forms.TextBox();
            this.tbBMName = new System.Windows.Forms.TextBox();
            this.lbBookmarkEdit = new System.Windows.Forms.Label();
            this.lbBMURI = new System.Windows.Forms.Label();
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
            this.tableLayoutPanel1.Location = new System.Drawing.Point(197, 220);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(161, 28);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tbBMURI
            // 
            this.tbBMURI.Location = new System.Drawing.Point(22, 61);
            this.tbBMURI.Name = "tbBMURI";
            this.tbBMURI.Size = new System.Drawing.Size(333, 19);
            this.tbBMURI.TabIndex = 4;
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
            // lbBMURI
            // 
            this.lbBMURI.AutoSize = true;
            this.lbBMURI.Location = new System.Drawing.Point(12, 46);
            this.lbBMURI.Name = "lbBMURI";
            this.lbBMURI.Size = new System.Drawing.Size(75, 12);
            this.lbBMURI.TabIndex = 7;
            this.lbBMURI.Text = "lbBMURI.Text";
            // 
            // lbBMFolder
            // 
            this.lbBMFolder.AutoSize = true;
            this.lbBMFolder.Location = new System.Drawing.Point(12, 83);
            this.lbBMFolder.Name = "lbBMFolder";
            this.lbBMFolder.Size = new System.Drawing.Size(88, 12);
            this.lbBMFolder.TabIndex = 9;
            this.lbBMFolder.Text = "lbBMFolder.Text";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(22, 98);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(333, 116);
            this.treeView1.TabIndex = 10;
            // 
            // EditDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(370, 257);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.lbBMFolder);
            this.Controls.Add(this.lbBMURI);
            this.Controls.Add(this.lbBookmarkEdit);
            this.Controls.Add(this.tbBMName);
            this.Controls.Add(this.tbBMURI);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "EditDialog";
            this.Load += new System.EventHandler(this.BookMarkEditDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Button OKbutton;
        private Button Cancelbutton;
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbBMURI;
        private TextBox tbBMName;
        private Label lbBookmarkEdit;
        private Label lbBMURI;
        private Label lbBMFolder;
        private TreeView treeView1;

        /// <summary>
        /// The designer's Load handler is added in InitializeComponent before EditDialog_Load, so
        /// the tree is filled before the name box takes focus.
        /// </summary>
        public EditDialog(BookmarkManager bmgr, ILangMgr lnsel)
        {
            InitializeComponent();
            bm = bmgr;
            // With "/" as separator, FullPath joins node texts the same way stored folder paths
            // are joined, e.g. "Bookmarks/etc/sub".
            treeView1.PathSeparator = "/";
            // Keeps the chosen folder highlighted while focus sits in the name box.
            treeView1.HideSelection = false;
            this.Load += new EventHandler(this.EditDialog_Load);

            // ここからロケール限定パート

            strBookmarkRoot = lnsel.Get("Core_BookmarkEdit_strBookmarkRoot");
            this.Text = lnsel.Get("Core_BookmarkEdit_Text");
            lbBookmarkEdit.Text = lnsel.Get("Core_BookmarkEdit_lbBookmarkEdit.Text");
            lbBMURI.Text = lnsel.Get("Core_BookmarkEdit_lbBMURI.Text");
            lbBMFolder.Text = lnsel.Get("Core_BookmarkEdit_lbBMFolder.Text");
            OKbutton.Text = lnsel.Get("Generic_OK");
            Cancelbutton.Text = lnsel.Get("Generic_Cancel");

            // ここまでロケール限定パート
        }

        private void EditDialog_Load(object sender, EventArgs e)
        {
            tbBMName.Focus();
        }

        #region Edit_Function
        /// <summary>
        /// 編集ダイアログの表示
        /// </summary>
        /// <param name="editItem">編集対象</param>
        /// <param name="mode">編集モード</param>
        public void ShowDialog(BookmarkItem editItem, EditMode mode)
        {
            // Set before the modal show because the Load handler reads item and its folder.
            this.item = editItem;
            editMode = mode;
            // The extension is set on the caller's item before the dialog is shown, so it stays
            // set even if the dialog is cancelled.
            editItem.Extension = ".lnk";
            // Blocks until Close; DialogResult is then left for the caller to test.
            this.ShowDialog();
        }

        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            // The button's own DialogResult is Cancel too, and Escape reaches this path through
            // CancelButton.
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // Name and address are taken from the text boxes in both modes, before the
            // mode-specific folder is set.
            this.item.Name = tbBMName.Text;
            this.item.Uri = tbBMURI.Text;
            switch (editMode)
            {
                case EditMode.Add:
                    // 追加モードだったら普通にそのまま実行
                    // Add mode stores the node key, such as "/etc", or "/" for the root.
                    item.Folder = treeView1.SelectedNode.Name;
                    break;
                case EditMode.Modify:

                    string tmpFolder = treeView1.SelectedNode.FullPath;
                    // Removing the root label from the start of FullPath gives the parent path, so
                    // "Bookmarks/etc" becomes "/etc", the same as the node key.
                    tmpFolder = tmpFolder.Substring(strBookmarkRoot.Length);

                    // 選択したTreeNodeの場所に入力する
                    item.Folder = tmpFolder;
                    // Only the root node leaves an empty path, and it is stored as "/".
                    if (item.Folder == "")
                        item.Folder = "/";

                    break;
            }

            // This dialog reports OK even when nothing was changed. Only the folder dialog reports
            // no change, with Cancel.
            DialogResult = DialogResult.OK;             // ここに来る場合は必ず追加モードか修正モードで作業している。
            this.Close();

        }

        #endregion

        #region Browse_Select
        /// <summary>
        /// Needs item set by ShowDialog first; runs before EditDialog_Load.
        /// </summary>
        private void BookMarkEditDialog_Load(object sender, EventArgs e)
        {
            // Rebuilding the tree on load shows folders as they are when the dialog opens.
            this.Init();

            tbBMURI.Text = item.Uri;
            tbBMName.Text = item.Name;
            // The root is found by its key "/"; other folders are found by a recursive search for
            // their key, so Folder "/etc/sub" selects the node keyed "/etc/sub".
            var tmpNode = treeView1.Nodes["/"];
            if (item.Folder != "/")
                tmpNode = tmpNode.Nodes.Find(item.Folder, true).FirstOrDefault();

            treeView1.SelectedNode = tmpNode;
            // Expanding the selected folder shows its subfolders at once.
            if (treeView1.SelectedNode.Nodes.Count != 0)
                treeView1.SelectedNode.Expand();
        }



        #endregion

        #region Initialize

        /// <summary>
        /// Only folder items become nodes; plain bookmarks are not shown, because a bookmark can
        /// only be placed into a folder.
        /// </summary>
        private void Init()
        {
            this.treeView1.Nodes.Clear();
            this.treeView1.Nodes.Add("/", strBookmarkRoot);

            Dictionary<int, BookmarkItem> BookmarkList = bm.GetBookmarkList();
            // Maps a parent path to the folders directly inside it, e.g. "/" to [etc] and "/etc"
            // to [sub].
            var ParentNodes = new Dictionary<string, List<BookmarkItem>>();

            // 親ノードで分けられるクラスにBookmarkItemを親のフォルダパスごとに分類する
            foreach (var BookmarkItem in BookmarkList.Values)
            {
                if (BookmarkItem.Type == BookmarkItemBase.BookmarkItemType.Folder)
                {
                    if (BookmarkItem.Folder == "/")
                    {
                        if (!ParentNodes.ContainsKey("/"))
                            ParentNodes.Add("/", new List<BookmarkItem>());
                        ParentNodes["/"].Add(BookmarkItem);
                    }
                    else
                    {
                        if (!ParentNodes.ContainsKey(BookmarkItem.Folder))
                            ParentNodes.Add(BookmarkItem.Folder, new List<BookmarkItem>());
                        ParentNodes[BookmarkItem.Folder].Add(BookmarkItem);
                    }
                }
            }

            // ノードパスで指定して親フォルダがなければ、フォルダのみ、およびBookmarkリストに親ノードのある必要なノードを追加する。
            var flag = false;
            // Counts incomplete passes, not single failures.
            byte counter = 0;
            // A child whose parent node is not yet in the tree marks the pass incomplete and is
            // retried on the next pass.
            do
            {
                flag = false;
                // Key order is not by depth, so the "/etc" group may be visited before "/". Its
                // "sub" then fails on the first pass and is placed on the second, once "/etc"
                // exists.
                foreach (var key in ParentNodes.Keys)
                {
                    foreach (var tmpB in ParentNodes[key])
                    {
                        if (key == "/")
                        {
                            // A folder's key is its path without a trailing "/", such as "/etc",
                            // which is the form child folders store as their Folder.
                            if (treeView1.Nodes.Find("/" + tmpB.Name, true).Count() == 0)
                                treeView1.Nodes["/"].Nodes.Add("/" + tmpB.Name, tmpB.Name);
                        }
                        else
                        {
                            // A child key is the parent key, "/" and the name. Folder "/etc" with
                            // Name "sub" gives "/etc/sub".
                            if (treeView1.Nodes.Find(tmpB.Folder + "/" + tmpB.Name, true).Count() == 0)
                            {
                                // The parent is searched among all nodes under the root by key, at
                                // any depth.
                                TreeNode tmpNode_parent = treeView1.Nodes["/"];
                                try
                                {
                                    // The thrown exception only routes into the catch, which sets
                                    // flag for another pass.
                                    if (tmpNode_parent.Nodes.Find(tmpB.Folder, true).Count() == 0)
                                        throw new InvalidOperationException();
                                    tmpNode_parent = tmpNode_parent.Nodes.Find(tmpB.Folder, true).First();
                                    tmpNode_parent.Nodes.Add(tmpB.Folder + "/" + tmpB.Name, tmpB.Name);
                                }
                                catch
                                {
                                    flag = true;
                                }
                            }
                        }
                    }
                }
                // A pass where every folder found its parent leaves flag false and ends the loop.
                if(flag) counter++;
                // Placement stops after 127 incomplete passes. The byte counter cannot wrap before
                // it reaches this limit.
                if (counter == 127)
                {
                    MessageBox.Show("Failure Bookmark Item Edit Dialog Initialize");
                    break;
                }
            } while (flag);
        }    
        #endregion
    }
}
