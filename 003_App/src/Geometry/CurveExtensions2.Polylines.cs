using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class CurveExtensions2
    {
        #region - - - Transform Methods

        /// <summary>
        /// The dynamic cast picks the Intersect overload for the runtime type; any type without its
        /// own overload falls to the Shape version, which logs the type name and returns null.
        /// </summary>
        public static Curve3 ApplyTransform(this Curve3 @this, Line2 line, Vector vector) => Intersect((dynamic)@this, line, vector);

        public static Surface ApplyTransform(this Surface @this, Line2 line, Vector vector) => Intersect((dynamic)@this, line, vector);

        /// <summary>
        /// Fallback for the dynamic dispatch: callers must handle a null result.
        /// </summary>
        private static Shape Intersect(this Shape @this, Line2 line, Vector vector)
        {
            Logger.LogError(StringTable.Text783() + @this.GetType().Name);
            return null;
        }

        /// <summary>
        /// Keeps the first two coordinates and sets Dmu to zero, dropping the point onto the plane
        /// where that coordinate is zero.
        /// </summary>
        public static Point2 ProjectToPlane(this Point2 @this) => new Point2
        {
            Dmt = @this.Dmt,
            DmU = @this.DmU,
            Dmu = 0,
        };

        public static Vector ProjectToPlane(this Vector @this) => new Vector
        {
            Dgt = @this.Dgt,
            DgU = @this.DgU,
            Dgu = 0,
        };

        public static Polyline SimplifyPolyline(this Polyline @this, double δ1 = 0.000001, double δ2 = 0.000001, double δ3 = 0.000001)
        {
            List<Point2> points = GeometryExtensions3.GetVertices((Curve2)@this, δ3, δ2);

            Point2 last = points.Last();

            int i = 0;
            // A closed polyline tests every vertex with wrap-around indices; an open one stops two
            // short so the first and last points are never removed as the middle of a triple.
            int length = GeometryExtensions3.IsClosed2(@this, δ3) ? points.Count : points.Count - 2;

            while (i < length)
            {
                Point2 a = points[i];
                Point2 b = points[(i + 1) % points.Count];
                Point2 c = points[(i + 2) % points.Count];

                var angle = GeometryExtensions3.VertexAngle(a, b, c);
                // Removing b shifts the next point into slot i+1, so i stays put and the same a is
                // tested against the new neighbours; length shrinks so the loop never reads past
                // the shortened list.
                if (angle <= δ1) { points.RemoveAt((i + 1) % points.Count); length--; } 
                else { i++; }
            }

            // The closing point is added after simplification so the loop above works on distinct
            // vertices only.
            if (GeometryExtensions3.IsClosed2(@this, δ3)) { 
                points.Add(points.First()); 
            }

            Polyline result = new Polyline
            {
                dlp = points,
            };

            // IndexOf returns the first match, so with the repeated closing point the first and
            // last entries give the same angle; this pass only logs warnings and leaves the result
            // unchanged.
            List<double> angles = new List<double>();
            foreach (var point in points)
            {
                double angle = GeometryExtensions3.VertexAngle(point, points[(points.IndexOf(point) + 1) % points.Count], points[(points.IndexOf(point) + 2) % points.Count]);
                angles.Add(angle);
            }

            foreach (double value in angles)
            {
                if (value < δ1)
                {
                    Logger.LogWarning(StringTable.Text784());
                }
            }

            return result;
        }

        public static Polyline SimplifyOpenPolyline(this Polyline @this, double δ1 = 0.000001, double δ2 = 0.000001)
        {
            List<Point2> points = new List<Point2>(GeometryExtensions3.SamplePoints(@this));

            Point2 last = points.Last();

            int i = 0;
            // An open polyline stops one short so the final pair is not wrapped to the first
            // point.
            int length = GeometryExtensions3.IsClosed2(@this, δ2) ? points.Count : points.Count - 1;

            while (i < length)
            {
                Point2 a = points[i];
                Point2 b = points[(i + 1) % points.Count];

                var distance = GeometryExtensions3.Distance(a, b);
                if (distance <= δ1) { points.RemoveAt((i + 1) % points.Count); length--; }
                else { i++; }
            }

            // For an open polyline the last remaining point is swapped for the original end point,
            // so the end stays where it was even if the loop dropped it.
            if (!GeometryExtensions3.IsClosed2(@this, δ2))
            { points.Remove(points.Last()); points.Add(last); }
            else
                points.Add(points.First());

            // Remove the last point if it is too close to the second to last point
            while (GeometryExtensions3.Distance(points.Last(), points[points.Count() - 2]) < δ1)
            {
                points.RemoveAt(points.Count - 2);
            }

            return new Polyline
            {
                dlp = points,
            };
        }
        #endregion

        #region - - - Normalize Methods

        public static NurbsCurve Normalize(this NurbsCurve @this)
        {
            if (@this == null) { Logger.LogError(StringTable.Text785());
                return null;
            }

            var α = GeometryExtensions3.GetSpanCount(@this);

            // With span count α the parameter range runs from dfR[α-1] to dfR[Count-α]; each knot
            // maps by (x - ε) / (δ - ε), so knots 0,0,0,2,4,4,4 with α = 3 become 0,0,0,0.5,1,1,1.
            // Equal end knots make δ - ε zero and give NaN or infinity.
            double ε = @this.dfR[α - 1];
            double δ = @this.dfR[@this.dfR.Count - α];

            return new NurbsCurve
            {
                dfQ = @this.dfQ,
                dfq = @this.dfq,
                dfR = @this.dfR.Select(x => (x - ε) / (δ - ε)).ToList(),
            };
        }

        public static Surface2 Normalize(this Surface2 @this)
        {
            if (@this == null) { Logger.LogError(StringTable.Text786());
                return null; }

            // Normalize CurveU

            List<double> ζ = @this.Dmp.Select(x => x.Dtp).ToList();
            List<double> η = @this.DmQ.Select(x => x.Dtp).ToList();

            // Same mapping as the curve overload but written as (x + εU) * δU, with εU the negated
            // lower bound and δU the reciprocal of the range; a U range of 2 to 6 sends 4 to 0.5.
            var i1min = @this.Dmn[@this.Dmo - 1];
            var i1max = @this.Dmn[@this.Dmn.Count - @this.Dmo];

            double εU = -i1min;
            double δU = 1 / (i1max - i1min);

            List<double> tNornU = @this.Dmn.Select(x => (x + εU) * δU).ToList();

            // The Dtp values of the DmQ edges (the polesU slot) are rescaled by the U range here;
            // those of the Dmp edges (the polesV slot) by the V range below.
            η = η.Select(x => (x + εU) * δU).ToList();

            // Normalize CurveV

            var i2min = @this.DmO[@this.DmP - 1];
            var i2max = @this.DmO[@this.DmO.Count - @this.DmP];

            double εV = -i2min;
            double δV = 1 / (i2max - i2min);

            List<double> tNornV = @this.DmO.Select(x => (x + εV) * δV).ToList();

            ζ = ζ.Select(x => (x + εV) * δV).ToList();

            // Edges built from Dmp are passed in the polesV slot and those from DmQ in the polesU
            // slot; the order of the constructor arguments follows that pairing.
            List<Edge> polesV = @this.Dmp.Select((x, i) => new Edge { Dtq = x.Dtq, Dtr = x.Dtr, Dts = x.Dts, Dtt = ζ[i], }).ToList();
            List<Edge> polesU = @this.DmQ.Select((x, i) => new Edge { Dtq = x.Dtq, Dtr = x.Dtr, Dts = x.Dts, Dtt = η[i], }).ToList();

            return new Surface2(@this.Dmm, @this.DmN, tNornU, tNornV, @this.Dmo, @this.DmP, polesV, polesU);
        }
        #endregion

        #region - - - Inverse Methods

        public static Vector Reverse(this Vector @this) => new Vector
        {
            Dgt = -@this.Dgt,
            DgU = -@this.DgU,
            Dgu = -@this.Dgu,
        };

        /// <summary>
        /// Swaps the ends but keeps the Flipped flag as it is.
        /// </summary>
        public static Segment Reverse(this Segment @this) => new Segment
        {
            Start = @this.End,
            End = @this.Start,
            Flipped = @this.Flipped,
        };

        public static Circle Reverse(this Circle @this)
        {
            // Takes the angle halfway along the arc so the midpoint fixes which way the new arc
            // runs between its ends.
            double χ = @this.StartAngle + (@this.EndAngle - @this.StartAngle) / 2; // Middle angle of arc

            // Get a point inside of the arc in order to orient the plane
            Point2 middle = @this.Frame.Dgw +
                @this.Frame.DgV * (@this.Radius * Math.Cos(χ)) +
                @this.Frame.Dgv * (@this.Radius * Math.Sin(χ));

            return CurveFactory.x7291b1b6320fe073(GeometryExtensions3.ComputeEndpoint(@this), middle, GeometryExtensions3.x66b5b244c8bd97eb(@this), 0.000001);
        }
        #endregion

        #region - - - Rotate Methods

        /// <summary>
        /// Rotates this point around an anchor-rotation axis and an angle
        /// </summary>
        public static Point2 RotateHh(this Point2 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);
            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this vector around a rotation axis by an angle
        /// </summary>
        public static Vector Rotate(this Vector @this, double angle, Vector axis)
        {
            // Null input is logged and returns null instead of throwing.
            if (@this == null || axis == null)
            { Logger.LogError(StringTable.Text787()); 
                return null; }

            // Ensure rotation axis is normalized
            axis = x0878d4f1e0c38ec6(axis);

            // Rotate Rodrigues formula
            return @this * Math.Cos(angle) +
                GeometryExtensions3.xf029e4b86c0082d9(axis, @this) * Math.Sin(angle) +
                axis * (axis * @this) * (1 - Math.Cos(angle));
        }

        /// <summary>
        /// Rotates this line around an anchor-rotation axis and an angle
        /// </summary>
        public static Line2 RotateHh(this Line2 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);
            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates these bounds around a rotation axis by an angle
        /// </summary>
        public static Bounds Rotate(this Bounds @this, double angle, Vector axis) => CurveFactory.xcb8d295f1603859a(
                Rotate(@this.DgR, angle, axis),
                Rotate(@this.Dgr, angle, axis)
                );

        /// <summary>
        /// Rotates this circle around an anchor-rotation axis and an angle
        /// </summary>
        public static Circle RotateHh(this Circle @this, Point2 anchor, Vector axis, double angle) => new Circle
        {
            Frame = RotateHh(@this.Frame, anchor, axis, angle),
            Radius = @this.Radius,
            StartAngle = @this.StartAngle,
            EndAngle = @this.EndAngle,
        };

        /// <summary>
        /// Rotates this ray around an anchor-rotation axis and an angle
        /// </summary>
        public static Ray RotateHh(this Ray @this, Point2 anchor, Vector axis, double angle) => new Ray
        {
            Center = RotateHh(@this.Center, anchor, axis, angle),
            Normal = Rotate(@this.Normal, angle, axis),
            Length = @this.Length,
        };

        /// <summary>
        /// Rotates this arc around an anchor-rotation axis and an angle
        /// </summary>
        public static Curve3 RotateHh(this Arc @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this segment around an anchor-rotation axis and an angle
        /// </summary>
        public static Segment RotateHh(this Segment @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this nurbs curve around an anchor-rotation axis and an angle
        /// </summary>
        public static NurbsCurve RotateHh(this NurbsCurve @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this path around an anchor-rotation axis and an angle
        /// </summary>
        public static Path2 RotateHh(this Path2 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this polyline around an anchor-rotation axis and an angle
        /// </summary>
        public static Polyline RotateHh(this Polyline @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this offset curve around an anchor-rotation axis and an angle
        /// </summary>
        public static OffsetCurve RotateHh(this OffsetCurve @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this composite around an anchor-rotation axis and an angle
        /// </summary>
        public static Composite RotateHh(this Composite @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this surface around an anchor-rotation axis and an angle
        /// </summary>
        public static Surface2 RotateHh(this Surface2 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this extrusion around an anchor-rotation axis and an angle
        /// </summary>
        public static Extrusion RotateHh(this Extrusion @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this group around an anchor-rotation axis and an angle
        /// </summary>
        public static Group RotateHh(this Group @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this blend around an anchor-rotation axis and an angle
        /// </summary>
        public static Blend RotateHh(this Blend @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this mesh around an anchor-rotation axis and an angle
        /// </summary>
        public static Mesh2 RotateHh(this Mesh2 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// Rotates this face around an anchor-rotation axis and an angle
        /// </summary>
        public static Face3 RotateHh(this Face3 @this, Point2 anchor, Vector axis, double angle)
        {
            Transform2 transform = CurveFactory.xe1f22ec33aab72c7(anchor, axis, angle);

            return xd2d68041b53daa75(@this, transform);
        }

        /// <summary>
        /// The origin turns about the anchor, while the three axis vectors, being directions, turn
        /// about the axis through the origin.
        /// </summary>
        public static Frame RotateHh(this Frame @this, Point2 anchor, Vector axis, double angle) => new Frame(
            RotateHh(@this.Dgw, anchor, axis, angle),
            Rotate(@this.DgV, angle, axis),
            Rotate(@this.Dgv, angle, axis),
            Rotate(@this.DgW, angle, axis)
            );

        /// <summary>
        /// The dynamic cast picks the RotateHh overload for the runtime type; a type without an
        /// overload fails at run time inside the dynamic binder.
        /// </summary>
        public static Shape Rotate(this Shape @this, Point2 anchor, Vector axis, double angle) => RotateHh((dynamic)@this, anchor, axis, angle);

        public static Curve3 Rotate(this Curve3 @this, Point2 anchor, Vector axis, double angle) => RotateHh((dynamic)@this, anchor, axis, angle);
        #endregion
    }
}
