/*
 * Stores a detector's location, threshold, kind, gain and two on/off flags as mutable state on top
 * of DataEntityBase. Every property is virtual and passes straight through to a private field with
 * no validation or side effects. Setting one property never changes another, so consistency
 * between values is left to the callers.
 */
using Enumerations;
using Placements;
using Geometry.Metadata;
using Entities;
using Contracts;

namespace Models
{
    public class Detector : DataEntityBase, IMeasurable, IDescribable, IIdentified
    {
        /// <summary>
        /// The getter returns the stored Placement object itself, so edits made through it change
        /// this detector's location directly.
        /// </summary>
        public virtual Placement Location
        {
            get => location;
            set => location = value;
        }

        [ThetaDescriptor]
        public virtual double Threshold
        {
            get => threshold;
            set => threshold = value;
        }

        public virtual DetectorKind Kind
        {
            get => kind;
            set => kind = value;
        }

        /// <summary>
        /// IsEnabled and IsInverted are separate flags that both start false; the class lets a
        /// detector be inverted while disabled.
        /// </summary>
        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }

        public virtual bool IsInverted
        {
            get => isInverted;
            set => isInverted = value;
        }

        /// <summary>
        /// Gain starts at 0 and nothing here rejects zero or negative values.
        /// </summary>
        public virtual double Gain
        {
            get => gain;
            set => gain = value;
        }



        #region Definición Variables

        /// <summary>
        /// All backing fields are hidden from the debugger, so a detector appears there only
        /// through its properties.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Placement location = new Placement();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double threshold = 0d;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DetectorKind kind = DetectorKind.None;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isInverted = false;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double gain = 0d;

        #endregion
    }
}
