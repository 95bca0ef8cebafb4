/*
 * Defines enumerations for bookmark kinds and management modes, plus a mutable bookmark record
 * whose properties read and write private fields without validation.
 */
using System;

namespace RenviRia.SharpWebBrowser
{
    public enum BookmarkItemType
    {
        Dir,
        Item,
    }
    public enum ManageMode
    {
        AddNew, Edit, Manage
    }
    public enum ManageType
    {
        Dir, Item
    }
    public class BookmarkItem
    {
        /// <summary>
        /// Url starts as an empty string, while Name stays null until it is assigned.
        /// </summary>
        String name, url="";
        BookmarkItemType type;
        bool _hasChild = false;
        /// <summary>
        /// ParentId and Id default to zero, and nothing here checks them against other items.
        /// </summary>
        int _parentId;
        int _id;

        public BookmarkItem() { }
        public String Name { get { return name; } set { name = value; } }
        public BookmarkItemType Type { get { return type; } set { type = value; } }
        public String Url { get { return url; } set { url = value; } }
        public bool HasChild { get { return _hasChild; } set { _hasChild = value; } }
        public int ParentId { get { return _parentId; } set { _parentId = value; } }
        public int Id { get { return _id; } set { _id = value; } }
    }
}
