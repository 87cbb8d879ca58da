/*
 * Defines shape types (Circle, Ray, Rectangle, PointList and Segment) that hold plain settable
 * data, plus explicit conversion operators between them. Ray acts as the hub: Circle and Rectangle
 * reach each other only by converting to Ray first, and each step can fail. Every conversion from
 * CompositePath accepts only a path with exactly one item and dispatches on that item's runtime
 * type, recursing when the item is itself a CompositePath. A conversion that cannot represent its
 * input returns null rather than throwing, so callers must check the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Geometry.Frames;
using Geometry.Metadata;

namespace Geometry.Shapes
{
    /// <summary>
    /// 3D arc given by its frame, its radius and its start and end angle.
    /// </summary>
    public class Circle : Detail, IGeometry, IIdentified,
        IBounded, IDescribable
    {
        #region CTors

        /// <summary>
        /// A default Circle has StartAngle and EndAngle both 0, so converting it to Ray or
        /// Rectangle returns null until the angles span a full turn.
        /// </summary>
        public Circle()
        { }
        #endregion CTors
        #region Properties
        public virtual Frame Frame
        {
            get { return _frame; }
            set { _frame = value; }
        }

        [ValueSet05]
        public virtual double Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }

        [ThetaDescriptor]
        public virtual double StartAngle
        {
            get { return _startAngle; }
            set { _startAngle = value; }
        }

        [ThetaDescriptor]
        public virtual double EndAngle
        {
            get { return _endAngle; }
            set { _endAngle = value; }
        }

        #endregion Properties

        #region Conversion functions
        /// <summary>
        /// Builds a full arc (0 to 2π) whose frame origin is the ray's Origin and whose Z axis is
        /// the normalized Direction. The X and Y axes are an orthonormal pair built perpendicular
        /// to that normal, and Scale becomes Parameter.
        /// </summary>
        public static explicit operator Circle(Ray ray)
        {
            // Compute plane
            var length = Math.Sqrt(ray.Direction.X * ray.Direction.X +
                                    ray.Direction.Y * ray.Direction.Y +
                                    ray.Direction.Z * ray.Direction.Z);
            // Unit normal of the plane. For example, Direction (0,0,2) has length 2, giving normal
            // (0,0,1).
            var normal = new Vector3
            {
                X = ray.Direction.X / length,
                Y = ray.Direction.Y / length,
                Z = ray.Direction.Z / length
            };
            // When the normal lies along the X axis, UnitX would be parallel to it and its
            // projection below would vanish, so UnitY is used instead.
            var axisU = normal.Y == 0 && normal.Z == 0
                            ? Vector3.UnitY
                            : Vector3.UnitX;
            // Subtracts the seed's component along the normal, leaving a vector in the plane. It
            // must be renormalized next because the projection shortens it.
            axisU = (axisU - ((axisU.X * normal.X + axisU.Y * normal.Y + axisU.Z * normal.Z) * normal));
            length = Math.Sqrt(axisU.X * axisU.X +
                                    axisU.Y * axisU.Y +
                                    axisU.Z * axisU.Z);
            axisU = axisU / length;
            // axisV is normal × axisU. Since both are unit length and perpendicular, axisV is also
            // unit length, and (axisU, axisV, normal) form a right-handed frame.
            var axisV = new Vector3
            {
                X = normal.Y * axisU.Z - normal.Z * axisU.Y,
                Y = normal.Z * axisU.X - normal.X * axisU.Z,
                Z = normal.X * axisU.Y - normal.Y * axisU.X
            };
            // Build result
            var result = new Circle
            {
                Frame = new Frame(ray.Origin, axisU, axisV, normal),
                Parameter = ray.Scale,
                StartAngle = 0,
                EndAngle = 2 * Math.PI
            };
            return result;
        }

        /// <summary>
        /// Only a single-item path converts. Nested single-item paths are unwrapped recursively
        /// until a concrete shape or a failure is reached.
        /// </summary>
        public static explicit operator Circle(CompositePath path)
        {
            if (path.Items.Count != 1) return null;
            Detail item = path.Items[0];
            if (item is Circle)
                return item as Circle;
            if (item is Ray)
                return (Circle)(item as Ray);
            if (item is Rectangle)
                return (Circle)(item as Rectangle);
            if (item is CompositePath)
                return (Circle)(item as CompositePath);
            return null;
        }

        /// <summary>
        /// Goes through Ray, so it yields null unless the rectangle's LowerBound and UpperBound
        /// agree within 1e-6.
        /// </summary>
        public static explicit operator Circle(Rectangle rectangle)
        {
            var ray = (Ray)rectangle;
            if (ray == null) return null;
            return (Circle)ray;
        }
        #endregion Conversion functions

        #region Internal data and properties
        /// <summary>
        /// Backing fields are hidden from the debugger, so inspection shows the properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Frame _frame = new Frame();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _parameter = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _startAngle = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _endAngle = 0;

        #endregion Internal data and properties
    }


    /// <summary>
    /// Holds an immutable snapshot of details, convertible to a CompositePath.
    /// </summary>
    public class PointList : Detail, IGeometry, IIdentified,
        IBounded, IDescribable, IPointCollection, IProjectable, IAttributed
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IReadOnlyList<Detail> _items;

        public virtual IReadOnlyList<Detail> Items
        {
            get { return _items; }
        }

        public PointList(IEnumerable<Detail> items)
        {
            // Copies the input into a new list, so later changes to the caller's sequence do not
            // show through Items. A null input yields an empty list rather than an exception.
            _items = (items == null ? new List<Detail>() : items.ToList()).AsReadOnly();
        }

        /// <summary>
        /// The path gets its own copy of the item list, but the Detail objects themselves are
        /// shared with this PointList.
        /// </summary>
        public static implicit operator CompositePath(PointList list)
        {
            var result = new CompositePath
            {
                Items = list.Items.ToList()
            };
            return result;
        }
    }


    /// <summary>
    /// Full circle in 3D given by its center, its normal direction and its radius.
    /// </summary>
    public class Ray : Detail, IGeometry, IIdentified,
        IBounded, IDescribable, IProjectable
    {
        /// <summary>
        /// Starts with Origin at a default Point2D, Direction (0,0,1) and Scale 0.
        /// </summary>
        public Ray()
        { }

        #region Properties
        public virtual Point2D Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public virtual Vector3 Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        [ValueSet05]
        public virtual double Scale
        {
            get { return _scale; }
            set { _scale = value; }
        }

        #endregion Properties

        #region Conversion functions
        /// <summary>
        /// Same single-item dispatch as the other CompositePath conversions. A Circle or Rectangle
        /// item passes on the null its own conversion may return.
        /// </summary>
        public static explicit operator Ray(CompositePath path)
        {
            if (path.Items.Count != 1) return null;
            Detail item = path.Items[0];
            if (item is Ray)
                return item as Ray;
            if (item is Circle)
                return (Ray)(item as Circle);
            if (item is Rectangle)
                return (Ray)(item as Rectangle);
            if (item is CompositePath)
                return (Ray)(item as CompositePath);
            return null;
        }

        /// <summary>
        /// Scale takes LowerBound, which is valid only because the check above has made both bounds
        /// equal.
        /// </summary>
        public static explicit operator Ray(Rectangle rectangle)
        {
            // Lower and upper bound must be equal
            if (Math.Abs(rectangle.LowerBound - rectangle.UpperBound) > 1e-6) return null;
            // The principal axes determine the normal of the new plane
            var axisU = rectangle.AxisU;
            var axisV = rectangle.AxisV;
            // The normal is AxisU × AxisV and is not normalized here. With the default axes
            // (1,0,0) and (0,1,0) it is (0,0,1); a scaled or skewed pair gives a longer or shorter
            // Direction.
            var normal = new Vector3
            {
                X = axisU.Y * axisV.Z - axisU.Z * axisV.Y,
                Y = axisU.Z * axisV.X - axisU.X * axisV.Z,
                Z = axisU.X * axisV.Y - axisU.Y * axisV.X
            };
            var result = new Ray
            {
                Origin = rectangle.Origin,
                Scale = rectangle.LowerBound,
                Direction = normal
            };
            return result;
        }

        /// <summary>
        /// Origin comes from the frame position, Direction from its Z axis and Scale from
        /// Parameter.
        /// </summary>
        public static explicit operator Ray(Circle circle)
        {
            // Only a full circle can be converted
            if (Math.Abs(circle.EndAngle - circle.StartAngle - 2 * Math.PI) > 1e-6) return null;
            return new Ray
            {
                Origin = circle.Frame.Position,
                Direction = circle.Frame.AxisZ,
                Scale = circle.Parameter
            };
        }
        #endregion Conversion functions

        #region Internal data and properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point2D _origin = new Point2D();

        /// <summary>
        /// Default direction along +Z. This matches the normal a default Rectangle produces, so
        /// converting a default Rectangle keeps the same orientation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 _direction = new Vector3 { X = 0, Y = 0, Z = 1 };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _scale = 0;
        #endregion Internal data and properties
    }


    /// <summary>
    /// Planar region given by an origin, two axes in its plane and a lower and an upper bound.
    /// </summary>
    public class Rectangle : Detail, IGeometry, IIdentified,
        IBounded, IDescribable, IProjectable
    {
        public Rectangle()
        { }

        #region Properties
        public virtual Point2D Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        public virtual Vector3 AxisU
        {
            get { return _axisU; }
            set { _axisU = value; }
        }

        public virtual Vector3 AxisV
        {
            get { return _axisV; }
            set { _axisV = value; }
        }

        [ValueSet05]
        public virtual double LowerBound
        {
            get { return _lowerBound; }
            set { _lowerBound = value; }
        }

        [ValueSet05]
        public virtual double UpperBound
        {
            get { return _upperBound; }
            set { _upperBound = value; }
        }

        #endregion Properties

        #region Conversion functions
        /// <summary>
        /// Reverses the Ray-from-Rectangle conversion. It builds an orthonormal axis pair
        /// perpendicular to the normalized Direction, and sets both bounds to Scale so the result
        /// converts back to a Ray.
        /// </summary>
        public static explicit operator Rectangle(Ray ray)
        {
            // Compute plane
            var length = Math.Sqrt(ray.Direction.X * ray.Direction.X +
                                    ray.Direction.Y * ray.Direction.Y +
                                    ray.Direction.Z * ray.Direction.Z);
            var normal = new Vector3
            {
                X = ray.Direction.X / length,
                Y = ray.Direction.Y / length,
                Z = ray.Direction.Z / length
            };
            // Same seed choice as in the Circle conversion: UnitY only when the normal is along X.
            var axisU = normal.Y == 0 && normal.Z == 0
                            ? Vector3.UnitY
                            : Vector3.UnitX;
            // Projects the seed into the plane, then the lines below normalize it.
            axisU = (axisU - ((axisU.X * normal.X + axisU.Y * normal.Y + axisU.Z * normal.Z) * normal));
            length = Math.Sqrt(axisU.X * axisU.X +
                                    axisU.Y * axisU.Y +
                                    axisU.Z * axisU.Z);
            axisU = axisU / length;
            // normal × axisU. Ray from Rectangle computes axisU × axisV, which for this pair gives
            // back the unit normal.
            var axisV = new Vector3
            {
                X = normal.Y * axisU.Z - normal.Z * axisU.Y,
                Y = normal.Z * axisU.X - normal.X * axisU.Z,
                Z = normal.X * axisU.Y - normal.Y * axisU.X
            };
            // Equal bounds are what make Ray from Rectangle accept this result.
            var result = new Rectangle
            {
                Origin = ray.Origin,
                AxisU = axisU,
                AxisV = axisV,
                LowerBound = ray.Scale,
                UpperBound = ray.Scale
            };
            return result;
        }

        /// <summary>
        /// Single-item dispatch. A Circle item must be a full turn and reaches Rectangle through
        /// Ray.
        /// </summary>
        public static explicit operator Rectangle(CompositePath path)
        {
            if (path.Items.Count != 1) return null;
            Detail item = path.Items[0];
            if (item is Rectangle)
                return item as Rectangle;
            if (item is Ray)
                return (Rectangle)(item as Ray);
            if (item is Circle)
                return (Rectangle)(item as Circle);
            if (item is CompositePath)
                return (Rectangle)(item as CompositePath);
            return null;
        }

        /// <summary>
        /// Chains Circle to Ray to Rectangle and stops at the first null, so only full-turn circles
        /// convert.
        /// </summary>
        public static explicit operator Rectangle(Circle circle)
        {
            var ray = (Ray)circle;
            if (ray == null) return null;
            return (Rectangle)ray;
        }
        #endregion Conversion functions

        #region Internal data and properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point2D _origin = new Point2D();

        /// <summary>
        /// Default axes are X and Y, whose cross product gives the +Z normal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 _axisU = new Vector3 { X = 1, Y = 0, Z = 0 };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 _axisV = new Vector3 { X = 0, Y = 1, Z = 0 };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _lowerBound = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _upperBound = 0;
        #endregion Internal data and properties
    }


    /// <summary>
    /// Segment given by its two end points.
    /// </summary>
    public class Segment : Detail, IGeometry, IIdentified,
        IBounded, IDescribable
    {
        /// <summary>
        /// Both points start as default Point2D values, and IsClosed starts false.
        /// </summary>
        public Segment()
        { }
        #region Properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point2D _first = new Point2D();

        public virtual Point2D First
        {
            get
            {
                return _first;
            }
            set
            {
                _first = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point2D _second = new Point2D();

        public virtual Point2D Second
        {
            get
            {
                return _second;
            }
            set
            {
                _second = value;
            }
        }

        /// <summary>
        /// None of the conversions below set this flag, so converted segments always have IsClosed
        /// false.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isClosed = false;

        public virtual bool IsClosed
        {
            get
            {
                return _isClosed;
            }
            set
            {
                _isClosed = value;
            }
        }

        #endregion Properties

        #region Conversion functions
        /// <summary>
        /// Accepts only a group of exactly two points, taken in order as First and Second. Any
        /// other count returns null.
        /// </summary>
        public static explicit operator Segment(PairGroup group)
        {
            if (group.Points.Count != 2) return null;
            return new Segment
            {
                First = group.Points[0],
                Second = group.Points[1]
            };
        }

        /// <summary>
        /// Same two-point rule as the PairGroup conversion.
        /// </summary>
        public static explicit operator Segment(PairShape shape)
        {
            if (shape.Points.Count != 2) return null;
            return new Segment
            {
                First = shape.Points[0],
                Second = shape.Points[1]
            };
        }

        /// <summary>
        /// Single-item dispatch. Nested paths recurse, and PairGroup or PairShape items pass on the
        /// null their conversion returns when they do not hold exactly two points.
        /// </summary>
        public static explicit operator Segment(CompositePath path)
        {
            if (path.Items.Count != 1) return null;
            Detail item = path.Items[0];
            if (item is Segment)
                return item as Segment;
            if (item is PairGroup)
                return (Segment)(item as PairGroup);
            if (item is PairShape)
                return (Segment)(item as PairShape);
            if (item is CompositePath)
                return (Segment)(item as CompositePath);
            return null;
        }
        #endregion Conversion functions
    }
}
