/*
 * Holds five numbers as a group that cannot change after construction. The constructor copies each
 * argument into a readonly field, and each virtual property returns one of those fields. Nothing
 * is validated, so NaN or infinity is kept as given.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class QuintetValues : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Parameters map by position, so new QuintetValues(1, 2, 3, 4, 5) yields First 1 through
        /// Fifth 5. Two swapped doubles compile without any error.
        /// </summary>
        public QuintetValues(double first, double second, double third, double fourth, double fifth)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _fourth  = fourth;
            _fifth  = fifth;
        }

        /// <summary>
        /// This field is hidden from the debugger, so watch windows show the matching property
        /// instead of both the field and the property.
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


        /// <summary>
        /// Because it is virtual, a derived type may override it and return something other than
        /// the stored field.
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
    }
}
