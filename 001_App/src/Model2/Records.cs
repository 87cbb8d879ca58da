/*
 * Geometric and visual records built on EntityBase, each a set of virtual properties over private
 * fields with fixed defaults and no validation. Particle, Point3, Motion, Range2, Segment and
 * Orientation implement IMeasured, a local alias for App.Contracts2.IMeasurable. Each of them
 * creates its own empty Sequence, which in turn creates its own two empty lists. Sequence and
 * Group2 implement Container, and Group2 holds a list of Sequence children, so data nests from
 * Group2 to Sequence to its MarkStyle items and double samples. Numbers default to 0.0 and flags
 * to false, except Placement.IsLocked.
 */
using IMeasured = App.Contracts2.IMeasurable;
using System;
using System.Diagnostics;
using App.Contracts3;
using Elements2;

namespace Model2 {
    /// <summary>
    /// Three-axis size in which every extent starts at zero and negative values are not rejected.
    /// </summary>
    public class Size2:EntityBase {
        public virtual double Width { get => width; set => width = value; }
        public virtual double Height { get => height; set => height = value; }
        public virtual double Depth { get => depth; set => depth = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double width = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double height = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double depth = 0.0d;
    }
    /// <summary>
    /// A measured record whose Position is a Sequence rather than a point type. Each Particle gets
    /// a fresh Sequence, so two particles never share one by default.
    /// </summary>
    public class Particle : EntityBase, IMeasured, IEntity, IRecord {
        public virtual double Mass { get => mass; set => mass = value; }
        public virtual double Charge { get => charge; set => charge = value; }
        /// <summary>
        /// Assigning a Sequence stores that reference, so several records can end up sharing one
        /// Sequence, and edits made through one of them show in all.
        /// </summary>
        public virtual Sequence Position { get => position; set => position = value; }
        public virtual double Radius { get => radius; set => radius = value; }
        /// <summary>
        /// Hidden from debugger variable windows so the property is what shows; the other hidden
        /// fields in this file behave the same.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double mass = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double charge = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence position = new Sequence();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double radius = 0.0d;
    }
    /// <summary>
    /// Four edge distances, each starting at zero, with nothing tying Left to Right or Top to
    /// Bottom.
    /// </summary>
    public class Margins2:EntityBase {
        public virtual double Left { get => left; set => left = value; }
        public virtual double Top { get => top; set => top = value; }
        public virtual double Right { get => right; set => right = value; }
        public virtual double Bottom { get => bottom; set => bottom = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double left = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double top = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double right = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double bottom = 0.0d;
    }
    /// <summary>
    /// Kind and Mode default to MarkKind.Default and MarkTone.Default. A new Element2 starts
    /// disabled and hidden, with zero weight.
    /// </summary>
    public class Element2:EntityBase {
        public virtual MarkKind Kind { get => kind; set => kind = value; }
        public virtual MarkTone Mode { get => mode; set => mode = value; }
        public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }
        public virtual bool IsVisible { get => isVisible; set => isVisible = value; }
        public virtual double Weight { get => weight; set => weight = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MarkKind kind = MarkKind.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MarkTone mode = MarkTone.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isEnabled = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isVisible = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0.0d;
    }
    /// <summary>
    /// Coordinates start at (0, 0, 0). Origin18 is a separate Sequence and is not derived from X, Y
    /// or Z.
    /// </summary>
    public class Point3:EntityBase, IMeasured, IEntity, IRecord {
        public virtual double X { get => x; set => x = value; }
        public virtual double Y { get => y; set => y = value; }
        public virtual double Z { get => z; set => z = value; }
        public virtual Sequence Origin18 { get => origin; set => origin = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double x = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double y = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double z = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence origin = new Sequence();
    }
    /// <summary>
    /// Angle, Speed and Distance are stored independently. Nothing keeps Distance consistent with
    /// Speed, or Direction consistent with Angle.
    /// </summary>
    public class Motion:EntityBase, IMeasured, IEntity, IRecord {
        public virtual double Angle { get => angle; set => angle = value; }
        public virtual Sequence Direction { get => direction; set => direction = value; }
        public virtual double Speed { get => speed; set => speed = value; }
        public virtual double Distance { get => distance; set => distance = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double angle = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence direction = new Sequence();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double speed = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double distance = 0.0d;
    }
    /// <summary>
    /// Min, Max, Center and Extent are independent fields. Setting Min to 5 and Max to 2 is
    /// accepted, and Extent is not computed from them: with Min 1 and Max 4, Extent stays 0 until
    /// it is set.
    /// </summary>
    public class Range2:EntityBase, IMeasured, IEntity, IRecord {
        public virtual double Min { get => min; set => min = value; }
        public virtual double Max { get => max; set => max = value; }
        public virtual Sequence Center { get => center; set => center = value; }
        public virtual double Extent { get => extent; set => extent = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double min = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double max = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence center = new Sequence();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double extent = 0.0d;
    }
    /// <summary>
    /// Duration and Scale start at zero, and Anchor is a Sequence of its own.
    /// </summary>
    public class Segment:EntityBase, IMeasured, IEntity, IRecord {
        public virtual double Duration { get => duration; set => duration = value; }
        public virtual Sequence Anchor { get => anchor; set => anchor = value; }
        public virtual double Scale { get => scale; set => scale = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double duration = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence anchor = new Sequence();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale = 0.0d;
    }
    /// <summary>
    /// Offsets and scales start at zero, so a fresh Placement has ScaleX and ScaleY of 0 rather
    /// than 1.
    /// </summary>
    public class Placement:EntityBase {
        public virtual double OffsetX { get => offsetX; set => offsetX = value; }
        public virtual double OffsetY { get => offsetY; set => offsetY = value; }
        public virtual double ScaleX { get => scaleX; set => scaleX = value; }
        public virtual double ScaleY { get => scaleY; set => scaleY = value; }
        public virtual bool IsLocked { get => isLocked; set => isLocked = value; }
        public virtual bool IsHidden { get => isHidden; set => isHidden = value; }
        public virtual bool IsSelected { get => isSelected; set => isSelected = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offsetX = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offsetY = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleX = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleY = 0.0d;
        /// <summary>
        /// The only flag in this file that starts true: a new Placement is locked until IsLocked is
        /// set to false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isLocked = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isHidden = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isSelected = false;
    }
    /// <summary>
    /// Tilt and Pitch start at zero. Parent is a Sequence owned by this instance by default, not a
    /// link to another Orientation.
    /// </summary>
    public class Orientation:EntityBase, IMeasured, IEntity, IRecord {
        public virtual double Tilt { get => tilt; set => tilt = value; }
        public virtual double Pitch { get => pitch; set => pitch = value; }
        public virtual Sequence Parent { get => parent; set => parent = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double tilt = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double pitch = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Sequence parent = new Sequence();
    }
    /// <summary>
    /// Holds the samples and styled items that the measured records point to. It has no Sequence
    /// field, so building one allocates only its two lists, and creation does not recurse.
    /// </summary>
    public class Sequence:EntityBase, Container, IEntity, IRecord {
        public virtual MarkSlot Type { get => type; set => type = value; }
        /// <summary>
        /// Items and Samples are separate lists, with no tie between their counts or their order.
        /// </summary>
        public virtual System.Collections.Generic.List<MarkStyle> Items { get => items; set => items = value; }
        public virtual System.Collections.Generic.List<double> Samples { get => samples; set => samples = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MarkSlot type = MarkSlot.Default;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<MarkStyle> items = new System.Collections.Generic.List<MarkStyle>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<double> samples = new System.Collections.Generic.List<double>();
    }
    public class Group2:EntityBase, Container, IEntity, IRecord {
        /// <summary>
        /// A new group is open, has zero thickness and has no children.
        /// </summary>
        public virtual bool IsClosed { get => isClosed; set => isClosed = value; }
        public virtual double Thickness { get => thickness; set => thickness = value; }
        /// <summary>
        /// Children holds Sequence references, so adding one here does not copy it, and the same
        /// Sequence can sit in several groups at once.
        /// </summary>
        public virtual System.Collections.Generic.List<Sequence> Children { get => children; set => children = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isClosed = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double thickness = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Sequence> children = new System.Collections.Generic.List<Sequence>();
    }
    /// <summary>
    /// Color channels start at 0, and no range such as 0 to 1 or 0 to 255 is enforced on them.
    /// </summary>
    public class Color2:EntityBase {
        public virtual double Red { get => red; set => red = value; }
        public virtual double Green { get => green; set => green = value; }
        public virtual double Blue { get => blue; set => blue = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double red = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double green = 0.0d;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double blue = 0.0d;
    }
}
