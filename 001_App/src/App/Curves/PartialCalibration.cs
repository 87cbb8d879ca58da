/*
 * Holds five double settings, the node kind NodeKind.OP and a private read-only copy of a Curve2
 * sequence. The INodeInfo members forward to the virtual Kind20 and Items, so interface callers
 * see any derived overrides. Nothing can be changed after the constructor returns.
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
    public class PartialCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind20;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _primary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _secondary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _tertiary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _quaternary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _quinary;

        /// <summary>
        /// Here _items is declared before _kind, unlike the other calibration classes. Neither the
        /// initializers nor the constructor assignments depend on that order.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OP;

        public virtual NodeKind Kind20 => _kind;

        /// <summary>
        /// Returned without validation, exactly as passed in.
        /// </summary>
        [SettingProfile05]
        public virtual double Primary => _primary;

        [SettingProfile05]
        public virtual double Secondary => _secondary;

        [SettingProfile05]
        public virtual double Tertiary => _tertiary;

        [SettingProfile05]
        public virtual double Quaternary => _quaternary;

        [SettingProfile05]
        public virtual double Quinary => _quinary;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public PartialCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _quinary = quinary;
            // ToList materializes the sequence, so Items has a fixed Count and repeated reads see
            // the same curves, even if the source was a deferred query.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
