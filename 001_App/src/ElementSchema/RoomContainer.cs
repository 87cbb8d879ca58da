/*
 * Adds one RoomRecord to NodeBase's members; the record starts as null and is stored and returned
 * exactly as given.
 */
using Autodesk.Revit.DB;
using App.Contracts3;
using App.Options;
using RoomExport;
using Catalog;
using Annotations5;

namespace ElementSchema
{
    public class RoomContainer : NodeBase, DataObject
    {
        [Toggle(true, true)]
        public virtual RoomRecord Record
        {
            get => _Record;
            set => _Record = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        RoomRecord _Record = null;
    }
}
