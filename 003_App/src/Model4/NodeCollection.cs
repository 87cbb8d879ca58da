/*
 * An entity holding a Guid-keyed lookup of resettable items and a list of connections. Both start
 * empty and can be replaced wholesale through their setters.
 */
using System.Collections.Generic;
using App.Core;

namespace Model4
{
    public class NodeCollection : EntityBase
    {
        public virtual Dictionary<System.Guid, IResettable> Lookup
        {
            get => lookup;
            set => lookup = value;
        }

        public virtual List<Connection> Items
        {
            get => items;
            set => items = value;
        }

        private Dictionary<System.Guid, IResettable> lookup = new Dictionary<System.Guid, IResettable>();
        private List<Connection> items = new List<Connection>();

        public NodeCollection() {}
    }
}
