/*
 * Groups closed chains of coordinates into outer boundaries, each with the chains nested inside
 * it. It also computes best-fit axes for coordinates and shapes, blends pairs of section or option
 * records with power easing, rescales values to a range, and measures the angle of a vector about
 * a segment. ClusterChains sorts the chains by area, marks each as outer or inner from how deeply
 * it nests, and then hands the two sets to GroupByContainment. The two dynamic entry points pick
 * the matching ToAxis or Blend overload from the runtime type of their arguments.
 */
using App.Contracts;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Elements;
using Geometry.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Shape = Geometry.Elements.Shape;

namespace Chains
{
    public static class ChainClustering
    {
        /// <summary>
        /// Sorts chains by area and groups each outer chain with the chains it contains
        /// </summary>
        public static List<List<List<Coordinate>>> ClusterChains(this List<List<Coordinate>> chains, bool alternate = true, double tolerance = 1e-6)
        {
            // Each chain is paired with a Path2 built by turning each of its coordinates into a
            // curve, so containment and area tests run on the path while the original chain is
            // what gets returned.
            var paths = new List<Tuple<Path2, List<Coordinate>>>();
            foreach (var chain in chains)
            {
                var path = new Path2()
                { Curves = chain.Select(x => NodeAccess.ToCurve(x)).ToList() };
                paths.Add(new Tuple<Path2, List<Coordinate>>(path, chain));
            }
            // Sorting ascending and then reversing leaves the largest area first, so every
            // possible container is placed before the chains inside it. Area here always uses
            // 1e-6, whatever tolerance is passed.
            paths.Sort((x, y) => GeometryExtensions3.Area((Surface3)x.Item1, 1e-6).CompareTo(GeometryExtensions3.Area((Surface3)y.Item1, 1e-6)));
            paths.Reverse();

            // The bool in each entry is true for an outer boundary and false for a hole.
            var placed = new List<Tuple<Path2, List<Coordinate>, bool>>();
            foreach (var entry in paths)
            {
                bool contained = false;
                // The search runs backwards over chains already placed, which are in falling area
                // order, so the first match is the smallest container. Example: A (area 100) holds
                // B (50), which holds C (10). A has no container and is outer, B is found inside A
                // and becomes inner, and C is found inside B first.
                for (int index = placed.Count - 1; index >= 0; index--)
                {
                    if (GeometryExtensions3.ContainsGeometry(placed[index].Item1, (Curve3)entry.Item1, true, tolerance))
                    {
                        // With alternate, the flag flips at each nesting level, so C in the
                        // example becomes outer again, as an island inside B's hole. Without
                        // alternate, only chains whose smallest container is the first placed
                        // chain are added, always as inner, and C is marked contained but left out
                        // of the result.
                        if (alternate || index == 0) placed.Add(new Tuple<Path2, List<Coordinate>, bool>(entry.Item1, entry.Item2, !placed[index].Item3));
                        contained = true;
                        break;
                    }
                }
                // A chain with no container is outer.
                if (!contained) placed.Add(new Tuple<Path2, List<Coordinate>, bool>(entry.Item1, entry.Item2, true));
            }

            // Both lists keep the falling area order of placed.
            var outer = placed.Where(x => x.Item3).Select(x => new Tuple<Path2, List<Coordinate>>(x.Item1, x.Item2)).ToList();
            var inner = placed.Where(x => !x.Item3).Select(x => new Tuple<Path2, List<Coordinate>>(x.Item1, x.Item2)).ToList();
            return outer.GroupByContainment(inner, tolerance);
        }

        /// <summary>
        /// Utility for ClusterChains
        /// </summary>
        static List<List<List<Coordinate>>> GroupByContainment(this List<Tuple<Path2, List<Coordinate>>> outer, List<Tuple<Path2, List<Coordinate>>> inner, double tolerance)
        {
            // An outer chain can take a hole only if their areas differ by more than tolerance
            // squared, so a chain with the same area as the outer, such as a duplicate, is not
            // treated as its hole.
            double minimumArea = tolerance * tolerance;
            var groups = new List<List<Tuple<Path2, List<Coordinate>>>>();
            foreach (var item in outer) groups.Add(new List<Tuple<Path2, List<Coordinate>>>() { item });
            // Reversing puts the smallest outer chain first, so each hole goes to the tightest
            // outer that contains it.
            groups.Reverse();

            foreach (var hole in inner)
            {
                // A hole goes only into the first group that passes both tests. A hole that no
                // outer chain contains is not added to any group and is missing from the result.
                for (int index = 0; index < groups.Count; index++)
                {
                    if (GeometryExtensions3.ContainsGeometry(groups[index][0].Item1, (Curve3)hole.Item1, true, tolerance) &&
                        GeometryExtensions3.Area((Surface3)groups[index][0].Item1, 1e-6) - GeometryExtensions3.Area((Surface3)hole.Item1, 1e-6) > minimumArea)
                    {
                        groups[index].Add(hole);
                        break;
                    }
                }
            }

            // Each group is returned as its outer chain followed by its holes, in the order they
            // were added.
            return groups.Select(x => x.Select(y => y.Item2).ToList()).ToList();
        }

        /// <summary>
        /// Curve axis, not available
        /// </summary>
        public static Line2 ToAxis(this Curve2 curve, double tolerance = 1e-6) => null;

        /// <summary>
        /// Returns best fit normal for a Coordinate
        /// </summary>
        public static Line2 ToAxis(this Coordinate coordinate, double tolerance = 1e-6) => GeometryExtensions2.ToAxis(NodeAccess.GetPoints(coordinate), tolerance);

        /// <summary>
        /// Returns best fit normal for a Shape
        /// </summary>
        public static Line2 ToAxis(this Shape shape, bool outerOnly = false, double tolerance = 1e-6)
        {
            // Gathers the outer loop's points first and then appends every inner loop's points
            // unless outerOnly is set, so the fit uses all points together.
            var points = NodeAccess.GetPoints((Coordinate)NodeAccess.GetOuterLoop(shape));
            if (outerOnly == false)
            {
                foreach (Path2 loop in NodeAccess.GetInnerLoops(shape)) points.AddRange(NodeAccess.GetPoints((Coordinate)loop));
            }
            return GeometryExtensions2.ToAxis(points, tolerance);
        }

        /// <summary>
        /// Returns best fit normal for an IGeometryItem
        /// Dispatches on the runtime type of the item
        /// </summary>
        public static Line2 EvaluateDynamic(this IGeometryItem item, bool outerOnly = false, double tolerance = 1e-6)
        {
            // The runtime type of item selects among the three-argument ToAxis overloads,
            // including the private ones, since the call is made inside this class. A type with no
            // matching overload throws a runtime binder exception.
            return ToAxis((dynamic)item, outerOnly, tolerance);
        }

        /// <summary>
        /// These forward to the two-argument overloads so that dynamic dispatch finds a match, and
        /// they ignore outerOnly.
        /// </summary>
        static Line2 ToAxis(this Curve2 curve, bool outerOnly = false, double tolerance = 1e-6) => ToAxis(curve, tolerance);

        static Line2 ToAxis(this Coordinate coordinate, bool outerOnly = false, double tolerance = 1e-6) => ToAxis(coordinate, tolerance);

        /// <summary>
        /// Blend mix BoundedFlaggedSeries
        /// </summary>
        public static BoundedFlaggedSeries Blend(BoundedFlaggedSeries from, BoundedFlaggedSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            // Like every Blend overload, this eases each numeric field separately from from toward
            // to with the same amount, power, start and end. The flags are copied from from, never
            // interpolated.
            return SectionFactory.CreateBoxSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end),
                from.IsEnabled, from.IsLocked);
        }

        /// <summary>
        /// Blend mix FivePointSeries
        /// </summary>
        public static FivePointSeries Blend(FivePointSeries from, FivePointSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateChannelSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix FlaggedSeries
        /// </summary>
        public static FlaggedSeries Blend(FlaggedSeries from, FlaggedSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateHatSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end),
                from.IsEnabled);
        }

        /// <summary>
        /// Blend mix SingleValueSeries
        /// </summary>
        public static SingleValueSeries Blend(SingleValueSeries from, SingleValueSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateRoundBar
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix SixValueSeries
        /// </summary>
        public static SixValueSeries Blend(SixValueSeries from, SixValueSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateDiamondTube
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix SevenValueSeries
        /// </summary>
        public static SevenValueSeries Blend(SevenValueSeries from, SevenValueSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateTSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end),
                from.Value7.PowerLerp(to.Value7, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix NineValueSeries
        /// </summary>
        public static NineValueSeries Blend(NineValueSeries from, NineValueSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            // Fields six and seven, and eight and nine, are each reduced to their larger value
            // before easing, so the result gets seven values. Example: Value6 = 2 and Value7 = 3
            // in from gives 3 as the starting value.
            return SectionFactory.CreateBoxGirder
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                Math.Max(from.Value6, from.Value7).PowerLerp(Math.Max(to.Value6, to.Value7), amount, power, start, end),
                Math.Max(from.Value8, from.Value9).PowerLerp(Math.Max(to.Value8, to.Value9), amount, power, start, end));
        }

        /// <summary>
        /// Blend mix AltFlaggedSeries
        /// </summary>
        public static AltFlaggedSeries Blend(AltFlaggedSeries from, AltFlaggedSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateZSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end),
                from.IsEnabled);
        }

        /// <summary>
        /// Blend mix SixValueOffsetSeries
        /// </summary>
        public static SixValueOffsetSeries Blend(SixValueOffsetSeries from, SixValueOffsetSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateHollowBox
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end),
                from.Value4.PowerLerp(to.Value4, amount, power, start, end),
                from.Value5.PowerLerp(to.Value5, amount, power, start, end),
                from.Value6.PowerLerp(to.Value6, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix ThreeValueSeries
        /// </summary>
        public static ThreeValueSeries Blend(ThreeValueSeries from, ThreeValueSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateArcSection
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix ThreeValueTaggedSeries
        /// </summary>
        public static ThreeValueTaggedSeries Blend(ThreeValueTaggedSeries from, ThreeValueTaggedSeries to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateSolidRectangle
                (from.Value1.PowerLerp(to.Value1, amount, power, start, end),
                from.Value2.PowerLerp(to.Value2, amount, power, start, end),
                from.Value3.PowerLerp(to.Value3, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix DigitalOption
        /// </summary>
        public static DigitalOption Blend(DigitalOption from, DigitalOption to, double amount, int power, double start = 0d, double end = 1d)
        {
            // Strike, barrier, rate, dividend, volatility and spot are each eased separately, and
            // IsActive is taken from from.
            return SectionFactory.CreateSlotSection
                (from.Strike.PowerLerp(to.Strike, amount, power, start, end),
                from.Barrier.PowerLerp(to.Barrier, amount, power, start, end),
                from.Rate.PowerLerp(to.Rate, amount, power, start, end),
                from.Dividend.PowerLerp(to.Dividend, amount, power, start, end),
                from.Volatility.PowerLerp(to.Volatility, amount, power, start, end),
                from.Spot.PowerLerp(to.Spot, amount, power, start, end),
                from.IsActive);
        }

        /// <summary>
        /// Blend mix SimpleOption
        /// </summary>
        public static SimpleOption Blend(SimpleOption from, SimpleOption to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateLineSection
                (from.Strike.PowerLerp(to.Strike, amount, power, start, end),
                from.Spot.PowerLerp(to.Spot, amount, power, start, end));
        }

        /// <summary>
        /// Blend mix LookbackOption
        /// </summary>
        public static LookbackOption Blend(LookbackOption from, LookbackOption to, double amount, int power, double start = 0d, double end = 1d)
        {
            return SectionFactory.CreateUnsupportedSection
                (from.Strike.PowerLerp(to.Strike, amount, power, start, end),
                from.Barrier.PowerLerp(to.Barrier, amount, power, start, end),
                from.Rate.PowerLerp(to.Rate, amount, power, start, end),
                from.Dividend.PowerLerp(to.Dividend, amount, power, start, end),
                from.Volatility.PowerLerp(to.Volatility, amount, power, start, end),
                from.Spot.PowerLerp(to.Spot, amount, power, start, end));
        }

        /// <summary>
        /// Lerp power function target value
        /// </summary>
        static double PowerLerp(this double from, double to, double amount, int power, double start = 0, double end = 1)
        {
            // Equal endpoints return at once. Without this, both halves of the ratio below would
            // be zero and the division would give NaN.
            if (Math.Abs(from - to) < double.Epsilon) return from;

            // Maps amount onto the start to end window of the curve 1 - (1 - t)^power.
            double position = start + ((end - start) * amount);
            double current = to + ((from - to) * Math.Pow(1 - position, power));
            double lower = to + ((from - to) * Math.Pow(1 - start, power));
            double upper = to + ((from - to) * Math.Pow(1 - end, power));
            // The ratio reduces to ((1-p)^n - (1-s)^n) / ((1-e)^n - (1-s)^n) and does not depend
            // on from or to. It is 0 at amount 0 and 1 at amount 1. Example: from 10, to 20, power
            // 2, amount 0.5, window 0 to 1 gives current 17.5, lower 10 and upper 20, so the ratio
            // is 0.75 and the result is 17.5, an ease-out.
            double ratio = ((current - lower) / (upper - lower));
            return from + ((to - from) * ratio);
        }

        /// <summary>
        /// Get power-eased blend value between 2 Config2 objects
        /// </summary>
        public static Config2 InterpolateDynamic(Config2 from, Config2 to, double amount, int power, double start = 0, double end = 1)
        {
            // Both arguments are bound to a Blend overload at run time, so they must be the same
            // concrete series or option type. Otherwise no overload matches and a runtime binder
            // exception is thrown.
            return Blend((dynamic)from, (dynamic)to, amount, power, start, end);
        }

        /// <summary>
        /// Normalize values to 0~1 in min-max range
        /// </summary>
        public static List<double> NormalizeToRange(List<double> values, List<double> range)
        {
            // Takes the first and last elements of range as the bounds, without checking order. An
            // empty range throws from First.
            double minimum = range.First();
            double maximum = range.Last();

            // Example: range [0, 10] maps 5 to 0.5. Values outside the range are not clamped, so
            // 15 gives 1.5.
            return values.Select(x => (x - minimum) / (maximum - minimum)).ToList();
        }

        /// <summary>
        /// Returns angle of the vector about the segment direction
        /// Returns NaN if the vector is parallel to the segment
        /// </summary>
        public static double ComputeRate(this Vector vector, Segment segment)
        {
            // A null vector yields 0, not NaN.
            if (vector == null) return 0;
            vector = CurveExtensions2.Normalize(vector);
            var direction = CurveExtensions2.Normalize(segment.End - segment.Start);
            double dot = GeometryExtensions3.DotProduct(vector, direction);
            // Only a vector pointing along the segment (dot within 1e-6 of 1) is rejected. It is
            // logged as an error and gives NaN.
            if (Math.Abs(1 - dot) < 1e-6) { Logger.LogError(StringTable.ParallelVectorError()); return double.NaN; }
            // A vector that is not perpendicular to the segment is still measured, with a warning
            // logged.
            if (Math.Abs(dot) > 1e-6) Logger.LogWarning(StringTable.SkewVectorWarning());
            // Level segments measure from world Z. Sloped segments measure from the cross product
            // of the direction with world X, and the angle is taken about the segment direction.
            var reference = GeometryExtensions3.IsSloped(segment) == false ? Vector.UnitZ : GeometryExtensions3.CrossProduct(direction, Vector.UnitX);
            return GeometryExtensions3.DihedralAngle(reference, vector,
                new Line2() { Direction = direction });
        }
    }
}
