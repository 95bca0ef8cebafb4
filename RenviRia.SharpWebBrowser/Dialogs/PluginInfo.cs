/*
 * A fixed-size dialog that lists modules in a four-column details view. Callers fill it one row at
 * a time through AddVersionInfo. The caption, column headers and OK text come from the language
 * manager: SetText fills them once in the constructor and is also registered, so they follow a
 * later language change.
 */
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser.Dialogs
{
    /// <summary>
    /// Help &gt; Plugin info: one row per module, with its version, author and file.
    /// </summary>
    public class PluginInfo : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button OKbutton;
        private ILangMgr lnsel;

        public PluginInfo(ILangMgr lnsel)
        {
            this.lnsel = lnsel;
            this.listView1 = new System.Windows.Forms.ListView();
            this.OKbutton = new System.Windows.Forms.Button();
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Size = new System.Drawing.Size(510, 180);
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.FullRowSelect = true;
            // The headers are empty here because SetText fills them by index. Columns 0 to 3 must
            // stay in the order name, version, author, file, which AddVersionInfo fills.
            this.listView1.Columns.Add("", 150);
            this.listView1.Columns.Add("", 100);
            this.listView1.Columns.Add("", 100);
            this.listView1.Columns.Add("", 150);
            this.OKbutton.Location = new System.Drawing.Point(447, 200);
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            // This DialogResult closes the form when OK is pressed, and AcceptButton lets Enter do
            // the same, so no click handler is needed.
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.AcceptButton = this.OKbutton;
            this.ClientSize = new System.Drawing.Size(534, 235);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            // SetText is registered before it is first called, and the later call fills the texts
            // at once.
            lnsel.AppendDelegate(new LmgrAppender(SetText));
            SetText();
        }

        private void SetText()
        {
            this.Text = lnsel.Get("Core_PluginInfo_Text");
            this.listView1.Columns[0].Text = lnsel.Get("Core_PluginInfo_Name");
            this.listView1.Columns[1].Text = lnsel.Get("Core_PluginInfo_Version");
            this.listView1.Columns[2].Text = lnsel.Get("Core_PluginInfo_Author");
            this.listView1.Columns[3].Text = lnsel.Get("Core_PluginInfo_File");
            this.OKbutton.Text = lnsel.Get("Generic_OK");
        }

        public void AddVersionInfo(string name, string version, string author, string file)
        {
            // Each string becomes a subitem in column order, so a GetVersion array can be passed
            // entry by entry as it comes.
            listView1.Items.Add(new ListViewItem(new[] { name, version, author, file }));
        }
    }
}
