/*
 * Groups Callout annotations under one shape, which also carries its own text, size, location and
 * text colour. The group's Location and each child's Location are stored separately, and nothing
 * here relates them.
 */
using System.Collections.Generic;
using ShapeModels;
using ModelBases;
using App.Resources;

namespace Drawing.Annotations
{
    public class LabelGroup : ShapeBase, IDescribed, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Callout> _children = new List<Callout>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _text = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _size = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private InstrumentRef _location = new InstrumentRef();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Drawing.Color _textColor = new System.Drawing.Color();

        public virtual List<Callout> Children { get => _children; set => _children = value; }
        public virtual string Text { get => _text; set => _text = value; }
        public virtual Dimension Size { get => _size; set => _size = value; }
        public virtual InstrumentRef Location { get => _location; set => _location = value; }
        public virtual System.Drawing.Color TextColor { get => _textColor; set => _textColor = value; }
    }
}
