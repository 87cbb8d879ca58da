/*
 * Declares three property bags of numeric and Vector parameters that share one base class and one
 * list of interfaces. Each class keeps one private field per value and exposes it through a
 * virtual property. The getter returns the field and the setter stores the incoming value
 * unchanged, with no checks, events or derived values, so callers may set properties in any order.
 * Every property except Name carries one attribute tag, and all three classes use the same tag
 * sequence: two RankIndexLabelRecord numbers, one RuleLambda number, four Vectors tagged
 * RuleFinal, RuleXi, RuleLambda and RuleUpsilon, then blocks of RuleFinal, RuleXi and RuleSigma
 * numbers. No static state is kept, so instances share nothing.
 */
using Geometry.Model;
using App.Core;
using App.Portfolio;
using x1fdc9f931fe6afce;
using Annotations4;

namespace App.Parameters
{
    /// <summary>
    /// C# allows only the first entry in a base list to be a class, so EntityBase is the base class
    /// and the remaining nine names are interfaces. Nothing in this body implements them
    /// explicitly, so whatever they require beyond these properties has to come from EntityBase or
    /// from the interfaces themselves.
    /// </summary>
    public class ParameterSetA : EntityBase, IndexedItem, IValueSetExtended, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
    {
        /// <summary>
        /// Backs the overridden Name; it starts as null on a new instance and stays null until
        /// something assigns Name.
        /// </summary>
        private string name;
        /// <summary>
        /// Double fields start at 0.0 on a new instance, so a property that was never set reads as
        /// zero rather than signalling that it is missing.
        /// </summary>
        private double width;
        private double height;
        private double depth;
        /// <summary>
        /// Vector fields hold whatever the setter last received, and a new instance holds the
        /// type's default until a value is assigned.
        /// </summary>
        private Vector origin;
        private Vector anchor;
        private Vector pivot;
        private Vector bounds;
        /// <summary>
        /// The four extents are stored separately and nothing here relates them, so MinX greater
        /// than MaxX is stored and returned as given.
        /// </summary>
        private double minX;
        private double maxX;
        private double minY;
        private double maxY;
        private double offsetX;
        private double offsetY;
        private double scaleX;
        private double scaleY;
        private double tilt;
        private double roll;
        private double yaw;
        private double pitch;
        private double gain;
        private double bias;
        private double weight;

        /// <summary>
        /// Overrides the base Name, so any base-class code that reads or writes Name through the
        /// virtual member uses this class's own name field.
        /// </summary>
        public override string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Width and Height are the two RankIndexLabelRecord-tagged values, the same position that
        /// Length and Thickness, and Velocity and Acceleration, take in the other two classes.
        /// </summary>
        [RankIndexLabelRecord]
        public virtual double Width
        {
            get => width;
            set => width = value;
        }

        [RankIndexLabelRecord]
        public virtual double Height
        {
            get => height;
            set => height = value;
        }

        /// <summary>
        /// Depth is the single RuleLambda number here; Pivot is the other RuleLambda member, so
        /// code filtering by that tag gets one double and one Vector.
        /// </summary>
        [RuleLambda]
        public virtual double Depth
        {
            get => depth;
            set => depth = value;
        }

        /// <summary>
        /// Origin opens the four Vector properties, tagged RuleFinal, RuleXi, RuleLambda and
        /// RuleUpsilon in order; the setter keeps the reference or value it is given without
        /// copying it itself.
        /// </summary>
        [RuleFinal]
        public virtual Vector Origin
        {
            get => origin;
            set => origin = value;
        }

        [RuleXi]
        public virtual Vector Anchor
        {
            get => anchor;
            set => anchor = value;
        }

        [RuleLambda]
        public virtual Vector Pivot
        {
            get => pivot;
            set => pivot = value;
        }

        /// <summary>
        /// Bounds is the only RuleUpsilon member in this class.
        /// </summary>
        [RuleUpsilon]
        public virtual Vector Bounds
        {
            get => bounds;
            set => bounds = value;
        }

        /// <summary>
        /// MinX, MaxX, MinY and MaxY form the RuleFinal block of doubles. A setter accepts negative
        /// values, NaN and infinities alike; for example, setting MinX to 5 and MaxX to 2 reads
        /// back exactly 5 and 2.
        /// </summary>
        [RuleFinal]
        public virtual double MinX
        {
            get => minX;
            set => minX = value;
        }

        [RuleFinal]
        public virtual double MaxX
        {
            get => maxX;
            set => maxX = value;
        }

        [RuleFinal]
        public virtual double MinY
        {
            get => minY;
            set => minY = value;
        }

        [RuleFinal]
        public virtual double MaxY
        {
            get => maxY;
            set => maxY = value;
        }

        /// <summary>
        /// OffsetX, OffsetY, ScaleX and ScaleY share the RuleXi tag with Anchor. Nothing scales or
        /// shifts another property when these change, so they are plain stored numbers.
        /// </summary>
        [RuleXi]
        public virtual double OffsetX
        {
            get => offsetX;
            set => offsetX = value;
        }

        [RuleXi]
        public virtual double OffsetY
        {
            get => offsetY;
            set => offsetY = value;
        }

        /// <summary>
        /// A new instance reads ScaleX as 0.0, not 1.0, because no field initializer or constructor
        /// gives it another value.
        /// </summary>
        [RuleXi]
        public virtual double ScaleX
        {
            get => scaleX;
            set => scaleX = value;
        }

        [RuleXi]
        public virtual double ScaleY
        {
            get => scaleY;
            set => scaleY = value;
        }

        /// <summary>
        /// Tilt through Weight form the RuleSigma block, the last and largest group of doubles in
        /// this class; each one is an independent stored number.
        /// </summary>
        [RuleSigma]
        public virtual double Tilt
        {
            get => tilt;
            set => tilt = value;
        }

        [RuleSigma]
        public virtual double Roll
        {
            get => roll;
            set => roll = value;
        }

        [RuleSigma]
        public virtual double Yaw
        {
            get => yaw;
            set => yaw = value;
        }

        [RuleSigma]
        public virtual double Pitch
        {
            get => pitch;
            set => pitch = value;
        }

        [RuleSigma]
        public virtual double Gain
        {
            get => gain;
            set => gain = value;
        }

        [RuleSigma]
        public virtual double Bias
        {
            get => bias;
            set => bias = value;
        }

        /// <summary>
        /// Weight is the last property of this class, and like every other setter here it
        /// overwrites the field with no notification to other code.
        /// </summary>
        [RuleSigma]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }
    }

    /// <summary>
    /// Follows the same layout as ParameterSetA, with the same base class, interfaces and tag
    /// sequence, but holds more values in its RuleFinal, RuleXi and RuleSigma blocks.
    /// </summary>
    public class ParameterSetB : EntityBase, IndexedItem, IValueSetExtended, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
    {
        /// <summary>
        /// Each field below backs exactly one property of the same name and is read or written
        /// nowhere else in this class.
        /// </summary>
        private string name;
        private double length;
        private double thickness;
        private double breadth;
        private Vector start;
        private Vector end;
        private Vector center;
        private Vector region;
        private double left;
        private double right;
        private double top;
        private double bottom;
        private double near;
        private double far;
        private double front;
        private double back;
        private double inset;
        private double outset;
        private double margin;
        private double padding;
        private double spacing;
        private double gap;
        private double opacity;
        private double alpha;
        private double hue;
        private double saturation;
        private double lightness;
        private double contrast;
        private double brightness;
        private double sharpness;
        private double density;
        private double friction;
        private double elasticity;
        private double mass;
        private double drag;

        /// <summary>
        /// Overrides the base Name in the same way as ParameterSetA, storing it in this class's own
        /// field.
        /// </summary>
        public override string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Length and Thickness take the two RankIndexLabelRecord positions that Width and Height
        /// hold in ParameterSetA.
        /// </summary>
        [RankIndexLabelRecord]
        public virtual double Length
        {
            get => length;
            set => length = value;
        }

        [RankIndexLabelRecord]
        public virtual double Thickness
        {
            get => thickness;
            set => thickness = value;
        }

        [RuleLambda]
        public virtual double Breadth
        {
            get => breadth;
            set => breadth = value;
        }

        /// <summary>
        /// Start, End, Center and Region carry RuleFinal, RuleXi, RuleLambda and RuleUpsilon in the
        /// same order as the Vectors of the other classes.
        /// </summary>
        [RuleFinal]
        public virtual Vector Start
        {
            get => start;
            set => start = value;
        }

        [RuleXi]
        public virtual Vector End
        {
            get => end;
            set => end = value;
        }

        [RuleLambda]
        public virtual Vector Center
        {
            get => center;
            set => center = value;
        }

        /// <summary>
        /// Region is the single RuleUpsilon member in this class.
        /// </summary>
        [RuleUpsilon]
        public virtual Vector Region
        {
            get => region;
            set => region = value;
        }

        /// <summary>
        /// Left through Back are eight independent RuleFinal doubles; no pairing such as Left with
        /// Right or Near with Far is enforced.
        /// </summary>
        [RuleFinal]
        public virtual double Left
        {
            get => left;
            set => left = value;
        }

        [RuleFinal]
        public virtual double Right
        {
            get => right;
            set => right = value;
        }

        [RuleFinal]
        public virtual double Top
        {
            get => top;
            set => top = value;
        }

        [RuleFinal]
        public virtual double Bottom
        {
            get => bottom;
            set => bottom = value;
        }

        [RuleFinal]
        public virtual double Near
        {
            get => near;
            set => near = value;
        }

        [RuleFinal]
        public virtual double Far
        {
            get => far;
            set => far = value;
        }

        [RuleFinal]
        public virtual double Front
        {
            get => front;
            set => front = value;
        }

        [RuleFinal]
        public virtual double Back
        {
            get => back;
            set => back = value;
        }

        /// <summary>
        /// Inset through Gap form the RuleXi block of six doubles, and each setter stores its value
        /// as given, including negative values.
        /// </summary>
        [RuleXi]
        public virtual double Inset
        {
            get => inset;
            set => inset = value;
        }

        [RuleXi]
        public virtual double Outset
        {
            get => outset;
            set => outset = value;
        }

        [RuleXi]
        public virtual double Margin
        {
            get => margin;
            set => margin = value;
        }

        [RuleXi]
        public virtual double Padding
        {
            get => padding;
            set => padding = value;
        }

        [RuleXi]
        public virtual double Spacing
        {
            get => spacing;
            set => spacing = value;
        }

        [RuleXi]
        public virtual double Gap
        {
            get => gap;
            set => gap = value;
        }

        /// <summary>
        /// Opacity through Drag form the RuleSigma block. No range is imposed, so an Opacity of 1.5
        /// or -1 is stored and returned unchanged.
        /// </summary>
        [RuleSigma]
        public virtual double Opacity
        {
            get => opacity;
            set => opacity = value;
        }

        [RuleSigma]
        public virtual double Alpha
        {
            get => alpha;
            set => alpha = value;
        }

        [RuleSigma]
        public virtual double Hue
        {
            get => hue;
            set => hue = value;
        }

        [RuleSigma]
        public virtual double Saturation
        {
            get => saturation;
            set => saturation = value;
        }

        [RuleSigma]
        public virtual double Lightness
        {
            get => lightness;
            set => lightness = value;
        }

        [RuleSigma]
        public virtual double Contrast
        {
            get => contrast;
            set => contrast = value;
        }

        [RuleSigma]
        public virtual double Brightness
        {
            get => brightness;
            set => brightness = value;
        }

        [RuleSigma]
        public virtual double Sharpness
        {
            get => sharpness;
            set => sharpness = value;
        }

        [RuleSigma]
        public virtual double Density
        {
            get => density;
            set => density = value;
        }

        [RuleSigma]
        public virtual double Friction
        {
            get => friction;
            set => friction = value;
        }

        [RuleSigma]
        public virtual double Elasticity
        {
            get => elasticity;
            set => elasticity = value;
        }

        [RuleSigma]
        public virtual double Mass
        {
            get => mass;
            set => mass = value;
        }

        /// <summary>
        /// Drag closes the RuleSigma block and the class; a new instance reads it as 0.0 until it
        /// is set.
        /// </summary>
        [RuleSigma]
        public virtual double Drag
        {
            get => drag;
            set => drag = value;
        }
    }

    /// <summary>
    /// Same base class, interfaces and tag sequence as the other two classes, with a different set
    /// of stored values.
    /// </summary>
    public class ParameterSetC : EntityBase, IndexedItem, IValueSetExtended, BaseShape, AttributeInfo, IValued, Candidate, IResettable, IRecord, ICopyable
    {
        private string name;
        private double velocity;
        private double acceleration;
        private double torque;
        private Vector heading;
        private Vector course;
        private Vector route;
        private Vector waypoint;
        private double latitude;
        private double longitude;
        private double altitude;
        private double speed;
        private double range;
        private double radius;
        private double diameter;
        private double circumference;
        private double arc;
        private double sweep;
        private double phase;
        private double period;
        private double frequency;
        private double amplitude;
        private double wavelength;
        private double offset;
        private double cutoff;
        private double damping;
        private double stiffness;
        private double inertia;
        private double momentum;
        private double impulse;
        private double charge;
        private double voltage;
        private double current;

        /// <summary>
        /// Overrides the base Name with this class's own backing field, as in the other two
        /// classes.
        /// </summary>
        public override string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Velocity and Acceleration hold the two RankIndexLabelRecord positions, followed by
        /// Torque as the RuleLambda number.
        /// </summary>
        [RankIndexLabelRecord]
        public virtual double Velocity
        {
            get => velocity;
            set => velocity = value;
        }

        [RankIndexLabelRecord]
        public virtual double Acceleration
        {
            get => acceleration;
            set => acceleration = value;
        }

        [RuleLambda]
        public virtual double Torque
        {
            get => torque;
            set => torque = value;
        }

        /// <summary>
        /// Heading, Course, Route and Waypoint follow the shared Vector tag order of RuleFinal,
        /// RuleXi, RuleLambda and RuleUpsilon.
        /// </summary>
        [RuleFinal]
        public virtual Vector Heading
        {
            get => heading;
            set => heading = value;
        }

        [RuleXi]
        public virtual Vector Course
        {
            get => course;
            set => course = value;
        }

        [RuleLambda]
        public virtual Vector Route
        {
            get => route;
            set => route = value;
        }

        [RuleUpsilon]
        public virtual Vector Waypoint
        {
            get => waypoint;
            set => waypoint = value;
        }

        /// <summary>
        /// Latitude through Radius are the RuleFinal doubles. None is range-checked, so a Latitude
        /// of 200 is stored as 200.
        /// </summary>
        [RuleFinal]
        public virtual double Latitude
        {
            get => latitude;
            set => latitude = value;
        }

        [RuleFinal]
        public virtual double Longitude
        {
            get => longitude;
            set => longitude = value;
        }

        [RuleFinal]
        public virtual double Altitude
        {
            get => altitude;
            set => altitude = value;
        }

        [RuleFinal]
        public virtual double Speed
        {
            get => speed;
            set => speed = value;
        }

        [RuleFinal]
        public virtual double Range
        {
            get => range;
            set => range = value;
        }

        [RuleFinal]
        public virtual double Radius
        {
            get => radius;
            set => radius = value;
        }

        /// <summary>
        /// Diameter through Period are the RuleXi doubles, and each is stored on its own. Setting
        /// Diameter to 4 leaves Radius and Circumference at whatever they held before.
        /// </summary>
        [RuleXi]
        public virtual double Diameter
        {
            get => diameter;
            set => diameter = value;
        }

        [RuleXi]
        public virtual double Circumference
        {
            get => circumference;
            set => circumference = value;
        }

        [RuleXi]
        public virtual double Arc
        {
            get => arc;
            set => arc = value;
        }

        [RuleXi]
        public virtual double Sweep
        {
            get => sweep;
            set => sweep = value;
        }

        [RuleXi]
        public virtual double Phase
        {
            get => phase;
            set => phase = value;
        }

        [RuleXi]
        public virtual double Period
        {
            get => period;
            set => period = value;
        }

        /// <summary>
        /// Frequency through Current form the RuleSigma block. Frequency, Period and Wavelength are
        /// separate fields, so changing one never updates the others.
        /// </summary>
        [RuleSigma]
        public virtual double Frequency
        {
            get => frequency;
            set => frequency = value;
        }

        [RuleSigma]
        public virtual double Amplitude
        {
            get => amplitude;
            set => amplitude = value;
        }

        [RuleSigma]
        public virtual double Wavelength
        {
            get => wavelength;
            set => wavelength = value;
        }

        [RuleSigma]
        public virtual double Offset
        {
            get => offset;
            set => offset = value;
        }

        [RuleSigma]
        public virtual double Cutoff
        {
            get => cutoff;
            set => cutoff = value;
        }

        [RuleSigma]
        public virtual double Damping
        {
            get => damping;
            set => damping = value;
        }

        [RuleSigma]
        public virtual double Stiffness
        {
            get => stiffness;
            set => stiffness = value;
        }

        [RuleSigma]
        public virtual double Inertia
        {
            get => inertia;
            set => inertia = value;
        }

        [RuleSigma]
        public virtual double Momentum
        {
            get => momentum;
            set => momentum = value;
        }

        [RuleSigma]
        public virtual double Impulse
        {
            get => impulse;
            set => impulse = value;
        }

        [RuleSigma]
        public virtual double Charge
        {
            get => charge;
            set => charge = value;
        }

        [RuleSigma]
        public virtual double Voltage
        {
            get => voltage;
            set => voltage = value;
        }

        /// <summary>
        /// Current is the last stored value in this class, and like the rest it simply returns and
        /// replaces its field.
        /// </summary>
        [RuleSigma]
        public virtual double Current
        {
            get => current;
            set => current = value;
        }
    }
}
