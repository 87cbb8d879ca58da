/*
 * Extension methods that turn measures, placements and bodies into numbers or moved curves, and
 * build profile paths from parameter records. AsDouble and GetProfile pick an overload at run time
 * through dynamic, so a new parameter type is only handled once a CreateProfile or GetStyleValue
 * overload for that exact type exists in this class. Most guard failures are logged through Logger
 * and answered with 0 or null instead of an exception. Each profile overload starts at a default
 * Point2 and builds its segments from the same points its arcs use, so consecutive pieces of the
 * resulting Path2 meet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Contouring.Text;
using Portfolio2;
using Defaults;
using Geometry.Model;
using Geometry;
using App.Curves;
using Chains;
using App.Contracts;
using Diagnostics2;
using Charting.Layout;
using Charting.Panels;

namespace GeometryExtensions
{
    public static partial class FlowCalculations
    {
        /// <summary>
        /// Logs and returns 0 for a null measure; otherwise the dynamic cast binds GetStyleValue to
        /// the measure's runtime type, and a type with no matching overload makes the runtime
        /// binder throw.
        /// </summary>
        public static double AsDouble(this Measure measure)
        {
            if (measure == null)
            {
                Logger.LogError(StringTable.aKV());
                return 0;
            }
            return GetStyleValue((dynamic)measure);
        }

        /// <summary>
        /// Both null checks log a different message but return the same 0, so the log is the only
        /// way to tell a failure from a real zero value.
        /// </summary>
        public static double GetStyleValue(this PlacementInfo placement)
        {
            if (placement == null)
            {
                Logger.LogError(StringTable.aKv());
                return 0;
            }
            if (placement.Style == null)
            {
                Logger.LogError(StringTable.aKW());
                return 0;
            }
            return NodeAccess.x024dc204d7ba77a8(placement.Style);
        }

        /// <summary>
        /// Returns the split part whose larger endpoint Dmu is smallest; requiring both ends to be
        /// at most limit is the same as requiring their maximum to be, and limit then drops to that
        /// maximum.
        /// </summary>
        public static Curve3 FindNearestIntersection(this Leaf leaf, Double tolerance = 1e-06)
        {
            if (leaf == null) return null;
            List<Polyline> polylines = GetSkItems(leaf);
            // No polylines, or polylines that yield no parts, leave nearest at null.
            if (polylines == null) return null;
            // Starting at Double.MaxValue lets the first part with finite endpoint Dmu values
            // qualify.
            Double limit = Double.MaxValue;
            Curve3 nearest = null;
            foreach (Polyline polyline in polylines)
                foreach (Curve3 part in CurveExtensions2.xb29b7de45ae49b56(polyline, GeometryExtensions3.GetVertices((Curve2)polyline, tolerance, 1e-06), 1e-06))
                {
                    Point2 first = GeometryExtensions3.x9c62909d1aae956f(part);
                    Point2 last = GeometryExtensions3.GetLastPoint(part);
                    // Because the test is <=, a later part with the same maximum replaces an
                    // earlier one: parts with endpoint Dmu (3,5), (4,4), (2,6) give limits 5, then
                    // 4, and the third is skipped since 6 > 4, so the second part is returned.
                    if (last.Dmu <= limit && first.Dmu <= limit)
                    {
                        limit = Math.Max(last.Dmu, first.Dmu);
                        nearest = part;
                    }
                }
            return nearest;
        }

        /// <summary>
        /// Moves the body's curve along the direction from ToJgResult by a distance read from the
        /// placement's bounding box; every failure is logged and yields null.
        /// </summary>
        public static Curve3 ComputeAnchorPoint(this BodyBase body)
        {
            if (body == null)
            {
                Logger.LogError(StringTable.aKw());
                return null;
            }
            Curve3 curve = body.daH;
            Vector direction = null;
            // Any exception from ToJgResult is swallowed here and turned into a logged null
            // result.
            try
            { direction = ToJgResult(body); }
            catch
            {
                Logger.LogError(StringTable.aKX());
                return null;
            }
            if (direction == null)
            {
                Logger.LogError(StringTable.aKx());
                return null;
            }
            // Only a PlacementInfo placement carries the Style whose Dic gives the bounding box;
            // any other placement, a missing Style or a missing box is logged and yields null.
            if (body.dah is PlacementInfo placement && placement.Style != null
                && NodeAccess.x806c5477434bcb02(placement.Style.Dic) is BoundingBox box)
            {
                // The shift is direction scaled by box.DgM.DmU, so a DmU of 2 moves the curve by
                // twice direction.
                return CurveExtensions2.TranslateDynamic(curve, direction * box.DgM.DmU);
            }
            Logger.LogError(StringTable.aKY());
            return null;
        }

        /// <summary>
        /// Unlike ComputeAnchorPoint, there is no try/catch, so an exception from ToJgResult
        /// reaches the caller, and a null body or curve returns null without logging.
        /// </summary>
        public static Curve3 ComputeRelativeAnchor(this BodyBase body)
        {
            Curve3 curve = body != null ? body.daH : null;
            if (curve == null) return null;
            Vector direction = null;
            direction = ToJgResult(body);
            if (direction == null)
            {
                Logger.LogError(StringTable.aKX());
                return null;
            }
            // normal is derived from the curve's chord (last point minus first point) together
            // with direction, giving the second axis used for the offset below.
            Vector normal = GeometryExtensions3.xf029e4b86c0082d9(CurveExtensions2.x0878d4f1e0c38ec6(GeometryExtensions3.GetLastPoint(curve)
                - GeometryExtensions3.x9c62909d1aae956f(curve)), direction);
            if (body.dah is PlacementInfo)
            {
                // Dic must be a ReadOnlyCollection<Curve3> here, whereas ComputeAnchorPoint passes
                // Dic on without that check; any null step in the chain gives a null center.
                Point2 center = (body.dah as PlacementInfo)?.Style?.Dic
                    is ReadOnlyCollection<Curve3> items
                    && NodeAccess.x806c5477434bcb02(items) is BoundingBox box
                    ? GeometryExtensions3.x45c19322f7b9337e(box) : null;
                // This null return is not logged, unlike the non-PlacementInfo case below.
                if (center == null) return null;
                Vector offset = center - Point2.Origin;
                // The box center's Dgt part is applied against normal and its DgU part along
                // direction: an offset with Dgt 3 and DgU 1 moves the curve by -3 normal plus 1
                // direction.
                return CurveExtensions2.TranslateDynamic(curve, -(normal * offset.Dgt) + direction * offset.DgU);
            }
            Logger.LogError(StringTable.aKy());
            return null;
        }

        public static Curve3 CreateProfile(this LegLinks links)
        {
            // Invalid links give null before the linked leg's profile is built.
            if (!IsValid(links)) return null;
            // The leg's profile is placed using a fresh default Frame and the links' LinkSet.
            return CurveExtensions2.ApplyPlacement<Curve3>(GetProfile(links.LinkedLeg),
                new Frame(), links.LinkSet);
        }

        /// <summary>
        /// Returns null when x945b6d060bfe947d reports true or IsBuildable fails; otherwise the
        /// dynamic call binds to the private CreateProfile overload for the element's runtime type,
        /// and a type with none makes the binder throw.
        /// </summary>
        public static Curve3 GetProfile(this DetailedElement element)
        {
            if (x945b6d060bfe947d(element, StringTable.GetString1(),
                                nameof(GetProfile))) return null;
            if (!IsBuildable(element)) return null;
            return CreateProfile((dynamic)element);
        }

        /// <summary>
        /// A single segment centered on the origin along Dmt: Alpha 10 runs from Dmt -5 to Dmt 5.
        /// </summary>
        private static Curve3 CreateProfile(this Curve3Parameters parameters)
        {
            Segment segment = new Segment {
                Start = new Point2 { Dmt = -parameters.Alpha / 2 },
                End = new Point2 { Dmt = parameters.Alpha / 2 }};
            return segment;
        }

        /// <summary>
        /// A straight lead-in, a circular arc of radius Twist + Curvature/2, and a straight tail,
        /// built as one Path2.
        /// </summary>
        private static Curve3 CreateProfile(this Curve4Parameters parameters)
        {
            Double radius = parameters.Twist + parameters.Curvature / 2;
            // Slope - radius - Curvature/2 equals Slope - Twist - Curvature: Slope 100, Twist 10
            // and Curvature 4 give radius 12 and arcStart at Dmt 86.
            Point2 arcStart = new Point2 { Dmt = parameters.Slope - radius - parameters.Curvature / 2 };
            // The center is one radius from arcStart along DgU and arcEnd one radius from the
            // center along Dgt, so the arc turns through a quarter circle.
            Point2 arcCenter = arcStart + new Vector { DgU = radius };
            Point2 arcEnd = arcCenter + new Vector { Dgt = radius };
            Segment first = new Segment {
                Start = new Point2(), End = arcStart }; Circle arc = CurveFactory.xe53a47960e3feade(arcCenter, arcStart, arcEnd, 1e-06);
            // The tail length is Level - radius - Curvature/2; with the numbers above and Level 50
            // it is 50 - 12 - 2 = 36.
            Segment last = new Segment {
                Start = arcEnd, End = arcEnd + new Vector { DgU = parameters.Level - radius - parameters.Curvature / 2 }};
            return new Path2 { dlo = new List<Curve3> { first, arc, last }};
        }

        /// <summary>
        /// Same lead-in, quarter arc and tail as the Curve4Parameters profile, with Volatility,
        /// Rate, Tenor and Strike in the roles of Twist, Curvature, Slope and Level.
        /// </summary>
        private static Curve3 CreateProfile(this Curve5Parameters parameters)
        {
            Double radius = parameters.Volatility + parameters.Rate / 2;
            Point2 arcStart = new Point2 { Dmt = parameters.Tenor - radius - parameters.Rate / 2};
            Point2 arcCenter = arcStart + new Vector { DgU = radius };
            Point2 arcEnd = arcCenter + new Vector { Dgt = radius };
            Segment first = new Segment {
                Start = new Point2(), End = arcStart }; Circle arc = CurveFactory.xe53a47960e3feade(arcCenter, arcStart, arcEnd, 1e-06);
            Segment last = new Segment {
                Start = arcEnd, End = arcEnd + new Vector { DgU = parameters.Strike - radius - parameters.Rate / 2 }};
            return new Path2 { dlo = new List<Curve3> { first, arc, last }};
        }

        /// <summary>
        /// A lead-in, a half-circle arc and a tail; the radius here is GammaSurface/2 - Theta/2,
        /// not a sum as in the quarter-arc overloads.
        /// </summary>
        private static Curve3 CreateProfile(this Surface5Parameters parameters)
        {
            // GammaSurface 20 and Theta 4 give radius 8 and arcStart at Dmt Delta - 10.
            Double radius = parameters.GammaSurface / 2 - parameters.Theta / 2;
            Point2 arcStart = new Point2 { Dmt = parameters.Delta - parameters.GammaSurface / 2 };
            Point2 arcCenter = arcStart + new Vector { DgU = radius };
            // Both offsets are along DgU, so arcStart and arcEnd are opposite ends of a diameter
            // and the split gives two half circles.
            Point2 arcEnd = arcCenter + new Vector { DgU = radius };
            Segment first = new Segment { Start = new Point2(), End = arcStart };
            // Index 1 takes the second piece that SplitCircle returns for the two split points.
            Curve3 arc = CurveExtensions2.SplitCircle(
                new Ray { Center = arcCenter, Length = radius, Normal = Vector.bUq },
                new List<Point2> { arcStart, arcEnd }, 1e-06
            )[1];
            Segment last = new Segment {
                Start = arcEnd, End = arcEnd + new Vector { Dgt = -parameters.Vega + parameters.GammaSurface / 2 }};
            return new Path2 { dlo = new List<Curve3> { first, arc, last }};
        }

        /// <summary>
        /// A lead-in, an arc, and a slanted straight tail that ends at lineEnd; the arc stops at a
        /// point found from the circle and lineEnd instead of at a fixed quarter turn.
        /// </summary>
        private static Curve3 CreateProfile(this Surface6Parameters parameters)
        {
            // The division is in doubles, so an AskSize of 0 gives an infinite ratio or NaN and
            // does not throw.
            Double angle = Math.Atan((parameters.BidSize - parameters.LastSize) / parameters.AskSize);
            Double radius = parameters.LastSize + parameters.LastPrice / 2;
            Point2 arcStart = new Point2 { Dmt = parameters.AskPrice - radius - parameters.LastPrice / 2 };
            Point2 arcCenter = arcStart + new Vector { DgU = radius };
            Ray circle = new Ray { Center = arcCenter, Normal = Vector.bUq, Length = radius };
            // lineEnd sits LastPrice/2 from the (AskPrice - AskSize, BidSize) corner, along the
            // direction set by angle.
            Point2 lineEnd = new Point2 {
                Dmt = parameters.AskPrice - parameters.AskSize + parameters.LastPrice / 2 * Math.Cos(angle),
                DmU = parameters.BidSize - parameters.LastPrice / 2 * (1 + Math.Sin(angle))
            };
            // Index 1 takes the second point x6c60c8af69e93ddb returns for this center, line end
            // and radius; the Vol6Parameters overload takes index 0.
            Point2 tangentPoint = x6c60c8af69e93ddb(arcCenter, lineEnd, radius)[1];
            Segment first = new Segment { Start = new Point2(), End = arcStart };
            // The circle is split at arcStart and tangentPoint, and the first piece becomes the
            // arc, so the tail starts exactly where the arc ends.
            Curve3 arc = CurveExtensions2.SplitCircle(circle, new List<Point2> { arcStart, tangentPoint }, 1e-06)[0];
            Segment last = new Segment { Start = tangentPoint, End = lineEnd };
            return new Path2 { dlo = new List<Curve3> { first, arc, last }};
        }

        /// <summary>
        /// Built like the Surface6Parameters profile, but the lead-in start is moved by shift and
        /// the arc piece is passed through x6cec7740faa360f1.
        /// </summary>
        private static Curve3 CreateProfile(this Vol6Parameters parameters)
        {
            Double angle = Math.Atan((parameters.HighPrice - parameters.Volume) / parameters.ClosePrice);
            Double radius = parameters.OpenInterest + parameters.Volume / 2;
            // shift is (OpenInterest + Volume) times sin(angle/2), so it is 0 when HighPrice
            // equals Volume and angle is 0.
            Double shift = (parameters.OpenInterest + parameters.Volume) * Math.Sin(angle / 2);
            Point2 arcStart = new Point2 { Dmt = -parameters.LowPrice + shift };
            Point2 arcCenter = arcStart + new Vector { DgU = radius };
            Ray circle = new Ray { Center = arcCenter, Normal = Vector.bUq, Length = radius };
            Point2 lineEnd = new Point2 {
                Dmt = -parameters.LowPrice - parameters.ClosePrice + parameters.Volume / 2 * Math.Cos(angle),
                DmU = parameters.HighPrice - parameters.Volume / 2 * (1 + Math.Sin(angle))
            };
            // Index 0 is used here where the Surface6Parameters profile uses index 1.
            Point2 tangentPoint = x6c60c8af69e93ddb(arcCenter, lineEnd, radius)[0]; Segment first = new Segment { Start = new Point2(), End = arcStart };
            Curve3 arc = CurveExtensions2.x6cec7740faa360f1(CurveExtensions2.SplitCircle(
                circle, new List<Point2> { arcStart, tangentPoint }, 1e-06)[0]);
            Segment last = new Segment { Start = tangentPoint, End = lineEnd };
            return new Path2 { dlo = new List<Curve3> { first, arc, last }};
        }

        /// <summary>
        /// Five pieces: a lead-in along DmU, two quarter arcs of the same radius joined by a
        /// straight middle, and a tail.
        /// </summary>
        private static Curve3 CreateProfile(this Vol5Parameters parameters)
        {
            // Deviation 5 and MedianValue 2 give radius 6, so the lead-in ends at DmU -MinValue +
            // 7.
            Double radius = parameters.Deviation + parameters.MedianValue / 2;
            Point2 firstArcStart = new Point2 { DmU = -parameters.MinValue + radius + parameters.MedianValue / 2 };
            Point2 firstArcCenter = firstArcStart + new Vector { Dgt = radius };
            Point2 firstArcEnd = firstArcCenter + new Vector { DgU = -radius };
            // The middle length MaxValue - 2*Deviation - 2*MedianValue equals MaxValue - 2*(radius
            // + MedianValue/2), which is MaxValue - 14 with the numbers above.
            Point2 secondArcStart = firstArcEnd + new Vector { Dgt = parameters.MaxValue - 2 * parameters.Deviation - 2 * parameters.MedianValue };
            Point2 secondArcCenter = secondArcStart + new Vector { DgU = radius };
            Point2 secondArcEnd = secondArcCenter + new Vector { Dgt = radius };
            Segment first = new Segment { Start = new Point2(), End = firstArcStart };
            Circle firstArc = CurveFactory.xe53a47960e3feade(firstArcCenter, firstArcStart, firstArcEnd, 1e-06);
            Segment middle = new Segment { Start = firstArcEnd, End = secondArcStart };
            Circle secondArc = CurveFactory.xe53a47960e3feade(secondArcCenter, secondArcStart, secondArcEnd, 1e-06);
            Segment last = new Segment {
                Start = secondArcEnd, End = secondArcEnd + new Vector { DgU = parameters.MeanValue - radius - parameters.MedianValue / 2 }};
            return new Path2 { dlo = new List<Curve3> { first, firstArc, middle, secondArc, last }};
        }

        /// <summary>
        /// Five pieces like the Vol5Parameters profile, but the second arc's radius is Maturity/2 -
        /// Convexity/2 instead of the first arc's YieldToMaturity + Convexity/2.
        /// </summary>
        private static Curve3 CreateProfile(this Shock6Parameters parameters)
        {
            Double radius = parameters.YieldToMaturity + parameters.Convexity / 2;
            // Principal - YieldToMaturity - Convexity equals Principal - radius - Convexity/2.
            Point2 firstArcStart = new Point2() { DmU = parameters.Principal - parameters.YieldToMaturity - parameters.Convexity };
            Point2 firstArcCenter = firstArcStart + new Vector { Dgt = radius };
            Point2 firstArcEnd = firstArcCenter + new Vector { DgU = radius };
            Point2 secondArcStart = firstArcEnd + new Vector { Dgt = parameters.CouponRate - parameters.YieldToMaturity - parameters.Convexity - parameters.Maturity / 2 };
            // The center and end offsets both equal minus the second radius along DgU, so
            // secondArcStart and secondArcEnd lie on a diameter and the split gives half circles.
            Point2 secondArcCenter = secondArcStart + new Vector { DgU = -parameters.Maturity / 2 + parameters.Convexity / 2 };
            Point2 secondArcEnd = secondArcCenter + new Vector { DgU = -parameters.Maturity / 2 + parameters.Convexity / 2 };
            Segment first = new Segment { Start = new Point2(), End = firstArcStart };
            Circle firstArc = CurveFactory.xe53a47960e3feade(firstArcCenter, firstArcStart, firstArcEnd, 1e-06);
            Segment middle = new Segment { Start = firstArcEnd, End = secondArcStart };
            // Index 1 takes the second half, which is then passed through x6cec7740faa360f1 before
            // joining the path.
            Curve3 secondArc = CurveExtensions2.x6cec7740faa360f1(CurveExtensions2.SplitCircle(
                new Ray { Center = secondArcCenter, Length = parameters.Maturity / 2 - parameters.Convexity / 2, Normal = Vector.bUq },
                new List<Point2> { secondArcStart, secondArcEnd }, 1e-06)[1]);
            Segment last = new Segment {
                Start = secondArcEnd, End = secondArcEnd + new Vector { Dgt = -parameters.Duration + parameters.Maturity / 2 }};
            return new Path2 { dlo = new List<Curve3> { first, firstArc, middle, secondArc, last }};
        }

        /// <summary>
        /// Same five-piece layout as the Vol5Parameters profile, except the second arc's center
        /// lies -radius along DgU, so its offsets run in the opposite sense.
        /// </summary>
        private static Curve3 CreateProfile(this FlaggedParameters parameters)
        {
            Double radius = parameters.ExposureLimit + parameters.Collateral / 2;
            Point2 firstArcStart = new Point2 { DmU = -parameters.Notional + radius + parameters.Collateral / 2 };
            Point2 firstArcCenter = firstArcStart + new Vector { Dgt = radius };
            Point2 firstArcEnd = firstArcCenter + new Vector { DgU = -radius };
            // With ExposureLimit 5 and Collateral 2, radius is 6 and the middle offset is Margin -
            // 14.
            Point2 secondArcStart = firstArcEnd + new Vector { Dgt = parameters.Margin - 2 * parameters.ExposureLimit - 2 * parameters.Collateral };
            Point2 secondArcCenter = secondArcStart + new Vector { DgU = -radius };
            Point2 secondArcEnd = secondArcCenter + new Vector { Dgt = radius };
            Segment first = new Segment { Start = new Point2(), End = firstArcStart };
            Circle firstArc = CurveFactory.xe53a47960e3feade(firstArcCenter, firstArcStart, firstArcEnd, 1e-06);
            Segment middle = new Segment { Start = firstArcEnd, End = secondArcStart };
            Circle secondArc = CurveFactory.xe53a47960e3feade(secondArcCenter, secondArcStart, secondArcEnd, 1e-06);
            Segment last = new Segment {
                Start = secondArcEnd, End = secondArcEnd + new Vector { DgU = -parameters.Haircut + radius + parameters.Collateral / 2 }};
            Path2 path = new Path2 { dlo = new List<Curve3> {
                first, firstArc, middle, secondArc, last } };
            // Only an IsHedged value equal to false returns the path unchanged; any other value
            // passes it to xc3613b1704f54c8b with the origin, Vector.bUq and an angle of pi/2.
            return parameters.IsHedged == false ? path : CurveExtensions2.xc3613b1704f54c8b(
                path, new Point2(), Vector.bUq, Math.PI / 2);
        }

        /// <summary>
        /// Two arcs of equal radius joined by a straight middle whose ends are found from the two
        /// circles, followed by a tail that ends at top.
        /// </summary>
        private static Curve3 CreateProfile(this ProfileSevenA parameters)
        {
            Double radius = parameters.Component7 + parameters.Component6 / 2;
            // Component5 is a divisor; in doubles a 0 gives an infinite ratio, and Math.Atan then
            // returns plus or minus pi/2.
            Double angle = Math.Atan(parameters.Component4 / parameters.Component5);
            // The shift grows with sin(angle) and moves both the lead-in end and the second arc's
            // end by the same amount.
            Double shift = (radius + parameters.Component6 / 2) * Math.Sin(angle) / 2;
            Point2 firstArcStart = new Point2 { Dmt = parameters.Component1 - shift };
            Point2 firstArcCenter = firstArcStart + new Vector { DgU = radius };
            Point2 top = new Point2 {
                Dmt = parameters.Component1 + parameters.Component5 - parameters.Component6 / 2,
                DmU = parameters.Component4 + parameters.Component3 - parameters.Component6 / 2
            };
            Point2 secondArcEnd = CurveExtensions2.Translate(top, new Vector { DgU = -parameters.Component3 + shift });
            Point2 secondArcCenter = CurveExtensions2.Translate(secondArcEnd, new Vector { Dgt = -radius });
            // axis joins the two centers, and side comes from axis and Vector.bUq through
            // xf029e4b86c0082d9.
            Vector axis = secondArcCenter - firstArcCenter;
            Vector side = GeometryExtensions3.xf029e4b86c0082d9(axis, Vector.bUq);
            // The second center is pushed along axis by Component2 times its length, then moved
            // one radius along side to get guide.
            Point2 shifted = CurveExtensions2.Translate(secondArcCenter, axis * parameters.Component2);
            Point2 guide = CurveExtensions2.Translate(shifted, side * radius);
            // Index 1 takes the second point x6c60c8af69e93ddb returns for the first circle and
            // guide; it ends the first arc and starts the middle segment.
            Point2 firstTangent = x6c60c8af69e93ddb(firstArcCenter, guide, radius)[1];
            // The second tangent point comes from the second circle and firstTangent, so the
            // middle runs from firstTangent to secondTangent.
            Point2 secondTangent = x6c60c8af69e93ddb(secondArcCenter, firstTangent, radius)[0]; Segment first = new Segment { Start = new Point2(), End = firstArcStart };
            Curve3 firstArc = CurveFactory.xe53a47960e3feade(firstArcCenter, firstArcStart, firstTangent, 1e-06);
            Segment middle = new Segment { Start = firstTangent, End = secondTangent };
            Curve3 secondArc = CurveFactory.xe53a47960e3feade(secondArcCenter, secondTangent, secondArcEnd, 1e-06);
            Segment last = new Segment { Start = secondArcEnd, End = top };
            return new Path2 { dlo = new List<Curve3> { first, firstArc, middle, secondArc, last } };
        }

        /// <summary>
        /// Like the five-piece profiles, but the lead-in and tail are each passed through
        /// xc3613b1704f54c8b with Vector.bUq and an angle read from the parameters.
        /// </summary>
        private static Curve3 CreateProfile(this ProfileSevenB parameters)
        {
            Double radius = parameters.Component7 + parameters.Component6 / 2;
            // (Component3 - Component6)/Component1 must lie in [-1, 1]; outside it Math.Acos
            // returns NaN and every point built from firstAngle is NaN.
            Double firstAngle = System.Math.Acos((parameters.Component3 - parameters.Component6) / parameters.Component1);
            // The same holds for Math.Asin with (Component4 - Component6)/Component2.
            Double secondAngle = System.Math.Asin((parameters.Component4 - parameters.Component6) / parameters.Component2);
            // firstShift uses the complement pi/2 - firstAngle, while secondShift uses secondAngle
            // itself; both scale (Component7 + Component6) by half the angle.
            Double firstShift = (parameters.Component7 + parameters.Component6) * (System.Math.PI / 2 - firstAngle) / 2;
            Double secondShift = (parameters.Component7 + parameters.Component6) * secondAngle / 2;
            // The lead-in is built along DmU, then passed through xc3613b1704f54c8b about the
            // origin with firstAngle.
            Segment first = CurveExtensions2.xc3613b1704f54c8b(
                new Segment {
                    Start = new Point2(),
                    End = new Point2 { DmU = -parameters.Component1 + firstShift }}, new Point2(), Vector.bUq, firstAngle);
            // A segment one radius long along Dgt from first.End gets the same treatment about
            // first.End; its end becomes the first arc's center.
            Segment radiusLine = CurveExtensions2.xc3613b1704f54c8b(
                new Segment { Start = first.End, End = first.End + new Vector { Dgt = radius } }, first.End, Vector.bUq, firstAngle);
            Point2 firstArcEnd = radiusLine.End + new Vector { DgU = -radius };
            Point2 secondArcStart = firstArcEnd + new Vector { Dgt = parameters.Component5 - firstShift - secondShift };
            Point2 secondArcCenter = secondArcStart + new Vector { DgU = radius };
            // The center-to-start segment is passed through xc3613b1704f54c8b about the center
            // with secondAngle; its new end is the second arc's end, so the arc spans that angle.
            Point2 secondArcEnd = CurveExtensions2.xc3613b1704f54c8b(
                new Segment { Start = secondArcCenter, End = secondArcStart }, secondArcCenter, Vector.bUq, secondAngle).End; Circle firstArc = CurveFactory.xe53a47960e3feade(radiusLine.End, first.End, firstArcEnd, 1e-06);
            Segment middle = new Segment { Start = firstArcEnd, End = secondArcStart };
            Circle secondArc = CurveFactory.xe53a47960e3feade(secondArcCenter, secondArcStart, secondArcEnd, 1e-06);
            // The tail is built along Dgt with length Component2 - secondShift and passed through
            // xc3613b1704f54c8b about secondArcEnd with secondAngle, like the second arc's end.
            Segment last = CurveExtensions2.xc3613b1704f54c8b(
                new Segment { Start = secondArcEnd, End = secondArcEnd + new Vector { Dgt = parameters.Component2 - secondShift } }, secondArcEnd, Vector.bUq, secondAngle);
            return new Path2 { dlo = new List<Curve3> { first, firstArc, middle, secondArc, last } };
        }
    }
}
