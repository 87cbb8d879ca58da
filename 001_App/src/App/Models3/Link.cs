/*
 * Carries three optional references: a gauge element, a probe edge reference and a Panel2 signal.
 * Each starts null, so a new Link has none of them set.
 */
namespace App.Models3
{
    public partial class Link : App.Contracts3.EntityBase, IFilled, App.Contracts3.IEntity, App.Contracts3.IRecord, Records4.IEditable, global::Model.Nodes.IAnchored, Storage.IStorable
    {
        public virtual global::Geometry.Element2 Gauge { get => _gauge; set => _gauge = value; }
        #region Implementations for field: Gauge

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Element2 _gauge = null;

        #endregion
        public virtual Pricing.IEdgeReference Probe { get => _probe; set => _probe = value; }
        #region Implementations for field: Probe

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Pricing.IEdgeReference _probe = null;

        #endregion
        /// <summary>
        /// Signal points at a Panel2, which holds the description, key codes and layout numbers.
        /// Reading them through a Link with no Signal assigned throws NullReferenceException.
        /// </summary>
        public virtual App.Styling.Panel2 Signal { get => _signal; set => _signal = value; }
        #region Implementations for field: Signal

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Styling.Panel2 _signal = null;

        #endregion
    }
}
