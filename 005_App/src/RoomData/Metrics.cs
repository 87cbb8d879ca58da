/*
 * Holds an integer index and three doubles as plain settable values, and hashes all four together.
 */
using System.Diagnostics;

namespace RoomData {
    public class Metrics {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int index = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale = 0d;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0d;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offset = 0d;

        public virtual int Index {
            get => index;
            set => index = value;
        }

        public virtual double Scale {
            get => scale;
            set => scale = value;
        }

        public virtual double Weight {
            get => weight;
            set => weight = value;
        }

        public virtual double Offset {
            get => offset;
            set => offset = value;
        }

        /// <summary>
        /// Starts at 17 and, for Index, Scale, Weight and Offset in turn, multiplies by 23 and adds
        /// that value's hash; with all defaults every term is 0, giving 17*23^4 = 4757297. The
        /// result follows the current values, so changing a property after the object enters a
        /// hash-keyed collection changes its hash.
        /// </summary>
        public override int GetHashCode() {
            int hash = 17;
            hash = hash * 23 + Index.GetHashCode();
            hash = hash * 23 + Scale.GetHashCode();
            hash = hash * 23 + Weight.GetHashCode();
            hash = hash * 23 + Offset.GetHashCode();
            return hash;
        }
    }
}
