/*
 * Holds settings in a key-to-object dictionary and bookmarks in a dictionary keyed by integer ID,
 * and writes both to SWBCore.config and Bookmark.config under appPath. Settings are saved as
 * strings. On load they pass through AddValue, which turns known keys and text such as "True" or
 * "42" back into typed values. Every removal runs ReSortBookmark, which keeps IDs at 0..Count-1;
 * GetBookmarkID relies on this. Folders are paths such as "/" or "/Work/Docs", and they are
 * matched by prefix when bookmarks are moved or removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Linq;

namespace RenviRia.SharpWebBrowser
{
    /// <summary>
    /// Offers Settings through the SWBCore.config file.<br/>
    /// It is mainly offered to the plugin.
    /// </summary>
    public class SWB_Setting
    {
        /// <summary>
        /// After AddValue, a value is a bool, an int, a FormWindowState, a TabOpenMode, or the
        /// object as given.
        /// </summary>
        private SerializableDictionary<String, Object> conf = new SerializableDictionary<string, Object>();
        private SerializableDictionary<int, BookmarkItem> bookmark = new SerializableDictionary<int, BookmarkItem>();
        private string appPath;
        /// <summary>
        /// ID for the next added bookmark. It equals Count after a load or a resort, and grows by
        /// one with each add.
        /// </summary>
        private int nextBookmarkID;

        /// <summary>
        /// Constructor
        /// </summary>
        public SWB_Setting(String path)
        {
            this.appPath = path;
        }

        /// <summary>
        /// Add a configuration value.
        /// </summary>
        public void AddValue(string key, Object value)
        {
            // Uses Add, so a key that is already present is updated through SetValue, as Commit
            // does. Here value must be a string; a string not in the list stores nothing. The enum
            // names that SaveSettings writes, such as "Maximized", match these cases.
            if (key == "WindowState")
            {
                switch ((string)value)
                {
                    case "Maximized":
                        conf.Add(key, FormWindowState.Maximized);
                        break;
                    case "Normal":
                        conf.Add(key, FormWindowState.Normal);
                        break;
                    case "Minimized":
                        conf.Add(key, FormWindowState.Minimized);
                        break;
                }
            }
            else
                if (key == "NewTabOpenMode")
                {
                    // Several spellings map to each TabOpenMode, and the saved enum names blank,
                    // hp and any read back. Any other string stores nothing.
                    switch ((string)value)
                    {
                        case "blank":
                        case "Blank":
                        case "eEmpty":
                            conf.Add(key, TabOpenMode.blank);
                            break;
                        case "hp":
                        case "Homepage":
                        case "eDefaultConfig":
                        case "AddressToCopy":
                            conf.Add(key, TabOpenMode.hp);
                            break;
                        case "any":
                        case "Search":
                        case "eAnyPage":
                        case "SpecifyAddress":
                            conf.Add(key, TabOpenMode.any);
                            break;
                    }
                }
                else
                    if (Regex.IsMatch(value.ToString(), "^True$"))
                        conf.Add(key, true);
                    else
                        if (Regex.IsMatch(value.ToString(), "^False$"))
                            conf.Add(key, false);
                        else
                            if (Regex.IsMatch(value.ToString(), "[0-9]+") &&
                                int.TryParse(value.ToString(), out _) &&
                                !Regex.IsMatch(value.ToString(), "[a-z]+") &&
                                !Regex.IsMatch(value.ToString(), "[A-Z]+"))
                                conf.Add(key, Convert.ToInt32(value));
                            else
                                conf.Add(key, value);
        }

        /// <summary>
        /// Sets the configuration value.<br/>
        /// It is the higher processing speed then AddValue.
        /// </summary>
        public void SetValue(string key, Object value)
        {
            // Stores value unchanged, with none of AddValue's conversions, and adds the key if it
            // is absent.
            conf[key] = value;
        }

        /// <summary>
        /// Add a bookmark.
        /// </summary>
        public void AddBookmark(string name, string uri)
        {
            // A null name or uri is skipped, and no ID is used up.
            if (name != null && uri != null)
            {
                bookmark.Add(nextBookmarkID, new BookmarkItem(name,uri));
                nextBookmarkID++;
            }
        }

        /// <summary>
        /// Add bookmark items.
        /// </summary>
        public void AddBookmark(BookmarkItem item)
        {
            bookmark.Add(nextBookmarkID, item);
            nextBookmarkID++;
        }

        /// <summary>
        /// Sets a uri in the key of the name specified.
        /// </summary>
        public void SetBookmark(string name, string ModifiedName, string uri)
        {
            // With no match, key stays -1 and the lookup below throws. With several matches, the
            // last one found wins.
            int key=-1;
            foreach (int i in bookmark.Keys)
            {
                if (bookmark[i].Name == name)
                {
                    key = i;
                }
            }
            bookmark[key].Name = ModifiedName;
            bookmark[key].Uri = uri;
        }

        /// <summary>
        /// Sets bookmark.<br/>
        /// It is the higher processing speed then AddBookmark and SetBookmark.
        /// </summary>
        /// <param name="id">bookmark ID</param>
        public void SetBookmark(int id, BookmarkItem item)
        {
            // Replaces or adds the item at id without changing nextBookmarkID.
            bookmark[id] = item;
        }

        /// <summary>
        /// Gets the configuration value.
        /// </summary>
        public object GetValue(string key)
        {
            // A missing key throws, so callers check IsContains first, as Load does.
            if(conf.ContainsKey(key))
                return conf[key];
            else
                throw new Exception("Setting Key is not Found!");
        }

        /// <summary>
        /// Gets the configuration value into the string.
        /// </summary>
        public string GetValueString(string key)
        {
            if (conf.ContainsKey(key))
                return conf[key].ToString();
            else
                throw new Exception("Setting Key is not Found!");
        }

        /// <summary>
        /// Gets the configuration value into the integer.
        /// </summary>
        public int GetValueInt(string key)
        {
            // Convert.ToInt32 accepts an int or a numeric string. For example, "42" gives 42 and a
            // stored bool true gives 1; a non-numeric string throws.
            if (conf.ContainsKey(key))
                return Convert.ToInt32(conf[key]);
            else
                throw new Exception("Setting Key is not Found!");
        }

        /// <summary>
        /// Gets uri in the key specified.
        /// </summary>
        public BookmarkItem GetURI(string name)
        {
            // Returns the first match in enumeration order. With no match, NullReferenceException
            // is thrown.
            foreach (BookmarkItem i in bookmark.Values)
            {
                if (i.Name == name)
                    return i;
            }
            throw new NullReferenceException();
        }

        public BookmarkItem GetURI(string name,string owner)
        {
            foreach (BookmarkItem i in bookmark.Values)
            {
                // owner is compared with the last segment of Folder: "/Work/Docs" gives "Docs".
                // "/" splits into two empty strings, so items in the root match an owner of "".
                if (i.Name == name && Regex.Split(i.Folder, "/").Last()==owner)
                    return i;
            }
            throw new NullReferenceException();
        }

        public int GetBookmarkID(BookmarkItem item)
        {
            // Assumes IDs run from 0 to Count-1. Items are compared with ==, and the first
            // matching ID is returned.
            for (int i = 0; i < bookmark.Count; i++)
            {
                if (bookmark[i] == item)
                    return i;
            }
            throw new NullReferenceException();
        }

        public Dictionary<int, BookmarkItem> GetURIList()
        {
            // Returns the live field, not a copy. ReSortBookmark replaces the field after any
            // removal, so a reference held from here then points to the old dictionary.
            return bookmark;
        }

        public BookmarkItem GetURI(int id)
        {
            return bookmark[id];
        }

        public void RemoveBookmarkItem(BookmarkItem item)
        {
            // GetBookmarkID throws if the item is not held. The resort closes the gap: with IDs 0,
            // 1 and 2, removing 1 leaves 0 and 1, and the former 2 becomes 1.
            bookmark.Remove(GetBookmarkID(item));
            ReSortBookmark();
        }

        public void RemoveBookmarkFolder(BookmarkItem item)
        {
            bool delflag;
            int count = 0, limit = bookmark.Count;
            do
            {
                delflag = false;
                // After each removal the scan breaks and starts again, because RemoveBookmarkItem
                // changes and replaces the dictionary being enumerated.
                foreach (BookmarkItem i in bookmark.Values)
                {
                    // A folder at the root holds children under "/" + Name. Elsewhere the parent
                    // path and the name are joined with "/", which avoids "//". Entries of its
                    // sub-folders go with it.
                    if (item.Folder == "/")
                    {
                        if (item != i && (i.Folder + "/").StartsWith("/" + item.Name + "/"))
                        {
                            this.RemoveBookmarkItem(i);
                            delflag = true;
                            break;
                        }
                    }
                    else
                    {
                        if (item != i && (i.Folder + "/").StartsWith(item.Folder + "/" + item.Name + "/"))
                        {
                            this.RemoveBookmarkItem(i);
                            delflag = true;
                            break;
                        }
                    }
                }
                if (delflag) count++;
                // Each pass removes one entry, so more passes than there were entries would mean
                // the scan never ends.
                if (count > limit) throw new Exception("Limitless Loop!");
            } while (delflag);
            // The folder item itself is removed last, after its contents.
            this.RemoveBookmarkItem(item);
        }

        public void ReSortBookmark()
        {
            // Items get new IDs 0, 1, 2 and so on, in the order the old dictionary enumerates
            // them. For example, IDs 0, 2 and 5 become 0, 1 and 2, and nextBookmarkID becomes 3.
            SerializableDictionary<int, BookmarkItem> result = new SerializableDictionary<int, BookmarkItem>();
            int i = 0;
            foreach (BookmarkItem item in bookmark.Values)
            {
                result.Add(i, item);
                i++;
            }
            bookmark = result;
            nextBookmarkID = i;
        }

        public void ChangeFolderInfo(string oldPath, BookmarkItem newItem)
        {
            if (newItem.Folder == string.Empty) newItem.Folder = "/";//値が無いと変換が出来ない。
            // Items in oldPath and in its sub-folders are moved. A newItem in "/" named "Docs"
            // gives "/Docs", and one in "/Work" gives "/Work/Docs"; "/Old/Sub" becomes "/Docs/Sub".
            foreach (BookmarkItem item in bookmark.Values)
            {
                // Adding "/" to both sides matches the folder itself and its sub-folders but not a
                // sibling with a longer name. oldPath "/Old" matches "/Old" and "/Old/Sub", but
                // not "/Older".
                if ((item.Folder + "/").StartsWith(oldPath + "/"))
                {
                    if (newItem.Folder == "/")
                        item.Folder = "/" + newItem.Name + item.Folder.Substring(oldPath.Length);
                    else
                        item.Folder = newItem.Folder + "/" + newItem.Name + item.Folder.Substring(oldPath.Length);
                }
            }
        }

        /// <summary>
        /// Determines whether a specified value is included 
        /// in the Configuration dictionary.
        /// </summary>
        public bool IsContains(string key)
        {
            if (conf.ContainsKey(key))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stores the processing tree into the file.
        /// </summary>
        public void SaveSettings()
        {
            // FileMode.Create overwrites an earlier file. Each value is written with ToString, so
            // on load only bools, ints and the two enum keys return typed; a double such as 1.5
            // comes back as the string "1.5".
            FileStream fs = new FileStream(appPath + "\\SWBCore.config", FileMode.Create);
            XmlTextWriter xw = new XmlTextWriter(fs, Encoding.UTF8);
            XmlWriter writer = XmlWriter.Create(xw);
            SerializableDictionary<string, string> SettingTmp = new SerializableDictionary<string, string>();
            foreach (string item in conf.Keys)
            {
                SettingTmp.Add(item, conf[item].ToString());
            }
            SettingTmp.WriteXml(writer);
            xw.Close();
            writer.Close();
            fs.Close();
            fs = new FileStream(appPath + "\\Bookmark.config", FileMode.Create);
            xw = new XmlTextWriter(fs, Encoding.UTF8);
            writer = XmlWriter.Create(xw);
            bookmark.WriteXml(writer);
            writer.Close();
            xw.Close();
            fs.Close();

            ConfigurationManager config = new ConfigurationManager(appPath);
            config.Save();
        }

        /// <summary>
        /// Loads the processing tree into the file.
        /// </summary>
        public void LoadSettings()
        {
            // FileMode.Open needs SWBCore.config to exist. Bookmark.config is optional below; when
            // it is absent, the current bookmarks stay as they are.
            FileStream fs = new FileStream(appPath + "\\SWBCore.config", FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            SerializableDictionary<string, string> SettingTmp;
            XmlReader reader = XmlReader.Create(sr);
            SettingTmp = new SerializableDictionary<string, string>();
            SettingTmp.ReadXml(reader);
            foreach (string item in SettingTmp.Keys)
            {
                // Each key goes through AddValue, which uses Add, so conf must not already hold
                // the keys from the file.
                this.AddValue(item, SettingTmp[item]);
            }
            reader.Close();
            fs.Close();
            if (File.Exists(appPath + "\\Bookmark.config"))
            {
                fs = new FileStream(appPath + "\\Bookmark.config", FileMode.Open);
                sr = new StreamReader(fs);
                reader = XmlReader.Create(sr);
                SerializableDictionary<int, BookmarkItem> bookTmp = new SerializableDictionary<int, BookmarkItem>();
                bookTmp.ReadXml(reader);
                bookmark = bookTmp;
                // Setting the next ID to Count assumes the file's IDs were 0..Count-1, which is
                // how ReSortBookmark leaves them.
                nextBookmarkID = bookTmp.Count;
                reader.Close();
                fs.Close();
            }
            ConfigurationManager config = new ConfigurationManager(appPath);
            config.Load();
        }
    }
}
