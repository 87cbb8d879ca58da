/*
 * Stores a scale factor, marked as the key, together with an optional IBeam reference.
 */
using Annotations;

namespace Measurements
{
    using System.Diagnostics;

    public class Scale : Core.IHasKey, Core.IDescribable
    {
        [Key]
        public virtual double Factor
        {
            get => factor;
            set => factor = value;
        }

        /// <summary>
        /// Factor starts at 0, not 1, and Reference starts null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double factor = 0;

        public virtual App.Models.IBeam Reference
        {
            get => reference;
            set => reference = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private App.Models.IBeam reference = null;
    }
}
