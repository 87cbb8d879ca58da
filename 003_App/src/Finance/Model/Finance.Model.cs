/*
 * Declares the finance model's data classes: legs, curves, bond and cashflow terms, parameter
 * ranges, named codes, weight schedules, and books with weighted positions. Every member is a
 * virtual property that reads and writes one backing field with no checks, so derived classes can
 * intercept access. The types link by reference. Every IInstrument class carries a NamedCode
 * (Label, or Reference on RateCurve) and a Calendar. Book holds Position2 entries that each point
 * at a NamedCode, and PortfolioSection ties a Book to a Polyline schedule. Every collection and
 * Vector field is created at construction, while the other reference fields start null.
 */
using System;
using System.Collections.Generic;
using Geometry.Model;

namespace Finance.Model
{
    /// <summary>
    /// Holds an amount, a NamedCode reference, a Calendar and a list of Asset observations.
    /// IsActive starts false and has no effect on the other members.
    /// </summary>
    public class RateCurve : App.Core.EntityBase, IHolder<Models.Asset>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private double amount;
        private NamedCode reference;
        private Calendar calendar;
        private bool isActive;

        [Annotations4.RuleTau]
        public virtual double Amount
        {
            get => amount;
            set => amount = value;
        }

        public virtual NamedCode Reference
        {
            get => reference;
            set => reference = value;
        }

        /// <summary>
        /// Starts as an empty list, so callers can add observations without a null check. Assigning
        /// Observations replaces this instance outright, and code still holding the previous list
        /// keeps an object that no longer belongs to this curve.
        /// </summary>
        private App.Core.EntityList<Models.Asset> observations = new App.Core.EntityList<Models.Asset>();

        public virtual App.Core.EntityList<Models.Asset> Observations
        {
            get => observations;
            set => observations = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }
    }

    /// <summary>
    /// Holds a rate and a spread, four date Vectors (start, end, payment, reset), a label, a
    /// calendar and Asset observations. IsEnabled starts true while IsFixed starts false.
    /// </summary>
    public class SwapLeg : App.Core.EntityBase, IHolder<Models.Asset>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private double rate;
        /// <summary>
        /// Each date field is initialized here, so reading a date before it is assigned yields a
        /// default-constructed Vector rather than an unset field.
        /// </summary>
        private Vector startDate = new Vector();
        private Vector endDate = new Vector();
        private double spread;
        private Vector paymentDate = new Vector();
        private Vector resetDate = new Vector();
        private NamedCode label;
        private Calendar calendar;
        /// <summary>
        /// This is the only boolean in this file that defaults to true. A freshly built leg counts
        /// as enabled until IsEnabled is cleared.
        /// </summary>
        private bool isEnabled = true;
        private App.Core.EntityList<Models.Asset> observations = new App.Core.EntityList<Models.Asset>();
        private bool isFixed;

        public virtual double Rate
        {
            get => rate;
            set => rate = value;
        }

        [Annotations4.RankOffsetLabelTag]
        public virtual Vector StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        [Annotations4.RuleAlpha]
        public virtual Vector EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        public virtual double Spread
        {
            get => spread;
            set => spread = value;
        }

        [Annotations4.RankOffsetLabelTag]
        public virtual Vector PaymentDate
        {
            get => paymentDate;
            set => paymentDate = value;
        }

        [Annotations4.RuleAlpha]
        public virtual Vector ResetDate
        {
            get => resetDate;
            set => resetDate = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<Models.Asset> Observations
        {
            get => observations;
            set => observations = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsFixed
        {
            get => isFixed;
            set => isFixed = value;
        }

        public virtual bool IsEnabled
        {
            get => isEnabled;
            set => isEnabled = value;
        }
    }

    /// <summary>
    /// Holds a label, a calendar, a paid flag, a due date and a Polyline schedule. It implements
    /// IInstrument but not IHolder, so it carries no entity list.
    /// </summary>
    public class CashflowTerms : App.Core.EntityBase, IInstrument, App.Core.IResettable, App.Core.IValued
    {
        private NamedCode label;
        private Calendar calendar;
        private bool isPaid;
        private Vector dueDate = new Vector();
        /// <summary>
        /// Unlike dueDate, the schedule is not created here and stays null until Schedule is
        /// assigned.
        /// </summary>
        private Polyline schedule;

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsPaid
        {
            get => isPaid;
            set => isPaid = value;
        }

        [Annotations4.RuleKappa]
        public virtual Vector DueDate
        {
            get => dueDate;
            set => dueDate = value;
        }

        public virtual Polyline Schedule
        {
            get => schedule;
            set => schedule = value;
        }
    }

    /// <summary>
    /// Links one Book to one Polyline schedule. Both references start null, and the class
    /// implements none of the instrument interfaces used by its neighbours.
    /// </summary>
    public class PortfolioSection : App.Core.EntityBase
    {
        private Book book;
        private Polyline schedule;

        public virtual Book Book
        {
            get => book;
            set => book = value;
        }

        public virtual Polyline Schedule
        {
            get => schedule;
            set => schedule = value;
        }
    }

    /// <summary>
    /// Holds issue, maturity, call and put dates, a Segment coupon and a list of ContractPosition
    /// events. It is the only IHolder here whose element type is ContractPosition. IsCallable is
    /// stored independently, and nothing here requires CallDate to be set when it is true.
    /// </summary>
    public class BondTerms : App.Core.EntityBase, IHolder<Models.ContractPosition>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private NamedCode label;
        private Vector issueDate = new Vector();
        private Vector maturityDate = new Vector();
        private Vector callDate = new Vector();
        private Vector putDate = new Vector();
        private Calendar calendar;
        /// <summary>
        /// The coupon starts null, while the four date Vectors above are constructed eagerly.
        /// </summary>
        private Segment coupon;
        /// <summary>
        /// Starts empty. Assigning Events swaps the whole list, so any enumeration over the old
        /// instance continues on that old list.
        /// </summary>
        private App.Core.EntityList<Models.ContractPosition> events = new App.Core.EntityList<Models.ContractPosition>();
        private bool isCallable;

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsCallable
        {
            get => isCallable;
            set => isCallable = value;
        }

        [Annotations4.RankOffsetLabelTag]
        public virtual Vector IssueDate
        {
            get => issueDate;
            set => issueDate = value;
        }

        [Annotations4.RankOffsetLabelTag]
        public virtual Vector MaturityDate
        {
            get => maturityDate;
            set => maturityDate = value;
        }

        [Annotations4.RuleAlpha]
        public virtual Vector CallDate
        {
            get => callDate;
            set => callDate = value;
        }

        [Annotations4.RuleAlpha]
        public virtual Vector PutDate
        {
            get => putDate;
            set => putDate = value;
        }

        public virtual Segment Coupon
        {
            get => coupon;
            set => coupon = value;
        }

        public virtual App.Core.EntityList<Models.ContractPosition> Events
        {
            get => events;
            set => events = value;
        }
    }

    /// <summary>
    /// Holds Bounds, a label, a calendar, a lock flag and a list of steps typed as EntityBase, so
    /// any entity type can be stored as a step.
    /// </summary>
    public class ParameterRange : App.Core.EntityBase, IHolder<App.Core.EntityBase>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        /// <summary>
        /// Bounds starts as X = 0.0, Y = 0.0, Z = -1 instead of a default Vector. Code that reads
        /// Bounds before assigning it sees exactly these values.
        /// </summary>
        private Vector bounds = new Vector
        {
            X = 0.0,
            Y = 0.0,
            Z = (-1)
        };

        private NamedCode label;
        private Calendar calendar;
        private App.Core.EntityList<App.Core.EntityBase> steps = new App.Core.EntityList<App.Core.EntityBase>();
        /// <summary>
        /// IsLocked is only a stored flag. None of the setters in this class read it, so a locked
        /// range still accepts new values.
        /// </summary>
        private bool isLocked;

        public virtual Vector Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<App.Core.EntityBase> Steps
        {
            get => steps;
            set => steps = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }
    }

    /// <summary>
    /// Name, kind and count entry, referenced as the label or reference of the instrument classes
    /// and of Position2. Name overrides the base property and reads only the local field.
    /// </summary>
    public class NamedCode : App.Core.EntityBase, INamed, App.Core.IResettable, App.Core.IValued
    {
        private string name;
        /// <summary>
        /// Kind starts as PayKind.aCY when no value is assigned.
        /// </summary>
        private PayKind kind = PayKind.aCY;
        private int count;

        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual PayKind Kind
        {
            get => kind;
            set => kind = value;
        }

        public virtual int Count
        {
            get => count;
            set => count = value;
        }
    }

    /// <summary>
    /// Named list of pairs whose Item1 is a double and Item2 an INamed item. Count is a separate
    /// stored integer that nothing here ties to Points.Count, so the two can differ.
    /// </summary>
    public class WeightSchedule : App.Core.EntityBase, INamed, App.Core.IResettable, App.Core.IValued
    {
        private string name;
        /// <summary>
        /// Tuple is immutable, so changing one point's number means replacing that list entry with
        /// a new Tuple.
        /// </summary>
        private List<Tuple<double, INamed>> points = new List<Tuple<double, INamed>>();
        private int count;

        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual List<Tuple<double, INamed>> Points
        {
            get => points;
            set => points = value;
        }

        public virtual int Count
        {
            get => count;
            set => count = value;
        }
    }

    /// <summary>
    /// FixedLeg, FloatingLeg, CapLeg and FloorLeg share one layout: start and end date Vectors, a
    /// label, a calendar, a Node cashflow list and one boolean. They differ only in the attributes
    /// on the dates and in the flag's name.
    /// </summary>
    public class FixedLeg : App.Core.EntityBase, IHolder<Models.Node>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private Vector startDate = new Vector();
        private Vector endDate = new Vector();
        private NamedCode label;
        private Calendar calendar;
        /// <summary>
        /// Starts empty. No order, date or duplicate checks are applied to the Node entries, so the
        /// caller controls their sequence.
        /// </summary>
        private App.Core.EntityList<Models.Node> cashflows = new App.Core.EntityList<Models.Node>();
        private bool isPayer;

        [Annotations4.IndexOffsetLabelEntry]
        public virtual Vector StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        [Annotations4.OffsetTitleRecord]
        public virtual Vector EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<Models.Node> Cashflows
        {
            get => cashflows;
            set => cashflows = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsPayer
        {
            get => isPayer;
            set => isPayer = value;
        }
    }

    /// <summary>
    /// Same layout as FixedLeg. IsReceiver takes the place of IsPayer and also starts false.
    /// </summary>
    public class FloatingLeg : App.Core.EntityBase, IHolder<Models.Node>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private Vector startDate = new Vector();
        private Vector endDate = new Vector();
        private NamedCode label;
        private Calendar calendar;
        /// <summary>
        /// Kept per leg instance. Assigning one leg's Cashflows list to another leg makes both
        /// share the same list object.
        /// </summary>
        private App.Core.EntityList<Models.Node> cashflows = new App.Core.EntityList<Models.Node>();
        private bool isReceiver;

        [Annotations4.IndexLabelTag]
        public virtual Vector StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        [Annotations4.LabelRecord]
        public virtual Vector EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<Models.Node> Cashflows
        {
            get => cashflows;
            set => cashflows = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsReceiver
        {
            get => isReceiver;
            set => isReceiver = value;
        }
    }

    /// <summary>
    /// Same layout as FixedLeg, with an IsActive flag that starts false.
    /// </summary>
    public class CapLeg : App.Core.EntityBase, IHolder<Models.Node>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private Vector startDate = new Vector();
        private Vector endDate = new Vector();
        private NamedCode label;
        private Calendar calendar;
        private App.Core.EntityList<Models.Node> cashflows = new App.Core.EntityList<Models.Node>();
        private bool isActive;

        [Annotations4.RankIndexOffsetTag]
        public virtual Vector StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        [Annotations4.RankIndexOffsetBadge]
        public virtual Vector EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<Models.Node> Cashflows
        {
            get => cashflows;
            set => cashflows = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }
    }

    /// <summary>
    /// Same layout as FixedLeg, with an IsCapped flag that starts false.
    /// </summary>
    public class FloorLeg : App.Core.EntityBase, IHolder<Models.Node>, App.Core.IResettable, App.Core.IValued, IInstrument
    {
        private Vector startDate = new Vector();
        private Vector endDate = new Vector();
        private NamedCode label;
        private Calendar calendar;
        private App.Core.EntityList<Models.Node> cashflows = new App.Core.EntityList<Models.Node>();
        private bool isCapped;

        [Annotations4.RuleOmega]
        public virtual Vector StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        [Annotations4.OffsetLabelRecord]
        public virtual Vector EndDate
        {
            get => endDate;
            set => endDate = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        public virtual App.Core.EntityList<Models.Node> Cashflows
        {
            get => cashflows;
            set => cashflows = value;
        }

        public virtual Calendar Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual bool IsCapped
        {
            get => isCapped;
            set => isCapped = value;
        }
    }

    /// <summary>
    /// Named container of Position2 entries. Name overrides the base property and is served from
    /// the local field only.
    /// </summary>
    public class Book : App.Core.EntityBase
    {
        /// <summary>
        /// The field initializer runs once per instance, so every new Book calls GetString1 before
        /// any constructor body runs.
        /// </summary>
        private string name = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// Starts empty. It is a plain List with no de-duplication, so the same Position2 object
        /// may appear more than once.
        /// </summary>
        private List<Position2> positions = new List<Position2>();

        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual List<Position2> Positions
        {
            get => positions;
            set => positions = value;
        }
    }

    /// <summary>
    /// Holds a position name, a NamedCode label and a weight. It takes its default name from the
    /// same StringTable call as Book, and its weight starts at 0.
    /// </summary>
    public class Position2 : App.Core.EntityBase
    {
        private string name = Contouring.Text.StringTable.GetString1();
        private NamedCode label;
        private double weight;

        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual NamedCode Label
        {
            get => label;
            set => label = value;
        }

        /// <summary>
        /// No range is enforced, so a weight may be zero, negative or any other double, and the
        /// weights in a Book are not required to sum to any total.
        /// </summary>
        [Annotations4.RuleKappa]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }
    }
}
