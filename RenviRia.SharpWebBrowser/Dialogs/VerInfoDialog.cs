/*
 * A fixed-size dialog showing the product name and version, with the branch and build time that
 * the constructor receives. The text box is public so that the caller can append more lines after
 * construction. Unlike the plugin dialog, its title and OK caption are fixed and do not follow the
 * language manager.
 */
using System;
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser.Dialogs
{
    /// <summary>
    /// Help &gt; Version info: the product, its version, branch and build date, then the lines the
    /// main window appends to textBoxDescription.
    /// </summary>
    public class VerInfoDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// This field is public so the caller can append lines. ReadOnly only stops the user from
        /// editing it.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button OKbutton;

        public VerInfoDialog(string branch, DateTime buildDateTime)
        {
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.OKbutton = new System.Windows.Forms.Button();
            this.textBoxDescription.Location = new System.Drawing.Point(12, 12);
            this.textBoxDescription.Size = new System.Drawing.Size(410, 180);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // A multiline TextBox breaks lines only at \r\n. The build time is formatted by
            // DateTime.ToString in the current culture.
            this.textBoxDescription.Text = MainForm.strName + " " + Application.ProductVersion
                                         + "\r\nBranch : " + branch
                                         + "\r\nBuild Date : " + buildDateTime;
            this.OKbutton.Location = new System.Drawing.Point(347, 200);
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.Text = "OK";
            // Pressing OK closes the dialog through this DialogResult, with no click handler.
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.AcceptButton = this.OKbutton;
            this.ClientSize = new System.Drawing.Size(434, 235);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = MainForm.strName;
        }
    }
}
