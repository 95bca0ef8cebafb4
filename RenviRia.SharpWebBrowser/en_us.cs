/*
 * Reads English.config from appPath into a dictionary, taking each two lines as a key and its
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace RenviRia.SharpWebBrowser
{
	class en_us
	{
		public Dictionary<string, String> EnglishInitializer(string appPath)
		{
			using (StreamReader sr = new StreamReader(appPath + "English.config", Encoding.UTF8))
			{
				Dictionary<String, String> dc = new Dictionary<string, string>();
				// With an odd line count, the last key gets a null value.
				while (sr.Peek() >= 0)
				{
					// Lines alternate key then value; a repeated key makes Add throw.
					dc.Add(sr.ReadLine(), sr.ReadLine());
				}
				return dc;
			}
		}
	}
}
