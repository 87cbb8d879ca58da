/*
 * Holds seven double settings, the node kind NodeKind.OQ and a copied Curve2 list, all fixed at
 * construction. INodeInfo reads them through the virtual Kind22 and Items.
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
    public class ExtendedCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        /// <summary>
        /// Because this forwards through the virtual property, an override of Items in a derived
        /// class also changes what INodeInfo.Links returns.
        /// </summary>
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind22;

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
        private readonly double _septenary;

        /// <summary>
        /// The constructor never assigns this, so the initializer value stays for the life of the
        /// instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OQ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind22 => _kind;

        /// <summary>
        /// Values are stored as given; nothing rejects NaN, infinities or out-of-range numbers.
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

        [SettingProfile05]
        public virtual double Senary => _senary;

        [SettingProfile05]
        public virtual double Septenary => _septenary;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public ExtendedCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, double septenary, IEnumerable<global::Geometry.Curve2> items)
        {
            // Each parameter goes to its same-named field. The order of these assignments has no
            // effect, because none of them reads another field.
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _senary = senary;
            _quinary = quinary;
            _septenary = septenary;
            // Items is a read-only wrapper over a private copy. Neither the caller nor consumers
            // of Items can add, remove or replace entries in it.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
