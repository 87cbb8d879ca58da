/*
 * Shipment lists Record items and returns, names a sender and a receiver, and keeps a double total
 * and a UnitRole status. Items matches the Record type argument of IEntryNode.
 */
using System.Collections.Generic;
using App.Contracts3;
using Elements2;
using Model.Nodes;
using Models;
using Records4;
using Storage;

namespace App.Models4
{
    public partial class Shipment : EntityBase, Container, IEntity, IRecord, IEntryNode<Record>, IStorable, IPersistable, IDescribable, IEditable
    {
        public virtual List<Record> Items { get; set; } = new List<Record>();

        /// <summary>
        /// Sender and Receiver both start null; only the lists and the value-type fields have
        /// usable defaults.
        /// </summary>
        public virtual ConvertedValue Sender { get; set; } = null;


        /// <summary>
        /// Stored as set by callers; nothing in this class derives it from Items.
        /// </summary>
        public virtual double Total { get; set; } = 0.0;


        public virtual List<Record> Returns { get; set; } = new List<Record>();


        public virtual ConvertedValue Receiver { get; set; } = null;


        public virtual UnitRole Status { get; set; } = UnitRole.Default;
    }
}
