/*
 * Holds width, height and depth as a mutable record on EntityBase. Each value is a virtual
 * pass-through to its own field and starts at 0.
 */
using Entities;

namespace Records
{
    public class Dimensions : EntityBase, IIdentified
    {
        /// <summary>
        /// Zero or negative sizes are accepted; nothing here computes area or volume or checks the
        /// three values against each other.
        /// </summary>
        public virtual double Width
        {
            get => width;
            set => width = value;
        }

        public virtual double Height
        {
            get => height;
            set => height = value;
        }

        public virtual double Depth
        {
            get => depth;
            set => depth = value;
        }

        #region Definición Variables

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double width = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double height = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double depth = 0d;

        #endregion
    }
}
