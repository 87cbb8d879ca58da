/*
 * Holds one fill setting whose value starts as FillMode.Default and can be changed through the
 * Fill property.
 */
using System.Diagnostics;

namespace App.Simulation
{
    public class FillOptions : ModelBases.ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private FillMode _fill = FillMode.Default;

        public virtual FillMode Fill
        {
            get => _fill;
            set => _fill = value;
        }
    }
}
