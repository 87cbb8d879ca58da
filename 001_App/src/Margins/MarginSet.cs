/*
 * Stores four page margins that start at 20 for left and right and 50 for top and bottom.
 */
namespace Margins
{
    public class MarginSet : App.Contracts3.EntityBase
    {
        public virtual double Left { get => _left;  set => _left = value; }
        public virtual double Top { get => _top;  set => _top = value; }
        public virtual double Bottom { get => _bottom;  set => _bottom = value; }
        public virtual double Right { get => _right;  set => _right = value; }
        /// <summary>
        /// The setters accept any double, including negative values, NaN, or sums larger than the
        /// page size.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _left = 20;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _top = 50;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _bottom = 50;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] double _right = 20;
        public MarginSet() { }
    }
}
