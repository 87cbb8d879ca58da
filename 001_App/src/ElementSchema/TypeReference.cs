/*
 * Holds an id, a name and a code for one referenced item, each stored unchecked behind a virtual
 * property over a private, debugger-hidden field.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Contracts3;
using RoomExport;

namespace ElementSchema
{
    public class TypeReference : Catalog.DataObject
    {
        public virtual ElementId ReferenceId
        {
            get => _ReferenceId;
            set => _ReferenceId = value;
        }
        public virtual string ReferenceName
        {
            get => _ReferenceName;
            set => _ReferenceName = value;
        }
        public virtual string ReferenceCode
        {
            get => _ReferenceCode;
            set => _ReferenceCode = value;
        }

        /// <summary>
        /// Id and name start as null. The code starts with the value
        /// Resources.StringTable.Text010() returns when the instance is constructed.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _ReferenceId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ReferenceName = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ReferenceCode = Resources.StringTable.Text010();
    }
}
