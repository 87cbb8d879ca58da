/*
 * Links a family, one of its types and an owner element, each as an id-and-name pair, plus a notes
 * string. Every property is a virtual pass-through to a private, debugger-hidden field, with no
 * checks. Every id and name starts as null rather than InvalidElementId or an empty string, so a
 * reader must test for null before using one. Only the notes field gets a starting value.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Contracts3;
using RoomExport;
using App.Options;

namespace ElementSchema
{
    public class FamilyReference : Catalog.DataObject
    {
        /// <summary>
        /// Id and name are set separately, and nothing keeps FamilyName in step with FamilyId; the
        /// same holds for the type pair and the owner pair.
        /// </summary>
        public virtual ElementId FamilyId
        {
            get => _FamilyId;
            set => _FamilyId = value;
        }
        public virtual string FamilyName
        {
            get => _FamilyName;
            set => _FamilyName = value;
        }
        public virtual ElementId TypeId
        {
            get => _TypeId;
            set => _TypeId = value;
        }
        public virtual string TypeName
        {
            get => _TypeName;
            set => _TypeName = value;
        }
        public virtual ElementId OwnerId
        {
            get => _OwnerId;
            set => _OwnerId = value;
        }
        public virtual string OwnerName
        {
            get => _OwnerName;
            set => _OwnerName = value;
        }
        public virtual string Notes
        {
            get => _Notes;
            set => _Notes = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _FamilyId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _FamilyName = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _TypeId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _TypeName = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _OwnerId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _OwnerName = null;
        /// <summary>
        /// Field initializers run at construction, so Text010() is called once for each new
        /// instance and the notes start with whatever it returns then.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Notes = Resources.StringTable.Text010();
    }
}
