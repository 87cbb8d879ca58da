/*
 * Declares mutable position records and immutable coefficient records, which link to each other
 * through two interfaces. ValuedPosition and TimedPosition carry the same four settable values (a
 * curve, a rate, a discount node and a volatility) and implement IShaped, so either can be added
 * to PositionGroup.Holdings. LinkedPosition pairs a schedule frame with an exposure typed as
 * IExtent, and each Coefficients and CoefficientsSet class implements Forces.IExtent, so any of
 * them can be stored there. No member validates, copies or reacts to its input, and no call order
 * is required. Position values can be set in any order after construction, while coefficient
 * values are fixed once their constructor runs.
 */
using System.Collections.Generic;

#pragma warning disable CS1591

namespace Forces
{
    using App.Contracts3;
    using App.Settings2;
    using Mechanics;
    using System.Collections.Generic;

    public partial class ValuedPosition : App.Contracts3.EntityBase, IShaped, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// Backing fields start at their defaults until a setter runs: null for the curve and the
        /// discount node, 0.0 for the two doubles. The getters hand back whatever was last stored.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Curve2 _curve;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _rate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node _discount;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _volatility;

        /// <summary>
        /// The setter stores the reference as given, so null is accepted and later reads return the
        /// same curve instance the caller passed.
        /// </summary>
        public virtual Geometry.Curve2 Curve
        {
            get => _curve;
            set => _curve = value;
        }

        /// <summary>
        /// Carries the same SettingProfile05 attribute as Volatility and every coefficient value.
        /// The setter accepts any double, including negative, NaN or infinite values, without
        /// checking.
        /// </summary>
        [App.Settings2.SettingProfile05]
        public virtual double Rate
        {
            get => _rate;
            set => _rate = value;
        }

        /// <summary>
        /// Holds a node reference rather than a number; setting it replaces the previous node
        /// without copying it.
        /// </summary>
        public virtual App.Graph2.Node Discount
        {
            get => _discount;
            set => _discount = value;
        }

        /// <summary>
        /// Like Rate, this is an unchecked double that reads 0.0 on a fresh instance until it is
        /// assigned.
        /// </summary>
        [App.Settings2.SettingProfile05]
        public virtual double Volatility
        {
            get => _volatility;
            set => _volatility = value;
        }
    }

    /// <summary>
    /// Ties a schedule to an exposure. Because Exposure is typed as IExtent, any coefficient class
    /// below can be stored there, for example a Coefficients3 built with (1.5, 2.0, 0.25).
    /// </summary>
    public class LinkedPosition : App.Contracts3.EntityBase
    {
        /// <summary>
        /// Both fields are null on a new instance, so readers of Schedule or Exposure must handle
        /// null until both are assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Mechanics.Frame2 _schedule;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private IExtent _exposure;

        public virtual Mechanics.Frame2 Schedule
        {
            get => _schedule;
            set => _schedule = value;
        }

        /// <summary>
        /// Virtual like every property here, so a derived class may override the getter or setter;
        /// the base versions only read and write the field.
        /// </summary>
        public virtual IExtent Exposure
        {
            get => _exposure;
            set => _exposure = value;
        }
    }

    /// <summary>
    /// Groups positions by the IShaped interface, so ValuedPosition and TimedPosition instances can
    /// be mixed in one list.
    /// </summary>
    public class PositionGroup : App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        /// <summary>
        /// The setter stores the given list reference without copying it, so changes made through
        /// either the caller's reference or this property show up in both. Assigning null replaces
        /// the initial empty list with null.
        /// </summary>
        public virtual System.Collections.Generic.List<IShaped> Holdings
        {
            get => _holdings;
            set => _holdings = value;
        }

        /// <summary>
        /// Initialized to an empty list, so a new group can be read or appended to before Holdings
        /// is ever set.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<IShaped> _holdings = new System.Collections.Generic.List<IShaped>();
    }

    public partial class TimedPosition : App.Contracts3.EntityBase, IShaped, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        /// <summary>
        /// Same four fields, defaults and unchecked accessors as ValuedPosition. The two are
        /// separate types, so one can stand in for the other only through IShaped or their shared
        /// base.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Curve2 _curve;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _rate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Graph2.Node _discount;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _volatility;

        /// <summary>
        /// Returns the curve reference exactly as last set, which is null by default.
        /// </summary>
        public virtual Geometry.Curve2 Curve
        {
            get => _curve;
            set => _curve = value;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Rate
        {
            get => _rate;
            set => _rate = value;
        }

        public virtual App.Graph2.Node Discount
        {
            get => _discount;
            set => _discount = value;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Volatility
        {
            get => _volatility;
            set => _volatility = value;
        }
    }
}

namespace App.Metrics
{
    using App.Contracts3;
    using App.Settings2;

    public partial class Coefficients3 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// The fields are readonly and no setters exist, so the three values are fixed from the
        /// constructor onward.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        /// <summary>
        /// Getter-only; each of the three properties returns its field with no computation.
        /// </summary>
        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        /// <summary>
        /// Assigns the arguments in order to First, Second and Third. For example, new
        /// Coefficients3(1.5, 2.0, 0.25) reads back 1.5, 2.0 and 0.25, with no range or NaN checks.
        /// </summary>
        public Coefficients3(double first, double second, double third)
        {
            _first = first;
            _second = second;
            _third = third;
        }
    }

    public partial class Coefficients4 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Follows the same fixed-after-construction pattern as Coefficients3, with a fourth value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fourth;

        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fourth
        {
            get => _fourth;
        }

        /// <summary>
        /// Arguments map by position, so swapping two arguments silently swaps the values. The call
        /// (1, 2, 3, 4) yields First 1, Second 2, Third 3 and Fourth 4.
        /// </summary>
        public Coefficients4(double first, double second, double third, double fourth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
        }
    }

    public partial class Coefficients5 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Five readonly values, fixed once the constructor returns.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fourth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fifth;

        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fourth
        {
            get => _fourth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fifth
        {
            get => _fifth;
        }

        /// <summary>
        /// Assignment is positional: (0.1, 0.2, 0.3, 0.4, 0.5) gives First 0.1 through Fifth 0.5.
        /// </summary>
        public Coefficients5(double first, double second, double third, double fourth, double fifth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
            _fifth = fifth;
        }
    }

    public partial class CoefficientsSet5 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Holds the same five readonly doubles as Coefficients5 but is a distinct type. The two
        /// are interchangeable only through a shared base or interface such as Forces.IExtent.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fourth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fifth;

        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fourth
        {
            get => _fourth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fifth
        {
            get => _fifth;
        }

        /// <summary>
        /// Stores each argument unchanged in the matching field by position.
        /// </summary>
        public CoefficientsSet5(double first, double second, double third, double fourth, double fifth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
            _fifth = fifth;
        }
    }

    public partial class Coefficients6 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Six readonly values; nothing here can change them after construction.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fourth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fifth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _sixth;

        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fourth
        {
            get => _fourth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fifth
        {
            get => _fifth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Sixth
        {
            get => _sixth;
        }

        /// <summary>
        /// The sixth parameter lands in Sixth, so for (1, 0, 0, 0, 0, 2) only First and Sixth are
        /// nonzero.
        /// </summary>
        public Coefficients6(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
            _fifth = fifth;
            _sixth = sixth;
        }
    }

    public partial class CoefficientsSet6 : App.Contracts3.EntityBase, Forces.IExtent, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Same six-value layout as Coefficients6, but a separate type that connects to it only
        /// through the shared base and interfaces.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _third;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fourth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _fifth;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _sixth;

        [App.Settings2.SettingProfile05]
        public virtual double First
        {
            get => _first;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Second
        {
            get => _second;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Third
        {
            get => _third;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fourth
        {
            get => _fourth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Fifth
        {
            get => _fifth;
        }

        [App.Settings2.SettingProfile05]
        public virtual double Sixth
        {
            get => _sixth;
        }

        /// <summary>
        /// Copies the six arguments into readonly fields in declared order, with no validation.
        /// </summary>
        public CoefficientsSet6(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            _first = first;
            _second = second;
            _third = third;
            _fourth = fourth;
            _fifth = fifth;
            _sixth = sixth;
        }
    }
}
