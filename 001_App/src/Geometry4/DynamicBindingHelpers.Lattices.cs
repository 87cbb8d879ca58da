/*
 * Builds small line-drawing glyphs (straight shafts with four side spokes, or arcs with four
 * spokes at the far end) and stamps copies of them at points sampled along curves. It also
 * computes a few scalar values from channel, extent and style records. Several entry points cast
 * their argument to dynamic so that C# picks the matching private overload at run time. For
 * shapes, one overload exists for Catalog2 and one for RecordCollection. Glyph generation scales
 * input sizes down by 1000, and the scalar helpers report bad input by logging and returning NaN,
 * or 0 when Validate reports a problem for capacity values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Pricing;
using Records4;
using Resources;
using RangeRecord = Pricing.RangeRecord;


namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {


        private static List<List<Curve2>> GetLineLoops(IFilled shape)
        {
            // The dynamic cast defers overload resolution to run time, so the Catalog2 or
            // RecordCollection overload below runs; a runtime type matching neither raises a
            // binder exception.
            List<List<Curve2>> loops = null;
            loops = ToLineLoops((dynamic)shape);
            return loops;
        }


        private static List<List<Curve2>> ToLineLoops(Catalog2 catalog)
        {
            // A catalog always yields exactly one loop.
            return new List<List<Curve2>>()
            {
                ShapeExtensions.CollectSegments((IPersistable)catalog, true),
            };
        }


        private static List<Curve2> GenerateSamplePoints(Vector3D origin, Vector3 size, bool hexagonal, bool combined,
            AxisSet axes = null, int steps = 1)
        {
            Vector3D[] ends;
            return GenerateSamplePoints(origin, size, hexagonal, combined, out ends, axes, steps);
        }

        /// <summary>
        /// In combined mode one glyph is drawn along the summed direction and ends has one entry.
        /// Otherwise one glyph is drawn per axis component and ends has three entries, in X, Y, Z
        /// order.
        /// </summary>
        private static List<Curve2> GenerateSamplePoints(Vector3D origin, Vector3 size, bool hexagonal, bool combined,
            out Vector3D[] ends, AxisSet axes = null, int steps = 1)
        {
            if (combined)
            {
                // With axes present, each size component scales its matching axis vector, so size
                // (1,2,0) gives AxisX + 2·AxisY.
                Vector3 direction = axes == null ? size : axes.AxisX * size.X + axes.AxisY * size.Y + axes.AxisZ * size.Z;
                ends = new Vector3D[1];
                return hexagonal ? GenerateHexagonalLattice(origin, direction, out ends[0], steps) :
                    GenerateSphereLattice(origin, direction, out ends[0]);
            }
            else
            {
                List<Curve2> curves = new List<Curve2>();
                ends = new Vector3D[3];
                Vector3[] components = axes == null ? new Vector3[]
                {
                    new Vector3
                    {
                        X = size.X,
                    },
                    new Vector3
                    {
                        Y = size.Y,
                    },
                    new Vector3
                    {
                        Z = size.Z,
                    }
                } :
                    new Vector3[]
                    {
                        axes.AxisX * size.X,
                        axes.AxisY * size.Y,
                        axes.AxisZ * size.Z
                    };
                for (int index = 0; index < 3; index++)
                {
                    // Per-axis hexagonal glyphs are shifted 2% along their own vector; the
                    // combined glyph above uses the default shift of zero.
                    if (hexagonal)
                        curves.AddRange(GenerateHexagonalLattice(origin, components[index], out ends[index], steps, 0.02));
                    else
                        curves.AddRange(GenerateSphereLattice(origin, components[index], out ends[index]));
                }
                return curves;
            }
        }


        private static List<Curve2> GenerateHexagonalLattice(Vector3D origin, Vector3 size, int steps = 1, double shift = 0)
        {
            Vector3D end;
            return GenerateHexagonalLattice(origin, size, out end, steps, shift);
        }


        /// <summary>
        /// Draws a shaft from origin to tip, then for each step four spokes leaning ±side and
        /// ±other off the axis, advancing a tenth of the shaft each time. For example, size
        /// (0,0,1000) becomes (0,0,-1), so length is 1, axis is (0,0,-1), side is (1,0,0), other is
        /// (0,1,0), and step is 0.1.
        /// </summary>
        private static List<Curve2> GenerateHexagonalLattice(Vector3D origin, Vector3 size, out Vector3D end, int steps = 1, double shift = 0)
        {
            List<Curve2> curves = new List<Curve2>();
            // Dividing by -1000 both scales millimetre-sized input down and reverses the
            // direction, so the shaft points against the supplied vector.
            size /= -1000;
            // The shift moves the start along the already scaled vector, so shift 0.02 with length
            // 1 moves it by 0.02 before the tip is computed.
            origin += size * shift;
            Vector3D tip = origin + size;
            curves.Add(GeometryFactory.CreateSegment(origin, tip));
            double length = GeometryExtensions3.Magnitude(size);
            Vector3 axis = size / length;
            Vector3 side = Vector3.UnitX;
            double dot = GeometryExtensions3.Dot(side, axis);
            // When the axis is parallel or antiparallel to X, projecting X off the axis would
            // leave a zero vector, so Y is used instead.
            if (Math.Abs(1 - Math.Abs(dot)) < 0.000001)
            {
                side = Vector3.UnitY;
                dot = GeometryExtensions3.Dot(side, axis);
            }
            side = GeometryExtensions2.Normalize(side - dot * axis);
            Vector3 other = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(side, axis));
            // Halving the perpendiculars makes each spoke lean at about 26.6° from the axis (atan
            // 0.5).
            side /= 2;
            other /= 2;
            double step = length / 10;
            for (int index = 0; index < steps; index++)
            {
                curves.Add(GeometryFactory.CreateOffsetSegment(origin, (side + axis) * step));
                curves.Add(GeometryFactory.CreateOffsetSegment(origin, (-side + axis) * step));
                curves.Add(GeometryFactory.CreateOffsetSegment(origin, (other + axis) * step));
                curves.Add(GeometryFactory.CreateOffsetSegment(origin, (-other + axis) * step));
                // With steps larger than 1, the next set of spokes starts one step further along
                // the shaft; the tip returned through end does not move.
                origin += axis * step;
            }
            end = tip;
            return curves;
        }


        private static List<Curve2> GenerateSphereLattice(Vector3D origin, Vector3 size)
        {
            Vector3D end;
            return GenerateSphereLattice(origin, size, out end);
        }

        /// <summary>
        /// Draws an arc whose length equals the scaled size, then four spokes at the arc's end
        /// point directed against its end tangent.
        /// </summary>
        private static List<Curve2> GenerateSphereLattice(Vector3D origin, Vector3 size, out Vector3D end)
        {
            List<Curve2> curves = new List<Curve2>();
            size /= 1000;
            double length = GeometryExtensions3.Magnitude(size);
            // The reference axis is chosen from CompareDirection's result so that the cross
            // product below does not collapse. The binormal then lies in the plane of size and
            // reference, perpendicular to size.
            Vector3 reference = GeometryExtensions3.CompareDirection(size, Vector3.UnitZ, 0.000001) == 0 ? Vector3.UnitZ : Vector3.UnitY;
            Vector3 normal = GeometryExtensions3.Cross(size, reference);
            Vector3 binormal = GeometryExtensions3.Cross(normal, size);
            // A 240° sweep with radius length / sweep gives an arc length of radius × sweep =
            // length. For example, length 1 gives radius ≈ 0.2387.
            double sweep = Math.PI * 4 / 3;
            CircularArc arc = GeometryFactory.CreateCircle(GeometryFactory.PlaneFromPoints(origin, binormal, normal), length / sweep, 0, sweep);
            end = GeometryExtensions3.PresentValue(arc);
            curves.Add(arc);
            Vector3 axis = -GeometryExtensions3.TangentDynamic(arc);
            Vector3 side = Vector3.UnitX;
            double dot = GeometryExtensions3.Dot(side, axis);
            // Unlike the lattice above, this test uses dot without Abs, so only an axis nearly
            // equal to +X switches to Y.
            if (Math.Abs(1 - dot) < 0.000001)
            {
                side = Vector3.UnitY;
                dot = GeometryExtensions3.Dot(side, axis);
            }
            side = GeometryExtensions2.Normalize(side - dot * axis);
            Vector3 other = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(side, axis));
            side /= 2;
            other /= 2;
            double step = length / 10;
            // The spokes start at the arc's end point, not at the original origin, and are drawn
            // once regardless of any step count.
            origin = GeometryExtensions3.EndPoint(arc);
            curves.Add(GeometryFactory.CreateOffsetSegment(origin, (side + axis) * step));
            curves.Add(GeometryFactory.CreateOffsetSegment(origin, (-side + axis) * step));
            curves.Add(GeometryFactory.CreateOffsetSegment(origin, (other + axis) * step));
            curves.Add(GeometryFactory.CreateOffsetSegment(origin, (-other + axis) * step));
            return curves;
        }


        /// <summary>
        /// Returns NaN when Validate reports a problem or the range is missing. Otherwise the value
        /// depends on the range's runtime type.
        /// </summary>
        public static double GetPartialVolume(this ChannelRecord channel)
        {
            if (Validate(channel, StringTable.Text010(), StringTable.PartialVolumeName()))
                return double.NaN;
            if (channel.Range == null)
            {
                Logger.Error(StringTable.MissingVolumeRange());
                return double.NaN;
            }
            return channel.Range.ConvertToDouble();
        }


        /// <summary>
        /// Dynamic dispatch picks RangeRecord, MeasurementRecord, or the IRange fallback, which
        /// logs the unsupported type.
        /// </summary>
        private static double ConvertToDouble(this IRange range) => GetRangeValue((dynamic)range);

        private static double GetRangeValue(this RangeRecord range) => range.Minimum;

        private static double GetRangeValue(this MeasurementRecord range) => range.Start;

        private static double GetRangeValue(this IRange range)
        {
            Logger.Error(string.Format(
                StringTable.UnsupportedTypeFormat(), StringTable.RangeValueName(), StringTable.HelperTypeName(), range.GetType()));
            return double.NaN;
        }


        public static double GetSurfaceArea(this ChannelRecord channel)
        {
            if (Validate(channel, StringTable.Text010(), StringTable.SurfaceAreaName()))
                return double.NaN;
            if (channel.Range == null)
            {
                Logger.Error(StringTable.MissingAreaRange());
                return double.NaN;
            }
            return channel.Range.ConvertToArea();
        }


        private static double ConvertToArea(this IRange range) => ComputeVoidFraction((dynamic)range);


        /// <summary>
        /// Fraction of a Minimum×Maximum rectangle not covered by a circle of diameter Minimum. For
        /// Minimum 2 and Maximum 4: circle π ≈ 3.1416, rectangle 8, result ≈ 0.607. A Minimum of 0
        /// gives 0/0, which is NaN.
        /// </summary>
        private static double ComputeVoidFraction(this RangeRecord range)
        {
            if (range.Minimum > range.Maximum)
            {
                Logger.Error(StringTable.MinimumAboveMaximum());
                return double.NaN;
            }
            double radius = range.Minimum / 2;
            double circle = radius * radius * Math.PI;
            double rectangle = range.Minimum * range.Maximum;
            return (rectangle - circle) / rectangle;
        }

        /// <summary>
        /// Requires Middle to be no greater than Finish or Start. The filled area is a circle of
        /// diameter Middle plus a (Start−Middle)×Middle strip, out of Start×Finish. For Start 4,
        /// Middle 2 and Finish 3: filled ≈ 3.1416 + 4 = 7.1416, rectangle 12, result ≈ 0.405.
        /// </summary>
        private static double ComputeVoidFraction(this MeasurementRecord range)
        {
            if (range.Middle > range.Finish)
            {
                Logger.Error(StringTable.MiddleAboveFinish());
                return double.NaN;
            }
            if (range.Middle > range.Start)
            {
                Logger.Error(StringTable.MiddleAboveStart());
                return double.NaN;
            }
            double radius = range.Middle / 2;
            double filled = radius * radius * Math.PI + (range.Start - range.Middle) * range.Middle;
            double rectangle = range.Start * range.Finish;
            return (rectangle - filled) / rectangle;
        }

        private static double ComputeVoidFraction(this IRange range)
        {
            Logger.Error(string.Format(
                StringTable.UnsupportedTypeFormat(), StringTable.VoidFractionName(), StringTable.HelperTypeName(), range.GetType()));
            return double.NaN;
        }
        public static double GetCapacityValue(this MarkerStyle style)
        {
            // A Validate failure here returns 0 rather than NaN.
            if (Validate(style, StringTable.Text010(), StringTable.CapacityName()))
                return 0;
            return style.Size;
        }

        public static double GetCapacityValueFromPair(this ExtentRecord extent)
        {
            if (Validate(extent, StringTable.Text010(), StringTable.CapacityName()))
                return 0;
            // Rejects a zero Breadth, a Slope below Breadth, and a Thickness below Length. With a
            // positive Breadth, Breadth/Slope then lies in (0,1], so the result stays between
            // Length and Thickness.
            if (extent.Breadth == 0 || extent.Slope < extent.Breadth ||
                extent.Thickness < extent.Length)
            {
                Logger.Error(StringTable.InvalidExtent());
                return double.NaN;
            }
            // Interpolates from Length toward Thickness by Breadth/Slope. For Length 2, Thickness
            // 6, Breadth 1 and Slope 4: added is 4 × 0.25 = 1, so the result is 3.
            double added = (extent.Thickness - extent.Length) * (extent.Breadth / extent.Slope);
            return extent.Length + added;
        }


        /// <summary>
        /// Each line's Samples are indices into Entries, and each loop gets one segment per sample.
        /// </summary>
        private static List<List<Curve2>> ToLineLoops(RecordCollection collection)
        {
            List<List<Curve2>> loops = new List<List<Curve2>>();
            foreach (var line in collection.Lines)
            {
                List<Curve2> segments = new List<Curve2>();
                for (int index = 0; index < line.Samples.Count; index++)
                {
                    // The modulo wraps the last sample back to the first, closing the loop. Three
                    // samples give segments 0–1, 1–2 and 2–0. A single sample gives one
                    // zero-length segment, and no samples give an empty loop.
                    int next = (index + 1) % line.Samples.Count;
                    segments.Add(new LineSegment
                    {
                        First = collection.Entries[line.Samples[index]].Source,
                        Second = collection.Entries[line.Samples[next]].Source,
                    });
                }
                loops.Add(segments);
            }
            return loops;
        }


        private static List<AxisSet> ToFaceList(RecordCollection collection)
        {
            return ToCashFlowList(collection);
        }
        private static List<List<Vector3D>> ConvertToEdgeLoops(IFilled shape)
        {
            List<List<Vector3D>> loops = null;
            loops = ToEdgeLoops((dynamic)shape);
            return loops;
        }

        private static List<List<Vector3D>> ToEdgeLoops(Catalog2 catalog)
        {
            return new List<List<Vector3D>>()
            {
                GetSampleGrid(catalog),
            };
        }

        private static List<List<Vector3D>> ToEdgeLoops(RecordCollection collection)
        {
            return GetPolygonRings(collection);
        }
        private static List<AxisSet> GetFaceList(IFilled shape)
        {
            List<AxisSet> faces = null;
            faces = ToFaceList((dynamic)shape);
            return faces;
        }


        /// <summary>
        /// Global direction returns no axes and optionally rescales the pair. Any other direction
        /// takes axes from the record's surface bounds and returns the vectors unchanged.
        /// </summary>
        private static Vector3[] ComputeResolvedPair(DataRecord record, Vector3 first, Vector3 second,
            Direction direction, bool scale, out AxisSet axes)
        {
            if (direction == Direction.Global)
            {
                axes = null;
                if (scale)
                {
                    Vector3 span = ComputeSpanDifference(record, false);
                    Vector3 spanUnit = GeometryExtensions2.Normalize(span);
                    Vector3 firstUnit = GeometryExtensions2.Normalize(first);
                    Vector3 secondUnit = GeometryExtensions2.Normalize(second);
                    // Each factor is the length of the span direction's component perpendicular to
                    // the vector, which is the sine of the angle between them. A vector along the
                    // span gets factor 0; a perpendicular one keeps its full length.
                    double firstFactor = GeometryExtensions3.Magnitude(spanUnit - GeometryExtensions3.Dot(spanUnit, firstUnit) * firstUnit);
                    double secondFactor = GeometryExtensions3.Magnitude(spanUnit - GeometryExtensions3.Dot(spanUnit, secondUnit) * secondUnit);
                    return new Vector3[] { first * firstFactor, second * secondFactor };
                }
                else
                {
                    return new Vector3[] { first, second };
                }
            }
            else
            {
                axes = (AxisSet)GetSurfaceBounds(record);
                return new Vector3[] { first, second };
            }
        }

        private static List<AxisSet> ToFaceList(Catalog2 catalog)
        {
            return new List<AxisSet>()
            {
               ToAxisSet(catalog)
            };
        }

        /// <summary>
        /// Samples each curve at 5 points for hexagonal glyphs or 7 for arc glyphs, and places one
        /// glyph copy at every sample.
        /// </summary>
        private static List<Curve2> BuildSymmetricPoints(IEnumerable<Curve2> curves, Vector3 size,
            bool combined, AxisSet axes = null, int steps = 1, bool hexagonal = true)
        {
            int count = hexagonal ? 5 : 7;
            List<Vector3D> points = new List<Vector3D>();
            List<Curve2> result = new List<Curve2>();
            points = curves.SelectMany(_ => _.SampleAtCount(count)).ToList();
            result = CollectPoints(points, size, combined, out var directions, axes, steps, hexagonal);
            if (hexagonal)
                result.AddRange(curves.SelectMany(_ => _.ExpandInstrument()));
            return result;
        }

        /// <summary>
        /// Builds the glyph once at the world origin, then translates a copy to each point. The
        /// result holds all curves of one copy before the next point's copy.
        /// </summary>
        private static List<Curve2> CollectPoints(IEnumerable<Vector3D> points, Vector3 size, bool combined,
            out Vector3[] directions, AxisSet axes = null, int steps = 1,
            bool hexagonal = true)
        {
            List<Curve2> result = new List<Curve2>();
            List<Curve2> glyph = new List<Curve2>();
            glyph = GenerateSamplePoints(Vector3D.Zero, size, hexagonal, combined, out Vector3D[] ends, axes, steps);
            // Glyph end points are turned into direction vectors from the origin, since the glyph
            // was built at Vector3D.Zero.
            directions = ends.Select(_ => GeometryFactory.VectorFromPoint(_)).ToArray();
            foreach (var point in points)
            {
                Vector3 offset = point - Vector3D.Zero;
                result.AddRange(glyph.Select(_ => _.TranslatePrimitive(offset)));
            }
            return result;
        }

        private static List<Curve2> CollectPoints(IEnumerable<Vector3D> points, Vector3 size, bool combined,
            AxisSet axes = null, int steps = 1, bool hexagonal = true)
        {
            Vector3[] directions;
            return CollectPoints(points, size, combined, out directions, axes, steps, hexagonal);
        }
    }
}
