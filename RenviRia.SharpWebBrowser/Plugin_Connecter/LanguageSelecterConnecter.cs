/*
 * Wraps a LanguageSelecter for the main program. The constructor creates it with the first key of
 * a two-key array, asks it to authenticate the second key, and then selects a language by name.
 * Later calls pass this connecter to the selecter to get strings by id, get version info and
 * release it. One call adds a property sheet to MainForm's config window. The parameterless
 * constructor and the parameterless AddPropertySheet only throw a usage message.
 */
using System;
using System.Collections.Generic;
using RenviRia.SharpWebBrowser.Dialogs;

namespace RenviRia.SharpWebBrowser.Plugin_Connecter
{
    class LanguageSelecterConnecter : ISWBPluginConnecter
    {
        private LanguageSelecter lnsel;
        private readonly Guid[] SWB_Plugin_AuthenticationKey = new Guid[]{
			new Guid("{00000000-0000-0000-0000-000000000001}"),
			new Guid("{00000000-0000-0000-0000-000000000002}")};

        internal LanguageSelecterConnecter(string appPath, string language, MainForm main)
        {
            lnsel = new LanguageSelecter(appPath, SWB_Plugin_AuthenticationKey[0], this);
            // If GuidAuth rejects the second key, construction ends with ArgumentException. A
            // language name other than "Japanese" or "English" makes no SetLanguage call.
            if (lnsel.GuidAuth(SWB_Plugin_AuthenticationKey[1]))
            {
                switch (language)
                {
                    case "Japanese":
#pragma warning disable 612
                        lnsel.SetLanguage(LanguageSelecter.Language.Japanese, this);
#pragma warning restore 612
                        break;
                    case "English":
#pragma warning disable 612
                        lnsel.SetLanguage(LanguageSelecter.Language.English, this);
#pragma warning restore 612
                        break;
                    default:
                        break;
                }
            }
            else
                throw new ArgumentException();
        }

        internal void SetVersionInfo(PluginInfo frmPlgInfo)
        {
            List<string> info = lnsel.GetVersionInfo(this);
            // The list must hold at least four strings; the first four are passed on in order.
            frmPlgInfo.AddVersionInfo(info[0], info[1], info[2], info[3]);
        }

        internal LanguageSelecterConnecter()
        {
            throw new Exception("usage:\r\n" +
                "LanguageSelecterConnecter(appPath, Language, MainForm);");
        }

        internal void Finish()
        {
            // lnsel is cleared only when DeAuthenticate reports success. After that, GetValue,
            // SetVersionInfo and Finish can no longer reach a selecter.
            if (lnsel.DeAuthenticate(this))
            {
                lnsel = null;
            }
        }

        internal string GetValue(string id)
        {
            return lnsel.GetValue(id, this);
        }

        internal void AddPropertySheet(MainForm main)
        {
            // Registers a new LnPropertySheet under the title string from GetPropertyTitle.
            main.frmConfig.AddPropertySheet(new LnPropertySheet(), this.GetPropertyTitle());
        }

        public void AddPropertySheet()
        {
            throw new Exception("usage:\r\n" +
                "AddPropertySheet(MainForm);");
        }

        internal string GetPropertyTitle()
        {
            return "strLnSelPropertyTitle";
        }
    }
}
