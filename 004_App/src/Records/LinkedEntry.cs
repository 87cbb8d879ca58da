/*
 * Defines a chain record holding a label, a cost, a ValuationHandler and a link to the next
 * IChainEntry, so that entries can be strung into a singly linked sequence.
 */
using System.Diagnostics;
using App.Items;
using Parameters.Models;

namespace Records
{
    public class LinkedEntry : ModelBase, IChainEntry, ComponentHost, IIdentified, IBindable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _cost;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ValuationHandler _route;

        /// <summary>
        /// Starts null, so a new entry ends the chain until Next is assigned; the setter accepts
        /// any IChainEntry, including records of other types in this namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IChainEntry _next = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Fh _stage = Fh.Primary;
        
        /// <inheritdoc/>    
        public override string Label { get => _label;set => _label = value; }
        public virtual IChainEntry Next { get => _next; set => _next = value; }
        [SingleOrder]
        public virtual double Cost { get => _cost; set => _cost = value; }
        public virtual ValuationHandler Route { get => _route; set => _route = value; }
        public virtual Fh Stage { get => _stage; set => _stage = value; }
    }
}
