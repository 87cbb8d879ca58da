/*
 * A tree node that links a Revit ElementId and Connector to a parent node and a list of child
 * nodes. Nothing here keeps Parent and Children consistent. Code that attaches a child must set
 * the child's Parent and also add it to the parent's Children.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace ElementTagExport
{
    public class ConnectorNode
    {
        public virtual Autodesk.Revit.DB.ElementId NodeId
        {
            get { return nodeId; }
            set { nodeId = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.ElementId nodeId = null;

        public virtual ConnectorNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConnectorNode parent = null;

        public virtual Autodesk.Revit.DB.Connector ConnectorPort
        {
            get { return connectorPort; }
            set { connectorPort = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Connector connectorPort = null;

        public virtual List<ConnectorNode> Children
        {
            get { return children; }
            set { children = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ConnectorNode> children = new List<ConnectorNode>();
    }
}
