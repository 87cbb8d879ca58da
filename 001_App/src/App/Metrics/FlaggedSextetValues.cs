/*
 * Holds six numbers and one boolean as a group that cannot change after construction. The
 * constructor copies each argument into a readonly field, and a virtual property of the same name
 * returns each one. No argument is checked, so NaN, infinities and negative values are stored
 * exactly as passed.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class FlaggedSextetValues : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Arguments bind by position, and the bool sits fourth, between the third and fourth
        /// doubles. For example, (1, 2, 3, true, 4, 5) gives Third 3, Flag true and Fourth 4.
        /// Swapping two doubles still compiles.
        /// </summary>
        public FlaggedSextetValues(double first, double second, double third, bool flag, double fourth, double fifth)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _flag  = flag;
            _fourth  = fourth;
            _fifth  = fifth;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _first ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _second ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _third ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _flag  = false;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _fourth ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _fifth ;


        [SettingProfile05]
        public virtual double First => _first;


        [SettingProfile05]
        public virtual double Second => _second;


        [SettingProfile05]
        public virtual double Third => _third;


        /// <summary>
        /// This is the only property here without the SettingProfile05 attribute.
        /// </summary>
        public virtual bool Flag => _flag;


        [SettingProfile05]
        public virtual double Fourth => _fourth;


        [SettingProfile05]
        public virtual double Fifth => _fifth;
    }
}
