/*
 * Holds one int and three double values, all zero at first, and combines them into a hash code.
 * The hash reads through the virtual properties, so an override in a derived class feeds into the
 * result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace RoomExport
{
    public class Dimensions
    {
        public virtual int Rank
        {
            get => _Rank;
            set => _Rank = value;
        }
        public virtual double Scale
        {
            get => _Scale;
            set => _Scale = value;
        }
        public virtual double Offset
        {
            get => _Offset;
            set => _Offset = value;
        }
        public virtual double Weight
        {
            get => _Weight;
            set => _Weight = value;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        int _Rank = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double _Scale = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double _Offset = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        double _Weight = 0;
        /// <summary>
        /// Folds the four values as hash = hash * 23 + part, starting from 17. With all-zero
        /// defaults this steps through 391, 8993 and 206839 to 4757297. Order matters, and changing
        /// any value changes the hash, so an instance must not be mutated while it is a key in a
        /// hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17; // Prime number
            // In an unchecked context (the C# default), large products wrap around instead of
            // throwing.
            hash = hash * 23 + Rank.GetHashCode();
            hash = hash * 23 + Scale.GetHashCode();
            hash = hash * 23 + Offset.GetHashCode();
            hash = hash * 23 + Weight.GetHashCode();

            return hash;
        }
    }
}
