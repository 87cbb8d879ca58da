/*
 * Backs this node's identity, priority and namespace with private fields whose setters are
 * protected, so only this class and its subclasses can assign them. The icon property reads and
 * writes an icon field that this part does not declare.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using App.Queries;
using ComputeNodes;
using App.Contracts3;
using Properties;

namespace App.Actions
{
    public partial class CountedField : NodeBase
    {
        /// <summary>
        /// Hidden from the debugger so that only the NodeId property appears when a node is
        /// inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid nodeId;

        public override Guid NodeId
        {
            get { return this.nodeId; }
            protected set { this.nodeId = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int priority;

        public override int Priority
        {
            get { return this.priority; }
            protected set { this.priority = value; }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameSpace;

        public override string Namespace
        {
            get { return this.nameSpace; }
            protected set { this.nameSpace = value; }
        }

        public override Bitmap Icon
        {
            get { return this.icon; }
            protected set { this.icon = value; }
        }
    }
}
