/*
 * Carries grid layout values: a column count, an item limit, and a width and height. They start at
 * fixed defaults of 3, 100, 6 and 4.
 */
namespace App.Layout
{
    public class LayoutSettings : IIdentified
    {
        /// <summary>
        /// Setters accept any value, including zero or negative counts, because nothing here checks
        /// ranges.
        /// </summary>
        public virtual int Columns { get => columns; set => columns = value; }
        public virtual int MaxItems { get => maxItems; set => maxItems = value; }
        public virtual double Width { get => width; set => width = value; }
        public virtual double Height { get => height; set => height = value; }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int columns = 3;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int maxItems = 100;

        /// <summary>
        /// Width and height are doubles, unlike the integer counts, so fractional sizes are kept.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double width = 6;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double height = 4;
    }
}
