/*
 * Keeps four margin sizes with uneven defaults: 20 left, 50 top, 50 right and 20 bottom.
 */
using ModelBases;

namespace Layout.Spacing
{
    public class Padding : ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _left = 20;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _top = 50;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _right = 50;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _bottom = 20;

        public virtual double Left { get => _left; set => _left = value; }
        public virtual double Top { get => _top; set => _top = value; }
        public virtual double Right { get => _right; set => _right = value; }
        public virtual double Bottom { get => _bottom; set => _bottom = value; }
    }
}
