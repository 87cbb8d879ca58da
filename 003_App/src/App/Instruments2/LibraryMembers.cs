/*
 * Holds data records for instruments and schedules. Each class keeps its values in private fields
 * and exposes them through virtual properties, with no calculation or validation of its own. The
 * three classes in the first namespace are fully mutable and are filled by setting properties
 * after construction. The three in the second take nearly all values through one long constructor
 * and keep them in readonly fields, leaving only a name and one to three date, rate or basis slots
 * settable afterwards. All six derive from EntityBase, override Name, and implement IResettable,
 * IValued and the IRecord interface.
 */
namespace App.Instruments2
{
    using App.Core;
    using App.Parameters;
    using Annotations4;

    /// <summary>
    /// Every field can be reassigned at any time. Until a caller sets them, the numeric properties
    /// read 0, the string and date properties read null, and Convention reads Convention.abc from
    /// its field initializer. Callers must set StartDate, EndDate and Isin before dereferencing
    /// them.
    /// </summary>
    public class Instrument : EntityBase, Element2, IResettable, IValued, x1fdc9f931fe6afce.IRecord
    {
        private string _name;
        private BaseShape _startDate;
        private BaseShape _endDate;
        private double _coupon;
        private Frequency _frequency;
        private string _isin;
        private double _price;
        private double _yield;
        private double _duration;
        private double _convexity;
        private double _accrued;
        private double _notional;
        private Convention _convention = Convention.abc;

        /// <summary>
        /// Name overrides the EntityBase member and here reads and writes only _name, so the value
        /// lives in this class's field.
        /// </summary>
        public override string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Every property is virtual, so a derived type can intercept any get or set without the
        /// callers changing.
        /// </summary>
        public virtual BaseShape StartDate { get => _startDate; set => _startDate = value; }
        public virtual BaseShape EndDate { get => _endDate; set => _endDate = value; }
        /// <summary>
        /// IndexLabelTag sits on six figures: Coupon, Price, Yield, Duration, Convexity and
        /// Accrued. Notional, Frequency, Isin and the dates carry no attribute, so code that looks
        /// for the attribute through reflection sees only those six.
        /// </summary>
        [IndexLabelTag]
        public virtual double Coupon { get => _coupon; set => _coupon = value; }
        public virtual Frequency Frequency { get => _frequency; set => _frequency = value; }
        public virtual string Isin { get => _isin; set => _isin = value; }
        [IndexLabelTag]
        public virtual double Price { get => _price; set => _price = value; }
        [IndexLabelTag]
        public virtual double Yield { get => _yield; set => _yield = value; }
        [IndexLabelTag]
        public virtual double Duration { get => _duration; set => _duration = value; }
        [IndexLabelTag]
        public virtual double Convexity { get => _convexity; set => _convexity = value; }
        [IndexLabelTag]
        public virtual double Accrued { get => _accrued; set => _accrued = value; }
        public virtual double Notional { get => _notional; set => _notional = value; }
        public virtual Convention Convention { get => _convention; set => _convention = value; }
    }

    /// <summary>
    /// Leg is typed as Element2, which Instrument, InstrumentSummary and InstrumentDetail all
    /// implement, so a summary can reference any of the three, another summary included. Nothing
    /// here checks what Leg points to, and it stays null until assigned.
    /// </summary>
    public class InstrumentSummary : EntityBase, Element2, IResettable, IValued, x1fdc9f931fe6afce.IRecord
    {
        private string _name;
        private Element2 _leg;
        private double _rate;
        private BaseShape _date;
        /// <summary>
        /// Starts at Convention.abc, the same initial value Instrument uses, so a summary and its
        /// instrument agree until one of them is changed.
        /// </summary>
        private Convention _convention = Convention.abc;

        public override string Name { get => _name; set => _name = value; }
        public virtual Element2 Leg { get => _leg; set => _leg = value; }
        /// <summary>
        /// Rate is the only property of the summary that carries IndexLabelTag.
        /// </summary>
        [IndexLabelTag]
        public virtual double Rate { get => _rate; set => _rate = value; }
        public virtual BaseShape Date { get => _date; set => _date = value; }
        public virtual Convention Convention { get => _convention; set => _convention = value; }
    }

    /// <summary>
    /// Every double property here carries IndexLabelTag, unlike Instrument, where Notional is left
    /// out. Maturity and Rounding carry no attribute.
    /// </summary>
    public class InstrumentDetail : EntityBase, Element2, IResettable, IValued, x1fdc9f931fe6afce.IRecord
    {
        private string _name;
        private double _margin;
        private BaseShape _maturity;
        private double _factor;
        private double _multiplier;
        private double _weight;
        private double _adjustment;
        private double _offset;
        private double _floor;
        /// <summary>
        /// The field is named for rounding but holds a Convention and starts at Convention.abc, the
        /// same initial value as the convention fields above.
        /// </summary>
        private Convention _rounding = Convention.abc;

        public override string Name { get => _name; set => _name = value; }
        [IndexLabelTag]
        public virtual double Margin { get => _margin; set => _margin = value; }
        public virtual BaseShape Maturity { get => _maturity; set => _maturity = value; }
        [IndexLabelTag]
        public virtual double Factor { get => _factor; set => _factor = value; }
        [IndexLabelTag]
        public virtual double Multiplier { get => _multiplier; set => _multiplier = value; }
        [IndexLabelTag]
        public virtual double Weight { get => _weight; set => _weight = value; }
        [IndexLabelTag]
        public virtual double Adjustment { get => _adjustment; set => _adjustment = value; }
        [IndexLabelTag]
        public virtual double Offset { get => _offset; set => _offset = value; }
        [IndexLabelTag]
        public virtual double Floor { get => _floor; set => _floor = value; }
        public virtual Convention Rounding { get => _rounding; set => _rounding = value; }
    }
}

namespace App.Schedules
{
    using App.Core;
    using App.Contracts;
    using App.Parameters;
    using App.Parameters3;
    using Annotations4;

    /// <summary>
    /// After construction, only Name and BaseDate can change; every other field is readonly and
    /// therefore assignable only inside the constructor. The constructor sets neither Name nor
    /// BaseDate, so both read null until a caller assigns them.
    /// </summary>
    public class CashFlowRecord : EntityBase, IBondLike, Placement, IResettable, IValued, x1fdc9f931fe6afce.IRecord, IAmount
    {
        private string _name;
        private BaseShape _baseDate;
        private readonly Config2 _denomination;
        private readonly double _strike;
        private readonly double _delta;
        private readonly double _gamma;
        private readonly double _theta;
        private readonly double _vega;
        private readonly double _rho;
        private readonly double _dividend;
        private readonly double _spot;
        private readonly double _forward;
        private readonly double _discount;
        private readonly double _spread;
        private readonly double _accrual;
        private readonly double _yield;
        private readonly double _duration;
        private readonly double _convexity;
        private readonly double _coverage;
        private readonly double _notional;
        private readonly double _tenor;
        private readonly double _floor;

        public override string Name { get => _name; set => _name = value; }
        public virtual BaseShape BaseDate { get => _baseDate; set => _baseDate = value; }
        /// <summary>
        /// Returns whatever the constructor received. No null check is made, so a null denomination
        /// is stored and returned as null.
        /// </summary>
        public virtual Config2 Denomination { get => _denomination; }
        /// <summary>
        /// Strike opens a nineteen-slot attribute sequence shared by all three schedule classes:
        /// IndexLabelRecord, IndexLabelTag twice, RulePsi, RuleMu twice, RuleAltDelta, RuleNu four
        /// times, IndexLabelTag six times, then IndexLabelRecord twice. In each class the nth
        /// double constructor argument lands in the property holding the nth attribute. Changing
        /// the order of parameters, fields or attributes in one class breaks that alignment.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Strike { get => _strike; }
        [IndexLabelTag]
        public virtual double Delta { get => _delta; }
        [IndexLabelTag]
        public virtual double Gamma { get => _gamma; }
        [RulePsi]
        public virtual double Theta { get => _theta; }
        [RuleMu]
        public virtual double Vega { get => _vega; }
        [RuleMu]
        public virtual double Rho { get => _rho; }
        [RuleAltDelta]
        public virtual double Dividend { get => _dividend; }
        [RuleNu]
        public virtual double Spot { get => _spot; }
        [RuleNu]
        public virtual double Forward { get => _forward; }
        [RuleNu]
        public virtual double Discount { get => _discount; }
        [RuleNu]
        public virtual double Spread { get => _spread; }
        [IndexLabelTag]
        public virtual double Accrual { get => _accrual; }
        [IndexLabelTag]
        public virtual double Yield { get => _yield; }
        [IndexLabelTag]
        public virtual double Duration { get => _duration; }
        [IndexLabelTag]
        public virtual double Convexity { get => _convexity; }
        [IndexLabelTag]
        public virtual double Coverage { get => _coverage; }
        [IndexLabelTag]
        public virtual double Notional { get => _notional; }
        [IndexLabelRecord]
        public virtual double Tenor { get => _tenor; }
        [IndexLabelRecord]
        public virtual double Floor { get => _floor; }

        /// <summary>
        /// The nineteen doubles are copied positionally into fields in parameter order, with no
        /// range or NaN checks. Because every one is a double, swapping two arguments still
        /// compiles. For example, passing 100.0 then 0.5 after the denomination stores Strike =
        /// 100.0 and Delta = 0.5, and reversing them silently swaps the two. Named arguments guard
        /// against this.
        /// </summary>
        public CashFlowRecord(Config2 denomination, double strike, double delta, double gamma, double theta, double vega, double rho, double dividend, double spot, double forward, double discount, double spread, double accrual, double yield, double duration, double convexity, double coverage, double notional, double tenor, double floor)
        {
            _denomination = denomination;
            _strike = strike;
            _delta = delta;
            _gamma = gamma;
            _theta = theta;
            _vega = vega;
            _rho = rho;
            _dividend = dividend;
            _spot = spot;
            _forward = forward;
            _discount = discount;
            _spread = spread;
            _accrual = accrual;
            _yield = yield;
            _duration = duration;
            _convexity = convexity;
            _coverage = coverage;
            _notional = notional;
            _tenor = tenor;
            _floor = floor;
        }
    }

    /// <summary>
    /// Unlike the other two schedule classes, this one does not implement IBondLike. It also takes
    /// its settable date as a constructor argument instead of leaving it for a caller to assign.
    /// </summary>
    public class PaymentSchedule : EntityBase, Placement, IResettable, IValued, x1fdc9f931fe6afce.IRecord, IAmount
    {
        private string _name;
        private BaseShape _valueDate;
        private readonly int _periods;
        private readonly double _amount;
        private readonly Tenor _interval;
        private readonly double _lag;
        private readonly double _step;
        private readonly double _term;
        private readonly double _basis;
        private readonly double _premium;
        private readonly double _cost;
        private readonly double _margin;
        private readonly double _hedge;
        private readonly double _unit;
        private readonly double _ratio;
        private readonly double _scale;
        private readonly double _shift;
        private readonly double _bias;
        private readonly double _drift;
        private readonly double _carry;
        private readonly double _pull;
        private readonly double _slope;
        private readonly double _curve;
        private readonly double _level;
        private readonly double _index;

        public override string Name { get => _name; set => _name = value; }
        public virtual BaseShape ValueDate { get => _valueDate; set => _valueDate = value; }
        /// <summary>
        /// Periods, Amount, Interval and Lag carry no attribute. They sit outside the nineteen
        /// attribute slots, which begin at Step.
        /// </summary>
        public virtual int Periods { get => _periods; }
        public virtual double Amount { get => _amount; }
        public virtual Tenor Interval { get => _interval; }
        public virtual double Lag { get => _lag; }
        /// <summary>
        /// Step fills the first slot of the shared sequence, matching Strike in CashFlowRecord and
        /// Limit in ScheduleRecord.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Step { get => _step; }
        [IndexLabelTag]
        public virtual double Term { get => _term; }
        [IndexLabelTag]
        public virtual double Basis { get => _basis; }
        [RulePsi]
        public virtual double Premium { get => _premium; }
        [RuleMu]
        public virtual double Cost { get => _cost; }
        [RuleMu]
        public virtual double Margin { get => _margin; }
        [RuleAltDelta]
        public virtual double Hedge { get => _hedge; }
        [RuleNu]
        public virtual double Unit { get => _unit; }
        [RuleNu]
        public virtual double Ratio { get => _ratio; }
        [RuleNu]
        public virtual double Scale { get => _scale; }
        [RuleNu]
        public virtual double Shift { get => _shift; }
        [IndexLabelTag]
        public virtual double Bias { get => _bias; }
        [IndexLabelTag]
        public virtual double Drift { get => _drift; }
        [IndexLabelTag]
        public virtual double Carry { get => _carry; }
        [IndexLabelTag]
        public virtual double Pull { get => _pull; }
        [IndexLabelTag]
        public virtual double Slope { get => _slope; }
        [IndexLabelTag]
        public virtual double Curve { get => _curve; }
        [IndexLabelRecord]
        public virtual double Level { get => _level; }
        [IndexLabelRecord]
        public virtual double Index { get => _index; }

        /// <summary>
        /// Four leading arguments (valueDate, periods, amount, interval) carry distinct types or
        /// meanings; from lag onward, twenty doubles follow in field order. Lag is untagged, and
        /// step through index fill the nineteen attribute slots.
        /// </summary>
        public PaymentSchedule(BaseShape valueDate, int periods, double amount, Tenor interval, double lag, double step, double term, double basis, double premium, double cost, double margin, double hedge, double unit, double ratio, double scale, double shift, double bias, double drift, double carry, double pull, double slope, double curve, double level, double index)
        {
            // Assigns through the virtual ValueDate setter instead of the field. An override in a
            // derived class therefore runs here, before that class's own constructor body has
            // executed. ValueDate stays settable after construction, unlike every other value
            // passed in.
            ValueDate = valueDate;
            // The fields are independent, so assigning _amount before _periods has no effect on
            // the result. Every readonly field must be assigned here, because the language allows
            // no later assignment.
            _amount = amount;
            _periods = periods;
            _interval = interval;
            _lag = lag;
            _step = step;
            _term = term;
            _basis = basis;
            _premium = premium;
            _cost = cost;
            _margin = margin;
            _hedge = hedge;
            _unit = unit;
            _ratio = ratio;
            _scale = scale;
            _shift = shift;
            _bias = bias;
            _drift = drift;
            _carry = carry;
            _pull = pull;
            _slope = slope;
            _curve = curve;
            _level = level;
            _index = index;
        }
    }

    /// <summary>
    /// Adds IDated to the interfaces used by CashFlowRecord. Rate, Basis and ValueDate are
    /// settable, but the constructor assigns none of them. Until a caller sets them, they hold the
    /// defaults of their types, as Name does.
    /// </summary>
    public class ScheduleRecord : EntityBase, IDated, IBondLike, Placement, IResettable, IValued, x1fdc9f931fe6afce.IRecord, IAmount
    {
        private string _name;
        private Rate _rate;
        private Basis _basis;
        private BaseShape _valueDate;
        private readonly Config2 _denomination;
        /// <summary>
        /// Both day-count fields share the SixValueOffsetSeries type. Passing the two constructor
        /// arguments in the wrong order compiles and simply stores each in the other's field.
        /// </summary>
        private readonly SixValueOffsetSeries _dayCount;
        private readonly Compounding _compounding;
        private readonly SixValueOffsetSeries _settleDayCount;
        private readonly double _limit;
        private readonly double _cap;
        private readonly double _floor;
        private readonly double _trigger;
        private readonly double _multiplier;
        private readonly double _spread;
        private readonly double _barrier;
        private readonly double _weight;
        private readonly double _hurdle;
        private readonly double _gearing;
        private readonly double _participation;
        private readonly double _rebate;
        private readonly double _payout;
        private readonly double _lockout;
        private readonly double _deadline;
        private readonly double _window;
        private readonly double _extension;
        private readonly double _horizon;
        private readonly double _reserve;

        public override string Name { get => _name; set => _name = value; }
        public virtual Rate Rate { get => _rate; set => _rate = value; }
        public virtual Basis Basis { get => _basis; set => _basis = value; }
        public virtual BaseShape ValueDate { get => _valueDate; set => _valueDate = value; }
        public virtual Config2 Denomination { get => _denomination; }
        /// <summary>
        /// DayCount and SettleDayCount return the instances given at construction and cannot be
        /// replaced afterwards, since they have no setters and their fields are readonly.
        /// </summary>
        public virtual SixValueOffsetSeries DayCount { get => _dayCount; }
        public virtual Compounding Compounding { get => _compounding; }
        public virtual SixValueOffsetSeries SettleDayCount { get => _settleDayCount; }
        /// <summary>
        /// Limit fills the first attribute slot. The four properties above it carry none.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Limit { get => _limit; }
        [IndexLabelTag]
        public virtual double Cap { get => _cap; }
        [IndexLabelTag]
        public virtual double Floor { get => _floor; }
        [RulePsi]
        public virtual double Trigger { get => _trigger; }
        [RuleMu]
        public virtual double Multiplier { get => _multiplier; }
        [RuleMu]
        public virtual double Spread { get => _spread; }
        [RuleAltDelta]
        public virtual double Barrier { get => _barrier; }
        [RuleNu]
        public virtual double Weight { get => _weight; }
        [RuleNu]
        public virtual double Hurdle { get => _hurdle; }
        [RuleNu]
        public virtual double Gearing { get => _gearing; }
        [RuleNu]
        public virtual double Participation { get => _participation; }
        [IndexLabelTag]
        public virtual double Rebate { get => _rebate; }
        [IndexLabelTag]
        public virtual double Payout { get => _payout; }
        [IndexLabelTag]
        public virtual double Lockout { get => _lockout; }
        [IndexLabelTag]
        public virtual double Deadline { get => _deadline; }
        [IndexLabelTag]
        public virtual double Window { get => _window; }
        [IndexLabelTag]
        public virtual double Extension { get => _extension; }
        [IndexLabelRecord]
        public virtual double Horizon { get => _horizon; }
        [IndexLabelRecord]
        public virtual double Reserve { get => _reserve; }

        /// <summary>
        /// Four non-double arguments come first, then nineteen doubles copied in order into limit
        /// through reserve. All values are stored as given, with no bounds checks. For example, a
        /// cap below the floor, or a negative window, is accepted without complaint.
        /// </summary>
        public ScheduleRecord(Config2 denomination, SixValueOffsetSeries dayCount, Compounding compounding, SixValueOffsetSeries settleDayCount, double limit, double cap, double floor, double trigger, double multiplier, double spread, double barrier, double weight, double hurdle, double gearing, double participation, double rebate, double payout, double lockout, double deadline, double window, double extension, double horizon, double reserve)
        {
            _denomination = denomination;
            _dayCount = dayCount;
            _compounding = compounding;
            _settleDayCount = settleDayCount;
            _limit = limit;
            _cap = cap;
            _floor = floor;
            _trigger = trigger;
            _multiplier = multiplier;
            _spread = spread;
            _barrier = barrier;
            _weight = weight;
            _hurdle = hurdle;
            _gearing = gearing;
            _participation = participation;
            _rebate = rebate;
            _payout = payout;
            _lockout = lockout;
            _deadline = deadline;
            _window = window;
            _extension = extension;
            _horizon = horizon;
            _reserve = reserve;
        }
    }
}
