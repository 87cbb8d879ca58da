/*
 * Stores one sample's time placement, minimum, maximum, average and unit as mutable data on top of
 * DataEntityBase. Each property reads or writes its field with no checks. The three numeric values
 * are kept apart, so any ordering between them is up to the code that fills them in.
 */
using Placements;
using Geometry.Metadata;
using Entities;
using Contracts;
using Units;

namespace Models
{
    public class Sample : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        public virtual Placement Time
        {
            get => time;
            set => time = value;
        }

        /// <summary>
        /// Minimum, Maximum and Average are not checked against each other; for example, Minimum 5
        /// with Maximum 2 and Average 9 is stored as given.
        /// </summary>
        [ThetaDescriptor]
        public virtual double Minimum
        {
            get => minimum;
            set => minimum = value;
        }

        [Percent]
        public virtual double Maximum
        {
            get => maximum;
            set => maximum = value;
        }

        [ValueSet24]
        public virtual double Average
        {
            get => average;
            set => average = value;
        }

        /// <summary>
        /// Unlike the Placement, the unit has no default object and stays null until assigned, so
        /// readers must handle a missing unit.
        /// </summary>
        public virtual MeasureUnit Unit
        {
            get => unit;
            set => unit = value;
        }

        #region Definición Variables

        /// <summary>
        /// Backing fields are hidden from debugger windows; a new Sample starts with an empty
        /// Placement, zeros and a null unit.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement time = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minimum = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maximum = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double average = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private MeasureUnit unit = null;

        #endregion
    }
}
