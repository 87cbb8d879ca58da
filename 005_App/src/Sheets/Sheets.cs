/*
 * Declares plain data records in several namespaces: sheet sources and a keyframe list, curve and
 * segment shapes, dimension styles, a point group and two bound-value models. Every class derives
 * from Core.RecordBase and exposes each field through a virtual property with no logic beyond get
 * and set; the only other code is the ValueHolder conversion and the Geometry4 constructors.
 * Placement2.Style refers to a QuadCurve and Keyframe.Mode to an ArcSegment, each Geometry4 shape
 * holds a Corners of three phase sources, and the DataModels.Core records each wrap a
 * Sheets.ValueHolder. Geometry4 types take their frame and numbers in the constructor and keep
 * them readonly, while the other records can be changed through their setters. Backing fields
 * carry DebuggerBrowsable(Never), so the debugger lists the properties instead of the fields.
 */
namespace Sheets {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Wraps a single Geometry.Point2 as a record; BoundCurve.Source and BindingPair.Source each
    /// start out holding a new, empty instance of it.
    /// </summary>
    public class ValueHolder : Core.RecordBase, Contracts.INotifyChanged, Contracts.IConfigurable, Core.IDescribable, App.Families.IFamilyEntry, Core.IProperties, Elements.IElementData {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 point = null;
        
        // Methods
        public static explicit operator ValueHolder(Geometry.Point2 point) {
            // The explicit conversion builds a new holder and stores the point through the Point
            // setter, with no null check. For example, (ValueHolder)p gives a holder h where
            // h.Point == p, and (ValueHolder)null gives a holder whose Point is null rather than a
            // null holder.
            return new ValueHolder() {
                        Point = point};
        }
        
        // Properties
        public virtual Geometry.Point2 Point {
            get {
                return this.point;
            }
            set {
                this.point = value;
            }
        }
    }
    
    /// <summary>
    /// A sheet source made of two points, a number and a QuadCurve style. Nothing links the four
    /// members, and each starts as null or 0, so code that reads Start, End or Style must allow for
    /// them being unset.
    /// </summary>
    public class Placement2 : Core.RecordBase, ISheetSource, Core.IProperties, Core.IDescribable, Contracts.ITracked, Contracts.IConfigurable, Contracts.ICacheable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 start = null;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 end = null;
        
        /// <summary>
        /// Defaults to 0; the setter stores any double as given, including negative values and NaN.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0;
        
        /// <summary>
        /// A QuadCurve's frame and numbers are readonly, so a new style needs a new curve object;
        /// only its StartPoint and ControlPoint can be changed in place.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry4.QuadCurve style = null;
        
        // Properties
        public virtual Geometry.Point2 Start {
            get {
                return this.start;
            }
            set {
                this.start = value;
            }
        }
        
        public virtual Geometry.Point2 End {
            get {
                return this.end;
            }
            set {
                this.end = value;
            }
        }
        
        public virtual double Weight {
            get {
                return this.weight;
            }
            set {
                this.weight = value;
            }
        }
        
        public virtual Geometry4.QuadCurve Style {
            get {
                return this.style;
            }
            set {
                this.style = value;
            }
        }
    }
    
    /// <summary>
    /// Holds Keyframe records in list order.
    /// </summary>
    public class EntryCollection : Core.RecordBase, Contracts.ICacheable, Core.IDescribable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Keyframe> entries = new System.Collections.Generic.List<Keyframe>();
        
        // Properties
        public virtual System.Collections.Generic.List<Keyframe> Entries {
            get {
                return this.entries;
            }
            set {
                // Entries starts as an empty list, not null, but this setter stores whatever list
                // reference it gets, including null, so the caller and this record then share that
                // same list.
                this.entries = value;
            }
        }
    }
    
    /// <summary>
    /// Matches Placement2 member for member, with two points, a double and a shape, and implements
    /// the same six interfaces. Here they are named Origin, Target, Length and Mode, and the shape
    /// is an ArcSegment rather than a QuadCurve.
    /// </summary>
    public class Keyframe : Core.RecordBase, ISheetSource, Core.IProperties, Core.IDescribable, Contracts.ITracked, Contracts.IConfigurable, Contracts.ICacheable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 origin = null;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 target = null;
        
        /// <summary>
        /// Defaults to 0 and is stored separately; nothing here recomputes it from Origin and
        /// Target when either point changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double length = 0;
        
        /// <summary>
        /// Starts null; setting it stores the reference to an ArcSegment whose parameters are fixed
        /// when that segment is built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry4.ArcSegment mode = null;
        
        // Properties
        public virtual Geometry.Point2 Origin {
            get {
                return this.origin;
            }
            set {
                this.origin = value;
            }
        }
        
        public virtual Geometry.Point2 Target {
            get {
                return this.target;
            }
            set {
                this.target = value;
            }
        }
        
        public virtual double Length {
            get {
                return this.length;
            }
            set {
                this.length = value;
            }
        }
        
        public virtual Geometry4.ArcSegment Mode {
            get {
                return this.mode;
            }
            set {
                this.mode = value;
            }
        }
    }
}
namespace Geometry4 {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Pairs a Position2 anchor with a Corners shape and a width and height. Only Anchor can change
    /// after construction; the other three are readonly.
    /// </summary>
    public class Segment : Core.RecordBase, Core.IDescribed2, Core.IDescribable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 anchor;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Corners shape;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double width;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double height;
        
        // Constructors
        public Segment(App.Bounds.Position2 anchor, Corners shape, double width, double height) {
            // Anchor is set through its virtual property, not the field, so an override of Anchor
            // in a derived class runs here, before the derived constructor body has run.
            this.Anchor = anchor;
            // No checks are made: a null shape, or a width or height of zero or below, is stored
            // as given.
            this.shape = shape;
            this.width = width;
            this.height = height;
        }
        
        // Properties
        public virtual App.Bounds.Position2 Anchor {
            get {
                return this.anchor;
            }
            set {
                this.anchor = value;
            }
        }
        
        public virtual Corners Shape {
            get {
                return this.shape;
            }
        }
        
        public virtual double Width {
            get {
                return this.width;
            }
        }
        
        public virtual double Height {
            get {
                return this.height;
            }
        }
    }
    
    /// <summary>
    /// A curve record with three settable points and nine readonly parameters that are fixed at
    /// construction.
    /// </summary>
    public class CubicCurve : Core.RecordBase, ICurveShape, Core.IProperties, Core.IDescribable, Core.IDescribed2 {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 startPoint;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 controlPoint1;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 controlPoint2;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double tension;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double bias;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Corners frame;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double scale;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double offset;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double spread;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double left;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double right;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double curl;
        
        // Constructors
        public CubicCurve(Corners frame, double scale, double spread, double right, double offset, double left, double curl, double tension, double bias) {
            // The parameter order (frame, scale, spread, right, offset, left, curl, tension, bias)
            // differs from the field order, and eight of the arguments are doubles, so swapped
            // arguments still compile. For example, new CubicCurve(f, 1, 2, 3, 4, 5, 6, 7, 8)
            // gives Scale 1, Spread 2, Right 3, Offset 4, Left 5, Curl 6, Tension 7 and Bias 8.
            this.frame = frame;
            this.scale = scale;
            this.offset = offset;
            this.spread = spread;
            this.left = left;
            this.right = right;
            this.curl = curl;
            this.tension = tension;
            this.bias = bias;
        }
        
        // Properties
        public virtual App.Bounds.Position2 StartPoint {
            // The constructor does not set StartPoint or either control point, so each keeps its
            // type's default value until it is assigned.
            get {
                return this.startPoint;
            }
            set {
                this.startPoint = value;
            }
        }
        
        public virtual App.Bounds.Position2 ControlPoint1 {
            get {
                return this.controlPoint1;
            }
            set {
                this.controlPoint1 = value;
            }
        }
        
        public virtual App.Bounds.Position2 ControlPoint2 {
            get {
                return this.controlPoint2;
            }
            set {
                this.controlPoint2 = value;
            }
        }
        
        public virtual double Tension {
            get {
                return this.tension;
            }
        }
        
        public virtual double Bias {
            get {
                return this.bias;
            }
        }
        
        public virtual Corners Frame {
            get {
                return this.frame;
            }
        }
        
        public virtual double Scale {
            get {
                return this.scale;
            }
        }
        
        public virtual double Offset {
            get {
                return this.offset;
            }
        }
        
        public virtual double Spread {
            get {
                return this.spread;
            }
        }
        
        public virtual double Left {
            get {
                return this.left;
            }
        }
        
        public virtual double Right {
            get {
                return this.right;
            }
        }
        
        public virtual double Curl {
            get {
                return this.curl;
            }
        }
    }
    
    /// <summary>
    /// Has CubicCurve's layout without Left, Right and the second control point. Its constructor
    /// order (frame, tension, scale, spread, bias, offset, curl) is the same as ArcSegment's, so
    /// both can be built from the same argument list.
    /// </summary>
    public class QuadCurve : Core.RecordBase, ICurveShape, Core.IProperties, Core.IDescribable, Core.IDescribed2 {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 startPoint;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 controlPoint;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Corners frame;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double tension;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double bias;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double scale;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double offset;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double spread;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double curl;
        
        // Constructors
        public QuadCurve(Corners frame, double tension, double scale, double spread, double bias, double offset, double curl) {
            // Fields are assigned in a different order from the parameters, but each one gets its
            // own matching parameter. No assignment reads another field, so their order does not
            // matter.
            this.frame = frame;
            this.tension = tension;
            this.bias = bias;
            this.scale = scale;
            this.offset = offset;
            this.spread = spread;
            this.curl = curl;
        }
        
        // Properties
        public virtual App.Bounds.Position2 StartPoint {
            // StartPoint and ControlPoint are not constructor arguments and keep their type's
            // default value until they are assigned.
            get {
                return this.startPoint;
            }
            set {
                this.startPoint = value;
            }
        }
        
        public virtual App.Bounds.Position2 ControlPoint {
            get {
                return this.controlPoint;
            }
            set {
                this.controlPoint = value;
            }
        }
        
        public virtual Corners Frame {
            get {
                return this.frame;
            }
        }
        
        public virtual double Tension {
            get {
                return this.tension;
            }
        }
        
        public virtual double Bias {
            get {
                return this.bias;
            }
        }
        
        public virtual double Scale {
            get {
                return this.scale;
            }
        }
        
        public virtual double Offset {
            get {
                return this.offset;
            }
        }
        
        public virtual double Spread {
            get {
                return this.spread;
            }
        }
        
        public virtual double Curl {
            get {
                return this.curl;
            }
        }
    }
    
    /// <summary>
    /// Three phase sources that every Geometry4 shape here takes as its frame or shape. The three
    /// references are readonly and are not checked for null. Because they cannot be reassigned
    /// after construction, one Corners instance can be given to several shapes without any of them
    /// changing what the others see.
    /// </summary>
    public class Corners : Core.RecordBase, Core.IProperties, Core.IDescribable, Core.IDescribed2 {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Phases.IPhaseSource first;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Phases.IPhaseSource second;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Phases.IPhaseSource third;
        
        // Constructors
        public Corners(App.Phases.IPhaseSource first, App.Phases.IPhaseSource second, App.Phases.IPhaseSource third) {
            // The arguments are stored in order as First, Second and Third; passing the same
            // source twice is allowed.
            this.first = first;
            this.second = second;
            this.third = third;
        }
        
        // Properties
        public virtual App.Phases.IPhaseSource First {
            get {
                return this.first;
            }
        }
        
        public virtual App.Phases.IPhaseSource Second {
            get {
                return this.second;
            }
        }
        
        public virtual App.Phases.IPhaseSource Third {
            get {
                return this.third;
            }
        }
    }
    
    /// <summary>
    /// The same as QuadCurve except that its second point is EndPoint rather than a control point;
    /// Keyframe.Mode holds one of these.
    /// </summary>
    public class ArcSegment : Core.RecordBase, ICurveShape, Core.IProperties, Core.IDescribable, Core.IDescribed2 {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 startPoint;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private App.Bounds.Position2 endPoint;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Corners frame;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double tension;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double bias;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double scale;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double offset;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double spread;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double curl;
        
        // Constructors
        public ArcSegment(Corners frame, double tension, double scale, double spread, double bias, double offset, double curl) {
            // Uses the same argument order as QuadCurve. For example, new ArcSegment(f, 1, 2, 3,
            // 4, 5, 6) gives Tension 1, Scale 2, Spread 3, Bias 4, Offset 5 and Curl 6.
            this.frame = frame;
            this.tension = tension;
            this.bias = bias;
            this.scale = scale;
            this.offset = offset;
            this.spread = spread;
            this.curl = curl;
        }
        
        // Properties
        public virtual App.Bounds.Position2 StartPoint {
            get {
                return this.startPoint;
            }
            set {
                this.startPoint = value;
            }
        }
        
        /// <summary>
        /// EndPoint, like StartPoint, is left at its type's default value by the constructor.
        /// </summary>
        public virtual App.Bounds.Position2 EndPoint {
            get {
                return this.endPoint;
            }
            set {
                this.endPoint = value;
            }
        }
        
        public virtual Corners Frame {
            get {
                return this.frame;
            }
        }
        
        public virtual double Tension {
            get {
                return this.tension;
            }
        }
        
        public virtual double Bias {
            get {
                return this.bias;
            }
        }
        
        public virtual double Scale {
            get {
                return this.scale;
            }
        }
        
        public virtual double Offset {
            get {
                return this.offset;
            }
        }
        
        public virtual double Spread {
            get {
                return this.spread;
            }
        }
        
        public virtual double Curl {
            get {
                return this.curl;
            }
        }
    }
}
namespace App.Dimensions {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    
    
    /// <summary>
    /// A dimension style that declares no members, so its only state is whatever Core.RecordBase
    /// holds.
    /// </summary>
    public class EmptyStyle : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable {
    }
    
    /// <summary>
    /// A one-value dimension style. Weight and Offset below have the same shape and the same
    /// interfaces, so only the type tells the three apart.
    /// </summary>
    public class ValueStyle : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable, App.Bounds.IDisplayable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double value = 0;
        
        // Properties
        public virtual double Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
    
    /// <summary>
    /// A two-value style that also implements IDimensionPair and IHasKey; both values default to 0
    /// and the setters accept any double.
    /// </summary>
    public class DualStyle : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable, IDimensionPair, Core.IHasKey, App.Bounds.IDisplayable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double first = 0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double second = 0;
        
        // Properties
        public virtual double First {
            get {
                return this.first;
            }
            set {
                this.first = value;
            }
        }
        
        public virtual double Second {
            get {
                return this.second;
            }
            set {
                this.second = value;
            }
        }
    }
    
    /// <summary>
    /// Has the same interfaces as DualStyle, including IDimensionPair, plus a third value; all
    /// three default to 0.
    /// </summary>
    public class TripleStyle : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable, IDimensionPair, Core.IHasKey, App.Bounds.IDisplayable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double first = 0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double second = 0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double third = 0;
        
        // Properties
        public virtual double First {
            get {
                return this.first;
            }
            set {
                this.first = value;
            }
        }
        
        public virtual double Second {
            get {
                return this.second;
            }
            set {
                this.second = value;
            }
        }
        
        public virtual double Third {
            get {
                return this.third;
            }
            set {
                this.third = value;
            }
        }
    }
    
    /// <summary>
    /// This dimension style type is separate from Placement2.Weight, which is a plain double
    /// property.
    /// </summary>
    public class Weight : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable, App.Bounds.IDisplayable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double value = 0;
        
        // Properties
        public virtual double Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
    
    /// <summary>
    /// This standalone one-value dimension style is separate from the Offset properties on the
    /// Geometry4 curves.
    /// </summary>
    public class Offset : Core.RecordBase, IDimensionStyle, Core.IProperties, Core.IDescribable, App.Bounds.IDisplayable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double value = 0;
        
        // Properties
        public virtual double Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
    }
}
namespace Options3 {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Groups a primary point with a list of member points and a PrintScope kind. Members starts as
    /// null, unlike EntryCollection.Entries, so reading it before it is assigned returns null.
    /// Nothing requires Primary to appear in Members.
    /// </summary>
    public class ItemGroup : Core.RecordBase, Contracts.INotifyChanged, Contracts.IConfigurable, Core.IDescribable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.Point2 primary = null;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Geometry.Point2> members = null;
        
        /// <summary>
        /// Defaults to Options.PrintScope.Value0 until a kind is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Options.PrintScope kind = Options.PrintScope.Value0;
        
        // Properties
        public virtual Geometry.Point2 Primary {
            get {
                return this.primary;
            }
            set {
                this.primary = value;
            }
        }
        
        public virtual System.Collections.Generic.List<Geometry.Point2> Members {
            get {
                return this.members;
            }
            set {
                this.members = value;
            }
        }
        
        public virtual Options.PrintScope Kind {
            get {
                return this.kind;
            }
            set {
                this.kind = value;
            }
        }
    }
}
namespace DataModels.Core {
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Inside namespace DataModels.Core, a plain Core would resolve to this namespace, so the
    /// global:: prefix is needed to reach the top-level Core namespace for RecordBase and
    /// IDescribable.
    /// </summary>
    public class BoundCurve : global::Core.RecordBase, Contracts.INotifyChanged, Contracts.IConfigurable, global::Core.IDescribable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sheets.ValueHolder source = new Sheets.ValueHolder();
        
        /// <summary>
        /// Source starts as a new ValueHolder, so it is never null until someone assigns null,
        /// although that holder's Point is null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double strength = 0;
        
        /// <summary>
        /// Defaults to Options.ButtonStyle.Value0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Options.ButtonStyle mode = Options.ButtonStyle.Value0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double limit = 0;
        
        // Properties
        public virtual Sheets.ValueHolder Source {
            get {
                return this.source;
            }
            set {
                this.source = value;
            }
        }
        
        /// <summary>
        /// Annotations.Monitored is only metadata on the property: the getter and setter below
        /// behave like those of any property without it.
        /// </summary>
        [Annotations.Monitored]
        public virtual double Strength {
            get {
                return this.strength;
            }
            set {
                this.strength = value;
            }
        }
        
        public virtual Options.ButtonStyle Mode {
            get {
                return this.mode;
            }
            set {
                this.mode = value;
            }
        }
        
        /// <summary>
        /// Limit carries Annotations.Input, which BindingPair.Limit does not; this code itself
        /// never reads the attribute.
        /// </summary>
        [Annotations.Input]
        public virtual double Limit {
            get {
                return this.limit;
            }
            set {
                this.limit = value;
            }
        }
    }
    
    /// <summary>
    /// The same as BoundCurve without Mode and without the Input attribute on Limit. Each instance
    /// creates its own ValueHolder, so two pairs share a source only if the same holder is assigned
    /// to both.
    /// </summary>
    public class BindingPair : global::Core.RecordBase, Contracts.INotifyChanged, Contracts.IConfigurable, global::Core.IDescribable {
        
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sheets.ValueHolder source = new Sheets.ValueHolder();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double strength = 0;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double limit = 0;
        
        // Properties
        public virtual Sheets.ValueHolder Source {
            get {
                return this.source;
            }
            set {
                this.source = value;
            }
        }
        
        /// <summary>
        /// Strength has the same Monitored attribute as BoundCurve.Strength and defaults to 0.
        /// </summary>
        [Annotations.Monitored]
        public virtual double Strength {
            get {
                return this.strength;
            }
            set {
                this.strength = value;
            }
        }
        
        /// <summary>
        /// Limit has no attribute and defaults to 0; the setter stores any double.
        /// </summary>
        public virtual double Limit {
            get {
                return this.limit;
            }
            set {
                this.limit = value;
            }
        }
    }
}
