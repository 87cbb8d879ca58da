/*
 * Holds per-series settings: a Vector3D source, a Vector3 target, a minimum-to-maximum range, an
 * integer index and three flags. Each is a virtual property over a private field. Setters store
 * values as given, with no range or null checks. Only maximum, index and the expanded flag default
 * to something other than zero, false or null.
 */
using App.Contracts3;
using Geometry;

namespace App.Geometry
{
    public class SeriesOptions : IRecord
    {
        public virtual Vector3D Source { get => this.source; set => this.source = value; }
        public virtual Vector3 Target { get => this.target; set => this.target = value; }
        public virtual double Minimum { get => this.minimum; set => this.minimum = value; }
        public virtual double Maximum { get => this.maximum; set => this.maximum = value; }
        public virtual int Index { get => this.index; set => this.index = value; }
        public virtual bool IsExpanded { get => this.isExpanded; set => this.isExpanded = value; }
        public virtual bool IsSelected { get => this.isSelected; set => this.isSelected = value; }
        public virtual bool IsLocked { get => this.isLocked; set => this.isLocked = value; }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3D source = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private Vector3 target = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minimum = 0;
        /// <summary>
        /// With Maximum at double.MaxValue, a fresh range runs from 0 to the largest double and so
        /// has no practical upper limit. Nothing keeps Minimum at or below Maximum.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maximum = double.MaxValue;
        /// <summary>
        /// Index starts at -1, a value outside any zero-based position.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int index = -1;
        /// <summary>
        /// IsExpanded is the only flag that starts true.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isExpanded = true;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isSelected = false;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLocked = false;
        }
}
