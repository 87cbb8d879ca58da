/*
 * Describes one view by id, title, path, a Facet kind and notes. Each value sits behind a virtual
 * property over a private, debugger-hidden field, and setters store values unchecked. Id, title
 * and path start as null, the kind as Facet.ny, and the notes as the value of
 * Resources.StringTable.Text010() taken at construction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Contracts3;
using Model.Options;
using RoomExport;
using App.Options;

namespace ElementSchema
{
    public class ViewReference : Catalog.DataObject
    {
        public virtual ElementId ViewId
        {
            get => _ViewId;
            set => _ViewId = value;
        }
        public virtual string ViewTitle
        {
            get => _ViewTitle;
            set => _ViewTitle = value;
        }
        public virtual string ViewPath
        {
            get => _ViewPath;
            set => _ViewPath = value;
        }
        public virtual Facet ViewKind
        {
            get => _ViewKind;
            set => _ViewKind = value;
        }
        public virtual string ViewNotes
        {
            get => _ViewNotes;
            set => _ViewNotes = value;
        }

        /// <summary>
        /// Null until set, unlike the ids in NodeBase and ScheduleReference, which start at
        /// InvalidElementId; code handling several reference kinds must test for both.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _ViewId = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ViewTitle = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ViewPath = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Facet _ViewKind = Facet.ny;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ViewNotes = Resources.StringTable.Text010();
    }
}
