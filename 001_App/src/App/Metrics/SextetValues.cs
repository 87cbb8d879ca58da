/*
 * Keeps six numbers as a fixed set. The constructor writes each argument into a readonly field,
 * which cannot be reassigned afterwards, and a matching virtual property exposes each one. None of
 * the values is validated, so NaN, infinities and negatives pass through unchanged.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class SextetValues : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Parameters bind by position. For example, (0.5, 1, 1.5, 2, 2.5, 3) gives Third 1.5 and
        /// Sixth 3. Two swapped doubles still compile.
        /// </summary>
        public SextetValues(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _fourth  = fourth;
            _fifth  = fifth;
            _sixth  = sixth;
        }

        /// <summary>
        /// Debugger displays skip this field and show the First property instead.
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
        /// A derived type may override this virtual property, so it returns the stored field only
        /// when it is not overridden.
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
