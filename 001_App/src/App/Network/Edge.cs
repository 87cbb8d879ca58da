/*
 * Holds an edge entity's data: the source nodes and axis value it takes in, with visibility and
 * priority settings grouped as intermediaries.
 */
using System.Collections.Generic;
using App.Contracts3;
using Model.Nodes;
using Models;
using Records4;
using Storage;

namespace App.Network
{
    public partial class Edge : EntityBase, Records.IRecord, IEntity, IRecord, IEntryNode<Node>, IStorable, IPersistable, IDescribable, IEditable
    {
        // ===================================================
        #region Edge
        // ===================================================

        #region System Inputs

        public virtual List<Node> Sources { get; set; } = new List<Node>();
        /// <summary>
        /// Unlike Sources, which starts as an empty list, Axis starts null, so readers must check
        /// it before use.
        /// </summary>
        public virtual ConvertedValue Axis { get; set; } = null;

        #endregion
        #region Intermediaries

        public virtual Tone Visibility { get; set; } = Tone.Default;
        public virtual Grade Priority { get; set; } = Grade.Default;

        #endregion

        #endregion
    }
}
