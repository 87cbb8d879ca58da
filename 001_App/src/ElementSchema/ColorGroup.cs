/*
 * Holds the descriptive data of one color group: an element id, six free-text strings and a header
 * color. Each value sits behind a virtual property over a private field, and the DebuggerBrowsable
 * Never attribute hides those fields so the debugger shows only the properties. No accessor checks
 * or converts its value, so any string, including null, and any ElementId is stored and returned
 * unchanged. NodeBase keeps a list of these groups as its Children.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using App.Contracts3;
using Annotations5;

namespace ElementSchema
{
    public class ColorGroup : Catalog.DataObject
    {
        /// <summary>
        /// Starts as ElementId.InvalidElementId rather than null, so a reader can compare against
        /// that value to spot a group whose id was never assigned.
        /// </summary>
        public virtual ElementId GroupId
        {
            get => _GroupId;
            set => _GroupId = value;
        }
        public virtual string GroupTitle
        {
            get => _GroupTitle;
            set => _GroupTitle = value;
        }
        public virtual string GroupDescription
        {
            get => _GroupDescription;
            set => _GroupDescription = value;
        }
        public virtual string GroupHeader
        {
            get => _GroupHeader;
            set => _GroupHeader = value;
        }
        public virtual string GroupFooter
        {
            get => _GroupFooter;
            set => _GroupFooter = value;
        }
        public virtual string GroupCaption
        {
            get => _GroupCaption;
            set => _GroupCaption = value;
        }
        public virtual string GroupRemarks
        {
            get => _GroupRemarks;
            set => _GroupRemarks = value;
        }
        /// <summary>
        /// Marked Toggle(true, true), the same arguments NodeBase uses on its colors and child
        /// list, while NodeBase.Tag uses Toggle(true, false).
        /// </summary>
        [Toggle(true, true)]
        public virtual System.Windows.Media.Color HeaderTint
        {
            get => _HeaderTint;
            set => _HeaderTint = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _GroupId = ElementId.InvalidElementId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupTitle = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupDescription = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupHeader = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupFooter = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupCaption = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _GroupRemarks = string.Empty;
        /// <summary>
        /// Starts as opaque light gray: FromRgb sets alpha to 255 and each of the three channels to
        /// 220.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Windows.Media.Color _HeaderTint = System.Windows.Media.Color.FromRgb(220, 220, 220);
    }
}
