/*
 * Extends SortableKey with a settable Penalty that the constructor fills from its last argument,
 * passing the four sort parts to the base.
 */
#pragma warning disable CS1591

namespace App.Model.Scored
{
    public class PenalizedKey
        : App.Model.Sortable.SortableKey,
            App.Contracts3.IDescribed,
            App.Contracts3.IRecord
    {
        [App.Settings2.SettingProfile04]
        public virtual double Penalty { get => _penalty; set => _penalty = value; }

        /// <summary>
        /// The -1 holds only until the constructor body runs, because the single constructor always
        /// overwrites it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _penalty = -1;

        public PenalizedKey(System.IComparable primary, System.IComparable secondary, System.IComparable tertiary, double ordinal, double penalty)
            : base(primary, secondary, tertiary, ordinal)
        {
            Penalty = penalty;
        }
    }
}
