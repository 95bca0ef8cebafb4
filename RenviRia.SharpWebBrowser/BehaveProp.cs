/*
 * A settings page that shows the stored Behavior_Open value as two radio buttons and writes it
 * back. The constructor lays out the controls, hands setLang to the language manager for the
 * captions, then calls Load to copy the stored value into the buttons. Commit goes the other way,
 * so a dialog calls Load to show the page and Commit to save it.
 */
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// The Behaviour settings page: Behavior_Open, "Current" to open a file (File &gt; Open) in the
    /// current tab, "NewTab" to open it in a new tab.
    /// </summary>
    public class BehaveProp : UserControl, ISWBPropertySheet
    {
        private ConfigurationManager cm;
        private LanguageManager lnsel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbNewTab;
        private System.Windows.Forms.RadioButton rbCurrent;

        public BehaveProp(ConfigurationManager cm, LanguageManager lnsel)
        {
            this.cm = cm;
            this.lnsel = lnsel;
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbNewTab = new System.Windows.Forms.RadioButton();
            this.rbCurrent = new System.Windows.Forms.RadioButton();
            this.rbNewTab.AutoSize = true;
            this.rbNewTab.Location = new System.Drawing.Point(25, 19);
            this.rbNewTab.Name = "rbNewTab";
            this.rbCurrent.AutoSize = true;
            this.rbCurrent.Location = new System.Drawing.Point(25, 42);
            this.rbCurrent.Name = "rbCurrent";
            this.groupBox1.Controls.Add(this.rbNewTab);
            this.groupBox1.Controls.Add(this.rbCurrent);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Size = new System.Drawing.Size(369, 70);
            this.Controls.Add(this.groupBox1);
            this.Location = new System.Drawing.Point(3, 15);
            this.Size = new System.Drawing.Size(375, 358);
            // The captions are set only by setLang, so it is handed to the language manager here.
            // The layout code above gives the controls no text of their own.
            lnsel.AppendDelegate(new LmgrAppender(setLang), true);
            // Load must run after the buttons exist and after cm is assigned, since it reads cm
            // and sets Checked on both buttons.
            Load();
        }

        private void setLang()
        {
            groupBox1.Text = lnsel.Get("Core_BehaveProp_groupBox1.Text");
            rbNewTab.Text = lnsel.Get("Core_BehaveProp_rbNewTab.Text");
            rbCurrent.Text = lnsel.Get("Core_BehaveProp_rbCurrent.Text");
        }

        public string GetPropertySheetName()
        {
            return lnsel.Get("Core_BehaveProp_Name");
        }

        /// <summary>
        /// new hides the Load event that UserControl inherits, so this method can serve as
        /// ISWBPropertySheet.Load.
        /// </summary>
        public new void Load()
        {
            // A null or any other string than exactly "Current", such as "current", selects the
            // new-tab button.
            rbCurrent.Checked = cm.GetStr("Behavior_Open") == "Current";
            // Setting one radio button to false does not check the other, so both are set here to
            // leave exactly one on.
            rbNewTab.Checked = !rbCurrent.Checked;
        }

        public void Commit()
        {
            // Only these two strings are ever written, so a later Load shows the same choice
            // again.
            cm.Set("Behavior_Open", rbCurrent.Checked ? "Current" : "NewTab");
        }
    }
}
