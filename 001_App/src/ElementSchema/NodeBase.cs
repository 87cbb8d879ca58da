/*
 * Serves as the base node type. It holds two Palette modes, an element id, three strings, a tag,
 * two colors and a list of ColorGroup children, each behind a virtual property over a private,
 * debugger-hidden field. RoomContainer derives from it and adds a RoomRecord. Setters store
 * exactly what they receive, with no checks or copies, and getters return the stored reference.
 * Strings and the id start non-null (empty and InvalidElementId), and each instance gets its own
 * empty child list.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using System.Collections.Generic;
using App.Contracts3;
using App.Options;
using Annotations5;

namespace ElementSchema
{
    public class NodeBase: Catalog.DataObject
    {
        /// <summary>
        /// Both modes start at Palette.Red and are independent, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public virtual Palette LeftMode
        {
            get => _LeftMode;
            set => _LeftMode = value;
        }
        public virtual Palette RightMode
        {
            get => _RightMode;
            set => _RightMode = value;
        }
        public virtual ElementId NodeId
        {
            get => _NodeId;
            set => _NodeId = value;
        }
        public virtual string NodeTitle
        {
            get => _NodeTitle;
            set => _NodeTitle = value;
        }
        public virtual string NodePath
        {
            get => _NodePath;
            set => _NodePath = value;
        }
        public virtual string NodeNotes
        {
            get => _NodeNotes;
            set => _NodeNotes = value;
        }
        /// <summary>
        /// The getter hands out the stored list itself, so adding or removing items through it
        /// changes this node's children. The setter adopts the caller's list object, which may be
        /// null, and later changes to that list show up here.
        /// </summary>
        [Toggle(true, true)]
        public virtual List<ColorGroup> Children
        {
            get => _Children;
            set => _Children = value;
        }
        /// <summary>
        /// The only Toggle-marked member here whose second argument is false; the colors and child
        /// list use true, true.
        /// </summary>
        [Toggle(true, false)]
        public virtual string Tag
        {
            get => _Tag;
            set => _Tag = value;
        }
        [Toggle(true, true)]
        public virtual System.Windows.Media.Color BackColor
        {
            get => _BackColor;
            set => _BackColor = value;
        }
        [Toggle(true, true)]
        public virtual System.Windows.Media.Color ForeColor
        {
            get => _ForeColor;
            set => _ForeColor = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Palette _LeftMode = Palette.Red;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        Palette _RightMode = Palette.Red;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        ElementId _NodeId = ElementId.InvalidElementId;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _NodeTitle = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _NodePath = string.Empty;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _NodeNotes = string.Empty;
        /// <summary>
        /// Each NodeBase gets its own empty list, so two nodes share children only if a setter
        /// assigns them the same list.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        List<ColorGroup> _Children = new List<ColorGroup>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        string _Tag = string.Empty;
        /// <summary>
        /// Both colors start as the same opaque light gray (220, 220, 220, alpha 255), so back and
        /// fore colors are equal until one is set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Windows.Media.Color _BackColor = System.Windows.Media.Color.FromRgb(220, 220, 220);
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        System.Windows.Media.Color _ForeColor = System.Windows.Media.Color.FromRgb(220, 220, 220);
    }
}
