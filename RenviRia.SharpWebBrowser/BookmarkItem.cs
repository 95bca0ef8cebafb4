/*
 * Holds browser bookmarks and bookmark folders as plain data that XML serialization can write and
 * read back. BookmarkItemBase keeps the name, URI, folder path and kind, and BookmarkItem adds a
 * file extension. Constructors set only the values they are given and leave the rest at the field
 * defaults.
 */
using System;

using System.Xml.Serialization;

namespace RenviRia.SharpWebBrowser
{
    [Serializable]
    [XmlRoot("BookmarkItem")]
    public abstract class BookmarkItemBase
    {
        public enum BookmarkItemType
        {
            Folder,
            Item
        }

        [XmlElement("Uri")]
        private string _uri;
        [XmlElement("Name")]
        private string _name;
        /// <summary>
        /// A constructor that is given no folder leaves the entry in the root folder "/".
        /// </summary>
        [XmlElement("Folder")]
        private string _folder = "/";
        [XmlElement("Type")]
        private BookmarkItemType _type = BookmarkItemType.Item;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create instances when reading.
        /// </summary>
        public BookmarkItemBase() { }

        public BookmarkItemBase(string name, string uri)
        {
            _name = name;
            _uri = uri;

            _type = BookmarkItemType.Item;
        }

        /// <summary>
        /// Builds a folder-style entry, so _uri stays null.
        /// </summary>
        public BookmarkItemBase(string name, string folder, BookmarkItemType type)
        {
            _name = name;
            _type = type;
            _folder = folder;
        }



        public BookmarkItemBase(string name, string uri, string folder, BookmarkItemType type)
        {
            _name = name;
            _uri = uri;
            _folder = folder;
            _type = type;
        }

        public string Name { get { return _name; } set { _name = value; } }
        public string Uri { get { return _uri; } set { _uri = value; } }
        public string Folder { get { return _folder; } set { _folder = value; } }
        public BookmarkItemType Type { get { return _type; } set { _type = value; } }

    }

    [Serializable]
    [XmlRoot("BookmarkItem")]
    public class BookmarkItem : BookmarkItemBase
    {
        [XmlElement("Extension")]
        private string _ext = ".lnk";

        public BookmarkItem() { }
        public BookmarkItem(string name, string url, string folder, BookmarkItemType type)
        {
            Name = name;
            Uri = url;
            Folder = folder;
            Type = type;
        }

        /// <summary>
        /// Each constructor here first runs the base parameterless constructor, so this one leaves
        /// Folder as "/" and Type as Item.
        /// </summary>
        public BookmarkItem(string name, string url)
        {
            Name = name;
            Uri = url;
        }

        public BookmarkItem(string name, string url, BookmarkItemType type)
        {
            Name = name;
            Uri = url;
            Type = type;
        }

        public string Extension { get { return _ext; } set { _ext = value; } }


    }
}
