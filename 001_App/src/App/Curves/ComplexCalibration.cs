/*
 * Holds nine double settings and a snapshot list of Curve2 items, and exposes them through virtual
 * read-only properties. The INodeInfo members are explicit and forward to Kind23 and Items. Code
 * that sees the object only as INodeInfo therefore gets whatever those virtual properties return,
 * including any subclass override. All state is fixed in the constructor and nothing can change it
 * afterwards.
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
    public class ComplexCalibration : EntityBase, INodeInfo, IEntity, IRecord, IDescribed
    {
        /// <summary>
        /// This explicit implementation is reachable only through an INodeInfo reference. It goes
        /// through the virtual Items rather than the field.
        /// </summary>
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Items;
        NodeKind INodeInfo.Kind => Kind23;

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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _octonary;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _nonary;

        /// <summary>
        /// The initializer sets this before the constructor body runs, and the constructor never
        /// assigns it. Every instance therefore carries NodeKind.OP unless a subclass overrides
        /// Kind23.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly NodeKind _kind = NodeKind.OP;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<global::Geometry.Curve2> _items;

        public virtual NodeKind Kind23 => _kind;

        /// <summary>
        /// Each double property carries SettingProfile05. The value is returned exactly as passed
        /// to the constructor, with no range check.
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

        [SettingProfile05]
        public virtual double Octonary => _octonary;

        [SettingProfile05]
        public virtual double Nonary => _nonary;

        public virtual ReadOnlyCollection<global::Geometry.Curve2> Items => _items;

        public ComplexCalibration(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, double septenary, double octonary, double nonary,
            IEnumerable<global::Geometry.Curve2> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _quinary = quinary;
            _senary = senary;
            _septenary = septenary;
            _octonary = octonary;
            _nonary = nonary;
            // ToList copies the sequence once, so later changes to the caller's collection do not
            // reach Items. A null items argument makes ToList throw ArgumentNullException, and the
            // constructor fails.
            _items = new ReadOnlyCollection<global::Geometry.Curve2>(items.ToList());
        }
    }
}
