/*
 * Holds a network node entity whose inputs are a curve-valued measure and a list of operations.
 */
using App.Contracts3;
using App.Operations;
using Geometry;
using Model.Nodes;
using Records4;
using Storage;

namespace App.Network
{
    public partial class Node : EntityBase, IOriginated, IEntity, IRecord, IStorable, Contact, IDescribable, IEditable
    {
        // ===================================================
        #region Node
        // ===================================================

        #region System Inputs

        public virtual Curve2 Measure { get; set; } = null;

        /// <summary>
        /// Both inputs start null, so a node has no operations until a list is assigned.
        /// </summary>
        public virtual OperationList Operations { get; set; } = null;

        #endregion

        #endregion
    }
}
