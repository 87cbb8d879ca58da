/*
 * Holds a flat list of ConnectorNode objects, starting empty; the list imposes no order and no
 * link between nodes.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ElementTagExport
{
    public class ConnectorTree
    {
        public virtual List<ConnectorNode> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ConnectorNode> nodes = new List<ConnectorNode>();
    }
}
