/*
 * Gathers the data kept for one room: the Revit Room and a mechanical Space, two XYZ points, an
 * enabled flag, number and name strings, a level and a phase, two Palette modes and a list of
 * ParameterEntry items. It implements App.Contracts3.IRecord and is held by RoomContainer.Record.
 * Each member is a virtual property over a private, debugger-hidden field, and setters store
 * exactly what they receive. Every reference member except Parameters starts as null, so readers
 * need null checks. The flag starts false and the list starts empty.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Options;

namespace RoomExport
{
    public class RoomRecord : App.Contracts3.IRecord
    {
        /// <summary>
        /// SourceRoom and MechanicalSpace are independent slots: either, both or neither may be
        /// set, and nothing keeps them consistent.
        /// </summary>
        public virtual Room SourceRoom
        {
            get => _SourceRoom;
            set => _SourceRoom = value;
        }
        public virtual Autodesk.Revit.DB.Mechanical.Space MechanicalSpace
        {
            get => _MechanicalSpace;
            set => _MechanicalSpace = value;
        }
        /// <summary>
        /// Origin and Extent are separate points with no check between them; both stay null until
        /// assigned.
        /// </summary>
        public virtual XYZ Origin
        {
            get => _Origin;
            set => _Origin = value;
        }
        public virtual XYZ Extent
        {
            get => _Extent;
            set => _Extent = value;
        }
        public virtual bool IsEnabled
        {
            get => _IsEnabled;
            set => _IsEnabled = value;
        }
        public virtual string Number
        {
            get => _Number;
            set => _Number = value;
        }
        public virtual string Name
        {
            get => _Name;
            set => _Name = value;
        }
        public virtual Level BaseLevel
        {
            get => _BaseLevel;
            set => _BaseLevel = value;
        }
        public virtual Phase CreationPhase
        {
            get => _CreationPhase;
            set => _CreationPhase = value;
        }
        /// <summary>
        /// The two modes start differently, AreaMode at Palette.Gray and UsageMode at Palette.Red.
        /// </summary>
        public virtual Palette AreaMode
        {
            get => _AreaMode;
            set => _AreaMode = value;
        }
        public virtual Palette UsageMode
        {
            get => _UsageMode;
            set => _UsageMode = value;
        }
        /// <summary>
        /// The getter returns the stored list itself, so callers that add entries change this
        /// record. Assigning replaces it with the caller's list object, which may be null.
        /// </summary>
        public virtual List<ParameterEntry> Parameters
        {
            get => _Parameters;
            set => _Parameters = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Room _SourceRoom = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Autodesk.Revit.DB.Mechanical.Space _MechanicalSpace = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        XYZ _Origin = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        XYZ _Extent = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool _IsEnabled = false;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Number = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Name = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Level _BaseLevel = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Phase _CreationPhase = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Palette _AreaMode = Palette.Gray;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Palette _UsageMode = Palette.Red;
        /// <summary>
        /// A fresh empty list for each record keeps records from sharing entries by default.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        List<ParameterEntry> _Parameters = new List<ParameterEntry>();
    }
}
