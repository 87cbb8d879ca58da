/*
 * Stores one double setting, the node kind NodeKind.OS and an immutable copy of a Curve2 sequence.
 * INodeInfo sees them through the virtual Kind21 and Items.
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
    public class SingleCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind21;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _primary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OS;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind21 => _kind;

        /// <summary>
        /// The single value is kept as given, with no check on its range.
        /// </summary>
        [SettingProfile05]
        public virtual double Primary => _primary;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public SingleCalibration(double primary, IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            // ToList detaches Items from the caller's collection. Passing null throws instead of
            // yielding an empty list.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
