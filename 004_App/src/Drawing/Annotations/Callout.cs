/*
 * Stores the data for one shape annotation: an anchor Sample, text, a Dimension size, an
 * InstrumentRef location and a text colour. Each one sits behind a virtual get/set pair that keeps
 * whatever it is given.
 */
using ShapeModels;
using ModelBases;
using App.Resources;

namespace Drawing.Annotations
{
    public class Callout : ShapeBase, IDescribed, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Sample _anchor;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _text = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _size = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private InstrumentRef _location = new InstrumentRef();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Drawing.Color _textColor = new System.Drawing.Color();

        public virtual Sample Anchor { get => _anchor; set => _anchor = value; }
        public virtual string Text { get => _text; set => _text = value; }
        public virtual Dimension Size { get => _size; set => _size = value; }
        public virtual InstrumentRef Location { get => _location; set => _location = value; }
        public virtual System.Drawing.Color TextColor { get => _textColor; set => _textColor = value; }
    }
}
