/*
 * Holds a whole network as one entity: the node list is grouped as input and the edge list as
 * intermediary, and both start empty, so callers can add to them without creating them.
 */
using System.Collections.Generic;
using App.Contracts3;
using Model.Nodes;
using Records4;
using Storage;

namespace App.Network
{
    public partial class NetworkModel : EntityBase, Records.IRecord, IEntity, IRecord, IBandedNode<Node, Edge>, IStorable, IPersistable, IDescribable, IEditable
    {
        // ===================================================
        #region NetworkModel
        // ===================================================

        #region System Inputs

        public virtual List<Node> Nodes { get; set; } = new List<Node>();

        #endregion
        #region Intermediaries

        public virtual List<Edge> Edges { get; set; } = new List<Edge>();

        #endregion

        #endregion
    }
}
