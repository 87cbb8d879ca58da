/*
 * Stores a trigger's anchor placement, delay and edge kind on top of DataEntityBase. Each property
 * reads or writes a private field with no validation, so a negative delay or a null anchor is kept
 * as given.
 */
using Enumerations;
using Placements;
using Geometry.Metadata;
using Entities;
using Contracts;

namespace Models
{
    public class Trigger : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        public virtual Placement Anchor
        {
            get => anchor;
            set => anchor = value;
        }

        [ThetaDescriptor]
        public virtual double Delay
        {
            get => delay;
            set => delay = value;
        }

        public virtual EdgeKind Edge
        {
            get => edge;
            set => edge = value;
        }



        #region Definición Variables

        /// <summary>
        /// Each trigger builds its own Placement, delay starts at 0 and the edge starts as
        /// EdgeKind.None.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement anchor = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double delay = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EdgeKind edge = EdgeKind.None;

        #endregion
    }
}
