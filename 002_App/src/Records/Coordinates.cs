/*
 * Holds an X, Y, Z triple as a mutable record on EntityBase. Each coordinate is a virtual
 * pass-through to its own field, and all start at 0.
 */
using Geometry.Metadata;
using Entities;

namespace Records
{
    public class Coordinates : EntityBase, IIdentified
    {
        /// <summary>
        /// The setters take any double, including values outside whatever range the attribute
        /// marks; the code here does no clamping.
        /// </summary>
        [Percent]
        public virtual double X
        {
            get => x;
            set => x = value;
        }

        [Percent]
        public virtual double Y
        {
            get => y;
            set => y = value;
        }

        [Percent]
        public virtual double Z
        {
            get => z;
            set => z = value;
        }

        #region Definición Variables

        /// <summary>
        /// Fields are hidden from debugger windows, leaving only the properties visible.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double x = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double y = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double z = 0d;

        #endregion
    }
}
