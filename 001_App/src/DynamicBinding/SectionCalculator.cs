/*
 * Computes cross-section properties of planar curves (area, centroids, second moments, plastic and
 * elastic moduli, gyration radii, edge distances and shear factors) into dictionaries keyed by
 * StringTable keys. One path samples band profiles, while ComputeDirectionalMetrics signs merged
 * loops by their nesting and integrates them, rotating copies a quarter turn so that X-based
 * integrals yield the Y values. The plastic modulus halves a contour's area at some X, splits
 * every curve there through SplitAtX overloads chosen by runtime type, and closes each piece on
 * the cut. Other methods re-center sections, partition schedules per record, measure angles about
 * an axis and compute member load factors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Curves;
using App.Geometry;
using App.Quoting;
using App.Ranges;
using App.Models3;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Ledger.Scaling;
using Mechanics;
using Resources;
using Curve2 = Geometry.Curve2;
using Geometry4;

namespace DynamicBinding
{
    public static partial class SectionCalculator
    {
        /// <summary>
        /// Returns the all-zero result when any curve is null or the list is empty. Otherwise every
        /// value is boxed as a double, which is why later reads in this method cast back with
        /// (double). The two profile lists are stored too, so a normal result holds two more
        /// entries than the zero result.
        /// </summary>
        public static Dictionary<string, object> ComputeSectionProperties(List<Curve2> curves, double precision = 1e-06)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            // Any stops at the first null curve, so only that curve is reported before the zero
            // result is returned.
            if (curves.Any(curve => GeometryExtensions3.ReportIfNull(curve, StringTable.Text010(), StringTable.SectionPropertiesName())))
            {
                return poorResult();
            }

            // An empty list passes the null test above, so it needs its own check; with it,
            // BoundsOfBoxes is never reached without boxes.
            if (curves.Count == 0)
            {
                return poorResult();
            }

            // The bounding box of all curves fixes the integration limits, the width and height
            // used for the sampling step, and the edge distances below.
            BoundingBox rectangle = GeometryExtensions3.BoundsOfBoxes(curves.Select(curve => GeometryExtensions3.DynamicBounds(curve)).ToList());

            Vector3D min = rectangle.Min;
            Vector3D max = rectangle.Max;

            double width = max.X - min.X;
            double height = max.Y - min.Y;

            // The sampling step is a thousandth of the extent in that direction; for example, a
            // width of 200 gives a step of 0.2. profileX is built with UnitX and the width,
            // profileY with UnitY and the height.
            List<CurveSettings> profileX = GeometryFactory.BuildSampledProfiles(curves, Vector3.UnitX, width / 1000, precision);
            List<CurveSettings> profileY = GeometryFactory.BuildSampledProfiles(curves, Vector3.UnitY, height / 1000, precision);

            result[StringTable.ProfileXKey()] = profileX;
            result[StringTable.ProfileYKey()] = profileY;

            double centroidY = 0;
            double centroidX = 0;

            // The return value of the Y integration is taken as the area. The X integration is
            // called only for the centroid it writes through ref, so its return value is dropped.
            // Both centroids must exist before the second moments below, which are taken about
            // them.
            double area = GeometryExtensions3.IntegrateBandsWithCentroid(profileY, 1, min.Y, max.Y, ref centroidY);
            GeometryExtensions3.IntegrateBandsWithCentroid(profileX, 1, min.X, max.X, ref centroidX);

            result[StringTable.AreaKey()] = area;
            result[StringTable.CentroidYKey()] = centroidY;
            result[StringTable.CentroidXKey()] = centroidX;
            result[StringTable.WidthKey()] = width;
            result[StringTable.HeightKey()] = height;
            // Each second moment is integrated over the bands about its centroid. The gyration
            // radii, elastic moduli and shear factors below read these values back from the
            // dictionary, so they must be stored first.
            result[StringTable.SecondMomentYKey()] = GeometryExtensions3.IntegrateBandsPowerLaw(profileY, 1, 2, 1, centroidY);
            result[StringTable.SecondMomentXKey()] = GeometryExtensions3.IntegrateBandsPowerLaw(profileX, 1, 2, 1, centroidX);
            // The Y call passes max before min and the X call passes min before max.
            // ComputeMomentArea integrates from each bound to the half-area split and adds the two
            // terms, so swapping the bounds only swaps the terms and gives the same sum.
            result[StringTable.PlasticModulusYKey()] = ComputeMomentArea(profileY, area, max.Y, min.Y);
            result[StringTable.PlasticModulusXKey()] = ComputeMomentArea(profileX, area, min.X, max.X);
            // The gyration radius is sqrt(I / A); for example, I = 4000 and A = 40 give 10.
            result[StringTable.GyrationRadiusYKey()] = Math.Sqrt((double)result[StringTable.SecondMomentYKey()] / area);
            result[StringTable.GyrationRadiusXKey()] = Math.Sqrt((double)result[StringTable.SecondMomentXKey()] / area);
            // These are the distances from the centroid to the far and near bounding edges. With
            // min.X = 0, max.X = 100 and centroidX = 40, the max extent is 60 and the min extent
            // is 40.
            result[StringTable.ExtentMaxXKey()] = max.X - centroidX;
            result[StringTable.ExtentMinXKey()] = centroidX - min.X;
            result[StringTable.ExtentMaxYKey()] = max.Y - centroidY;
            result[StringTable.ExtentMinYKey()] = centroidY - min.Y;
            // The elastic modulus divides the second moment by the larger of the two edge
            // distances. With I = 1200 and extents of 60 and 40, it gives 1200 / 60 = 20.
            result[StringTable.ElasticModulusXKey()] = (double)result[StringTable.SecondMomentXKey()] / Math.Max((double)result[StringTable.ExtentMaxXKey()], (double)result[StringTable.ExtentMinXKey()]);
            result[StringTable.ElasticModulusYKey()] = (double)result[StringTable.SecondMomentYKey()] / Math.Max((double)result[StringTable.ExtentMaxYKey()], (double)result[StringTable.ExtentMinYKey()]);
            // The shear factors come from DynamicBindingHelpers.ComputeSlope, applied to each
            // profile with the second moment and centroid of the same direction.
            result[StringTable.ShearFactorXKey()] = DynamicBindingHelpers.ComputeSlope(profileX, (double)result[StringTable.SecondMomentXKey()], centroidX);
            result[StringTable.ShearFactorYKey()] = DynamicBindingHelpers.ComputeSlope(profileY, (double)result[StringTable.SecondMomentYKey()], centroidY);

            return result;
        }

        /// <summary>
        /// Returns a copy of the section moved so that its centroid sits at the origin, paired with
        /// its properties. A null section gives a pair with both members null. The precision
        /// argument is passed on as the step of ComputeDirectionalMetrics, and shear factors are
        /// computed.
        /// </summary>
        public static PairHolder<INodeInfo, Dictionary<string, double>> ComputeSectionProperties(INodeInfo section, double precision = 1e-06)
        {
            if (ShapeExtensions.CheckNullSection(section, StringTable.Text010(), StringTable.SectionPropertiesName()))
            {
                return new PairHolder<INodeInfo, Dictionary<string, double>>() { First = null, Second = null };
            }

            Dictionary<string, double> properties = ComputeDirectionalMetrics(section.Links.ToList<Curve2>(), precision, true);
            // The shift is the negated centroid; for example, a centroid of (40, 25) gives (-40,
            // -25, 0). The centroid entries are then set to 0 to match the moved copy, while the
            // extents and moments, already measured from the centroid, stay valid.
            Vector3 shift = new Vector3() { X = -properties[StringTable.CentroidXKey()], Y = -properties[StringTable.CentroidYKey()], Z = 0 };
            properties[StringTable.CentroidXKey()] = 0;
            properties[StringTable.CentroidYKey()] = 0;

            return new PairHolder<INodeInfo, Dictionary<string, double>>()
            {
                First = TranslateSection(section, shift),
                Second = properties
            };
        }

        /// <summary>
        /// Deep-clones the section first so the caller's curves are not moved, then translates each
        /// curve of the clone in place.
        /// </summary>
        private static INodeInfo TranslateSection(INodeInfo section, Vector3 shift)
        {
            INodeInfo result = Cloner.DeepClone<INodeInfo>(section);
            foreach (Curve2 curve in result.Links)
            {
                TranslateCurve(curve, shift);
            }
            return result;
        }

        /// <summary>
        /// Dispatches on the runtime curve type and moves the point that defines each shape: both
        /// ends of a segment, the arc's Frame.Rotation (which SplitAtX also reads as the arc
        /// centre), the circle origin or the ellipse centre. Composite curves recurse into their
        /// parts, so nested composites are handled to any depth.
        /// </summary>
        private static void TranslateCurve(Curve2 curve, Vector3 shift)
        {
            if (curve is LineSegment)
            {
                LineSegment segment = curve as LineSegment;
                segment.First = GeometryExtensions2.TranslateBy(segment.First, shift);
                segment.Second = GeometryExtensions2.TranslateBy(segment.Second, shift);
            }
            else if (curve is CircularArc)
            {
                CircularArc arc = curve as CircularArc;
                arc.Frame.Rotation = GeometryExtensions2.TranslateBy(arc.Frame.Rotation, shift);
            }
            else if (curve is Circle)
            {
                Circle circle = curve as Circle;
                circle.Origin = GeometryExtensions2.TranslateBy(circle.Origin, shift);
            }
            else if (curve is Ellipse2)
            {
                Ellipse2 ellipse = curve as Ellipse2;
                ellipse.Center = GeometryExtensions2.TranslateBy(ellipse.Center, shift);
            }
            else if (curve is CompositeCurve)
            {
                CompositeCurve composite = curve as CompositeCurve;
                foreach (Curve2 part in composite.Curves)
                {
                    TranslateCurve(part, shift);
                }
            }
            else
            {
                List<Vector3D> points = GeometryExtensions3.AsPointList(curve);
                for (int i = 0; i < points.Count; i++)
                {
                    points[i] = GeometryExtensions2.TranslateBy(points[i], shift);
                }
            }
        }

        /// <summary>
        /// Builds the zero result for null or empty input. It has the same 19 property keys as
        /// ComputeSectionProperties, each holding a boxed 0d so that callers unboxing to double
        /// succeed, but it has no profile entries.
        /// </summary>
        private static Dictionary<string, object> poorResult()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result[StringTable.AreaKey()] = 0d;
            result[StringTable.CentroidYKey()] = 0d;
            result[StringTable.CentroidXKey()] = 0d;
            result[StringTable.WidthKey()] = 0d;
            result[StringTable.HeightKey()] = 0d;
            result[StringTable.SecondMomentYKey()] = 0d;
            result[StringTable.SecondMomentXKey()] = 0d;
            result[StringTable.PlasticModulusYKey()] = 0d;
            result[StringTable.PlasticModulusXKey()] = 0d;
            result[StringTable.GyrationRadiusYKey()] = 0d;
            result[StringTable.GyrationRadiusXKey()] = 0d;
            result[StringTable.ExtentMaxXKey()] = 0d;
            result[StringTable.ExtentMinXKey()] = 0d;
            result[StringTable.ExtentMaxYKey()] = 0d;
            result[StringTable.ExtentMinYKey()] = 0d;
            result[StringTable.ElasticModulusXKey()] = 0d;
            result[StringTable.ElasticModulusYKey()] = 0d;
            result[StringTable.ShearFactorXKey()] = 0d;
            result[StringTable.ShearFactorYKey()] = 0d;

            return result;
        }

        /// <summary>
        /// Integrates the section exactly from its boundary loops and returns every property as a
        /// double. Order matters throughout: loops are oriented by nesting before the area is
        /// summed, centroids are found before the loops and contours are shifted, and the shifted
        /// contours feed the plastic moduli and shear factors. An empty list yields all 19 keys set
        /// to zero. step controls the polyline sampling of the loops, and computeShear set to false
        /// skips the shear calculation.
        /// </summary>
        public static Dictionary<string, double> ComputeDirectionalMetrics(List<Curve2> curves, double step = 0.04, bool computeShear = true)
        {
            Dictionary<string, double> result = new Dictionary<string, double>();

            if (curves.Count == 0)
            {
                result[StringTable.AreaKey()] = 0;
                result[StringTable.CentroidYKey()] = 0;
                result[StringTable.CentroidXKey()] = 0;
                result[StringTable.WidthKey()] = 0;
                result[StringTable.HeightKey()] = 0;
                result[StringTable.SecondMomentYKey()] = 0;
                result[StringTable.SecondMomentXKey()] = 0;
                result[StringTable.PlasticModulusYKey()] = 0;
                result[StringTable.PlasticModulusXKey()] = 0;
                result[StringTable.GyrationRadiusYKey()] = 0;
                result[StringTable.GyrationRadiusXKey()] = 0;
                result[StringTable.ExtentMaxXKey()] = 0;
                result[StringTable.ExtentMinXKey()] = 0;
                result[StringTable.ExtentMaxYKey()] = 0;
                result[StringTable.ExtentMinYKey()] = 0;
                result[StringTable.ElasticModulusXKey()] = 0;
                result[StringTable.ElasticModulusYKey()] = 0;
                result[StringTable.ShearFactorXKey()] = 0;
                result[StringTable.ShearFactorYKey()] = 0;

                return result;
            }

            // Joins the input curves into closed chains within 1e-6. A chain that still does not
            // close is only logged, and processing continues with it.
            List<CompositeCurve> loops = GeometryExtensions.MergeCloseChains(curves, 1e-06);

            foreach (CompositeCurve variable in loops)
            {
                if (!GeometryExtensions3.IsClosed2(variable, 1e-06)) Logger.Error(variable.ToString() + StringTable.NotClosedMessage());
            }

            // inDict_ptr counts, for each loop, how many other loops contain the point that
            // GetValue gives for it. For example, an outer boundary with one hole gives counts [0,
            // 1], and a loop inside that hole gives 2.
            int[] inDict_ptr = new int[loops.Count];

            if (loops.Count > 1)
            {
                for (int i = 0; i < loops.Count; i++)
                {
                    for (int i2 = 0; i2 < loops.Count; i2++)
                    {
                        if (i != i2)
                        {
                            if (GeometryExtensions3.IsWithinRegion(loops[i], new List<Vector3D>() { GeometryExtensions3.GetValue(loops[i2]) }, true, 1e-06))
                            {
                                inDict_ptr[i2]++;
                            }
                        }
                    }
                }
            }

            // True when more than one loop lies inside no other loop, that is, when there are
            // several separate outermost loops. This flag is used only to skip the shear factors.
            bool sectionHasHoles = inDict_ptr.Where(x => x == 0).Count() > 1;

            // Each nesting depth becomes a sign: an even depth gives +1 and an odd depth gives -1.
            // The depth counts are lost after this step.
            for (int i = 0; i < inDict_ptr.Length; i++)
            {
                if (inDict_ptr[i] % 2 == 0) inDict_ptr[i] = 1;
                else inDict_ptr[i] = -1;
            }

            double area = 0;

            for (int i = 0; i < loops.Count; i++)
            {
                // IntegrateMoment with order 0 gives the loop's signed area. The XOR reverses a
                // loop whose sign does not match its role, so +1 loops end with positive area and
                // -1 loops with negative area; the later per-loop moment sums then subtract holes
                // automatically. For example, an outer loop of 100 and a hole of 20 give an area
                // of 80.
                double loop_area_temp = GeometryExtensions.IntegrateMoment(loops[i], 0, 1e-06);

                if (loop_area_temp < 0 ^ inDict_ptr[i] == -1)
                {
                    loops[i] = GeometryExtensions2.Reverse(loops[i]);
                }

                area += Math.Abs(loop_area_temp) * inDict_ptr[i];
            }

            // The bounds are taken from the merged loops, and the larger of width and height is
            // passed to ToPolyline below.
            BoundingBox rectangle = GeometryExtensions3.BoundsOfBoxes(loops.Select(loop => GeometryExtensions3.DynamicBounds(loop)).ToList());

            Vector3D min = rectangle.Min;
            Vector3D max = rectangle.Max;

            double width = max.X - min.X;
            double height = max.Y - min.Y;

            List<Polyline> loops_t_u = new List<Polyline>();
            for (int j = 0; j < loops.Count; j++)
            {
                // Each loop is sampled into a polyline using step. The merged contour2t_u is built
                // before the rotation below, so it keeps the original orientation.
                loops_t_u.Add(GeometryExtensions.ToPolyline(loops[j], step, 0.0025, 200, Math.Max(height, width)));
            }

            Polyline contour2t_u = GeometryExtensions.MergeShapes(loops_t_u, 1e-09);

            List<CompositeCurve> loops_t_psi = new List<CompositeCurve>();
            for (int j = 0; j < loops.Count; j++)
            {
                // Rotating by -π/2 about Z through the origin maps (x, y) to (y, -x), so the
                // original Y becomes the new X and every X-based integral on the rotated copies
                // yields the Y-direction value. loops_t_u is overwritten in place here, which is
                // why contour2t_u had to be merged first.
                loops_t_psi.Add(GeometryExtensions2.RotateAroundAxis(loops[j], Vector3D.Zero, Vector3.UnitZ, -Math.PI / 2));
                loops_t_u[j] = GeometryExtensions2.RotateAroundAxis(loops_t_u[j], Vector3D.Zero, Vector3.UnitZ, -Math.PI / 2);
            }

            Polyline contour2t_psi = GeometryExtensions.MergeShapes(loops_t_u, 1e-09);

            // The order-1 moment divided by the area gives the centroid along X; applied to the
            // rotated loops, it gives centroidY. Both are computed before any loop is shifted
            // below.
            double centroidY = loops_t_psi.Sum(loop => GeometryExtensions.IntegrateMoment(loop, 1, 1e-06)) / area;

            double centroidX = loops.Sum(loop => GeometryExtensions.IntegrateMoment(loop, 1, 1e-06)) / area;

            double secondMomentX = 0; double secondMomentY = 0;
            for (int j = 0; j < loops.Count; j++)
            {
                // Each loop is shifted by minus its centroid along X before the order-2 integral,
                // so the second moments are about the centroidal axes. The rotated loops are
                // shifted by centroidY because their X is the original Y.
                loops[j] = GeometryExtensions2.Translate(loops[j], new Vector3() { X = -centroidX });
                secondMomentX += GeometryExtensions.IntegrateMoment(loops[j], 2, 1e-06);

                loops_t_psi[j] = GeometryExtensions2.Translate(loops_t_psi[j], new Vector3() { X = -centroidY });
                secondMomentY += GeometryExtensions.IntegrateMoment(loops_t_psi[j], 2, 1e-06);
            }

            // The merged contours get the same shifts, so the plastic moduli and shear factors are
            // measured in centroidal coordinates.
            contour2t_u = GeometryExtensions2.Translate(contour2t_u, new Vector3() { X = -centroidX });
            contour2t_psi = GeometryExtensions2.Translate(contour2t_psi, new Vector3() { X = -centroidY });

            result[StringTable.AreaKey()] = area;
            result[StringTable.CentroidYKey()] = centroidY;
            result[StringTable.CentroidXKey()] = centroidX;
            result[StringTable.WidthKey()] = width;
            result[StringTable.HeightKey()] = height;
            result[StringTable.SecondMomentYKey()] = secondMomentY;
            result[StringTable.SecondMomentXKey()] = secondMomentX;
            // The net area is passed in so that ComputeMomentArea does not re-sum the loops. The Y
            // value uses the rotated contour and rotated loops.
            result[StringTable.PlasticModulusYKey()] = ComputeMomentArea(contour2t_psi, loops_t_psi, area);
            result[StringTable.PlasticModulusXKey()] = ComputeMomentArea(contour2t_u, loops, area);
            result[StringTable.GyrationRadiusYKey()] = Math.Sqrt(result[StringTable.SecondMomentYKey()] / area);
            result[StringTable.GyrationRadiusXKey()] = Math.Sqrt(result[StringTable.SecondMomentXKey()] / area);
            result[StringTable.ExtentMaxXKey()] = max.X - centroidX;
            result[StringTable.ExtentMinXKey()] = centroidX - min.X;
            result[StringTable.ExtentMaxYKey()] = max.Y - centroidY;
            result[StringTable.ExtentMinYKey()] = centroidY - min.Y;
            // Uses the same rule as ComputeSectionProperties: the second moment divided by the
            // larger of the two edge distances.
            result[StringTable.ElasticModulusXKey()] = result[StringTable.SecondMomentXKey()] / Math.Max(result[StringTable.ExtentMaxXKey()], result[StringTable.ExtentMinXKey()]);
            result[StringTable.ElasticModulusYKey()] = result[StringTable.SecondMomentYKey()] / Math.Max(result[StringTable.ExtentMaxYKey()], result[StringTable.ExtentMinYKey()]);

            if (computeShear)
            {
                // Shear factors are computed only when there is at most one outermost loop.
                // Otherwise a warning is logged and both factors are zero, as they also are when
                // computeShear is false.
                if (sectionHasHoles)
                {
                    Logger.Warning(StringTable.SectionHasHolesMessage());
                    result[StringTable.ShearFactorXKey()] = 0;
                    result[StringTable.ShearFactorYKey()] = 0;
                }
                else
                {
                    result[StringTable.ShearFactorXKey()] = ComputeSectionModulus(contour2t_u, result[StringTable.SecondMomentXKey()], 1e-06);
                    result[StringTable.ShearFactorYKey()] = ComputeSectionModulus(contour2t_psi, result[StringTable.SecondMomentYKey()], 1e-06);
                }
            }
            else
            {
                result[StringTable.ShearFactorXKey()] = 0;
                result[StringTable.ShearFactorYKey()] = 0;
            }
            return result;
        }

        /// <summary>
        /// Clones the records and gives each clone a schedule, leaving the input list unchanged.
        /// Returns null when any record or the schedule fails validation, or when partitioning
        /// fails.
        /// </summary>
        public static List<DataRecord> ResolveGroups(List<DataRecord> records, IAnalysisRecord schedule)
        {
            if (records.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.ResolveGroupsName()))
                || DynamicBindingHelpers.Validate((IAnalysisMetrics)schedule, StringTable.Text010(), StringTable.ResolveGroupsName()))
                return null;

            List<DataRecord> result = Cloner.DeepClone<List<DataRecord>>(records);

            // A schedule whose Result is not an IndexedLookupSet is logged as an error, but every
            // clone still receives the original schedule, and the clones are returned.
            if (!(schedule.Result is IndexedLookupSet))
            {
                Logger.Error(StringTable.NotPartitionedMessage());

                foreach (DataRecord record in result)
                {
                    record.Schedule = schedule;
                }
            }
            else
            {
                // The private overload returns one partition per record, in record order, so
                // schedules[i] belongs to result[i]. Each new schedule takes the original name
                // plus IndexSeparator and its index; for example, a schedule named S gives S, the
                // separator and 0 for the first record.
                List<IndexedLookupSet> partitions = ResolveGroups(records, schedule.Result as IndexedLookupSet);

                if (partitions == null) return null;

                List<IAnalysisRecord> schedules = partitions.Select(partition => ModelFactory.CreateSectionByKind(partition, schedule.Baseline, StringTable.Text010())).ToList();

                for (int i = 0; i < schedules.Count; i++)
                {
                    schedules[i].Name = schedule.Name + StringTable.IndexSeparator() + i.ToString();
                    result[i].Schedule = schedules[i];
                }
            }

            return result;
        }

        /// <summary>
        /// Cuts an indexed lookup set into one interpolated section per record. The records must
        /// form a single chain and already be listed in order along it; mixed kinds, several chains
        /// or a different order each log an error and return null. Each record's end sources are
        /// projected to positions on the chain and mixed with the lookup keys.
        /// </summary>
        private static List<IndexedLookupSet> ResolveGroups(List<DataRecord> records, IndexedLookupSet lookupSet)
        {
            // Every lookup entry must share the Kind of the first entry.
            if (lookupSet.Lookup.Values.Any(x => x.Kind != lookupSet.Lookup.Values.First().Kind))
            {
                Logger.Error(StringTable.MixedKindsMessage());
                return null;
            }

            List<LineSegment> segments = records.Select(item => DynamicBindingHelpers.GetEndpointPair(item)).ToList();

            List<Polyline> contourInter = GeometryExtensions.MergeChains(segments, 1e-06);

            if (GeometryExtensions.MergeChains(segments, 1e-06).Count > 1)
            {
                Logger.Error(StringTable.NotSingleChainMessage());
                return null;
            }

            Polyline contour = contourInter[0];

            // The midpoints at parameter 0.5 are reordered along the contour. If that order
            // differs from the input order, the records are not in chain order.
            List<Vector3D> midpoints = segments.Select(item => GeometryExtensions3.PointAtParameter(item, 0.5)).ToList();

            List<Vector3D> orderedMidpoints = GeometryExtensions.ChainAlongShape(midpoints, contour, 1e-06, 1e-06);

            if (!midpoints.SequenceEqual(orderedMidpoints))
            {
                Logger.Error(StringTable.OrderMismatchMessage());
                return null;
            }

            // variations holds every lookup key. Each record works on its own copy with its two
            // projected positions added.
            List<double> variations = new List<double>(lookupSet.Lookup.Keys);

            List<IndexedLookupSet> result = new List<IndexedLookupSet>();

            foreach (DataRecord record in records)
            {
                // These are the positions of the record's two end sources projected onto the
                // contour. If X1 lies past X2, the loop below adds no points.
                double X1 = GeometryExtensions3.ProjectOntoPolygon(contour, record.PrimaryKey.Source, 1e-06);
                double X2 = GeometryExtensions3.ProjectOntoPolygon(contour, record.SecondaryKey.Source, 1e-06);

                List<double> variations_part = new List<double>(variations);

                // Adding the projections and sorting gives the points this record covers. For
                // example, keys [0, 0.5, 1] with X1 = 0.2 and X2 = 0.7 give [0, 0.2, 0.5, 0.7, 1],
                // with index0 = 1 and index1 = 3.
                if (!variations_part.Contains(X1)) variations_part.Add(X1);
                if (!variations_part.Contains(X2)) variations_part.Add(X2);
                variations_part.Sort();

                int index0 = variations_part.IndexOf(X1);
                int index1 = variations_part.IndexOf(X2);

                List<INodeInfo> extremes = new List<INodeInfo>();
                List<double> xPoints = new List<double>();
                List<int> storeys_of_partition = GetStoreyIndices(lookupSet, variations_part);
                // Each point from index0 to index1 becomes one node. A point that is a lookup key
                // takes its stored value (0 and 1 are read directly); any other point is blended
                // from neighbouring keys.
                for (int i = index0; i < index1 + 1; i++)
                {
                    double current_point = variations_part[i];
                    INodeInfo current_extreme;

                    if (current_point == 0)
                    {
                        lookupSet.Lookup.TryGetValue(0, out current_extreme);
                    }
                    else if (current_point == 1)
                    {
                        lookupSet.Lookup.TryGetValue(1, out current_extreme);
                    }
                    else if (lookupSet.Lookup.ContainsKey(current_point))
                    {
                        lookupSet.Lookup.TryGetValue(current_point, out current_extreme);
                    }
                    else
                    {
                        // The neighbours are the nearest lookup keys on each side. When the
                        // adjacent point is the record's other projection, TryGetValue leaves null
                        // and the point one further out is used. In the example above, 0.2 blends
                        // 0 and 0.5 with a = 0.4; with keys [0, 1] and projections 0.2 and 0.7,
                        // the point 0.7 skips 0.2 and blends 0 and 1 with a = 0.7.
                        INodeInfo Ra0, Ra1;
                        double X0 = variations_part[i - 1];
                        lookupSet.Lookup.TryGetValue(X0, out Ra0);
                        if (Ra0 == null)
                        {
                            lookupSet.Lookup.TryGetValue(variations_part[i - 2], out Ra0);
                            X0 = variations_part[i - 2];
                        }
                        double X21 = variations_part[i + 1];
                        lookupSet.Lookup.TryGetValue(X21, out Ra1);
                        if (Ra1 == null)
                        {
                            lookupSet.Lookup.TryGetValue(variations_part[i + 2], out Ra1);
                            X21 = variations_part[i + 2];
                        }

                        double a = (current_point - X0) / (X21 - X0);

                        // The storey index is clamped to the last entry of storeys_of_partition
                        // when i runs past its end.
                        int cur_store = Math.Min(i, storeys_of_partition.Count - 1);
                        int cur_store_idx = storeys_of_partition[cur_store];
                        current_extreme = ProfileExtensions.BlendDynamic(Ra0, Ra1, a, cur_store_idx, 0, 1);
                    }

                    extremes.Add(current_extreme);
                    xPoints.Add(current_point);
                }

                // The storey range starts at index0. A single span (or index1 = 1) takes one
                // storey; otherwise index1 - index0 storeys are taken. For example, index0 = 1 and
                // index1 = 3 take storeys 1 and 2.
                if (index1 == 1 || index1 - index0 == 1) result.Add(SectionFactory.CreateInterpolatedSection(xPoints, extremes, storeys_of_partition.GetRange(index0, 1)));

                else result.Add(SectionFactory.CreateInterpolatedSection(xPoints, extremes, storeys_of_partition.GetRange(index0, index1 - index0)));
            }

            return result;
        }

        /// <summary>
        /// Returns the angle of direction about axis, measured in the plane normal to axis from a
        /// reference vector. Null vectors give NaN. Both vectors are normalised first, so their
        /// lengths do not matter.
        /// </summary>
        public static double ComputeAlignmentFactor(this Vector3 axis, Vector3 direction)
        {
            if (direction == null || axis == null)
            {
                Logger.Error(StringTable.NullVectorsMessage());
                return double.NaN;
            }

            direction = GeometryExtensions2.Normalize(direction);
            axis = GeometryExtensions2.Normalize(axis);

            double precise = GeometryExtensions3.Dot(axis, direction);

            // A dot product within 1e-6 of 1 means the unit vectors coincide, leaving no in-plane
            // direction to measure, so NaN is returned.
            if (Math.Abs(1 - precise) < 1e-6)
            {
                Logger.Error(StringTable.ParallelVectorsMessage());
                return double.NaN;
            }

            // A direction that is not perpendicular to axis triggers a warning and is projected
            // onto the plane whose normal is axis, so only its in-plane part is measured.
            if (Math.Abs(precise) > 1e-6)
            {
                Logger.Warning(StringTable.NotPerpendicularMessage());
                direction = GeometryExtensions2.ProjectVectorOntoPlane(direction, new Pose() { Normal = axis });
            }

            Vector3 reference;
            // The reference is UnitX when CompareDirection of axis with UnitX returns 0. Otherwise
            // it is UnitY × axis; for example, axis UnitZ gives (0,1,0) × (0,0,1) = (1,0,0).
            if (GeometryExtensions3.CompareDirection(axis, Vector3.UnitX, 1e-6) == 0)
            {
                reference = Vector3.UnitX;
            }
            else
            {
                reference = GeometryExtensions3.Cross(Vector3.UnitY, axis);
            }

            return GeometryExtensions3.PlaneRelativeAngle(reference, direction, new Pose() { Normal = axis });
        }

        /// <summary>
        /// Computes the plastic modulus about the vertical line that halves the contour's area.
        /// Without curves, the contour itself is split, and totalArea defaults to the contour's
        /// area or to the sum of the curves' areas. A null contour, or a failed neutral-axis
        /// search, returns 0.
        /// </summary>
        public static double ComputeMomentArea(this Polyline contour, IEnumerable<Curve2> curves = null, double totalArea = double.NaN)
        {
            if (GeometryExtensions3.ReportIfNull(contour, StringTable.Text010(), StringTable.MomentAreaName())) return 0;

            // area_second_mom holds the order-0 integral, the contour's area. Half of it is the
            // target passed to FindNeutralAxis.
            double area_second_mom = GeometryExtensions.IntegrateMoment(contour, 0, 1e-06);

            if (curves == null)
            {
                curves = new List<Curve2>() { contour };
                if (double.IsNaN(totalArea)) totalArea = area_second_mom;
            }
            else if (double.IsNaN(totalArea))
            {
                totalArea = curves.Sum(curve => GeometryExtensions.IntegrateMoment(curve, 0, 1e-06));
            }

            double h = totalArea * 0.5;

            double i = FindNeutralAxis(contour, area_second_mom * 0.5);

            if (double.IsNaN(i))
            {
                Logger.Error(StringTable.NeutralAxisNotFoundMessage());
                return 0;
            }

            // Every curve is split at x = i. Each piece is assigned to a side by the X of its
            // midpoint, closed with CloseOnAxis and integrated: left pieces subtract their first
            // moment, right pieces add their first moment, area (l) and rise. When both halves
            // hold equal area, the right first moment minus the left one equals ∫|x − i| dA,
            // because the i terms cancel.
            List<Curve2> j = SplitAllAtX(curves, i, 1E-06).ToList();
            double k = 0;
            double l = 0;
            double rise;
            double totalRise = 0;

            foreach (Curve2 variable in j)
            {
                if (GeometryExtensions3.PointAt(variable, 0.5).X < i)
                    k -= GeometryExtensions.IntegrateMoment(CloseOnAxis(variable, out rise, 1E-06), 1, 1e-06);
                else
                {
                    Curve2 closed = CloseOnAxis(variable, out rise, 1E-06);
                    l += GeometryExtensions.IntegrateMoment(closed, 0, 1e-06);
                    k += GeometryExtensions.IntegrateMoment(closed, 1, 1e-06);
                    totalRise += rise;
                }
            }

            // When the right-hand area l differs from half the total by a relative amount over
            // 1e-6, the shortfall is spread over totalRise as a width m, and k is corrected by
            // twice n. For example, h = 50, l = 48, totalRise = 10 and i = 5 give m = 0.2 and n =
            // 3·10·(4.8² − 25)/6 = −9.8, so k grows by 19.6.
            if (Math.Abs(1 - h / l) > 1E-06)
            {
                double m = (h - l) / totalRise;
                double n = 3 * totalRise * (Math.Pow(i - m, 2) - Math.Pow(i, 2)) / 6;
                k -= 2 * n;
            }

            return Math.Abs(k);
        }

        /// <summary>
        /// Computes a band-based plastic modulus. It finds where the cumulative band area reaches
        /// half of area, then returns, for each side, that side's area times the distance from its
        /// centroid to the split. Bands are sorted by Offset first; Scale × Tolerance is taken as a
        /// band's area, and Tolerance as its length along the axis.
        /// </summary>
        public static double ComputeMomentArea(List<CurveSettings> bands, double area, double from, double to)
        {
            double accumulated = 0;
            bands = bands.OrderBy(band => band.Offset).ToList();

            double xCenterNew = 0;

            for (int i = 0; i < bands.Count; i++)
            {
                CurveSettings band = bands[i];
                double tmp = band.Scale * band.Tolerance;

                if (accumulated + tmp < area / 2)
                {
                    accumulated += tmp;
                }
                else
                {
                    // The split lies in band i: it starts half a band past the previous band's
                    // Offset and advances by the fraction of band i's area still needed. For
                    // example, three bands of area 10 at offsets 0, 1 and 2 with Tolerance 1 and
                    // area 30 give 0 + 0.5 + (5 / 10) · 1 = 1.0. If no band reaches half the area,
                    // the split stays at 0.
                    xCenterNew = bands[i - 1].Offset + bands[i - 1].Tolerance / 2;
                    var ostatok = area / 2 - accumulated;
                    var part = ostatok / tmp;
                    xCenterNew += part * band.Tolerance;
                    break;
                }
            }

            double t0 = 0;
            double t1 = 0;

            // Each side is integrated from its bound to the split, which gives its area and,
            // through ref, its centroid.
            double i0 = GeometryExtensions3.IntegrateBandsWithCentroid(bands, 1, from, xCenterNew, ref t0);
            double i1 = GeometryExtensions3.IntegrateBandsWithCentroid(bands, 1, to, xCenterNew, ref t1);
            return i0 * Math.Abs(t0 - xCenterNew) + i1 * Math.Abs(t1 - xCenterNew);
        }

        /// <summary>
        /// Closes a curve with a straight segment from its EndPoint back to its GetValue point and
        /// reports that segment's Y change as rise. For pieces whose ends both lie on the split
        /// line, the segment runs along that line. A curve already closed within precision comes
        /// back as a deep clone with rise 0.
        /// </summary>
        private static Curve2 CloseOnAxis(this Curve2 curve, out double rise, double precision = 1e-06)
        {
            Vector3D point = GeometryExtensions3.GetValue(curve);
            Vector3D startPoint = GeometryExtensions3.EndPoint(curve);

            if (GeometryExtensions3.DistanceSquared(point, startPoint) > precision * precision)
            {
                rise = startPoint.Y - point.Y;

                return new CompositeCurve()
                {
                    Curves = new List<Curve2>
                    {
                        curve,
                        new LineSegment()
                        {
                            First = startPoint,
                            Second = point
                        }
                    }
                };
            }
            else
            {
                rise = 0;
                return Cloner.DeepClone<Curve2>(curve);
            }
        }

        /// <summary>
        /// Walks the segments up to the second-last corner, summing each segment's order-0
        /// contribution in A, to find the X where the running area reaches target. A segment is
        /// chosen once adding it plus the drop from its end to y = 0 (closingMoment) would reach
        /// target. Returns NaN when target is never reached, or when zero or two roots fall within
        /// the chosen segment.
        /// </summary>
        private static double FindNeutralAxis(this Polyline polyline, double target)
        {
            double A = 0;

            for (int i = 0; i < polyline.Corners.Count - 2; i++)
            {
                Vector3D B0 = polyline.Corners[i];
                Vector3D B1 = polyline.Corners[i + 1];

                double segmentMoment = GeometryExtensions.SegmentMoment(B0, B1, 0, 1E-06);
                double closingMoment = GeometryExtensions.SegmentMoment(B1, new Vector3D() { X = B1.X }, 0, 1E-06);

                if (A + segmentMoment + closingMoment < target)
                {
                    A += segmentMoment;
                }
                else
                {
                    double x0 = B0.X;
                    double x1 = B1.X;
                    double x = x1 - x0;

                    // A vertical segment cannot be parametrised by x, so its X is returned
                    // directly.
                    if (Math.Abs(x) < 1E-06) return x0;

                    double y0 = B0.Y;
                    double y1 = B1.Y;
                    double y = y1 - y0;

                    if (Math.Abs(y) < 1E-06) return (target - A) / -y0;

                    // Along a straight edge, the area swept up to x is quadratic in x. a, b and c
                    // are its coefficients, with A and target moved into c. Both roots are tested
                    // against the segment's X range widened by 1e-9.
                    double a = -y / (2 * x);
                    double b = (y * x0 - y0 * x) / x;
                    double c = -Math.Pow(x0, 2) * y / (2 * x) - (target - A);

                    double D = Math.Sqrt(Math.Pow(b, 2) - 4 * a * c);
                    double temp_x1 = (-b + D) / (2 * a);
                    double temp_x2 = (-b - D) / (2 * a);

                    bool isInsideSection1 = temp_x1 >= x0 - 1e-09 && temp_x1 < x1 + 1e-09;
                    bool isInsideSection2 = temp_x2 >= x0 - 1e-09 && temp_x2 < x1 + 1e-09;

                    if (isInsideSection1 & isInsideSection2)
                    {
                        Logger.Warning(StringTable.BothRootsMessage() + temp_x1.ToString() + StringTable.SecondRootLabel() + temp_x2.ToString());
                        return double.NaN;
                    }

                    if (isInsideSection1) return temp_x1;

                    if (isInsideSection2) return temp_x2;

                    Logger.Warning(string.Format(StringTable.NoRootFormat(), temp_x1, temp_x2));
                    return double.NaN;
                }
            }

            return double.NaN;
        }

        /// <summary>
        /// Casting to dynamic sends each curve to the SplitAtX overload matching its runtime type.
        /// A type without its own overload falls to the Curve2 overload, which throws
        /// NotSupportedException.
        /// </summary>
        private static IEnumerable<Curve2> SplitAllAtX(IEnumerable<Curve2> curves, double x, double precision = 1E-06)
        {
            List<Curve2> result = new List<Curve2>();

            foreach (Curve2 variable in curves)
            {
                result.AddRange(SplitAtX((dynamic)variable, x, precision));
            }

            return result;
        }

        /// <summary>
        /// A composite that holds only one circle is split as that circle. Otherwise every
        /// component is split, and the pieces are regrouped at the line with twice the precision.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(CompositeCurve composite, double x, double precision = 1e-06)
        {
            if (composite.Curves.Count == 1 && composite.Curves[0] is Circle)
                return SplitAtX(composite.Curves[0] as Circle, x, precision);

            List<Curve2> result = SplitComponentsAtX(composite, x, precision).ToList();
            result = RegroupAtX(result, x, precision * 2).ToList();

            // For a closed composite whose first point is off the line, the first and last pieces
            // are halves of one piece broken at the seam, so they are joined. For example, [A, B,
            // C] becomes [A, B, C, C+A]; removing index Count − 2 and then index 0 leaves [B,
            // C+A].
            if (result.Count > 1 && GeometryExtensions3.IsClosed2(composite, 1e-06) && Math.Abs(GeometryExtensions3.FirstAvailableValue(composite).X - x) > precision * 2)
            {
                result.Add(new CompositeCurve()
                {
                    Curves = GeometryExtensions3.ExpandInstrument(result.Last()).Concat(GeometryExtensions3.ExpandInstrument(result.First())).ToList()
                });
                result.RemoveAt(result.Count - 2);
                result.RemoveAt(0);
            }

            return result;
        }

        /// <summary>
        /// Collects components into a running composite. When a component splits, its first part
        /// closes the running composite, any middle parts are added on their own, and its last part
        /// starts the next composite. The composite still open at the end is added last.
        /// </summary>
        private static IEnumerable<Curve2> SplitComponentsAtX(CompositeCurve composite, double x, double precision = 1e-06)
        {
            List<Curve2> result = new List<Curve2>();
            List<Curve2> parts;
            CompositeCurve current = new CompositeCurve();

            for (int j = 0; j < composite.Curves.Count; j++)
            {
                // dynamic dispatch again picks the overload for the component's type. A line
                // segment yields at most two parts, a circle two and an arc up to three.
                parts = SplitAtX((dynamic)composite.Curves[j], x, precision);

                if (parts.Count > 1)
                {
                    current.Curves.Add(parts[0]);
                    result.Add(current);
                    if (parts.Count != 2) result.AddRange(parts.GetRange(1, parts.Count - 2));
                    current = new CompositeCurve();
                    current.Curves.Add(parts.Last());
                }
                else current.Curves.AddRange(parts);
            }

            result.Add(current);
            return result;
        }

        /// <summary>
        /// Flattens each piece into its components and cuts the chain after each component whose
        /// end X is within precision of x. Each run is merged back with MergeCloseChains, keeping
        /// its first chain.
        /// </summary>
        private static IEnumerable<Curve2> RegroupAtX(IEnumerable<Curve2> curves, double x, double precision = 1e-06)
        {
            List<CompositeCurve> result = new List<CompositeCurve>();

            foreach (Curve2 curve in curves)
            {
                List<Curve2> parts = GeometryExtensions3.ExpandInstrument(curve).ToList();
                List<Curve2> chain = new List<Curve2>();

                for (int l = 0; l < parts.Count; l++)
                {
                    chain.Add(parts[l]);

                    if (Math.Abs(GeometryExtensions3.EndPoint(parts[l]).X - x) < precision)
                    {
                        result.Add(GeometryExtensions.MergeCloseChains(chain, 1e-06)[0]);
                        chain = new List<Curve2>();
                    }
                }

                if (chain.Count != 0) result.Add(GeometryExtensions.MergeCloseChains(chain, 1e-06)[0]);
            }

            return result;
        }

        /// <summary>
        /// A polyline is turned into a composite of its segments via ToPeriods and is then split
        /// like any composite.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(Polyline polyline, double x, double precision = 1e-06)
        {
            return SplitAtX(new CompositeCurve()
            {
                Curves = GeometryExtensions3.ToPeriods(polyline).Cast<Curve2>().ToList()
            }, x, precision);
        }

        /// <summary>
        /// Splits an arc when CrossesX reports a crossing; otherwise the arc is returned as a
        /// clone. The full circle is split first, and the code treats result[1] as the half on the
        /// X &gt; x side and result[0] as the other half. The arc is then rebuilt from its own
        /// start and end angles and the cut angles of those halves, adding 2π where needed so that
        /// each piece ends after it starts.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(CircularArc arc, double x, double precision = 1e-06)
        {
            List<Curve2> result = new List<Curve2>();

            if (CrossesX(arc, x, precision))
            {
                Vector3D center = arc.Frame.Rotation;
                result.AddRange(SplitAtX(new Circle() { Origin = center, Angle = arc.Radius }, x, precision));

                Vector3D arcStart = GeometryExtensions3.PresentValue(arc);
                Vector3D arcEnd = GeometryExtensions3.EndPoint(arc);

                double startAngle = GeometryExtensions3.SignedVectorAngle(Vector3.UnitX, arcStart - center, Vector3.UnitZ);
                double endAngle = GeometryExtensions3.SignedVectorAngle(Vector3.UnitX, arcEnd - center, Vector3.UnitZ);
                bool reversed = false;

                // A negative Z in (start radius × tangent) means the arc runs clockwise. Start and
                // end are swapped so the rebuild below can assume counter-clockwise travel, and
                // the pieces are reversed back at the end.
                if (GeometryExtensions3.Cross(arcStart - center, GeometryExtensions3.Tangent2(arc)).Z < 0)
                {
                    double angle = startAngle;
                    startAngle = endAngle;
                    endAngle = angle;
                    Vector3D point = arcStart;
                    arcStart = arcEnd;
                    arcEnd = point;
                    reversed = true;
                }

                double fullTurn = 2 * Math.PI;

                // There are four cases, by the side of each end. When both ends are on the same
                // side, the arc crosses out and back, so it becomes three pieces with the
                // untouched opposite half in the middle. When the ends are on opposite sides, both
                // halves are dropped and two pieces meet at one cut.
                if (arcStart.X > x)
                {
                    CircularArc part = (CircularArc)result[1];
                    result.RemoveAt(1);

                    if (arcEnd.X > x)
                    {
                        result.Insert(0, GeometryFactory.CreateCircle(part.Frame, arc.Radius, startAngle, part.EndAngle < startAngle ? part.EndAngle + fullTurn : part.EndAngle));
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, part.StartAngle, endAngle < part.StartAngle ? endAngle + fullTurn : endAngle));
                    }
                    else
                    {
                        result.RemoveAt(0);
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, startAngle, part.EndAngle < startAngle ? part.EndAngle + fullTurn : part.EndAngle));
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, part.EndAngle, endAngle < part.EndAngle ? endAngle + fullTurn : endAngle));
                    }
                }
                else
                {
                    CircularArc part = (CircularArc)result[0];
                    result.RemoveAt(0);

                    if (arcEnd.X > x)
                    {
                        result.RemoveAt(0);
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, startAngle + fullTurn < part.EndAngle ? startAngle + fullTurn : startAngle, part.EndAngle));
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, part.EndAngle, endAngle < part.EndAngle ? endAngle + fullTurn : endAngle));
                    }
                    else
                    {
                        result.Insert(0, GeometryFactory.CreateCircle(part.Frame, arc.Radius, startAngle + fullTurn < part.EndAngle ? startAngle + fullTurn : startAngle, part.EndAngle));
                        result.Add(GeometryFactory.CreateCircle(part.Frame, arc.Radius, part.StartAngle, endAngle < part.StartAngle ? endAngle + fullTurn : endAngle));
                    }
                }

                // Reversing each piece and the list order restores the arc's original direction of
                // travel.
                if (reversed) result = result.Select(curve => GeometryExtensions2.ReverseAsSegment(curve)).Reverse().ToList();
            }
            else result.Add(Cloner.DeepClone<CircularArc>(arc));

            return result;
        }

        /// <summary>
        /// Splits a circle strictly crossed by the line into two arcs at the crossing angles;
        /// circle.Angle serves as the radius here. For x equal to the centre X, startAngle = π/2
        /// and endAngle = −π/2, which gives arcs from π/2 to 3π/2 and from −π/2 to π/2. When Axis
        /// has a negative Z, each arc is reversed; a circle that is not crossed is cloned.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(Circle circle, double x, double precision = 1e-06)
        {
            List<Curve2> result = new List<Curve2>();

            if (circle.Origin.X + circle.Angle > x && circle.Origin.X - circle.Angle < x)
            {
                Frame2 frame = new Frame2() { Rotation = circle.Origin };

                double startAngle = Math.Asin((circle.Origin.X - x) / circle.Angle) + Math.PI / 2;
                double endAngle = -startAngle;

                result.Add(GeometryFactory.CreateCircle(frame, circle.Angle, startAngle, endAngle + 2 * Math.PI));
                result.Add(GeometryFactory.CreateCircle(frame, circle.Angle, endAngle, startAngle));
                if (circle.Axis.Z < 0) result = result.Select(curve => GeometryExtensions2.ReverseAsSegment(curve)).ToList();
            }
            else result.Add(Cloner.DeepClone<Circle>(circle));

            return result;
        }

        /// <summary>
        /// Splits only when the two ends lie on opposite sides by more than precision. A segment
        /// that merely touches the line, or one for which InterpolateAtX returns null, comes back
        /// as a single clone. The two parts share the intersection point.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(LineSegment segment, double x, double precision = 1e-06)
        {
            List<Curve2> result = new List<Curve2>();

            if (!(segment.First.X < x - precision && segment.Second.X > x + precision || segment.First.X > x + precision && segment.Second.X < x - precision))
            {
                result.Add(Cloner.DeepClone<LineSegment>(segment));
                return result;
            }

            Vector3D intersection = GeometryExtensions3.InterpolateAtX(segment.First, segment.Second, x, 1e-9);

            if (intersection == null)
            {
                result.Add(Cloner.DeepClone<LineSegment>(segment));
                return result;
            }

            result.Add(new LineSegment()
            {
                First = segment.First,
                Second = intersection
            });

            result.Add(new LineSegment()
            {
                First = intersection,
                Second = segment.Second
            });

            return result;
        }

        /// <summary>
        /// Fallback for curve types that have no split overload of their own.
        /// </summary>
        private static IEnumerable<Curve2> SplitAtX(Curve2 curve, double x, double precision = 1e-06)
        {
            throw new NotSupportedException(StringTable.SplitNotSupportedMessage() + curve.GetType().Name + StringTable.Text166());
        }

        /// <summary>
        /// Tells whether an arc's X range extends beyond x by more than precision on both sides; a
        /// non-finite arc throws. The range starts from the X of the end points and is widened by
        /// the circle's X extremes inside the sweep. Along the arc, X = centre.X + cos θ·u.X + sin
        /// θ·v.X, where u is the start radius and v = axis × u, and its stationary angles are
        /// atan(v.X/u.X) plus multiples of π.
        /// </summary>
        private static bool CrossesX(this CircularArc arc, double x, double precision = 1e-06)
        {
            if (!GeometryExtensions3.IsFinite(arc, 1E-06))
                throw new Exception(StringTable.CachedString874());

            // Преобразую дугу в круг
            Circle circle = new Circle() { Origin = arc.Frame.Rotation, Axis = arc.Frame.AxisZ, Angle = arc.Radius };

            if (circle.Origin.X + circle.Angle < x - precision && circle.Origin.X - circle.Angle > x + precision)
            {
                return false;
            }

            Vector3D hArc0 = GeometryExtensions3.PresentValue(arc);

            Vector3D hArc1 = GeometryExtensions3.EndPoint(arc);

            double maxX, minX;

            if (hArc0.X > hArc1.X)
            {
                maxX = hArc0.X;
                minX = hArc1.X;
            }
            else
            {
                maxX = hArc1.X;
                minX = hArc0.X;
            }

            Vector3 jVectArc_1 = hArc0 - circle.Origin;

            Vector3 jVectArc_0 = GeometryExtensions3.Cross(circle.Axis, jVectArc_1);

            Vector3 jVectArc_2 = hArc1 - circle.Origin;

            double sweep = GeometryExtensions3.SignedVectorAngle(jVectArc_1, jVectArc_2, circle.Axis);

            sweep = sweep < 0 ? sweep + 2 * Math.PI : sweep;

            double cosFactor = jVectArc_1.X;
            double sinFactor = jVectArc_0.X;

            // For example, with the centre at the origin and an arc from (0, r) counter-clockwise
            // to (0, −r), u.X = 0 gives angle = π/2 and the sweep is π. The extreme X = −r is
            // added, so the range is [−r, 0] and x = −r/2 gives true. Only angles above zero and
            // below the sweep count, and each step of π moves to the opposite extreme.
            double angle = (Math.Abs(cosFactor) > 1e-6) ? Math.Atan(sinFactor / cosFactor) : Math.PI / 2;

            while (angle < sweep)
            {
                if (angle > 0)
                {
                    double currX = circle.Origin.X + Math.Cos(angle) * cosFactor + Math.Sin(angle) * sinFactor;

                    maxX = Math.Max(maxX, currX);
                    minX = Math.Min(minX, currX);
                }

                angle += Math.PI;
            }

            return maxX > x + precision && minX < x - precision;
        }

        /// <summary>
        /// Returns one factor per member, in member order, equal to component sum × load strength /
        /// the matched record's Schedule.Metric0. Returns null when any input is null, empty or
        /// invalid, when the key type cannot be resolved, or when any member fails to match. For
        /// example, a component sum of 12, a strength of 250 and a Metric0 of 3000 give 1.0.
        /// </summary>
        public static List<ScalarFactors> ResolveMemberResults(List<LabeledRecord> members, List<DataRecord> records, List<IAnalysisBase> loads, Type keyType = null)
        {
            if (Cloner.IsNullOrEmpty(members, StringTable.Text010(), StringTable.MemberResultsName())
                || members.Any(item => DynamicBindingHelpers.Validate(item, StringTable.MemberResultsName(), StringTable.Text010()))
                || Cloner.IsNullOrEmpty(loads, StringTable.Text010(), StringTable.MemberResultsName())
                || loads.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName()))
                || Cloner.IsNullOrEmpty(records, StringTable.Text010(), StringTable.MemberResultsName())
                || records.Any(item => DynamicBindingHelpers.Validate(item, StringTable.Text010(), StringTable.MemberResultsName())))
            {
                return null;
            }

            // ToDictionary throws on a repeated key, so load names, and the record keys below,
            // must be unique.
            Dictionary<string, IAnalysisBase> loadsByName = loads.ToDictionary(item => item.Name);
            keyType = Cloner.ResolveKeyType((IEntity)records.First(), keyType);

            if (keyType == null) return null;

            // Records are keyed by the string form of the value held under keyType in their
            // Collection, and members are matched by PrimaryKey.ToString(), so both sides must
            // format the same way.
            Dictionary<string, DataRecord> recordsByKey = records.ToDictionary(item => ((IValueHolder)item.Collection[keyType]).Value.ToString());

            List<ScalarFactors> result = new List<ScalarFactors>();

            foreach (LabeledRecord member in members)
            {
                // A member finds its load by Label2. One missing load or record, or one invalid
                // schedule, abandons the whole result with null.
                if (loadsByName.TryGetValue(member.Label2, out IAnalysisBase load) && recordsByKey.TryGetValue(member.PrimaryKey.ToString(), out DataRecord record))
                {
                    if (DynamicBindingHelpers.Validate(record.Schedule, StringTable.Text010(), StringTable.MemberResultsName())) return null;

                    double metric = record.Schedule.Metric0;

                    double componentSum = SumComponents(member);

                    double strength = load.Strength;

                    double factor = componentSum * strength / metric;

                    result.Add(new ScalarFactors()
                    {
                        Factor = factor,
                        Source = load
                    });
                }
                else
                {
                    Logger.Error(StringTable.IdMismatchMessage());
                    return null;
                }
            }

            return result;
        }

        /// <summary>
        /// Used for the shear factors. Returns moment² / J, where J sums SegmentIntegral over the
        /// segments up to the second-last corner, each given the running order-1 moment of the
        /// segments before it as its offset. For example, a moment of 100 and J = 50 give 200. The
        /// method works on a deep copy of the polyline.
        /// </summary>
        public static double ComputeSectionModulus(this Polyline polyline, double moment, double precision = 1e-06)
        {
            if (GeometryExtensions3.ReportIfNull(polyline, StringTable.Text010(), StringTable.SectionModulusName())) return 0;

            Polyline copy = Cloner.DeepClone<Polyline>(polyline);

            List<Vector3D> corners = new List<Vector3D>(copy.Corners);

            double offset = 0;

            double J = 0;

            for (int i = 0; i < corners.Count - 2; i++)
            {
                J += SegmentIntegral(corners[i], corners[i + 1], offset, precision);
                offset += GeometryExtensions.SegmentMoment(corners[i], corners[i + 1], 1, precision);
            }

            return Math.Pow(moment, 2) / J;
        }

        /// <summary>
        /// Evaluates a closed-form integral over one straight segment, with the first moment
        /// accumulated before it passed as offset. The end points are deep-cloned because their Y
        /// values may be clamped below, which leaves the caller's corners unchanged. A null end
        /// point is reported and gives 0, as does a segment whose X span is below precision; dx is
        /// start minus end.
        /// </summary>
        private static double SegmentIntegral(Vector3D start, Vector3D end, double offset, double precision = 1e-06)
        {
            if (GeometryExtensions3.ReportIfNull(start, StringTable.Text010(), StringTable.SegmentIntegralName()) || GeometryExtensions3.ReportIfNull(end, StringTable.Text010(), StringTable.SegmentIntegralName()))
            {
                return 0;
            }

            Vector3D p0 = Cloner.DeepClone<Vector3D>(start);
            Vector3D p1 = Cloner.DeepClone<Vector3D>(end);

            double dx = p0.X - p1.X;
            if (Math.Abs(dx) < precision) return 0;

            double dy = p1.Y - p0.Y;

            double x0Sq = Math.Pow(p0.X, 2);
            double y0Sq = Math.Pow(p0.Y, 2);

            // A segment whose Y change is below 0.3% of the lower end's depth (but at least
            // precision) uses the constant-Y formula, which divides by p0.Y. For example, a lowest
            // Y of −100 gives a threshold of 0.3.
            double tolerance = -Math.Min(p1.Y, p0.Y) * 0.003;
            tolerance = tolerance < precision ? precision : tolerance;

            if (Math.Abs(dy) < tolerance)
            {
                return dx * (10 * p0.Y * Math.Pow(dx, 2) * (3 * x0Sq * p0.Y - 2 * offset) -
                    30 * p0.X * p0.Y * dx * (x0Sq * p0.Y - 2 * offset) +
                    15 * Math.Pow(x0Sq * p0.Y - 2 * offset, 2) +
                    3 * y0Sq * Math.Pow(dx, 4) - 15 * p0.X * y0Sq * Math.Pow(dx, 3)) / (60 * p0.Y);
            }
            else
            {
                // Otherwise both Y values are clamped to at most −precision, so Math.Log receives
                // a positive ratio with a nonzero denominator. dy is recomputed after each clamp.
                if (p0.Y > -precision)
                {
                    p0.Y = -precision;
                    y0Sq = Math.Pow(p0.Y, 2);
                    dy = p1.Y - p0.Y;
                }

                if (p1.Y > -precision)
                {
                    p1.Y = -precision;
                    dy = p1.Y - p0.Y;
                }

                double x0Cube = Math.Pow(p0.X, 3);
                double x1Sq = Math.Pow(p1.X, 2);
                double x1Cube = Math.Pow(p1.X, 3);
                double y0Cube = Math.Pow(p0.Y, 3);
                double y1Sq = Math.Pow(p1.Y, 2);
                double y1Cube = Math.Pow(p1.Y, 3);
                double dySq = Math.Pow(dy, 2);

                // The general result is the sum of the five terms aa0 to aa4, scaled by dx / 2160.
                // The terms divide by powers of dy up to the fifth, which is why near-flat
                // segments take the separate branch above.
                double aa0 = -(20 * Math.Pow(dx, 2) * (24 * offset * dySq + p0.Y * (-39 * y1Sq * x0Sq + 6 * p1.Y * p0.X * p0.Y *
                    (14 * p0.X - p1.X) + y0Sq * (-44 * x0Sq + 4 * p0.X * p1.X + x1Sq)))) / dySq;

                double aa1 = -(30 * dx * (p0.Y * (18 * y1Cube * x0Cube + 3 * y1Sq * x0Sq * p0.Y * (5 * p1.X - 23 * p0.X) +
                    6 * p1.Y * p0.X * y0Sq * (13 * x0Sq - 3 * p0.X * p1.X - x1Sq) +
                    y0Cube * (-28 * x0Cube + 6 * x0Sq * p1.X + 3 * p0.X * x1Sq + x1Cube)) -
                    12 * offset * dySq * (3 * p1.Y * p0.X + p0.Y * (p1.X - 4 * p0.X)))) / Math.Pow(dy, 3);

                double aa2 = 60 * p0.Y * dx * (p0.Y * (2 * p0.X + p1.X) - 3 * p1.Y * p0.X) *
                    (p0.Y * (6 * y1Sq * x0Sq - 3 * p1.Y * p0.X * p0.Y * (3 * p0.X + p1.X) + y0Sq * (4 * x0Sq + p0.X * p1.X + x1Sq)) -
                    12 * offset * dySq) / Math.Pow(dy, 4);

                double aa3 = 60 * Math.Log(p1.Y / p0.Y) * Math.Pow(p0.Y * (3 * y1Sq * x0Sq - 3 * p1.Y * p0.X * p0.Y *
                    (p0.X + p1.X) + y0Sq * (x0Sq + p0.X * p1.X + x1Sq)) - 6 * offset * dySq, 2) / Math.Pow(dy, 5);

                double aa4 = 40 * dy * Math.Pow(dx, 4) -
                    48 * Math.Pow(dx, 3) * (3 * p1.Y * p0.X - 5 * p0.X * p0.Y + 2 * p0.Y * p1.X) +
                    15 * Math.Pow(dx, 2) * (9 * y1Sq * x0Sq - 6 * p1.Y * p0.X * p0.Y * (8 * p0.X - 5 * p1.X) + y0Sq * (40 * x0Sq - 32 * p0.X * p1.X + x1Sq)) / dy;

                double aa = dx / 2160;

                return (aa0 + aa1 + aa2 + aa3 + aa4) * aa;
            }
        }

    }
}
