/*
 * Loads one language's text table from the UTF-8 XML file "<code>.config" under the Language
 * folder of a given path, and answers lookups by key. With a configuration manager, the language
 * code comes from its "Language" setting. ChangeLang rereads that setting and the file, then runs
 * every registered delegate in order so screens can refresh their text. RegistProperty2CMgr adds
 * the language settings page to that configuration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Reflection;

namespace RenviRia.SharpWebBrowser
{
    public class LanguageManager : ILangMgr, ISWBModules
    {
        /// <summary>
        /// apppath ends with a backslash, so Load can append fname directly.
        /// </summary>
        string apppath, fname;
        SerializableDictionary<string, string> conf = new SerializableDictionary<string, string>();
        bool _registeredprop = false;
        ConfigurationManager cm;

        /// <summary>
        /// Run by ApplyLang after each successful reload. Entries are never removed.
        /// </summary>
        List<LmgrAppender> appendDelList = new List<LmgrAppender>();

        public LanguageManager()
        {
        }

        /// <summary>
        /// No configuration manager is kept here, so ChangeLang returns false for instances built
        /// this way.
        /// </summary>
        public LanguageManager(string path, string langcode)
        {
            apppath = path + @"\Language\";
            fname = langcode + ".config";
            Load();
        }

        internal string[] lnlist;

        public LanguageManager(string path, ConfigurationManager cmgr)
        {
            this.cm = cmgr;

            apppath = path + @"\Language\";

            fname = cm.GetStr("Language") + ".config";
            // The file list (the language files only) is read once here; files added later do not
            // appear on the settings page.
            lnlist = Directory.GetFiles(apppath, "*.config");

            Load();
        }

        public void RegistProperty2CMgr()
        {
            // The settings page is added once, however often this is called.
            if ( ! _registeredprop )
            {
                cm.AddPropertySheet(new LmgrProp(cm, this));
                _registeredprop = true;
            }
        }

        internal bool ChangeLang()
        {
            if ( this.cm == null ) return false;

            this.fname = cm.GetStr("Language") + ".config";
            try
            {
                // Clearing first stops keys that are missing from the new file from keeping the
                // old language's values.
                conf.Clear();
                Load();
                // Runs only after Load succeeds. On a read or format error, the delegates are
                // skipped, false is returned, and the caller must reload a file to refill the
                // cleared table.
                ApplyLang();
                return true;
            }
            catch (IOException)
            {
                MessageBox.Show("Language file could NOT open!",
                                "SharpWebBrowser - LanguageManager",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
            catch (XmlException)
            {
                MessageBox.Show("Language file format is invalid!",
                                "SharpWebBrowser - LanguageManager",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ApplyLang()
        {
            foreach (LmgrAppender ta in appendDelList)
                ta();
        }

        /// <summary>
        /// There is no duplicate check, so a delegate added twice runs twice per reload.
        /// </summary>
        public void AppendDelegate( LmgrAppender ev )
        {
            appendDelList.Add(ev);
        }

        public void AppendDelegate(LmgrAppender ev, bool doInit)
        {
            // With doInit, the delegate also runs once immediately, after it is registered.
            AppendDelegate(ev); if (doInit) ev();
        }

        internal string[] GetConfFiles()
        {
            return lnlist;
        }

        internal void Load()
        {
            // For example, path "C:\app" and code "en" give "C:\app\Language\en.config".
            using (var sr = new StreamReader(apppath + fname, Encoding.UTF8))
            using (var lxr = XmlReader.Create(sr))
                conf.ReadXml(lxr);
        }

        public string Get(string code)
        {
            try
            {
                return conf[code];
            }

            catch (Exception)
            {
                // Any failed lookup, such as an unknown key, returns the key itself, so the screen
                // shows the key instead of failing.
                return code;
            }
        }

        [Obsolete("互換性維持のためのメソッド(~v5.0.1)")]
        public string GetValue(string code)
        {
            return Get(code);
        }

        public string[] GetVersion()
        {
            var asm = Assembly.GetExecutingAssembly();

            // Returns the module name without ".dll", the assembly version, a fixed string, then
            // the full module name.
            return new[]{
                asm.ManifestModule.Name.Replace(".dll",""),
                asm.GetName().Version.ToString(),
                "tortato",

                asm.ManifestModule.Name
            };
        }
    }
}
