/*
 * A settings dialog that shows one registered property sheet at a time inside a group box, chosen
 * from a list of titles. The constructor fills in localized button and window texts through
 * mf.lnsel. The caller then adds sheets, and on Load the first title is selected and every sheet
 * loads its values. Apply and OK commit every sheet, and Cancel closes without committing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser.Dialogs
{
    /// <summary>
    /// Settings dialog. Each property sheet is registered under its title, which is both the list
    /// entry and the key into sheets.
    /// </summary>
    public class Config : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.Button Cancelbutton;
        private System.Windows.Forms.Button Applybutton;
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Every value is also cast to Control when it is attached or shown, so each sheet must be
        /// a Control or those casts throw InvalidCastException.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, ISWBPropertySheet> sheets = new Dictionary<string, ISWBPropertySheet>();
        private System.Windows.Forms.GroupBox groupBox1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.Applybutton = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.34F));
            this.tableLayoutPanel1.Controls.Add(this.OKbutton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Cancelbutton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Applybutton, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(323, 403);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(200, 28);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // OKbutton
            // 
            this.OKbutton.Location = new System.Drawing.Point(3, 3);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(60, 22);
            this.OKbutton.TabIndex = 0;
            this.OKbutton.Text = "OKbutton.Text";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(69, 3);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(60, 22);
            this.Cancelbutton.TabIndex = 1;
            this.Cancelbutton.Text = "Cancelbutton.Text";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // Applybutton
            // 
            this.Applybutton.Location = new System.Drawing.Point(135, 3);
            this.Applybutton.Name = "Applybutton";
            this.Applybutton.Size = new System.Drawing.Size(62, 22);
            this.Applybutton.TabIndex = 2;
            this.Applybutton.Text = "Applybutton.Text";
            this.Applybutton.UseVisualStyleBackColor = true;
            this.Applybutton.Click += new System.EventHandler(this.Applybutton_Click);
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(121, 376);
            this.listBox1.TabIndex = 1;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(139, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(381, 376);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // Config
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancelbutton;
            this.ClientSize = new System.Drawing.Size(535, 443);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "Config";
            this.Text = "Config";
            this.Load += new System.EventHandler(this.Config_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public Config(MainForm mf)
        {
            // The buttons exist only after InitializeComponent runs, so the localized texts must
            // be set after it. Set earlier, they hit null fields and throw NullReferenceException.
            this.InitializeComponent();
            OKbutton.Text = mf.lnsel.GetValue("Generic_OK");
            Cancelbutton.Text = mf.lnsel.GetValue("Generic_Cancel");
            Applybutton.Text = mf.lnsel.GetValue("Generic_Apply");
            this.Text = mf.lnsel.GetValue("Core_ConfigDialog_Text");
        }
        /// <summary>
        /// Titles must be unique. A repeated title makes sheets.Add throw ArgumentException before
        /// the list box gets the entry.
        /// </summary>
        public void AddPropertySheet(ISWBPropertySheet panel,string title)
        {
            ((Control)panel).Parent = groupBox1;
            sheets.Add(title, panel);
            listBox1.Items.Add(title);
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
                // SelectedItem is null when nothing is selected, for example at SelectedIndex -1.
                // The guard then leaves the current sheet on display.
                if (listBox1.SelectedItem != null)
                {
                    // Clear only detaches the previous sheet. It stays in sheets and is shown
                    // again when its title is reselected.
                    groupBox1.Controls.Clear();
                    groupBox1.Text = listBox1.SelectedItem.ToString();
                    // Items hold the title strings themselves, so ToString gives back the exact
                    // dictionary key.
                    groupBox1.Controls.Add((Control)sheets[listBox1.SelectedItem.ToString()]);
                }
        }

        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            // Escape also lands here, because the form's CancelButton is this button. Sheets
            // already committed by Apply stay committed.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OKbutton_Click(object sender, EventArgs e)
        {
            // OK applies every sheet before closing, while Cancel commits nothing.
            Applybutton_Click(sender, e);
            // The result is set only after Apply returns. If a Commit throws, the dialog stays
            // open.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Applybutton_Click(object sender, EventArgs e)
        {
            // Every sheet is committed, not only the one on display.
            foreach (ISWBPropertySheet panel in sheets.Values)
            {
                // If one Commit throws, the loop stops and the sheets after it in dictionary order
                // are not committed.
                panel.Commit();
            }
        }

        private void Config_Load(object sender, EventArgs e)
        {
            // At least one sheet must be added before the dialog is shown. With an empty list this
            // assignment throws ArgumentOutOfRangeException.
            listBox1.SelectedIndex = 0;
            // Each sheet reloads from the stored settings whenever the dialog opens.
            foreach (ISWBPropertySheet panel in sheets.Values)
            {
                // Selecting index 0 above raises SelectedIndexChanged, so the first sheet is
                // already on display when its Load runs here.
                panel.Load();
            }
        }
    }
}
