/*
 * An EntityBase holding a list of SessionState items that starts empty, not null.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Geometry2
{
    public class NodeCollection : EntityBase
    {
        public virtual List<SessionState> Items { get; set; } = new List<SessionState>();

        public NodeCollection()
        {
        }
    }
}
