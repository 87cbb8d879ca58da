/*
 * Keys a position by an index and three offsets, and GetHashCode folds all four into one integer.
 */
using System;
using Autodesk.Revit.DB;

namespace RoomData
{
    public class PositionKey
    {
        public virtual int Index { get; set; }

        public virtual double OffsetX { get; set; }

        public virtual double OffsetY { get; set; }

        public virtual double OffsetZ { get; set; }

        /// <summary>
        /// Starts at 17 and multiplies by 23 before adding each field's hash, wrapping on overflow
        /// in the default unchecked context. For Index 1 and zero offsets, the running value is
        /// 392, then 9016, then 207368, and finally 4769464.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + this.Index.GetHashCode();
            hash = hash * 23 + this.OffsetX.GetHashCode();
            hash = hash * 23 + this.OffsetY.GetHashCode();
            hash = hash * 23 + this.OffsetZ.GetHashCode();
            return hash;
        }
    }
}
