/*
 * A settings page with one check box that holds the entry "Core_Debug_EnableAutoTabClosing" of the
 * owning MainForm's config. The constructor fills its parent and reads the stored value into the
 * box. Commit writes the box's state back, adding the entry the first time it is saved.
 */
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    public class Core_DebugProperty : System.Windows.Forms.UserControl, ISWBPropertySheet
    {
        private System.Windows.Forms.CheckBox checkBox1;
        private MainForm main;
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
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(50, 44);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 16);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // Core_DebugProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Name = "Core_DebugProperty";
            this.Size = new System.Drawing.Size(375, 358);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public Core_DebugProperty(MainForm mf)
        {
            // main must be set first, because Load below reads main.config. Load must come after
            // InitializeComponent, because it sets checkBox1.
            main = mf;
            this.InitializeComponent();
            this.Dock = DockStyle.Fill;
            this.Load();
        }

        public void Commit()
        {
            // AddValue uses Add on the dictionary, so an existing entry is updated with SetValue
            // instead.
            if (main.config.IsContains("Core_Debug_EnableAutoTabClosing"))
                main.config.SetValue("Core_Debug_EnableAutoTabClosing", checkBox1.Checked);
            else
                main.config.AddValue("Core_Debug_EnableAutoTabClosing", checkBox1.Checked);
        }

        public void Load()
        {
            // GetValue throws for a missing key, so the key is checked first. With no stored
            // value, the box keeps its unchecked default.
            if (main.config.IsContains("Core_Debug_EnableAutoTabClosing"))
                checkBox1.Checked =(bool)main.config.GetValue("Core_Debug_EnableAutoTabClosing");
        }

        public string GetPropertySheetName()
        {
            return "Core_Debug_PropertySheetName";
        }
    }
}
