/*
 * A menu item that carries integer ID and parent ID values alongside its normal menu behaviour,
 * plus a parameterless delegate type.
 */
using System.Windows.Forms;

namespace RenviRia.SharpWebBrowser
{
    public class DropDownItemWithID : ToolStripMenuItem
    {
        int _id; 
        int _parentId;
        public int ID { get { return _id; } set { _id = value; } }
        public int ParentID { get { return _parentId; } set { _parentId = value; } }
        public DropDownItemWithID(){}
        /// <summary>
        /// Sets only ID, so ParentID stays zero until assigned.
        /// </summary>
        public DropDownItemWithID(int Id)
        {
            ID = Id;
        }
    }
    public delegate void BookmarKItemChangedEventHandler();
}
