/*
 * Holds six numeric entries named M11 through M32, three rows of two columns, as a keyed,
 * describable record. Each entry is a virtual double over its own field, and every one starts at
 * 1.
 */
using Annotations;

namespace Measurements
{
    using System.Diagnostics;

    public class Matrix : Core.IHasKey, Core.IDescribable
    {
        [ReadOnly]
        public virtual double M11
        {
            get => m11;
            set => m11 = value;
        }

        /// <summary>
        /// All six fields start at 1, including M12 and M21, so a caller that needs other values
        /// must set each entry explicitly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m11 = 1;

        [ReadOnly]
        public virtual double M12
        {
            get => m12;
            set => m12 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m12 = 1;

        [ReadOnly]
        public virtual double M21
        {
            get => m21;
            set => m21 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m21 = 1;

        [ReadOnly]
        public virtual double M22
        {
            get => m22;
            set => m22 = value;
        }

        /// <summary>
        /// Setters store any double without checks, and the ReadOnly attribute does not stop them
        /// from running.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m22 = 1;

        [ReadOnly]
        public virtual double M31
        {
            get => m31;
            set => m31 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m31 = 1;

        [ReadOnly]
        public virtual double M32
        {
            get => m32;
            set => m32 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double m32 = 1;
    }
}
