/*
 * Has the same six doubles as FlaggedCalibration but no flag, and carries NodeKind.OP and a copied
 * Curve2 list. INodeInfo obtains Kind and Links through the virtual Kind17 and Items.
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
    public class RangedCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        /// <summary>
        /// The explicit implementation keeps Links off the class's public surface; callers on the
        /// concrete type use Items instead.
        /// </summary>
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind17;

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
        /// ComplexCalibration and PartialCalibration also use NodeKind.OP, so Kind alone does not
        /// tell these three classes apart. They differ in how many settings they hold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OP;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind17 => _kind;

        /// <summary>
        /// Each setting property is virtual and carries SettingProfile05. A subclass may override
        /// the getter but cannot change the stored field.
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

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public RangedCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quinary = quinary;
            _quaternary = quaternary;
            _senary = senary;
            // The list is copied after the doubles are stored. An empty sequence is accepted and
            // produces an empty Items.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
