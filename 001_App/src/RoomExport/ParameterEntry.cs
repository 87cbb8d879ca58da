/*
 * Describes how one Revit parameter is shown: an Alignment kind, the element's id, the Parameter
 * object, a label, unit, prefix and suffix, a tint and a visibility flag. Each value is a virtual
 * property over a private, debugger-hidden field and is stored as given. The text parts start as
 * empty strings, so they can be joined without null checks until a caller sets one to null.
 * RoomRecord keeps a list of these in Parameters.
 */
using System.Windows.Media;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Options;

namespace RoomExport
{
    public class ParameterEntry
    {
        public virtual Alignment Kind
        {
            get => _Kind;
            set => _Kind = value;
        }
        /// <summary>
        /// ElementRef and BoundParameter are set independently; nothing here checks that the
        /// parameter belongs to the element this id names.
        /// </summary>
        public virtual ElementId ElementRef
        {
            get => _ElementRef;
            set => _ElementRef = value;
        }
        public virtual Parameter BoundParameter
        {
            get => _BoundParameter;
            set => _BoundParameter = value;
        }
        public virtual string Label
        {
            get => _Label;
            set => _Label = value;
        }
        public virtual string Unit
        {
            get => _Unit;
            set => _Unit = value;
        }
        public virtual string Prefix
        {
            get => _Prefix;
            set => _Prefix = value;
        }
        public virtual string Suffix
        {
            get => _Suffix;
            set => _Suffix = value;
        }
        public virtual System.Windows.Media.Color Tint
        {
            get => _Tint;
            set => _Tint = value;
        }
        /// <summary>
        /// Starts false, so a new entry counts as not visible until a caller sets it.
        /// </summary>
        public virtual bool IsVisible
        {
            get => _IsVisible;
            set => _IsVisible = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Alignment _Kind = Alignment.Center;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _ElementRef = ElementId.InvalidElementId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Parameter _BoundParameter = null;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Label = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Unit = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Prefix = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Suffix = string.Empty;
        /// <summary>
        /// Opaque light gray by default, the same value as the header and node colors in
        /// ElementSchema.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Windows.Media.Color _Tint = System.Windows.Media.Color.FromRgb(220, 220, 220);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool _IsVisible = false;
    }
}
