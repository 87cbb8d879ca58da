/*
 * Holds the anchor, text, size, location and text colour of a shape annotation, plus separate
 * Inset and Outset dimensions. Every property reads and writes its hidden backing field directly,
 * with no checks.
 */
using ShapeModels;
using ModelBases;
using App.Resources;

namespace Drawing.Annotations
{
    public class Label : ShapeBase, IDescribed, IIdentified
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so only
        /// the properties show there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Sample _anchor;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _text = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _size = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private InstrumentRef _location = new InstrumentRef();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _inset = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _outset = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Drawing.Color _textColor = new System.Drawing.Color();

        public virtual Sample Anchor { get => _anchor; set => _anchor = value; }
        public virtual string Text { get => _text; set => _text = value; }
        public virtual Dimension Size { get => _size; set => _size = value; }
        public virtual InstrumentRef Location { get => _location; set => _location = value; }
        public virtual Dimension Inset { get => _inset; set => _inset = value; }
        public virtual Dimension Outset { get => _outset; set => _outset = value; }
        public virtual System.Drawing.Color TextColor { get => _textColor; set => _textColor = value; }     
    }
}
