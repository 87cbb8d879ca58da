/*
 * Order holds Record lines and Shipment entries, the two type arguments of IBandedNode, along with
 * a contact, a UnitCode priority and a list of string notes.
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
    public partial class Order : EntityBase, Container, IEntity, IRecord, IBandedNode<Record, Shipment>, IStorable, IPersistable, IDescribable, IEditable
    {
        public virtual List<Record> Lines { get; set; } = new List<Record>();


        public virtual List<Shipment> Shipments { get; set; } = new List<Shipment>();

        /// <summary>
        /// Null by default, unlike the lists, so code that reads Contact must handle a missing
        /// value.
        /// </summary>
        public virtual ConvertedValue Contact { get; set; } = null;

        public virtual UnitCode Priority { get; set; } = UnitCode.Default;


        public virtual List<string> Notes { get; set; } = new List<string>();

    }
}
