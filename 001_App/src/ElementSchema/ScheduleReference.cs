/*
 * Identifies a schedule by a CodeA mode, an element id and three strings, each behind a virtual
 * property over a private, debugger-hidden field. Setters store values unchecked. The defaults are
 * mixed: the id starts as InvalidElementId and the mode as CodeA.Code5, while title, path and
 * notes start as null.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Contracts3;
using App.Options;
using Shared.Codes;

namespace ElementSchema
{
    public class ScheduleReference : Catalog.DataObject
    {
        public virtual CodeA ScheduleMode
        {
            get => _ScheduleMode;
            set => _ScheduleMode = value;
        }
        public virtual ElementId ScheduleId
        {
            get => _ScheduleId;
            set => _ScheduleId = value;
        }
        public virtual string ScheduleTitle
        {
            get => _ScheduleTitle;
            set => _ScheduleTitle = value;
        }
        public virtual string SchedulePath
        {
            get => _SchedulePath;
            set => _SchedulePath = value;
        }
        public virtual string ScheduleNotes
        {
            get => _ScheduleNotes;
            set => _ScheduleNotes = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        CodeA _ScheduleMode = CodeA.Code5;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _ScheduleId = ElementId.InvalidElementId;
        /// <summary>
        /// These strings start as null, not string.Empty as in NodeBase, so string readers need a
        /// null check while id readers can compare with InvalidElementId.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ScheduleTitle = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _SchedulePath = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _ScheduleNotes = null;
    }
}
