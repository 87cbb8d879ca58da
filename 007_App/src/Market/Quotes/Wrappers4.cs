/*
 * Three data holders, Quote, Position and Instrument, each take twenty double-valued levels once
 * through a long positional constructor and expose them as virtual read-only properties marked
 * with descriptor attributes. All three classes repeat the same level list in the same order with
 * the same attributes, and keeping them in step is done by hand. After construction only Name and
 * BandHandler stay writable, plus BandMode and BandSetting on Instrument; every other value is
 * fixed. No member computes or checks anything: each getter returns its stored field unchanged,
 * and each setter writes its field directly.
 */
using xa8e7d3177ba649f6;
using ShapeModels;
using System.Diagnostics;
using App.Descriptors;
using Measurements;


namespace Market.Quotes
{
    /// <summary>
    /// Pairs a family record with the twenty levels and has no quantity, schedule or curve of its
    /// own; unlike Position it also implements IDescribed.
    /// </summary>
    public class Quote : ModelBase, IDescribed, IRecord, ElementFilterItem, IEntity, IDisplayable, IBounded
    {
        /// <summary>
        /// The constructor never assigns this, so it stays null until a caller sets the Name
        /// property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;
        /// <summary>
        /// Stored exactly as passed with no null check, so Family returns null if the constructor
        /// was given null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly FamilyData _family;
        /// <summary>
        /// Every level field is readonly, so the constructor sets it once and it cannot change for
        /// the object's lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _tertiaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _quinaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel3;
        /// <summary>
        /// This is not a constructor parameter here, so it starts null and holds a handler only
        /// after a caller assigns BandHandler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IBandHandler _bandHandler = null;

        /// <summary>
        /// The twenty level arguments are all doubles taken by position, so swapping two still
        /// compiles; the order is advanced 1, label 1–2, tertiary, text 1–2, quinary, hint 1–4,
        /// label 3–8, advanced 2–3, not the numeric order of the names.
        /// </summary>
        public Quote(FamilyData family, double advancedLevel1, double labelLevel1, double labelLevel2, double tertiaryLevel, double textLevel1, double textLevel2, double quinaryLevel, double hintLevel1, double hintLevel2, double hintLevel3, double hintLevel4, double labelLevel3, double labelLevel4, double labelLevel5, double labelLevel6, double labelLevel7, double labelLevel8, double advancedLevel2, double advancedLevel3)
        {
            // Arguments go straight into fields without validation, so NaN, infinities or negative
            // values are kept as given.
            _family = family;
            _advancedLevel1 = advancedLevel1;
            _labelLevel1 = labelLevel1;
            _labelLevel2 = labelLevel2;
            _tertiaryLevel = tertiaryLevel;
            _textLevel1 = textLevel1;
            _textLevel2 = textLevel2;
            _quinaryLevel = quinaryLevel;
            _hintLevel1 = hintLevel1;
            _hintLevel2 = hintLevel2;
            _hintLevel3 = hintLevel3;
            _hintLevel4 = hintLevel4;
            _labelLevel3 = labelLevel3;
            _labelLevel4 = labelLevel4;
            _labelLevel5 = labelLevel5;
            _labelLevel6 = labelLevel6;
            _labelLevel7 = labelLevel7;
            _labelLevel8 = labelLevel8;
            _advancedLevel2 = advancedLevel2;
            _advancedLevel3 = advancedLevel3;
        }

        /// <summary>
        /// Overrides the ModelBase member but keeps its value in this class's own field, so reads
        /// return null until the setter runs.
        /// </summary>
        public override string Name { get => _name; set => _name = value; }
        public virtual IBandHandler BandHandler { get => _bandHandler; set => _bandHandler = value; }
        /// <summary>
        /// Only a getter is declared, so the family chosen at construction cannot be replaced
        /// later.
        /// </summary>
        public virtual FamilyData Family { get => _family; }
        /// <summary>
        /// Each property below returns its field as stored; the attribute in front is the only
        /// thing that groups it as advanced, label, text, hint, tertiary or quinary, and
        /// declaration order matches the constructor parameters.
        /// </summary>
        [Advanced] public virtual double AdvancedLevel1 { get => _advancedLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel1 { get => _labelLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel2 { get => _labelLevel2; }
        [TertiaryMarkerAttribute] public virtual double TertiaryLevel { get => _tertiaryLevel; }
        [LevelTextDescriptor] public virtual double TextLevel1 { get => _textLevel1; }
        [LevelTextDescriptor] public virtual double TextLevel2 { get => _textLevel2; }
        [QuinaryMarkerAttribute] public virtual double QuinaryLevel { get => _quinaryLevel; }
        [LevelHintDescriptor] public virtual double HintLevel1 { get => _hintLevel1; }
        [LevelHintDescriptor] public virtual double HintLevel2 { get => _hintLevel2; }
        [LevelHintDescriptor] public virtual double HintLevel3 { get => _hintLevel3; }
        [LevelHintDescriptor] public virtual double HintLevel4 { get => _hintLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel3 { get => _labelLevel3; }
        [LevelLabelDescriptor] public virtual double LabelLevel4 { get => _labelLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel5 { get => _labelLevel5; }
        [LevelLabelDescriptor] public virtual double LabelLevel6 { get => _labelLevel6; }
        [LevelLabelDescriptor] public virtual double LabelLevel7 { get => _labelLevel7; }
        [LevelLabelDescriptor] public virtual double LabelLevel8 { get => _labelLevel8; }
        [Advanced] public virtual double AdvancedLevel2 { get => _advancedLevel2; }
        /// <summary>
        /// Last of the twenty levels, matching the final constructor argument.
        /// </summary>
        [Advanced] public virtual double AdvancedLevel3 { get => _advancedLevel3; }
    }

    /// <summary>
    /// Carries no FamilyData; instead it takes a band handler at construction plus a number,
    /// amount, instrument kind and scale, and it does not implement IDescribed.
    /// </summary>
    public class Position : ModelBase, IRecord, ElementFilterItem, IEntity, IDisplayable, IBounded
    {
        /// <summary>
        /// As in Quote, no constructor argument sets this, so Name reads null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _tertiaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _quinaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel3;
        /// <summary>
        /// Unlike Quote, this is filled from a constructor argument, though BandHandler can still
        /// replace it afterward.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IBandHandler _bandHandler = null;
        /// <summary>
        /// These four start with initial values but the only constructor assigns all of them, and
        /// readonly keeps the constructor's values from then on.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly int _number = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _amount = 0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly InstrumentKind _kind = InstrumentKind.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _scale = 0d;

        /// <summary>
        /// The first five parameters are handler, number, amount, kind and scale; the twenty levels
        /// follow in the same order Quote and Instrument use.
        /// </summary>
        public Position(IBandHandler bandHandler, int number, double amount, InstrumentKind kind, double scale, double advancedLevel1, double labelLevel1, double labelLevel2, double tertiaryLevel, double textLevel1, double textLevel2, double quinaryLevel, double hintLevel1, double hintLevel2, double hintLevel3, double hintLevel4, double labelLevel3, double labelLevel4, double labelLevel5, double labelLevel6, double labelLevel7, double labelLevel8, double advancedLevel2, double advancedLevel3)
        {
            // This assigns through the virtual BandHandler setter rather than the field, so a
            // derived class overriding that setter has its override run here, before the derived
            // constructor body.
            BandHandler = bandHandler;
            // Amount is set before number, unlike the parameter order, but the assignments are
            // independent so the order has no effect.
            _amount = amount;
            _number = number;
            _kind = kind;
            _scale = scale;
            // The level block is assigned in the same sequence as Quote's constructor, one field
            // per argument with no checks.
            _advancedLevel1 = advancedLevel1;
            _labelLevel1 = labelLevel1;
            _labelLevel2 = labelLevel2;
            _tertiaryLevel = tertiaryLevel;
            _textLevel1 = textLevel1;
            _textLevel2 = textLevel2;
            _quinaryLevel = quinaryLevel;
            _hintLevel1 = hintLevel1;
            _hintLevel2 = hintLevel2;
            _hintLevel3 = hintLevel3;
            _hintLevel4 = hintLevel4;
            _labelLevel3 = labelLevel3;
            _labelLevel4 = labelLevel4;
            _labelLevel5 = labelLevel5;
            _labelLevel6 = labelLevel6;
            _labelLevel7 = labelLevel7;
            _labelLevel8 = labelLevel8;
            _advancedLevel2 = advancedLevel2;
            _advancedLevel3 = advancedLevel3;
        }

        /// <summary>
        /// Backed by this class's own field; null until a caller assigns it.
        /// </summary>
        public override string Name { get => _name; set => _name = value; }
        public virtual IBandHandler BandHandler { get => _bandHandler; set => _bandHandler = value; }
        /// <summary>
        /// Number, Amount, Kind and Scale have no setters, so they keep their constructor values
        /// for the object's lifetime.
        /// </summary>
        public virtual int Number { get => _number; }
        public virtual double Amount { get => _amount; }
        public virtual InstrumentKind Kind { get => _kind; }
        public virtual double Scale { get => _scale; }
        /// <summary>
        /// Same twenty attributed getters as Quote, in the same order, each returning its stored
        /// field unchanged.
        /// </summary>
        [Advanced] public virtual double AdvancedLevel1 { get => _advancedLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel1 { get => _labelLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel2 { get => _labelLevel2; }
        [TertiaryMarkerAttribute] public virtual double TertiaryLevel { get => _tertiaryLevel; }
        [LevelTextDescriptor] public virtual double TextLevel1 { get => _textLevel1; }
        [LevelTextDescriptor] public virtual double TextLevel2 { get => _textLevel2; }
        [QuinaryMarkerAttribute] public virtual double QuinaryLevel { get => _quinaryLevel; }
        [LevelHintDescriptor] public virtual double HintLevel1 { get => _hintLevel1; }
        [LevelHintDescriptor] public virtual double HintLevel2 { get => _hintLevel2; }
        [LevelHintDescriptor] public virtual double HintLevel3 { get => _hintLevel3; }
        [LevelHintDescriptor] public virtual double HintLevel4 { get => _hintLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel3 { get => _labelLevel3; }
        [LevelLabelDescriptor] public virtual double LabelLevel4 { get => _labelLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel5 { get => _labelLevel5; }
        [LevelLabelDescriptor] public virtual double LabelLevel6 { get => _labelLevel6; }
        [LevelLabelDescriptor] public virtual double LabelLevel7 { get => _labelLevel7; }
        [LevelLabelDescriptor] public virtual double LabelLevel8 { get => _labelLevel8; }
        [Advanced] public virtual double AdvancedLevel2 { get => _advancedLevel2; }
        [Advanced] public virtual double AdvancedLevel3 { get => _advancedLevel3; }
    }

    /// <summary>
    /// Extends the Quote shape with two schedules and a curve, and implements IInstrument on top of
    /// the interfaces Quote has.
    /// </summary>
    public class Instrument : ModelBase, IInstrument, IDescribed, IRecord, ElementFilterItem, IEntity, IDisplayable, IBounded
    {
        /// <summary>
        /// Not assigned by the constructor, so it reads null until the Name setter runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly FamilyData _family;
        /// <summary>
        /// Both schedules share the Schedule type, so a caller who swaps the primary and secondary
        /// arguments gets no compile error; each is stored without a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Schedule _primarySchedule;
        /// <summary>
        /// The curve is stored as passed and only exposed through the read-only Curve property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Curve2 _curve;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Schedule _secondarySchedule;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _tertiaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _textLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _quinaryLevel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _hintLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel5;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel6;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel7;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _labelLevel8;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly double _advancedLevel3;
        /// <summary>
        /// Band mode and setting start at their Default members and are not constructor parameters;
        /// they change only through the BandMode and BandSetting setters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private BandModeKind _bandMode = BandModeKind.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private BandModeSetting _bandSetting = BandModeSetting.Default;
        /// <summary>
        /// As in Quote, this starts null and is set only through BandHandler.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IBandHandler _bandHandler = null;

        /// <summary>
        /// Four reference arguments lead in the order family, primary schedule, curve, secondary
        /// schedule; the twenty doubles follow in the shared level order.
        /// </summary>
        public Instrument(FamilyData family, Schedule primarySchedule, Curve2 curve, Schedule secondarySchedule, double advancedLevel1, double labelLevel1, double labelLevel2, double tertiaryLevel, double textLevel1, double textLevel2, double quinaryLevel, double hintLevel1, double hintLevel2, double hintLevel3, double hintLevel4, double labelLevel3, double labelLevel4, double labelLevel5, double labelLevel6, double labelLevel7, double labelLevel8, double advancedLevel2, double advancedLevel3)
        {
            // Reference arguments are kept as given, so any of them may be null and the matching
            // getter will return null.
            _family = family;
            _primarySchedule = primarySchedule;
            _curve = curve;
            _secondarySchedule = secondarySchedule;
            _advancedLevel1 = advancedLevel1;
            _labelLevel1 = labelLevel1;
            _labelLevel2 = labelLevel2;
            _tertiaryLevel = tertiaryLevel;
            _textLevel1 = textLevel1;
            _textLevel2 = textLevel2;
            _quinaryLevel = quinaryLevel;
            _hintLevel1 = hintLevel1;
            _hintLevel2 = hintLevel2;
            _hintLevel3 = hintLevel3;
            _hintLevel4 = hintLevel4;
            _labelLevel3 = labelLevel3;
            _labelLevel4 = labelLevel4;
            _labelLevel5 = labelLevel5;
            _labelLevel6 = labelLevel6;
            _labelLevel7 = labelLevel7;
            _labelLevel8 = labelLevel8;
            _advancedLevel2 = advancedLevel2;
            _advancedLevel3 = advancedLevel3;
        }

        public override string Name { get => _name; set => _name = value; }
        /// <summary>
        /// Together with Name and BandHandler these are the only writable members; each setter
        /// writes its field directly, with no checks or change notification from this class.
        /// </summary>
        public virtual BandModeKind BandMode { get => _bandMode; set => _bandMode = value; }
        public virtual BandModeSetting BandSetting { get => _bandSetting; set => _bandSetting = value; }
        public virtual IBandHandler BandHandler { get => _bandHandler; set => _bandHandler = value; }
        /// <summary>
        /// Family, the schedules and the curve expose only getters, so the references chosen at
        /// construction cannot be replaced afterward.
        /// </summary>
        public virtual FamilyData Family { get => _family; }
        public virtual Schedule PrimarySchedule { get => _primarySchedule; }
        public virtual Curve2 Curve { get => _curve; }
        public virtual Schedule SecondarySchedule { get => _secondarySchedule; }
        /// <summary>
        /// The level getters repeat the attribute set and order of Quote and Position exactly.
        /// </summary>
        [Advanced] public virtual double AdvancedLevel1 { get => _advancedLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel1 { get => _labelLevel1; }
        [LevelLabelDescriptor] public virtual double LabelLevel2 { get => _labelLevel2; }
        [TertiaryMarkerAttribute] public virtual double TertiaryLevel { get => _tertiaryLevel; }
        [LevelTextDescriptor] public virtual double TextLevel1 { get => _textLevel1; }
        [LevelTextDescriptor] public virtual double TextLevel2 { get => _textLevel2; }
        [QuinaryMarkerAttribute] public virtual double QuinaryLevel { get => _quinaryLevel; }
        [LevelHintDescriptor] public virtual double HintLevel1 { get => _hintLevel1; }
        [LevelHintDescriptor] public virtual double HintLevel2 { get => _hintLevel2; }
        [LevelHintDescriptor] public virtual double HintLevel3 { get => _hintLevel3; }
        [LevelHintDescriptor] public virtual double HintLevel4 { get => _hintLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel3 { get => _labelLevel3; }
        [LevelLabelDescriptor] public virtual double LabelLevel4 { get => _labelLevel4; }
        [LevelLabelDescriptor] public virtual double LabelLevel5 { get => _labelLevel5; }
        [LevelLabelDescriptor] public virtual double LabelLevel6 { get => _labelLevel6; }
        [LevelLabelDescriptor] public virtual double LabelLevel7 { get => _labelLevel7; }
        [LevelLabelDescriptor] public virtual double LabelLevel8 { get => _labelLevel8; }
        [Advanced] public virtual double AdvancedLevel2 { get => _advancedLevel2; }
        /// <summary>
        /// Last of the twenty levels, matching the final constructor argument.
        /// </summary>
        [Advanced] public virtual double AdvancedLevel3 { get => _advancedLevel3; }
    }
}
