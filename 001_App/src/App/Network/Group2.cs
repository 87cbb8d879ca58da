/*
 * Holds a group entity: its member nodes and the edges linking them are inputs, with an extent
 * value and a status mark as intermediaries.
 */
using System.Collections.Generic;
using App.Contracts3;
using Model.Nodes;
using Models;
using Records4;
using Storage;

namespace App.Network
{
    public partial class Group2 : EntityBase, Records.IRecord, IEntity, IRecord, IBandedNode<Node, Edge>, IStorable, IPersistable, IDescribable, IEditable
    {
        // ===================================================
        #region Group2
        // ===================================================

        #region System Inputs

        public virtual List<Node> Members { get; set; } = new List<Node>();

        public virtual List<Edge> Links { get; set; } = new List<Edge>();

        #endregion
        #region Intermediaries

        /// <summary>
        /// Extent starts null, whereas both lists start empty and can be iterated or added to at
        /// once.
        /// </summary>
        public virtual ConvertedValue Extent { get; set; } = null;

        public virtual Mark Status { get; set; } = Mark.Default;

        #endregion

        #endregion
    }
}
