/*
 * Has the same layout as FlaggedCalibration plus a second flag: six double settings, IsEnabled and
 * IsLocked, the node kind NodeKind.Op and a copied Curve2 list. The kind is NodeKind.Op, not
 * NodeKind.OP; C# names are case-sensitive, so these are separate enum members. Everything is
 * readonly and set once in the constructor. INodeInfo reads it through the virtual Kind15 and
 * Items.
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
    public class FullCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind15;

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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _senary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isEnabled;

        /// <summary>
        /// The two flags are independent, and the constructor accepts any combination, including
        /// locked but not enabled.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isLocked;

        /// <summary>
        /// Only the initializer sets this value; no constructor path overwrites it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.Op;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind15 => _kind;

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

        [SettingProfile05]
        public virtual double Senary => _senary;

        public virtual bool IsEnabled => _isEnabled;

        public virtual bool IsLocked => _isLocked;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        /// <summary>
        /// isEnabled comes before isLocked and both are bool, so arguments passed in swapped order
        /// still compile.
        /// </summary>
        public FullCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, bool isEnabled, bool isLocked, IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _quinary = quinary;
            _senary = senary;
            _isEnabled = isEnabled;
            _isLocked = isLocked;
            // The copy is taken after all scalar fields are set. A null items argument throws
            // here, and no object reaches the caller.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
