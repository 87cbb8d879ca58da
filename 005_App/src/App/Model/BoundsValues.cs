/*
 * Stores minimum and maximum values for X, Y and Z as six independent virtual properties over
 * private fields. No property checks any other, so a Min may be set above its Max, and callers
 * that need an ordered range must check it themselves.
 */
using Newtonsoft.Json;
using Geometry;
using Core;

namespace App.Model
{
    public class BoundsValues : RecordBase
    {
        /// <summary>
        /// Setting MinX does not touch MaxX, so changing a pair takes two separate assignments, and
        /// between them the object holds one old and one new value.
        /// </summary>
        public virtual double MinX
        {
            get => minX;
            set => minX = value;
        }

        public virtual double MaxX
        {
            get => maxX;
            set => maxX = value;
        }

        public virtual double MinY
        {
            get => minY;
            set => minY = value;
        }

        public virtual double MaxY
        {
            get => maxY;
            set => maxY = value;
        }

        public virtual double MinZ
        {
            get => minZ;
            set => minZ = value;
        }

        public virtual double MaxZ
        {
            get => maxZ;
            set => maxZ = value;
        }

        /// <summary>
        /// All six fields start at 0, so a fresh instance has each Min equal to its Max until
        /// something assigns them.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minX
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maxX
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minY
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maxY
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minZ
            = 0;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maxZ
            = 0;
    }
}
