using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using RenviRia.SharpWebBrowser;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml.Serialization;
namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// Settings page for new-tab mode, home page and search providers. radioButton1, 2 and 3 stand
    /// for TabOpenMode Blank, AddressToCopy and SpecifyAddress, and providers persist in
    /// SearchProvidersList.config beside the executable.
    /// </summary>
    public class PropertySheet : UserControl, ISWBPropertySheet
    {
        private System.ComponentModel.IContainer components = null;

        private ConfigurationManager cm;
        private LanguageManager lnsel;
        private List<SearchProviderInfo> defaultSearchProvidersList = new List<SearchProviderInfo>();

        /// <summary>
        /// Index i here always matches item i of listBox1, which shows only the names; removal
        /// relies on that pairing.
        /// </summary>
        private List<SearchProviderInfo> currentSearchProvidersList = new List<SearchProviderInfo>();

        private ReadOnlyCollection<SearchProviderInfo> readonlyDefaultSearchProvidersList;

        private MainForm main;
        /// <summary>
        /// True while panel1 is shown and the two search buttons act as OK and Cancel.
        /// </summary>
        private bool searchProvidersEdit = false;
        private string strRemoveProviderConfirm;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// panel1 gets the same location and size as listBox1, so while visible it covers the list.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox1 = new System.Windows.Forms.GroupBox();
            label1 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            radioButton3 = new System.Windows.Forms.RadioButton();
            radioButton2 = new System.Windows.Forms.RadioButton();
            radioButton1 = new System.Windows.Forms.RadioButton();
            groupBox2 = new System.Windows.Forms.GroupBox();
            button2 = new System.Windows.Forms.Button();
            button1 = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            textBox2 = new System.Windows.Forms.TextBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            panel1 = new Panel();
            tbSearchQuery = new TextBox();
            lbSearchQuery = new Label();
            tbSearchName = new TextBox();
            lbSearchName = new Label();
            btRemoveSearchProvider = new System.Windows.Forms.Button();
            btAddSearchProvider = new System.Windows.Forms.Button();
            listBox1 = new System.Windows.Forms.ListBox();
            this.lbSearchProvider = new System.Windows.Forms.Label();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(textBox1);
            groupBox1.Controls.Add(radioButton3);
            groupBox1.Controls.Add(radioButton2);
            groupBox1.Controls.Add(radioButton1);
            groupBox1.Location = new System.Drawing.Point(3, 91);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(369, 118);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "groupBox1";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(4, 91);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(27, 12);
            label1.TabIndex = 4;
            label1.Text = "URL";
            // 
            // textBox1
            // 
            textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            textBox1.Enabled = false;
            textBox1.Location = new System.Drawing.Point(37, 87);
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(326, 19);
            textBox1.TabIndex = 3;
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Location = new System.Drawing.Point(25, 65);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new System.Drawing.Size(88, 16);
            radioButton3.TabIndex = 2;
            radioButton3.Text = "radioButton3";
            radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Checked = true;
            radioButton2.Location = new System.Drawing.Point(25, 42);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new System.Drawing.Size(88, 16);
            radioButton2.TabIndex = 1;
            radioButton2.TabStop = true;
            radioButton2.Text = "radioButton2";
            radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Location = new System.Drawing.Point(25, 19);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new System.Drawing.Size(88, 16);
            radioButton1.TabIndex = 0;
            radioButton1.Text = "radioButton1";
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            groupBox2.Controls.Add(button2);
            groupBox2.Controls.Add(button1);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(textBox2);
            groupBox2.Location = new System.Drawing.Point(3, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(369, 82);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "groupBox2";
            // 
            // button2
            // 
            button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button2.Location = new System.Drawing.Point(288, 43);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(75, 23);
            button2.TabIndex = 8;
            button2.Text = "button2";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(button2_Click);
            // 
            // button1
            // 
            button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            button1.Location = new System.Drawing.Point(207, 43);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 7;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(4, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(27, 12);
            label2.TabIndex = 6;
            label2.Text = "URL";
            // 
            // textBox2
            // 
            textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            textBox2.Location = new System.Drawing.Point(37, 19);
            textBox2.Name = "textBox2";
            textBox2.Size = new System.Drawing.Size(326, 19);
            textBox2.TabIndex = 5;
            // 
            // groupBox3
            // 
            groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            groupBox3.Controls.Add(panel1);
            groupBox3.Controls.Add(btRemoveSearchProvider);
            groupBox3.Controls.Add(btAddSearchProvider);
            groupBox3.Controls.Add(listBox1);
            groupBox3.Controls.Add(lbSearchProvider);
            groupBox3.Location = new System.Drawing.Point(3, 215);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(369, 140);
            groupBox3.TabIndex = 2;
            groupBox3.TabStop = false;
            groupBox3.Text = "groupBox3";
            // 
            // panel1
            // 
            panel1.Controls.Add(tbSearchQuery);
            panel1.Controls.Add(lbSearchQuery);
            panel1.Controls.Add(tbSearchName);
            panel1.Controls.Add(lbSearchName);
            panel1.Location = new System.Drawing.Point(15, 46);
            panel1.Name = "panel1";
            panel1.Size = new Size(267, 76);
            panel1.TabIndex = 5;
            // 
            // tbSearchQuery
            // 
            tbSearchQuery.Location = new System.Drawing.Point(10, 54);
            tbSearchQuery.Name = "tbSearchQuery";
            tbSearchQuery.Size = new Size(253, 19);
            tbSearchQuery.TabIndex = 3;
            // 
            // lbSearchQuery
            // 
            lbSearchQuery.AutoSize = true;
            lbSearchQuery.Location = new System.Drawing.Point(3, 38);
            lbSearchQuery.Name = "lbSearchQuery";
            lbSearchQuery.Size = new Size(104, 12);
            lbSearchQuery.TabIndex = 2;
            lbSearchQuery.Text = "lbSearchQuery.Text";
            // 
            // tbSearchName
            // 
            tbSearchName.Location = new System.Drawing.Point(10, 16);
            tbSearchName.Name = "tbSearchName";
            tbSearchName.Size = new Size(253, 19);
            tbSearchName.TabIndex = 1;
            // 
            // lbSearchName
            // 
            lbSearchName.AutoSize = true;
            lbSearchName.Location = new System.Drawing.Point(3, 0);
            lbSearchName.Name = "lbSearchName";
            lbSearchName.Size = new Size(103, 12);
            lbSearchName.TabIndex = 0;
            lbSearchName.Text = "lbSearchName.Text";
            // 
            // btRemoveSearchProvider
            // 
            btRemoveSearchProvider.Location = new System.Drawing.Point(284, 96);
            btRemoveSearchProvider.Name = "btRemoveSearchProvider";
            btRemoveSearchProvider.Size = new System.Drawing.Size(75, 23);
            btRemoveSearchProvider.TabIndex = 4;
            btRemoveSearchProvider.Text = "button4";
            btRemoveSearchProvider.UseVisualStyleBackColor = true;
            btRemoveSearchProvider.Click += new System.EventHandler(this.btRemoveSearchProvider_Click);
            // 
            // btAddSearchProvider
            // 
            btAddSearchProvider.Location = new System.Drawing.Point(284, 57);
            btAddSearchProvider.Name = "btAddSearchProvider";
            btAddSearchProvider.Size = new System.Drawing.Size(75, 23);
            btAddSearchProvider.TabIndex = 3;
            btAddSearchProvider.Text = "button3";
            btAddSearchProvider.UseVisualStyleBackColor = true;
            this.btAddSearchProvider.Click += new System.EventHandler(this.btAddSearchProvider_Click);
            // 
            // listBox1
            // 
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 12;
            listBox1.Location = new System.Drawing.Point(15, 46);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(267, 76);
            listBox1.TabIndex = 2;
            // 
            // lbSearchProvider
            // 
            lbSearchProvider.AutoSize = true;
            lbSearchProvider.Location = new System.Drawing.Point(29, 15);
            this.lbSearchProvider.Name = "lbSearchProvider";
            this.lbSearchProvider.Size = new System.Drawing.Size(116, 12);
            lbSearchProvider.TabIndex = 1;
            lbSearchProvider.Text = "lbSearchProvider.Text";
            // 
            // PropertySheet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Location = new System.Drawing.Point(3, 15);
            Name = "PropertySheet";
            Size = new System.Drawing.Size(375, 358);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        public String GetPropertySheetName()
        {
            return lnsel.Get("Core_Property_Name");
        }

        /// <summary>
        /// Initialize
        /// </summary>
        internal PropertySheet(ConfigurationManager confmgr, LanguageManager ln, MainForm mf)
        {
            main = mf;
            cm = confmgr;
            lnsel = ln;
            InitializeComponent();
            panel1.Visible = false;
            // Hooked after InitializeComponent, so the designer's initial check of radioButton2
            // does not fire it and textBox1 stays disabled.
            radioButton3.CheckedChanged += new System.EventHandler(radioButton3_CheckedChanged);

            // init Default Search Providers
            defaultSearchProvidersList.Add(new SearchProviderInfo(@"http://www.google.com/search?hl=ja&q={0}", "Google"));
            defaultSearchProvidersList.Add(new SearchProviderInfo(@"http://www.yahoo.co.jp/", "Yahoo! Japan"));

            readonlyDefaultSearchProvidersList = defaultSearchProvidersList.AsReadOnly();
            // From here the mutable list is null and only the read-only view exists, so the
            // defaults cannot change after construction.
            defaultSearchProvidersList = null;

            // lang mgmt
            lnsel.AppendDelegate(new LmgrAppender(setLang), true);
            Load();
        }

        #region Language Management

        private void setLang()
        {
            groupBox1.Text = lnsel.GetValue("Core_Property_groupBox1.Text");
            radioButton1.Text = lnsel.GetValue("Core_Property_radioButton1.Text");
            radioButton2.Text = lnsel.GetValue("Core_Property_radioButton2.Text");
            radioButton3.Text = lnsel.GetValue("Core_Property_radioButton3.Text");
            groupBox2.Text = lnsel.GetValue("Core_Property_groupBox2.Text");
            button1.Text = lnsel.GetValue("Core_Property_button1.Text");
            button2.Text = lnsel.GetValue("Core_Property_button2.Text");
            lbSearchProvider.Text = lnsel.GetValue("Core_Property_lbSearchProvider.Text");
            groupBox3.Text = lnsel.GetValue("Core_Property_groupBox3.Text");
            btAddSearchProvider.Text = lnsel.GetValue("Core_Property_btAddSearchProvider.Text");
            btRemoveSearchProvider.Text = lnsel.GetValue("Core_Property_btRemoveSearchProvider.Text");
            strRemoveProviderConfirm = lnsel.GetValue("Core_Property_strRemoveProviderConfirm");
        }

        #endregion


        #region MainForm Event Handler

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            textBox1.Enabled = radioButton3.Checked;
        }

        #endregion

        #region Control Event Handler

        /// <summary>
        /// Load Setting
        /// </summary>
        public void Load()
        {
            // Set General
            if (cm.IsContains("NewTabOpenMode"))
            {
                //Set NewTabOpenMode
                switch ((TabOpenMode)cm.GetObj("NewTabOpenMode", typeof(TabOpenMode)))
                {
                    case TabOpenMode.AddressToCopy:
                        radioButton2.Checked = true;
                        break;

                    case TabOpenMode.SpecifyAddress:
                        radioButton3.Checked = true;
                        // Set explicitly as well, since CheckedChanged does not fire when
                        // radioButton3 was already checked.
                        textBox1.Enabled = true;
                        if (cm.IsContains("AnyPageInNewTab"))
                        {
                            textBox1.Text = cm.GetStr("AnyPageInNewTab");
                        }
                        else
                        {
                            textBox1.Text = "http://www.google.com";
                        }
                        break;

                    case TabOpenMode.Blank:
                    // Unknown stored values fall back to Blank. When NewTabOpenMode is absent the
                    // switch is skipped, so on first load radioButton2, checked by the designer,
                    // stays selected.
                    default:
                        radioButton1.Checked = true;
                        break;
                }
            }

            //Set Home Page
            if (cm.IsContains("HomePage"))
            {
                textBox2.Text = cm.GetStr("HomePage");
            }
            else
            {
                textBox2.Text = "http://www.google.com";
            }

            // Set Search Providers
            listBox1.Items.Clear();
            SearchProviderInfo toEnableProvider = null;

            if (cm.IsContains("IsExistSearchProviders"))
            {
                // Read only after a Commit has written the file and set IsExistSearchProviders;
                // FileMode.Open throws if the file has since been removed.
                FileStream fs = new FileStream(Application.StartupPath + "\\SearchProvidersList.config", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                System.Xml.XmlReader xmlr = System.Xml.XmlReader.Create(fs);

                XmlSerializer xs = new XmlSerializer(typeof(SearchProviderInfo));

                currentSearchProvidersList.Clear();

                // ReadStartElement moves past the XML declaration and whitespace before matching
                // the element name.
                xmlr.ReadStartElement("configuration");
                xmlr.ReadStartElement("CurrentSearchProvidersList");
                // XmlReader.Create keeps whitespace nodes, so the "\r\n" Commit writes between
                // items is skipped here; each Deserialize call consumes one whole item element.
                while (xmlr.NodeType != System.Xml.XmlNodeType.EndElement) // loop until end element "CurrentSearchProvidersList"
                {
                    if (xmlr.NodeType != System.Xml.XmlNodeType.Whitespace)
                    {
                        currentSearchProvidersList.Add((SearchProviderInfo)xs.Deserialize(xmlr));
                    }
                    else
                    {
                        xmlr.Skip();
                    }
                }
                xmlr.ReadEndElement();

                xmlr.ReadStartElement("EnableSearchProvider");
                toEnableProvider = (SearchProviderInfo)xs.Deserialize(xmlr);
                xmlr.ReadEndElement();
                xmlr.Close();
                fs.Close();
                foreach (SearchProviderInfo curElement in currentSearchProvidersList)
                {
                    listBox1.Items.Add(curElement.Name);
                }
            }
            else
            {
                currentSearchProvidersList.Clear();
                foreach (SearchProviderInfo curElement in readonlyDefaultSearchProvidersList)
                {
                    listBox1.Items.Add(curElement.Name);
                    currentSearchProvidersList.Add(curElement);
                }
            }

            // Select Search Provider
            if (cm.IsContains("EnableSearchProvider"))
            {
                // With the file unread toEnableProvider is null, and a name not in the list gives
                // index -1; both throw here and fall back to the first item. An empty list leaves
                // nothing selected.
                try
                {
                    listBox1.SetSelected(listBox1.Items.IndexOf(toEnableProvider.Name), true);
                }
                catch
                {
                    try
                    {
                        listBox1.SetSelected(0, true);
                    }
                    catch
                    {

                    }
                }

            }
            else
                listBox1.SetSelected(listBox1.Items.IndexOf("Google"), true);
            // If Load runs while the add panel is open, this toggles edit mode off and restores
            // both button handlers.
            if (searchProvidersEdit) btAddSearchProvider_Click(null, new EventArgs());
        }

        /// <summary>
        /// Save Setting
        /// </summary>
        public void Commit()
        {
            // Set General
            if (cm.IsContains("NewTabOpenMode"))
            {
                // Radio buttons are tested in the order 1, 2, then 3 as the fallback. Every key
                // below is written with Set when present and Add when absent.
                if (radioButton1.Checked) cm.Set("NewTabOpenMode", TabOpenMode.Blank);
                else
                    if (radioButton2.Checked) cm.Set("NewTabOpenMode", TabOpenMode.AddressToCopy);
                    else
                    {
                        cm.Set("NewTabOpenMode", TabOpenMode.SpecifyAddress);
                        if (cm.IsContains("AnyPageInNewTab")) cm.Set("AnyPageInNewTab", textBox1.Text);
                        else cm.Add("AnyPageInNewTab", textBox1.Text);
                    }
            }
            else
            {
                if (radioButton1.Checked) cm.Add("NewTabOpenMode", TabOpenMode.Blank);
                else
                    if (radioButton2.Checked) cm.Add("NewTabOpenMode", TabOpenMode.AddressToCopy);
                    else
                    {
                        cm.Add("NewTabOpenMode", TabOpenMode.SpecifyAddress);
                        if (cm.IsContains("AnyPageInNewTab")) cm.Set("AnyPageInNewTab", textBox1.Text);
                        else cm.Add("AnyPageInNewTab", textBox1.Text);
                    }
            }
            //Set Home Page
            if (cm.IsContains("HomePage")) cm.Set("HomePage", textBox2.Text);
            else cm.Add("HomePage", textBox2.Text);

            // Set Search Providers
            SearchProviderInfo toEnableSProvider = null;
            // Names are matched to providers by text, and AddSearchProvider rejects a name already
            // listed, so the first match is the selected entry. With no match the setting is left
            // as it was and toEnableSProvider stays null.
            if (listBox1.SelectedItem != null)
            {
                if (cm.IsContains("EnableSearchProvider"))
                {
                    foreach (SearchProviderInfo curElement in currentSearchProvidersList)
                    {
                        if (curElement.Name == listBox1.SelectedItem.ToString())
                        {
                            cm.Set("EnableSearchProvider", curElement.Query);
                            toEnableSProvider = curElement;
                            break;
                        }
                    }

                }
                else
                {
                    foreach (SearchProviderInfo curElement in currentSearchProvidersList)
                    {
                        if (curElement.Name == listBox1.SelectedItem.ToString())
                        {
                            cm.Add("EnableSearchProvider", curElement.Query);
                            toEnableSProvider = curElement;
                            break;
                        }
                    }
                }
            }
            else
            {
                // With nothing selected the first listed provider is enabled.
                if (listBox1.Items.Count != 0)
                {
                    if (cm.IsContains("EnableSearchProvider"))
                    {
                        foreach (SearchProviderInfo curElement in currentSearchProvidersList)
                        {
                            if (curElement.Name == listBox1.Items[0].ToString())
                            {
                                cm.Set("EnableSearchProvider", curElement.Query);
                                toEnableSProvider = curElement;
                                break;
                            }
                        }

                    }
                    else
                    {
                        foreach (SearchProviderInfo curElement in currentSearchProvidersList)
                        {
                            if (curElement.Name == listBox1.Items[0].ToString())
                            {
                                cm.Add("EnableSearchProvider", curElement.Query);
                                toEnableSProvider = curElement;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // An empty list is refilled with the defaults and Google is enabled; its query
                    // holds the {0} placeholder that AddSearchProvider requires.
                    currentSearchProvidersList.Clear();
                    foreach (SearchProviderInfo curElement in readonlyDefaultSearchProvidersList)
                    {
                        listBox1.Items.Add(curElement.Name);
                        currentSearchProvidersList.Add(curElement);
                    }

                    if (cm.IsContains("EnableSearchProvider"))
                    {
                        cm.Set("EnableSearchProvider", @"http://www.google.com/search?hl=ja&q={0}");
                        toEnableSProvider = new SearchProviderInfo(@"http://www.google.com/search?hl=ja&q={0}", "Google");
                    }
                    else
                    {
                        cm.Add("EnableSearchProvider", @"http://www.google.com/search?hl=ja&q={0}");
                        toEnableSProvider = new SearchProviderInfo(@"http://www.google.com/search?hl=ja&q={0}", "Google");
                    }
                }
            }

            // FileMode.Create replaces any previous file. The layout mirrors what Load reads:
            // configuration, then CurrentSearchProvidersList with one element per provider, then
            // EnableSearchProvider with one element.
            FileStream fs = new FileStream(Application.StartupPath + "\\SearchProvidersList.config", FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            System.Xml.XmlWriter xmlw = System.Xml.XmlWriter.Create(fs);

            XmlSerializer xs = new XmlSerializer(typeof(SearchProviderInfo));

            xmlw.WriteStartDocument();
            xmlw.WriteStartElement("configuration");
            xmlw.WriteString("\r\n");
            xmlw.WriteStartElement("CurrentSearchProvidersList");
            // Writing "\r\n" keeps each element in start and end tag form even when the list is
            // empty, which the ReadStartElement and ReadEndElement pairing in Load needs.
            xmlw.WriteString("\r\n");
            for (int i = 0; i < currentSearchProvidersList.Count; i++)
            {
                xs.Serialize(xmlw, currentSearchProvidersList[i]);
                xmlw.WriteString("\r\n");
            }
            xmlw.WriteEndElement();
            xmlw.WriteStartElement("EnableSearchProvider");
            xmlw.WriteString("\r\n");
            xs.Serialize(xmlw, toEnableSProvider);
            xmlw.WriteString("\r\n");
            xmlw.WriteEndElement();
            xmlw.Close();
            fs.Close();
            // The flag is raised only after the file is written and closed, since Load opens the
            // file whenever the flag is present.
            if (cm.IsContains("IsExistSearchProviders"))
                cm.Set("IsExistSearchProviders", true);
            else
                cm.Add("IsExistSearchProviders", true);
        }
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Copies the address of the browser in the selected tab; the cast requires that tab's
            // first control to be a WebBrowser_NewWindowHacked.
            textBox2.Text = ((WebBrowser_NewWindowHacked)(main.tabControl1.SelectedTab.Controls[0])).Url.ToString();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            textBox2.Text = "about:blank";
        }

        /// <summary>
        /// Toggles edit mode. In edit mode Add acts as OK and runs AddSearchProvider, and Remove
        /// acts as Cancel and runs this method. Each -= before += keeps a single handler per
        /// button, since removing a handler that is not attached does nothing.
        /// </summary>
        private void btAddSearchProvider_Click(object sender, EventArgs e)
        {
            if (searchProvidersEdit)
            {
                searchProvidersEdit = false;
                panel1.Visible = false;
                btAddSearchProvider.Text = lnsel.GetValue("Core_Property_btAddSearchProvider.Text");
                btRemoveSearchProvider.Text = lnsel.GetValue("Core_Property_btRemoveSearchProvider.Text");
                this.btAddSearchProvider.Click -= new EventHandler(AddSearchProvider);
                this.btAddSearchProvider.Click += new EventHandler(btAddSearchProvider_Click);
                this.btRemoveSearchProvider.Click -= new EventHandler(btAddSearchProvider_Click);
                this.btRemoveSearchProvider.Click += new EventHandler(btRemoveSearchProvider_Click);
            }
            else
            {
                searchProvidersEdit = true;
                panel1.Visible = true;
                btAddSearchProvider.Text = lnsel.GetValue("Generic_OK");
                this.btAddSearchProvider.Click -= new EventHandler(btAddSearchProvider_Click);
                this.btAddSearchProvider.Click += new EventHandler(AddSearchProvider);
                btRemoveSearchProvider.Text = lnsel.GetValue("Generic_Cancel");
                this.btRemoveSearchProvider.Click -= new EventHandler(btRemoveSearchProvider_Click);
                this.btRemoveSearchProvider.Click += new EventHandler(btAddSearchProvider_Click);
            }
        }

        private void AddSearchProvider(object sender, EventArgs e)
        {

            Regex regex = new Regex(@"^(http://)");
            Regex regex2 = new Regex(@"\{0\}");
            if (regex.IsMatch(tbSearchQuery.Text) && regex2.IsMatch(tbSearchQuery.Text) && !listBox1.Items.Contains(tbSearchName.Text))
            {
                listBox1.Items.Add(tbSearchName.Text);
                currentSearchProvidersList.Add(new SearchProviderInfo(tbSearchQuery.Text, tbSearchName.Text));

                tbSearchName.Text = string.Empty;
                tbSearchQuery.Text = string.Empty;

                // Leaves edit mode after a successful add.
                btAddSearchProvider_Click(sender, e);
            }
            else
            {
                MessageBox.Show(lnsel.GetValue("Core_Property_SearchQueryIsNotAvailable"));
            }
        }

        private void btRemoveSearchProvider_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItem != null)
            {
                // strRemoveProviderConfirm, set in setLang, takes the provider name as {0}.
                if (MessageBox.Show(string.Format(strRemoveProviderConfirm,listBox1.SelectedItem.ToString()), null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The provider is removed first, while SelectedIndex still points at the
                    // chosen item, because removing the list item changes the selection.
                    this.currentSearchProvidersList.RemoveAt(listBox1.SelectedIndex);
                    this.listBox1.Items.RemoveAt(listBox1.SelectedIndex);
                }
            }
        }

        private GroupBox groupBox1;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private TextBox textBox1;
        private Label label1;
        private GroupBox groupBox2;
        private Label label2;
        private TextBox textBox2;
        private Button button2;
        private Button button1;
        private GroupBox groupBox3;
        private Label lbSearchProvider;
        private ListBox listBox1;
        private Button btRemoveSearchProvider;
        private Button btAddSearchProvider;
        private Panel panel1;
        private TextBox tbSearchQuery;
        private Label lbSearchQuery;
        private TextBox tbSearchName;
        private Label lbSearchName;
    }
}
