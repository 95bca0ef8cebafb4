/*
 * Loads the Japanese string table from "Japanese.config" under the given folder. It reads the file
 * as UTF-8 XML and fills a SerializableDictionary through ReadXml, which it returns as a plain
 * Dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace RenviRia.SharpWebBrowser
{
	class ja_jp
	{
		public Dictionary<string, String> JapaneseInitializer(string appPath)
		{
			// The appPath argument must end with a separator, as LanguageSelecter's "\Language\"
			// path does.
			using (StreamReader sr = new StreamReader(appPath + "Japanese.config",Encoding.UTF8))
			using (XmlReader xre = XmlReader.Create(sr))
			{
				SerializableDictionary<string, string> dc = new SerializableDictionary<string, string>();
				dc.ReadXml(xre);
				return dc;
			}
		}
	}
}
