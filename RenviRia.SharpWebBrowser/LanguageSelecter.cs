/*
 * Provides a plugin that serves UI strings in English or Japanese to one host object. The
 * constructor checks the first key, stores the caller object and enters an initializing state.
 * GuidAuth with the second key ends that state, and a wrong key also clears the stored caller.
 * After that, SetLanguage loads a string table and GetValue looks strings up, each acting only
 * when the same object is passed back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace RenviRia.SharpWebBrowser
{
	public class LanguageSelecter : ISWBPlugin
	{
		/// <summary>
		/// Maps string keys to display text and stays null until the first accepted SetLanguage
		/// call.
		/// </summary>
		private Dictionary<String, String> languages;
		private String appPath;
		ja_jp jp = new ja_jp();
		en_us en = new en_us();

		#region ISWBPlugin members

		/// <summary>
		/// Index 0 must match the constructor key and index 1 the GuidAuth key.
		/// </summary>
		private readonly Guid[] SWB_Plugin_AuthenticationKey = 
		{
			new Guid("{6B65804F-D245-4AA1-9BA5-76EA7373B579}"),
			new Guid("{510C6A66-9D9E-4BD0-B824-0BC3E1F870E9}")
		};

		/// <summary>
		/// Every gated method compares its argument with this by reference equality.
		/// </summary>
		private object authenticatedClass = null;

		//SWBの本Versionへの登録は技術的に不可能であるため、DLL内にAuthorを持つ。
		private String author = "tortato";

		/// <summary>
		/// Set from construction until GuidAuth is called with any key; gated methods refuse to act
		/// while it is set.
		/// </summary>
		bool isInitializing = false;

		public LanguageSelecter(String applicationPath, Guid authkeyy, Object authclass)
		{
			if (authkeyy != SWB_Plugin_AuthenticationKey[0])
			{
				throw new Exception("Plugin Authentication Key is Invaild!");
			}
			this.authenticatedClass = authclass;
			// Language files are read from a Language subfolder, so "C:\App" gives
			// "C:\App\Language\".
			appPath = applicationPath + "\\Language\\";
			isInitializing = true;
		}

		public bool GuidAuth(Guid guid)
		{
			if (guid == SWB_Plugin_AuthenticationKey[1])
			{
				isInitializing = false;
				return true;
			}

			// A wrong second key clears the stored caller, but the initializing state still ends.
			this.authenticatedClass = null;
			isInitializing = false;
			return false;
		}

		public void SetLanguage(Language langID,Object authclass)
		{
			// Calls from any other object, or made before GuidAuth, are ignored without error.
			if (authclass != authenticatedClass || isInitializing) return;
			// Both branches replace the whole table with a freshly loaded one.
			switch (langID)
			{
				case Language.English:
					if (languages == null)
					{
						languages = en.EnglishInitializer(appPath);
					}
					else
					{
						languages = null;
						languages = en.EnglishInitializer(appPath);
					}
					break;
				case Language.Japanese:
					if (languages == null)
					{
						languages = jp.JapaneseInitializer(appPath);
					}
					else
					{
						languages = null;
						languages = jp.JapaneseInitializer(appPath);
					}
					break;
			}
		}
		public String GetValue(String key,Object authclass)
		{
			if (authclass == authenticatedClass && !isInitializing)
			{
				// An unknown key throws KeyNotFoundException, while a rejected caller gets null.
				return languages[key];
			}
			return null;
		}

		public enum Language
		{
			English,
			Japanese
		}

		public bool DeAuthenticate(Object authclass)
		{
			try{
				// Only the stored caller can clear itself, but any other object still gets true.
				if (authclass == authenticatedClass && !isInitializing)
				{
					this.authenticatedClass = null;
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		public List<String> GetVersionInfo(object authclass)
		{
			if (authclass == authenticatedClass && !isInitializing)
			{
				// Holds four entries in order: assembly name, version, author and DLL file name.
				List<String> lc = new List<String>();
				lc.AddRange(new String[]
				{
					Assembly.GetExecutingAssembly().GetName().Name, //Productname
					Assembly.GetExecutingAssembly().GetName().Version.ToString(), //ProductVersion
					"tortato", //Author
					System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ".dll"//Filename
				});
				return lc;
			}
			// A rejected caller gets an exception with an empty message rather than null.
			throw new Exception("");
		}

		public void ModifySetting()
		{
			//なし 
		}

		public ISWBPropertySheet GetPropertySheet()
		{
			return null;
		}
		
		public string GetPropertyTitle()
		{
			return null;
		}

		public string[] GetPluginVersion()
		{
			return null;
		}

		#endregion
	}
}
