/*
 * Describes a shape built from an ordered list of Sample points, with text, size, location and
 * text colour stored alongside.
 */
using System.Collections.Generic;
using ShapeModels;
using ModelBases;
using App.Resources;

namespace Drawing.Annotations
{
    public class Polyline : ShapeBase, IDescribed, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Sample> _points = new List<Sample>();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _text = StringResources.e();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimension _size = new Dimension();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private InstrumentRef _location = new InstrumentRef();
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Drawing.Color _textColor = new System.Drawing.Color();

        /// <summary>
        /// Returns the live list rather than a copy, so callers change the shape's points in place.
        /// Assigning null leaves no list at all.
        /// </summary>
        public virtual List<Sample> Points { get => _points; set => _points = value; }
        public virtual string Text { get => _text; set => _text = value; }
        public virtual Dimension Size { get => _size; set => _size = value; }
        public virtual InstrumentRef Location { get => _location; set => _location = value; }
        public virtual System.Drawing.Color TextColor { get => _textColor; set => _textColor = value; }
    }
}
