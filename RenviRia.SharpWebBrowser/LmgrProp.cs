using System;
using System.Windows.Forms;
using RenviRia.SharpWebBrowser;
using System.Text.RegularExpressions;

namespace RenviRia.SharpWebBrowser
{
    public partial class LmgrProp : UserControl, ISWBPropertySheet
    {
        LanguageManager lmgr;
        ConfigurationManager cmgr;

        public LmgrProp()
        {
            InitializeComponent();
        }

        public LmgrProp(ConfigurationManager cm, LanguageManager lm)
            : this()
        {
            this.cmgr = cm;
            this.lmgr = lm;
            lmgr.AppendDelegate(new LmgrAppender(Load));
            Load();
        }

        public void Load()
        {
            comboBox1.Items.Clear();
            groupBox1.Text = lmgr.Get("LanguageManager_Prop_groupBox1");
            
            string[] files = lmgr.GetConfFiles();
            for ( int i = 0 ; i < files.Length ; i++ )
            {
                var langCode = files[i];
                
                // Keeps only the file name after the last backslash or slash, so
                // "C:\app\Language\en.config" and Mono's "app\Language\/en.config" give
                // "en.config"; the dot in the pattern matches any character.
                langCode = Regex.Match( langCode, @"[^\\/]+.config$").Value;

                langCode = langCode.Replace(".config", "");

                comboBox1.Items.Add(langCode);
            }

            // The stored language is used as a regex anchored at both ends, so only an exact
            // whole-name match selects an item; if none matches, nothing is selected.
            var langRegx = cmgr.GetStr("Language");

            foreach (var lni in comboBox1.Items)
            {
                if (Regex.IsMatch(lni.ToString(), "^" + langRegx + "$"))
                {
                    comboBox1.SelectedItem = lni;
                    break;
                }
            }
        }

        public void Commit()
        {
            // The previous value is kept so a failed switch can be rolled back before the old text
            // is reloaded.
            var previousLang = cmgr.GetStr("Language");

            // Throws if no item is selected, since SelectedItem is then null.
            cmgr.Set("Language", comboBox1.SelectedItem.ToString());

            if (!lmgr.ChangeLang())
            {
                cmgr.Set("Language", previousLang);
                // Reloads the previous language into a cleared table, so no entry read from the
                // failed file remains.
                lmgr.ChangeLang();
            }
        }

        public string GetPropertySheetName()
        {
            return lmgr.Get("LanguageManagerProp");
        }
    }
}
