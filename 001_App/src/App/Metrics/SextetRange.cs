/*
 * Six numbers are held so they cannot change after construction. Each constructor argument goes
 * into a readonly field, and a virtual property of the same ordinal reads it back. No ordering,
 * sign or range is enforced between the six values, and NaN or infinity is kept as given.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class SextetRange : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Each value binds by position. For example, new SextetRange(9, 8, 7, 6, 5, 4) gives First
        /// 9 and Sixth 4 with no sorting. The compiler cannot catch swapped doubles.
        /// </summary>
        public SextetRange(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _fourth  = fourth;
            _fifth  = fifth;
            _sixth  = sixth;
        }

        /// <summary>
        /// This field is not listed in debugger views. The First property shows the same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _first ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _second ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _third ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _fourth ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _fifth ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _sixth ;


        /// <summary>
        /// Overridable because it is virtual, so a subclass may return something other than the
        /// stored field.
        /// </summary>
        [SettingProfile05]
        public virtual double First => _first;


        [SettingProfile05]
        public virtual double Second => _second;


        [SettingProfile05]
        public virtual double Third => _third;


        [SettingProfile05]
        public virtual double Fourth => _fourth;


        [SettingProfile05]
        public virtual double Fifth => _fifth;


        [SettingProfile05]
        public virtual double Sixth => _sixth;
    }
}
