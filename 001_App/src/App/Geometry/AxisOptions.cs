/*
 * Holds axis settings as plain mutable state: an offset, a scale, lower and upper Vector3 bounds,
 * and visible and enabled flags. Each value sits behind a virtual property over a private field,
 * so a derived type can override any accessor. A new instance starts with zero offset and scale,
 * null bounds and both flags false.
 */
using App.Contracts3;
using Geometry;

namespace App.Geometry
{
    public class AxisOptions : IRecord
    {
        public virtual double Offset { get => this.offset; set => this.offset = value; }
        /// <summary>
        /// The two bounds are set independently, and nothing here orders them or rejects null.
        /// </summary>
        public virtual Vector3 LowerBound { get => this.lowerBound; set => this.lowerBound = value; }
        public virtual Vector3 UpperBound { get => this.upperBound; set => this.upperBound = value; }
        public virtual double Scale { get => this.scale; set => this.scale = value; }
        public virtual bool IsVisible { get => this.isVisible; set => this.isVisible = value; }
        public virtual bool IsEnabled { get => this.isEnabled; set => this.isEnabled = value; }

        /// <summary>
        /// Hiding each backing field from the debugger leaves only its property in watch windows,
        /// so each value shows once.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double offset = 0;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 lowerBound = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 upperBound = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double scale = 0;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = false;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = false;
        }
}
