/*
 * Stores six double settings, an enabled flag, the node kind NodeKind.OR and a private copy of the
 * given Curve2 items, all fixed at construction. Only the doubles carry SettingProfile05;
 * IsEnabled does not. INodeInfo gets its Kind and Links from the virtual Kind16 and Items.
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
    public class FlaggedCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        /// <summary>
        /// The explicit interface members are visible only through an INodeInfo reference and add
        /// no state of their own.
        /// </summary>
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind16;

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

        /// <summary>
        /// This is kept as data only; nothing in this class reads it to change Items or Kind16.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _isEnabled;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OR;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind16 => _kind;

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

        /// <summary>
        /// Returns the constructor argument unchanged. The parameter is required, so false is a
        /// stored state, not a default for missing input.
        /// </summary>
        public virtual bool IsEnabled => _isEnabled;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public FlaggedCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, bool isEnabled, IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _quinary = quinary;
            _senary = senary;
            _isEnabled = isEnabled;
            // ToList makes Items independent of the caller's sequence. A lazily evaluated sequence
            // is enumerated here exactly once.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
