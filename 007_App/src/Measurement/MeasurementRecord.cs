/*
 * Groups a header, a duration and a details object into one record, each exposed through a virtual
 * get/set property backed by a field hidden from the debugger.
 */
using System.Diagnostics;
using ModelBases;
using RecordContracts;

namespace Measurement
{
	public class MeasurementRecord : ModelBase, IBindable, IChangeNotifier, IEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private xa8e7d3177ba649f6.FamilyData header = null;

        /// <summary>
        /// Header starts as null, so code that reads it must handle a missing header until one is
        /// assigned.
        /// </summary>
        public virtual xa8e7d3177ba649f6.FamilyData Header
        {
            get
            {
                return header;
            }
            set
            {
                header = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double duration = 0.0d;

        /// <summary>
        /// Duration starts at 0, and the setter stores any value, including a negative one.
        /// </summary>
        [App.Descriptors.LevelLabelDescriptor]
        public virtual double Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private xdd93ef9b37ce4bb4.ScheduleItem details = new xdd93ef9b37ce4bb4.ScheduleItem();

        /// <summary>
        /// Unlike Header, Details is not null on a new record because its field is constructed at
        /// declaration, although the setter can still replace it with null.
        /// </summary>
        public virtual xdd93ef9b37ce4bb4.ScheduleItem Details
        {
            get
            {
                return details;
            }
            set
            {
                details = value;
            }
        }
    }
}
