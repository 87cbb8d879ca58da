/*
 * Stores six numbers as an immutable group. The constructor copies each argument into a readonly
 * field, and a virtual property with the same ordinal returns that field. No relation between the
 * values is checked, so NaN, infinities or a later value below an earlier one are stored exactly
 * as passed.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class SextetBounds : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Arguments map by position. For example, (1, 2, 3, 4, 5, 6) gives First 1 and Sixth 6.
        /// Swapped doubles compile without complaint.
        /// </summary>
        public SextetBounds(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _fourth  = fourth;
            _fifth  = fifth;
            _sixth  = sixth;
        }

        /// <summary>
        /// This field is hidden from the debugger, so only the property form of the value appears
        /// there.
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
        /// Because it is virtual, a derived type may override it and return something other than
        /// _first.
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
