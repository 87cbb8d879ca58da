/*
 * Defines three record types that each carry the same nineteen double values tagged with
 * PropertyTags attributes, plus a Label and a Basis. RateLegRecord and RateLegSummary take the
 * values and a calendar through a constructor and keep them in readonly fields, so those values
 * cannot change afterwards. RateLegRecord also holds a Curve that can be replaced. RateLegDraft
 * keeps the same values in writable properties that start at 0, and it has no calendar or curve.
 * None of the types converts into another, and none has members beyond properties and
 * constructors; Basis and Label are never set by a constructor and must be assigned separately.
 */
using Autodesk.Revit.DB;

namespace Analytics
{
    /// <summary>
    /// The nineteen values and the calendar are fixed at construction, because their fields are
    /// readonly and their properties have no setters. Label, Curve and Basis stay writable
    /// afterwards. Basis is not a constructor argument, so it reads null until a caller assigns it,
    /// and Label likewise reads null until set.
    /// </summary>
    public class RateLegRecord : Core.RecordBase, IElementBase, IElementData, Core.IProperties, Core.IDescribable, x1fdc9f931fe6afce.IComparableRecord, Core.IDescribed2
    {
        /// <summary>
        /// Attributes are metadata only, so they matter only to code that reads them by reflection;
        /// the getter returns the stored field whatever the tag. In this class Value01 and Value04
        /// to Value07 carry RateStep tags, Value08 to Value11 carry DurationAttribute, and Value02,
        /// Value03 and Value12 to Value19 carry ExposedAttribute.
        /// </summary>
        [PropertyTags.RateStepAttributeA]
        public virtual double Value01
        {
            get
            {
                // Returns the field captured by the constructor; because the field is readonly,
                // repeated reads on the same instance give the same number.
                return _value01;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value02
        {
            get
            {
                return _value02;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value03
        {
            get
            {
                return _value03;
            }
        }
        [PropertyTags.RateStepAttributeC]
        public virtual double Value04
        {
            get
            {
                return _value04;
            }
        }
        /// <summary>
        /// Value05 and Value06 both carry RateStepAttributeD, so that tag alone does not single out
        /// one property.
        /// </summary>
        [PropertyTags.RateStepAttributeD]
        public virtual double Value05
        {
            get
            {
                return _value05;
            }
        }
        [PropertyTags.RateStepAttributeD]
        public virtual double Value06
        {
            get
            {
                return _value06;
            }
        }
        [PropertyTags.RateStepAttributeE]
        public virtual double Value07
        {
            get
            {
                return _value07;
            }
        }
        /// <summary>
        /// Value08 to Value11 are the four properties tagged DurationAttribute. Like every value
        /// here they are plain doubles with no range check, so negative, NaN or infinite inputs are
        /// stored and returned unchanged.
        /// </summary>
        [PropertyTags.DurationAttribute]
        public virtual double Value08
        {
            get
            {
                return _value08;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value09
        {
            get
            {
                return _value09;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value10
        {
            get
            {
                return _value10;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value11
        {
            get
            {
                return _value11;
            }
        }
        /// <summary>
        /// From here to Value19 every property in this class is tagged ExposedAttribute, while the
        /// other two classes tag Value18 and Value19 with RateStepAttributeA. The same-named
        /// property can therefore carry a different tag depending on the type.
        /// </summary>
        [PropertyTags.ExposedAttribute]
        public virtual double Value12
        {
            get
            {
                return _value12;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value13
        {
            get
            {
                return _value13;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value14
        {
            get
            {
                return _value14;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value15
        {
            get
            {
                return _value15;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value16
        {
            get
            {
                return _value16;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value17
        {
            get
            {
                return _value17;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value18
        {
            get
            {
                return _value18;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value19
        {
            get
            {
                return _value19;
            }
        }
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so the
        /// debugger lists only the public properties rather than both the field and the property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _label;
        /// <summary>
        /// _curve and _basis are not readonly, unlike the numeric fields, because their properties
        /// have setters. The constructor fills _curve through the Curve setter and leaves _basis at
        /// null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Geometry.RateCurve _curve;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Models.IBeam _basis;
        /// <summary>
        /// This field is assigned once in the constructor and exposed without a setter, so a record
        /// stays bound to the calendar it was built with. A null calendar is accepted and stored as
        /// is.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly App.Phases.IPhaseSource _calendar;
        /// <summary>
        /// Each _valueNN field backs the property with the same number and, being readonly, can be
        /// written only inside the constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value01;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value02;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value03;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value04;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value05;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value06;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value07;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value08;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value09;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value10;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value11;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value12;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value13;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value14;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value15;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value16;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value17;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value18;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value19;
        /// <summary>
        /// Overrides the Label of Core.RecordBase with plain storage in _label. Any value,
        /// including null or an empty string, is kept without checks.
        /// </summary>
        public override string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        /// <summary>
        /// Unlike the numeric values, Curve can be replaced after construction. Code holding the
        /// same record may therefore see different curves over time while the nineteen values stay
        /// fixed.
        /// </summary>
        public virtual App.Geometry.RateCurve Curve
        {
            get
            {
                return _curve;
            }
            set
            {
                _curve = value;
            }

        }
        /// <summary>
        /// The constructor never sets Basis, so callers must assign it afterwards, and any read
        /// before that returns null.
        /// </summary>
        public virtual App.Models.IBeam Basis
        {
            get
            {
                return _basis;
            }
            set
            {
                _basis = value;
            }
        }
        /// <summary>
        /// Exposes the calendar given to the constructor; there is no setter, so the only way to
        /// change it is to build a new record.
        /// </summary>
        public virtual App.Phases.IPhaseSource Calendar
        {
            get
            {
                return _calendar;
            }
        }

        /// <summary>
        /// All nineteen values are positional doubles, so swapping two arguments still compiles and
        /// quietly stores each value under the wrong property. valueNN always lands in ValueNN: for
        /// example, passing (cal, 1.0, 2.0, …) makes Value01 return 1.0 and Value02 return 2.0.
        /// </summary>
        public RateLegRecord(App.Phases.IPhaseSource calendar, double value01, double value02, double value03, double value04, double value05, double value06, double value07, double value08, double value09, double value10, double value11, double value12, double value13, double value14, double value15, double value16, double value17, double value18, double value19, App.Geometry.RateCurve curve)
        {
            _calendar = calendar;
            _value01 = value01;
            _value02 = value02;
            _value03 = value03;
            _value04 = value04;
            _value05 = value05;
            _value06 = value06;
            _value07 = value07;
            _value08 = value08;
            _value09 = value09;
            _value10 = value10;
            _value11 = value11;
            _value12 = value12;
            _value13 = value13;
            _value14 = value14;
            _value15 = value15;
            _value16 = value16;
            _value17 = value17;
            _value18 = value18;
            _value19 = value19;
            // Curve is set through its virtual property rather than the field, so a subclass that
            // overrides the setter runs its own code here, before its own constructor body has
            // executed. At that point the subclass's fields still hold their defaults, while the
            // calendar and the nineteen values assigned above are already in place.
            Curve = curve;

        }
    }

    /// <summary>
    /// This is the editable counterpart: every value has a public setter and starts at 0, and Basis
    /// starts null. With no constructor declared, instances come from the parameterless default
    /// constructor and are filled property by property. It has no Curve or Calendar, and unlike the
    /// other two classes it does not implement IElementBase or Core.IDescribed2.
    /// </summary>
    public class RateLegDraft : Core.RecordBase, IElementData, Core.IProperties, Core.IDescribable, x1fdc9f931fe6afce.IComparableRecord
    {
        /// <summary>
        /// The setters store any double without validation, including NaN or negative numbers, so a
        /// draft can hold values the readonly records would also accept unchecked.
        /// </summary>
        [PropertyTags.RateStepAttributeA]
        public virtual double Value01
        {
            get
            {
                return _value01;
            }
            // The setter only assigns the field and raises nothing itself, so code holding the
            // draft sees the new value on its next read.
            set
            {
                _value01 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value02
        {
            get
            {
                return _value02;
            }
            set
            {
                _value02 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value03
        {
            get
            {
                return _value03;
            }
            set
            {
                _value03 = value;
            }
        }
        [PropertyTags.RateStepAttributeC]
        public virtual double Value04
        {
            get
            {
                return _value04;
            }
            set
            {
                _value04 = value;
            }
        }
        [PropertyTags.RateStepAttributeD]
        public virtual double Value05
        {
            get
            {
                return _value05;
            }
            set
            {
                _value05 = value;
            }
        }
        [PropertyTags.RateStepAttributeD]
        public virtual double Value06
        {
            get
            {
                return _value06;
            }
            set
            {
                _value06 = value;
            }
        }
        [PropertyTags.RateStepAttributeE]
        public virtual double Value07
        {
            get
            {
                return _value07;
            }
            set
            {
                _value07 = value;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value08
        {
            get
            {
                return _value08;
            }
            set
            {
                _value08 = value;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value09
        {
            get
            {
                return _value09;
            }
            set
            {
                _value09 = value;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value10
        {
            get
            {
                return _value10;
            }
            set
            {
                _value10 = value;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value11
        {
            get
            {
                return _value11;
            }
            set
            {
                _value11 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value12
        {
            get
            {
                return _value12;
            }
            set
            {
                _value12 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value13
        {
            get
            {
                return _value13;
            }
            set
            {
                _value13 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value14
        {
            get
            {
                return _value14;
            }
            set
            {
                _value14 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value15
        {
            get
            {
                return _value15;
            }
            set
            {
                _value15 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value16
        {
            get
            {
                return _value16;
            }
            set
            {
                _value16 = value;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value17
        {
            get
            {
                return _value17;
            }
            set
            {
                _value17 = value;
            }
        }
        /// <summary>
        /// In this class Value18 and Value19 share RateStepAttributeA with Value01, so three
        /// properties match that tag.
        /// </summary>
        [PropertyTags.RateStepAttributeA]
        public virtual double Value18
        {
            get
            {
                return _value18;
            }
            set
            {
                _value18 = value;
            }
        }
        [PropertyTags.RateStepAttributeA]
        public virtual double Value19
        {
            get
            {
                return _value19;
            }
            set
            {
                _value19 = value;
            }
        }
        /// <summary>
        /// _label has no initializer, so Label reads null on a new draft until it is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _label;

        public override string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        /// <summary>
        /// Basis is declared above its backing field, but field initializers run before any
        /// constructor body, so the getter reads null on a fresh draft.
        /// </summary>
        public virtual App.Models.IBeam Basis
        {
            get
            {
                return _basis;
            }
            set
            {
                _basis = value;
            }
        }
        /// <summary>
        /// These explicit initializers give the same values the runtime would supply anyway: null
        /// for the reference and 0 for each double. A fresh draft therefore reports Value01 to
        /// Value19 as 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Models.IBeam _basis = null;
        /// <summary>
        /// _value02 is declared before _value01, but since every initializer is the constant 0, the
        /// order has no effect on the values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value02 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value01 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value03 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value04 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value05 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value06 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value07 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value08 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value09 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value10 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value11 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value12 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value13 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value14 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value15 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value16 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value17 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value18 = 0;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _value19 = 0;
    }

    /// <summary>
    /// Holds the same nineteen read-only values and calendar as RateLegRecord but has no curve.
    /// Value18 and Value19 are tagged as in RateLegDraft. The values and the calendar are fixed by
    /// the constructor, and only Label and Basis can change afterwards.
    /// </summary>
    public class RateLegSummary : Core.RecordBase, IElementBase, IElementData, Core.IProperties, Core.IDescribable, x1fdc9f931fe6afce.IComparableRecord, Core.IDescribed2
    {
        /// <summary>
        /// _basis is initialized to null at the end of the field list. Initializers run before the
        /// constructor body, so this getter reads null until a caller sets Basis.
        /// </summary>
        public virtual App.Models.IBeam Basis
        {
            get
            {
                return _basis;
            }
            set
            {
                _basis = value;
            }
        }
        [PropertyTags.RateStepAttributeA]
        public virtual double Value01
        {
            get
            {
                return _value01;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value02
        {
            get
            {
                return _value02;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value03
        {
            get
            {
                return _value03;
            }
        }
        [PropertyTags.RateStepAttributeC]
        public virtual double Value04
        {
            get
            {
                return _value04;
            }
        }
        [PropertyTags.RateStepAttributeD]
        public virtual double Value05
        {
            get
            {
                return _value05;
            }
        }
        [PropertyTags.RateStepAttributeD]
        public virtual double Value06
        {
            get
            {
                return _value06;
            }
        }
        [PropertyTags.RateStepAttributeE]
        public virtual double Value07
        {
            get
            {
                return _value07;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value08
        {
            get
            {
                return _value08;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value09
        {
            get
            {
                return _value09;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value10
        {
            get
            {
                return _value10;
            }
        }
        [PropertyTags.DurationAttribute]
        public virtual double Value11
        {
            get
            {
                return _value11;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value12
        {
            get
            {
                return _value12;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value13
        {
            get
            {
                return _value13;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value14
        {
            get
            {
                return _value14;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value15
        {
            get
            {
                return _value15;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value16
        {
            get
            {
                return _value16;
            }
        }
        [PropertyTags.ExposedAttribute]
        public virtual double Value17
        {
            get
            {
                return _value17;
            }
        }
        /// <summary>
        /// Value18 and Value19 are tagged RateStepAttributeA here, matching RateLegDraft, so code
        /// that selects properties by that tag finds three in this class and one in RateLegRecord.
        /// </summary>
        [PropertyTags.RateStepAttributeA]
        public virtual double Value18
        {
            get
            {
                return _value18;
            }
        }
        [PropertyTags.RateStepAttributeA]
        public virtual double Value19
        {
            get
            {
                return _value19;
            }
        }
        /// <summary>
        /// _label has no initializer and the constructor does not set it, so Label is null until it
        /// is assigned.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _label;
        /// <summary>
        /// Holds the constructor's calendar for the life of the object; Calendar exposes it without
        /// a setter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly App.Phases.IPhaseSource _calendar;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value01;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value02;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value03;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value04;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value05;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value06;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value07;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value08;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value09;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value10;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value11;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value12;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value13;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value14;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value15;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value16;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value17;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value18;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _value19;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private App.Models.IBeam _basis = null;
        public override string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }
        public virtual App.Phases.IPhaseSource Calendar
        {
            get
            {
                return _calendar;
            }
        }

        /// <summary>
        /// Follows the same positional contract as RateLegRecord's constructor, minus the trailing
        /// curve argument: valueNN goes to _valueNN, and zero, negative or NaN values are stored
        /// unchecked. For example, new RateLegSummary(cal, 0.5, 0, …, 0) gives Value01 0.5 and
        /// every other value 0.
        /// </summary>
        public RateLegSummary(App.Phases.IPhaseSource calendar, double value01, double value02, double value03, double value04, double value05, double value06, double value07, double value08, double value09, double value10, double value11, double value12, double value13, double value14, double value15, double value16, double value17, double value18, double value19)
        {
            // Only fields are assigned here and no virtual member is called, so unlike
            // RateLegRecord's constructor no subclass override can run before that subclass's own
            // constructor.
            _calendar = calendar;
            _value01 = value01;
            _value02 = value02;
            _value03 = value03;
            _value04 = value04;
            _value05 = value05;
            _value06 = value06;
            _value07 = value07;
            _value08 = value08;
            _value09 = value09;
            _value10 = value10;
            _value11 = value11;
            _value12 = value12;
            _value13 = value13;
            _value14 = value14;
            _value15 = value15;
            _value16 = value16;
            _value17 = value17;
            _value18 = value18;
            _value19 = value19;

        }
    }
}
