/*
 * Holds a channel's placement, scale, sensor mode and offset as plain read-write state on top of
 * DataEntityBase. Each property only reads or writes its backing field with no checks, so any
 * value is stored as given, including null for Origin or a negative Scale.
 */
using Placements;
using Geometry.Metadata;
using Entities;
using Contracts;

namespace Measurements
{
    public class Channel : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        /// <summary>
        /// Each Channel starts with its own Placement instance, so changing one channel's origin in
        /// place never affects another channel.
        /// </summary>
        public virtual Placement Origin
        {
            get => origin;
            set => origin = value;
        }

        [ThetaDescriptor]
        public virtual double Scale
        {
            get => scale;
            set => scale = value;
        }

        public virtual Enumerations.SensorMode Mode
        {
            get => mode;
            set => mode = value;
        }

        [ValueSet24]
        public virtual double Offset
        {
            get => offset;
            set => offset = value;
        }

        /// <summary>
        /// The backing fields are hidden from debugger variable windows, so only the properties
        /// show there; a new instance starts at zero, SensorMode.None and an empty Placement.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement origin = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double scale = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Enumerations.SensorMode mode = Enumerations.SensorMode.None;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double offset = 0d;
    }
}
