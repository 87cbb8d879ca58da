/*
 * Carries no settings: only a snapshot list of Curve2 items and the fixed node kind NodeKind.OT.
 * Both reach INodeInfo through the virtual Kind18 and Items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace App.Curves
{
    public class EmptyCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind18;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OT;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind18 => _kind;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public EmptyCalibration(IEnumerable<global::Geometry.Curve2> items)
        {
            // The list is copied at construction. An empty input gives an empty, non-null Items,
            // and a null input throws from ToList.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
