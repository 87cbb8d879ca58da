/*
 * Carries summary numbers (minimum, maximum, average, variance and total) next to sets of graph
 * nodes, lanes and markers. The numbers are stored values, not computed from the sets. Changing
 * Nodes leaves them as they were, so callers must update both together. The hash sets ignore
 * duplicate adds, judged by the equality their element types define.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace Model
{
    public class Statistics : App.Core.IValued
    {
        #region 属性设置
        /// <summary>
        /// All five numbers start at 0. An unfilled instance therefore looks the same as one
        /// describing data whose minimum, maximum and total really are 0.
        /// </summary>
        public virtual double Minimum { get => minimum; set => minimum = value; }
        public virtual double Maximum { get => maximum; set => maximum = value; }
        public virtual double Average { get => average; set => average = value; }
        public virtual double Variance { get => variance; set => variance = value; }

        public virtual double Total { get => total; set => total = value; }
        public virtual HashSet<Model.GraphNode> Nodes { get => nodes; set => nodes = value; }
        /// <summary>
        /// ActiveNodes and PendingNodes are separate sets. Nothing requires them to be subsets of
        /// Nodes or to exclude each other.
        /// </summary>
        public virtual HashSet<Model.GraphNode> ActiveNodes { get => activeNodes; set => activeNodes = value; }
        public virtual HashSet<Model.GraphNode> PendingNodes { get => pendingNodes; set => pendingNodes = value; }
        public virtual HashSet<Model.ElementWrapper> Lanes { get => lanes; set => lanes = value; }
        public virtual HashSet<Marker> Markers { get => markers; set => markers = value; }
        #endregion
        #region 字段设置
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minimum = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maximum = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double average = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double variance = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double total = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Model.GraphNode> nodes = new HashSet<Model.GraphNode>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Model.GraphNode> activeNodes = new HashSet<Model.GraphNode>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Model.GraphNode> pendingNodes = new HashSet<Model.GraphNode>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Model.ElementWrapper> lanes = new HashSet<Model.ElementWrapper>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Marker> markers = new HashSet<Marker>();
        #endregion

    }
}
