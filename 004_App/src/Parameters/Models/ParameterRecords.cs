/*
 * Defines five parameter and record classes. Each derives from ModelBase and lists the same
 * descriptive, identity, persistence, component-hosting, binding and copy interfaces; they differ
 * in one or two role interfaces and in their value members. Every value lives in a private field
 * behind a virtual property whose getter returns the field and whose setter overwrites it. The
 * shown code adds no validation, conversion or notification. Attributes from App.Items tag each
 * property, and the same attribute names recur across the classes. Nothing here depends on call
 * order, so any property can be set or read at any time and in any sequence.
 */
namespace Parameters.Models
{
    /// <summary>
    /// CurveParams takes the IRateSource role alongside IPriceable. Its five double members start
    /// at 0.0 until assigned, so a new instance reads as all zeros and does not signal that nothing
    /// was set.
    /// </summary>
    public class CurveParams : ModelBases.ModelBase
    , IRateSource
    , IPriceable
    , ModelBases.IDescribed
    , ModelBases.IIdentified
    , Portfolio.IPersistable
    , ModelBases.ComponentHost
    , x1fdc9f931fe6afce.IBindable
    , Portfolio.ICopyable
    {
        /// <summary>
        /// Hides the backing field from the debugger's variable view, so an inspected instance
        /// shows Label once, through the property, instead of both field and property. The same
        /// attribute sits on every backing field in this file.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        /// <summary>
        /// Overrides the base Label with plain field storage. A null or empty string is stored as
        /// given and returned unchanged, and before the first set the getter returns null.
        /// </summary>
        public override string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double rate;

        /// <summary>
        /// Rate is the only CurveParams member tagged ItemFifteen. The setter accepts any double,
        /// including negative, NaN or infinite values, and the getter returns exactly what was last
        /// stored.
        /// </summary>
        [App.Items.ItemFifteen]
        public virtual double Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double spread;

        /// <summary>
        /// Spread and Yield carry the same ExtendedNameAttribute tag, while Duration and Convexity
        /// each carry a different one. Setting Spread does not touch Yield, so a spread of 0.02 and
        /// a yield of 0.05 are kept independently and never derived from each other or from Rate.
        /// </summary>
        [App.Items.ExtendedNameAttribute]
        public virtual double Spread
        {
            get
            {
                return this.spread;
            }
            set
            {
                this.spread = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double yield;

        [App.Items.ExtendedNameAttribute]
        public virtual double Yield
        {
            get
            {
                return this.yield;
            }
            set
            {
                this.yield = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double duration;

        /// <summary>
        /// Duration has no lower bound in this setter. A value of zero or below is kept exactly as
        /// given, for example -1.5 reads back as -1.5.
        /// </summary>
        [App.Items.SentinelAttribute]
        public virtual double Duration
        {
            get
            {
                return this.duration;
            }
            set
            {
                this.duration = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double convexity;

        /// <summary>
        /// Convexity is the only CurveParams member tagged GroupAttribute. Like every value
        /// property here it is virtual, so a derived type can override it to add behaviour that
        /// this setter lacks.
        /// </summary>
        [App.Items.GroupAttribute]
        public virtual double Convexity
        {
            get
            {
                return this.convexity;
            }
            set
            {
                this.convexity = value;
            }
        }
    }

    /// <summary>
    /// SurfaceParams lists the same interfaces as CurveParams but carries seven double members. All
    /// start at 0.0 and are stored and returned without any check or relation between them.
    /// </summary>
    public class SurfaceParams : ModelBases.ModelBase
    , IRateSource
    , IPriceable
    , ModelBases.IDescribed
    , ModelBases.IIdentified
    , Portfolio.IPersistable
    , ModelBases.ComponentHost
    , x1fdc9f931fe6afce.IBindable
    , Portfolio.ICopyable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        /// <summary>
        /// Same plain override as in CurveParams. Each class and each instance keeps its own label
        /// field, so setting the label on one object leaves every other object's label unchanged.
        /// </summary>
        public override string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double price;

        /// <summary>
        /// Price takes ItemFifteen, matching Rate in CurveParams and Open in VolumeParams as the
        /// first value member of each params class.
        /// </summary>
        [App.Items.ItemFifteen]
        public virtual double Price
        {
            get
            {
                return this.price;
            }
            set
            {
                this.price = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double notional;

        /// <summary>
        /// Notional and Accrual share ExtendedNameAttribute. A notional of 0 is stored as-is and
        /// cannot be told apart from a notional that was never assigned.
        /// </summary>
        [App.Items.ExtendedNameAttribute]
        public virtual double Notional
        {
            get
            {
                return this.notional;
            }
            set
            {
                this.notional = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double accrual;

        [App.Items.ExtendedNameAttribute]
        public virtual double Accrual
        {
            get
            {
                return this.accrual;
            }
            set
            {
                this.accrual = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double principal;

        /// <summary>
        /// Principal carries SentinelAttribute, the same tag that Duration and Close hold in the
        /// sibling params classes.
        /// </summary>
        [App.Items.SentinelAttribute]
        public virtual double Principal
        {
            get
            {
                return this.principal;
            }
            set
            {
                this.principal = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double premium;

        [App.Items.GroupAttribute]
        public virtual double Premium
        {
            get
            {
                return this.premium;
            }
            set
            {
                this.premium = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double discount;

        /// <summary>
        /// Discount and Weight are the two ExtendedSpanAttribute members of SurfaceParams. No
        /// setter here checks Weight against other values, so weights on several instances need not
        /// add up to any total.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Discount
        {
            get
            {
                return this.discount;
            }
            set
            {
                this.discount = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight;

        [App.Items.ExtendedSpanAttribute]
        public virtual double Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
            }
        }
    }

    /// <summary>
    /// VolumeParams keeps Open, High, Low, Close and Volume as independent doubles. The class does
    /// not enforce relations such as Low not exceeding High, or Open and Close lying between them,
    /// so a caller can store any combination.
    /// </summary>
    public class VolumeParams : ModelBases.ModelBase
    , IRateSource
    , IPriceable
    , ModelBases.IDescribed
    , ModelBases.IIdentified
    , Portfolio.IPersistable
    , ModelBases.ComponentHost
    , x1fdc9f931fe6afce.IBindable
    , Portfolio.ICopyable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        public override string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double open;

        [App.Items.ItemFifteen]
        public virtual double Open
        {
            get
            {
                return this.open;
            }
            set
            {
                this.open = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double high;

        /// <summary>
        /// High and Low share ExtendedNameAttribute, and setting one never changes the other. For
        /// example, assigning High = 10 and then Low = 12 leaves both values exactly as written.
        /// </summary>
        [App.Items.ExtendedNameAttribute]
        public virtual double High
        {
            get
            {
                return this.high;
            }
            set
            {
                this.high = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double low;

        [App.Items.ExtendedNameAttribute]
        public virtual double Low
        {
            get
            {
                return this.low;
            }
            set
            {
                this.low = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double close;

        /// <summary>
        /// Close carries SentinelAttribute and, like the other four members, is a plain field with
        /// no derived value behind it.
        /// </summary>
        [App.Items.SentinelAttribute]
        public virtual double Close
        {
            get
            {
                return this.close;
            }
            set
            {
                this.close = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double volume;

        /// <summary>
        /// Volume is a double with a plain setter, so fractional and negative values are accepted
        /// and returned unchanged.
        /// </summary>
        [App.Items.GroupAttribute]
        public virtual double Volume
        {
            get
            {
                return this.volume;
            }
            set
            {
                this.volume = value;
            }
        }
    }

    /// <summary>
    /// ScheduleRecord swaps IRateSource for ISnapshot and mixes two doubles with four
    /// ShapeModels.InstrumentRef members. Each InstrumentRef member holds the default value of that
    /// type until assigned.
    /// </summary>
    public class ScheduleRecord : ModelBases.ModelBase
    , ISnapshot
    , IPriceable
    , ModelBases.IDescribed
    , ModelBases.IIdentified
    , Portfolio.IPersistable
    , ModelBases.ComponentHost
    , x1fdc9f931fe6afce.IBindable
    , Portfolio.ICopyable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        public override string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double mean;

        /// <summary>
        /// Mean and Variance are independent doubles. A negative Variance is stored as given, since
        /// no setter here relates them or checks their range.
        /// </summary>
        [App.Items.ItemFifteen]
        public virtual double Mean
        {
            get
            {
                return this.mean;
            }
            set
            {
                this.mean = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double variance;

        [App.Items.ExtendedNameAttribute]
        public virtual double Variance
        {
            get
            {
                return this.variance;
            }
            set
            {
                this.variance = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef schedule;

        /// <summary>
        /// Schedule is the GroupAttribute member here and holds an InstrumentRef in place of a
        /// double. The setter stores whatever it is given and does no lookup or resolution.
        /// </summary>
        [App.Items.GroupAttribute]
        public virtual ShapeModels.InstrumentRef Schedule
        {
            get
            {
                return this.schedule;
            }
            set
            {
                this.schedule = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef calendar;

        /// <summary>
        /// Calendar carries ExtendedNameAttribute, the tag that Variance also holds in this class.
        /// </summary>
        [App.Items.ExtendedNameAttribute]
        public virtual ShapeModels.InstrumentRef Calendar
        {
            get
            {
                return this.calendar;
            }
            set
            {
                this.calendar = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef dates;

        /// <summary>
        /// Dates carries SentinelAttribute. Like the other InstrumentRef members, it is one value,
        /// not a collection.
        /// </summary>
        [App.Items.SentinelAttribute]
        public virtual ShapeModels.InstrumentRef Dates
        {
            get
            {
                return this.dates;
            }
            set
            {
                this.dates = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef counterparty;

        /// <summary>
        /// Counterparty carries ExtendedStepAttribute. That tag appears in ScheduleRecord and
        /// PortfolioRecord but in none of the three params classes.
        /// </summary>
        [App.Items.ExtendedStepAttribute]
        public virtual ShapeModels.InstrumentRef Counterparty
        {
            get
            {
                return this.counterparty;
            }
            set
            {
                this.counterparty = value;
            }
        }
    }

    /// <summary>
    /// PortfolioRecord is the widest class here. It adds IScheduleSource to the ScheduleRecord
    /// interface set and holds eighteen doubles and four InstrumentRef members besides Label, each
    /// a plain stored value.
    /// </summary>
    public class PortfolioRecord : ModelBases.ModelBase
    , IScheduleSource
    , ISnapshot
    , IPriceable
    , ModelBases.IDescribed
    , ModelBases.IIdentified
    , Portfolio.IPersistable
    , ModelBases.ComponentHost
    , x1fdc9f931fe6afce.IBindable
    , Portfolio.ICopyable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label;

        public override string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double strike;

        /// <summary>
        /// Strike and Expiry both carry ItemFifteen, making this the only class here where more
        /// than one property has that tag.
        /// </summary>
        [App.Items.ItemFifteen]
        public virtual double Strike
        {
            get
            {
                return this.strike;
            }
            set
            {
                this.strike = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double expiry;

        /// <summary>
        /// Expiry is a double, not a date type, so this class does not fix its unit. A value of 0
        /// cannot be told apart from one that was never set.
        /// </summary>
        [App.Items.ItemFifteen]
        public virtual double Expiry
        {
            get
            {
                return this.expiry;
            }
            set
            {
                this.expiry = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double delta;

        /// <summary>
        /// Delta carries ExtendedNameAttribute and is not recomputed from Strike, Expiry or any
        /// other member.
        /// </summary>
        [App.Items.ExtendedNameAttribute]
        public virtual double Delta
        {
            get
            {
                return this.delta;
            }
            set
            {
                this.delta = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef terms;

        /// <summary>
        /// Terms, Legs, Tranche and Basis hold InstrumentRef values under four different tags:
        /// Group, ExtendedStep, ExtendedName and Sentinel. Legs, despite being plural, is a single
        /// InstrumentRef.
        /// </summary>
        [App.Items.GroupAttribute]
        public virtual ShapeModels.InstrumentRef Terms
        {
            get
            {
                return this.terms;
            }
            set
            {
                this.terms = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef legs;

        [App.Items.ExtendedStepAttribute]
        public virtual ShapeModels.InstrumentRef Legs
        {
            get
            {
                return this.legs;
            }
            set
            {
                this.legs = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef tranche;

        [App.Items.ExtendedNameAttribute]
        public virtual ShapeModels.InstrumentRef Tranche
        {
            get
            {
                return this.tranche;
            }
            set
            {
                this.tranche = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.InstrumentRef basis;

        [App.Items.SentinelAttribute]
        public virtual ShapeModels.InstrumentRef Basis
        {
            get
            {
                return this.basis;
            }
            set
            {
                this.basis = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double gamma;

        /// <summary>
        /// Gamma, Vega, Theta and Rho form a run of four GroupAttribute doubles, while Delta, which
        /// precedes them, is tagged ExtendedNameAttribute instead.
        /// </summary>
        [App.Items.GroupAttribute]
        public virtual double Gamma
        {
            get
            {
                return this.gamma;
            }
            set
            {
                this.gamma = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double vega;

        [App.Items.GroupAttribute]
        public virtual double Vega
        {
            get
            {
                return this.vega;
            }
            set
            {
                this.vega = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double theta;

        [App.Items.GroupAttribute]
        public virtual double Theta
        {
            get
            {
                return this.theta;
            }
            set
            {
                this.theta = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double rho;

        [App.Items.GroupAttribute]
        public virtual double Rho
        {
            get
            {
                return this.rho;
            }
            set
            {
                this.rho = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double margin;

        /// <summary>
        /// Margin, Haircut, Exposure and Limit carry ExtendedStepAttribute. No setter compares
        /// Exposure with Limit, so an exposure of 150 against a limit of 100 is stored without
        /// complaint.
        /// </summary>
        [App.Items.ExtendedStepAttribute]
        public virtual double Margin
        {
            get
            {
                return this.margin;
            }
            set
            {
                this.margin = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double haircut;

        /// <summary>
        /// Haircut is not bounded to a fraction. A value such as 1.2 or -0.1 is kept exactly as
        /// assigned.
        /// </summary>
        [App.Items.ExtendedStepAttribute]
        public virtual double Haircut
        {
            get
            {
                return this.haircut;
            }
            set
            {
                this.haircut = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double exposure;

        [App.Items.ExtendedStepAttribute]
        public virtual double Exposure
        {
            get
            {
                return this.exposure;
            }
            set
            {
                this.exposure = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double limit;

        [App.Items.ExtendedStepAttribute]
        public virtual double Limit
        {
            get
            {
                return this.limit;
            }
            set
            {
                this.limit = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double score;

        /// <summary>
        /// Score through Cap are seven ExtendedSpanAttribute doubles. Score is stored directly and
        /// is not computed from Ranking, Tier or Grade.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Score
        {
            get
            {
                return this.score;
            }
            set
            {
                this.score = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double ranking;

        /// <summary>
        /// Ranking is a double, not an integer, so a value such as 2.5 keeps its fraction and any
        /// rounding is left to whoever reads it.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Ranking
        {
            get
            {
                return this.ranking;
            }
            set
            {
                this.ranking = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double tier;

        [App.Items.ExtendedSpanAttribute]
        public virtual double Tier
        {
            get
            {
                return this.tier;
            }
            set
            {
                this.tier = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double grade;

        /// <summary>
        /// Grade, like Tier, is numeric. Letter grades or other labels cannot be stored here
        /// without mapping them to numbers first.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Grade
        {
            get
            {
                return this.grade;
            }
            set
            {
                this.grade = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double bucket;

        /// <summary>
        /// Bucket and Slot accept fractional and negative values because their setters store the
        /// raw double without range checks.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Bucket
        {
            get
            {
                return this.bucket;
            }
            set
            {
                this.bucket = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double slot;

        [App.Items.ExtendedSpanAttribute]
        public virtual double Slot
        {
            get
            {
                return this.slot;
            }
            set
            {
                this.slot = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double cap;

        /// <summary>
        /// Cap is the last member and is not applied to any other property. For example, setting
        /// Cap to 5 and Score to 9 leaves Score at 9.
        /// </summary>
        [App.Items.ExtendedSpanAttribute]
        public virtual double Cap
        {
            get
            {
                return this.cap;
            }
            set
            {
                this.cap = value;
            }
        }
    }
}
