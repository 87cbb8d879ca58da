/*
 * Keeps a device's pivot, speed, category, position and size as plain mutable data on top of
 * DataEntityBase. Each property reads or writes its own field with no checks. Position and Extent
 * hold separate record objects rather than raw numbers, so a device carries its coordinates and
 * dimensions as objects.
 */
using Enumerations;
using Placements;
using Geometry.Metadata;
using Entities;
using Records;
using Contracts;

namespace Models
{
    public class Device : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        public virtual Placement Pivot
        {
            get => pivot;
            set => pivot = value;
        }

        [ThetaDescriptor]
        public virtual double Speed
        {
            get => speed;
            set => speed = value;
        }

        public virtual DeviceCategory Category
        {
            get => category;
            set => category = value;
        }

        /// <summary>
        /// The getter returns the stored Coordinates object itself, so setting X on it changes this
        /// device's position without calling the setter.
        /// </summary>
        public virtual Coordinates Position
        {
            get => position;
            set => position = value;
        }

        /// <summary>
        /// Starts as a fresh Dimensions with width, height and depth all at 0; assigning null here
        /// is accepted.
        /// </summary>
        public virtual Dimensions Extent
        {
            get => extent;
            set => extent = value;
        }



        #region Definición Variables

        /// <summary>
        /// Every Device builds its own Placement, Coordinates and Dimensions at construction, so no
        /// two devices share these objects.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement pivot = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double speed = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DeviceCategory category = DeviceCategory.None;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Coordinates position = new Coordinates();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Dimensions extent = new Dimensions();

        #endregion
    }
}
