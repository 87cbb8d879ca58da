/*
 * Holds ten numeric coefficients as a keyed, describable measurement record. Each coefficient is a
 * virtual double property over its own backing field, and every one starts at 1, so a new instance
 * has all ten values equal to 1 rather than 0.
 */
using Annotations;

namespace Measurements
{
    using System.Diagnostics;

    /// <summary>
    /// The ReadOnly attribute on each coefficient does not block writes in this class: every
    /// property has a public setter that stores the value unchanged, so any restriction must come
    /// from code that inspects the attribute.
    /// </summary>
    public class ExtendedMatrix : Core.IHasKey, Core.IDescribable
    {
        [ReadOnly]
        public virtual double Coefficient1
        {
            get => coefficient1;
            set => coefficient1 = value;
        }

        /// <summary>
        /// No setter checks its value, so 0, negative numbers, NaN or infinity are stored as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient1 = 1;

        [ReadOnly]
        public virtual double Coefficient2
        {
            get => coefficient2;
            set => coefficient2 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient2 = 1;

        [ReadOnly]
        public virtual double Coefficient3
        {
            get => coefficient3;
            set => coefficient3 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient3 = 1;

        [ReadOnly]
        public virtual double Coefficient4
        {
            get => coefficient4;
            set => coefficient4 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient4 = 1;

        [ReadOnly]
        public virtual double Coefficient5
        {
            get => coefficient5;
            set => coefficient5 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient5 = 1;

        [ReadOnly]
        public virtual double Coefficient6
        {
            get => coefficient6;
            set => coefficient6 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient6 = 1;

        [ReadOnly]
        public virtual double Coefficient7
        {
            get => coefficient7;
            set => coefficient7 = value;
        }

        /// <summary>
        /// Each coefficient has its own field; setting one never changes another.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient7 = 1;

        [ReadOnly]
        public virtual double Coefficient8
        {
            get => coefficient8;
            set => coefficient8 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient8 = 1;

        [ReadOnly]
        public virtual double Coefficient9
        {
            get => coefficient9;
            set => coefficient9 = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient9 = 1;

        [ReadOnly]
        public virtual double Coefficient10
        {
            get => coefficient10;
            set => coefficient10 = value;
        }

        /// <summary>
        /// Coefficient10 follows the same pattern as the other nine, starting at 1.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double coefficient10 = 1;
    }
}
