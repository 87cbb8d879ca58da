/*
 * Stores a line's width, opacity and dash flag, starting at width 1, opacity 1 and solid. Setters
 * keep any value, so an opacity of 1.5 or a negative width is stored unchanged.
 */
using ModelBases;

namespace Drawing.Styles
{
    public class Stroke : ModelBase, IStroke, ComponentHost, IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _width = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _opacity = 1;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isDashed = false;

        public virtual double Width { get => _width; set => _width = value; }
        public virtual double Opacity { get => _opacity; set => _opacity = value; }
        public virtual bool IsDashed { get => _isDashed; set => _isDashed = value; }
    }
}
