/*
 * Wraps a settable list of PlacementInfo items as an entity. Items stays null until assigned,
 * because the field has no initializer.
 */
using System.Collections.Generic;
using App.Core;
using Charting.Layout;

namespace Routing
{
    public class PathCollection : EntityBase
    {
        private List<PlacementInfo> _items;

        public virtual List<PlacementInfo> Items
        {
            get => _items;
            set => _items = value;
        }

        public PathCollection() { }
    }
}
