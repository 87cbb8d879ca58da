/*
 * Bundles seven numbers that stay fixed after construction. Each constructor argument is copied
 * into its own readonly field, and a virtual property with the same ordinal reads that field.
 * Nothing checks the numbers against each other, so an earlier value larger than a later one, NaN
 * or infinity is accepted and kept unchanged.
 */
using System.Diagnostics;
using App.Contracts3;
using App.Settings2;
using Forces;

namespace App.Metrics
{
    public partial class SeptetWindow : EntityBase, IDescribed, IRecord, IEntity, IExtent
    {
        /// <summary>
        /// Binding is positional. For example, (0, 10, 20, 30, 40, 50, 60) gives Second 10 and
        /// Sixth 50. Two doubles passed in the wrong order still compile, so the caller alone
        /// decides which value goes where.
        /// </summary>
        public SeptetWindow(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
        {
            _first  = first;
            _second  = second;
            _third  = third;
            _fourth  = fourth;
            _fifth  = fifth;
            _sixth  = sixth;
            _seventh  = seventh;
        }

        /// <summary>
        /// The debugger does not display this field. The same value remains visible through the
        /// First property.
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double _seventh ;


        /// <summary>
        /// Being virtual, this property may be overridden, so in a derived type it need not return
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


        [SettingProfile05]
        public virtual double Seventh => _seventh;
    }
}
