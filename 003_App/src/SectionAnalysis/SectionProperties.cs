/*
 * Computes section properties of planar cross-sections built from curves, including area,
 * centroid, second moments, plastic and elastic moduli, radii of gyration, extreme-fibre distances
 * and warping terms. There are two routes. ComputeMetrics on a curve list integrates thin strips
 * from CurveFactory.SliceStrips. ComputeProfileProperties merges curves into loops, signs holes by
 * nesting depth and integrates each loop and a copy rotated by -90 degrees, so x-integrals also
 * give y results. Plastic modulus splits the fitted polyline at its half-area x through
 * FindSplitPosition and cuts every curve there with the SplitAtX overloads. Member helpers
 * interpolate a container section along a chain of members and scale record loads by section depth
 * over area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts;
using App.Core;
using App.Parameters;
using App.Schedules;
using Analytics.Records;
using Chains;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Finance.Core;
using Geometry;
using Geometry.Model;
using Meshing;

namespace SectionAnalysis
{
    /// <summary>
    /// Holds no fields, so calls share no state. Every method works only on its arguments, their
    /// clones or what the called helpers return.
    /// </summary>
    public static class SectionProperties
    {
        /// <summary>
        /// Strip-integration route. The result maps keys to boxed values, which lets it also carry
        /// the two strip lists; this is why later reads cast to double. e is passed to SliceStrips
        /// as its tolerance.
        /// </summary>
        public static Dictionary<string, object> ComputeMetrics(List<Curve3> d, double e = 1E-06) //curveloop
        {
            //strip integration of multi-segment sections
            Dictionary<string, object> f = new Dictionary<string, object>();
            //null curves
            if (d.Any(_ => GeometryExtensions3.ReportIfNull(_, StringTable.GetString1(), StringTable.CurvesLabel()))) return EmptyMetrics();
            //no curves
            if (d.Count == 0) return EmptyMetrics();

            //bounding box
            BoundingBox g0 = GeometryExtensions3.BoundingBox(d.Select(_ => GeometryExtensions3.GetBounds(_)).ToList());
            Point2 h0 = g0.Min;
            Point2 i0 = g0.Max;
            double j0 = i0.X - h0.X;
            double k0 = i0.Y - h0.Y;

            // Strip spacing is one thousandth of the box extent across the slicing direction. For
            // example, a section 200 wide is cut along the X axis every 0.2.
            List<IntersectionResult2> l0 = CurveFactory.SliceStrips(d, Vector.XAxis, j0 / 1000d, e);
            List<IntersectionResult2> m0 = CurveFactory.SliceStrips(d, Vector.YAxis, k0 / 1000d, e);
            f[StringTable.VerticalStripsKey()] = l0;
            f[StringTable.HorizontalStripsKey()] = m0;

            double n0 = 0d;
            double o0 = 0d;
            // The return value of IntegrateBands is stored as the area and its ref output as
            // CentroidY. The second call's return is discarded, so the area comes from the
            // horizontal strips alone, and only the ref output (CentroidX) is kept from the
            // vertical ones.
            double p0 = GeometryExtensions3.IntegrateBands(m0, 1, h0.Y, i0.Y, ref n0);
            GeometryExtensions3.IntegrateBands(l0, 1, h0.X, i0.X, ref o0);

            f[StringTable.AreaKey()] = p0;
            f[StringTable.CentroidYKey()] = n0;
            f[StringTable.CentroidXKey()] = o0;
            f[StringTable.WidthKey()] = j0;
            f[StringTable.HeightKey()] = k0;

            // Second moments are taken about the centroid coordinates just found, so the centroid
            // must be computed first.
            f[StringTable.InertiaXKey()] = GeometryExtensions3.IntegrateMoments(m0, 1, 2, 1, n0);
            f[StringTable.InertiaYKey()] = GeometryExtensions3.IntegrateMoments(l0, 1, 2, 1, o0);

            // ComputeWeightedArea integrates from each bound to the split and adds both parts with
            // absolute distances. The bounds are passed max-then-min here and min-then-max below,
            // and this order has no effect on the result.
            f[StringTable.PlasticModulusXKey()] = ComputeWeightedArea(m0, p0, i0.Y, h0.Y);
            f[StringTable.PlasticModulusYKey()] = ComputeWeightedArea(l0, p0, h0.X, i0.X);

            // The radius of gyration is sqrt(I / A). The inertia comes back out of the object
            // dictionary, hence the cast.
            f[StringTable.RadiusOfGyrationXKey()] = Math.Sqrt((double)f[StringTable.InertiaXKey()] / p0);
            f[StringTable.RadiusOfGyrationYKey()] = Math.Sqrt((double)f[StringTable.InertiaYKey()] / p0);

            // Extreme distances are measured from the centroid to the box faces. For example, with
            // a box from x = 0 to 10 and a centroid at 4, right is 6 and left is 4.
            f[StringTable.RightExtentKey()] = i0.X - o0;//x-right
            f[StringTable.LeftExtentKey()] = o0 - h0.X;//x-left

            f[StringTable.TopExtentKey()] = i0.Y - n0;//y-TOP
            f[StringTable.BottomExtentKey()] = n0 - h0.Y;//y-BOT


            // Each elastic value divides the inertia by the larger of the two opposite extreme
            // distances. For example, with I = 1000, right 6 and left 4, the result is 1000 / 6 ≈
            // 166.7.
            f[StringTable.ElasticModulusYKey()] = (double)f[StringTable.InertiaYKey()] / Math.Max((double)f[StringTable.RightExtentKey()], (double)f[StringTable.LeftExtentKey()]);
            f[StringTable.ElasticModulusXKey()] = (double)f[StringTable.InertiaXKey()] / Math.Max((double)f[StringTable.TopExtentKey()], (double)f[StringTable.BottomExtentKey()]);

            // The warping terms are delegated to SectionProperties2.CalculateCumulativeRatio with
            // the strips, the inertia about the same axis and the centroid coordinate.
            f[StringTable.WarpingYKey()] = SectionProperties2.CalculateCumulativeRatio(l0, (double)f[StringTable.InertiaYKey()], o0);
            f[StringTable.WarpingXKey()] = SectionProperties2.CalculateCumulativeRatio(m0, (double)f[StringTable.InertiaXKey()], n0);

            return f;
        }

        //moves the section to its centroidal origin
        public static Pair<Config2, Dictionary<string, double>> ComputeMetrics(Config2 d, double e = 1E-06)
        {
            // A reported null config yields a pair whose First and Second are both null, not a
            // zero dictionary.
            if (NodeAccess.ReportIfNull(d, StringTable.GetString1(), StringTable.CurvesLabel())) return new Pair<Config2, Dictionary<string, double>>
            {
                First = null,
                Second = null,
            };
            // Uses the loop route. e becomes its FitShape tolerance, here defaulting to 1E-06
            // rather than that method's own 0.04, and warping is included.
            Dictionary<string, double> f = ComputeProfileProperties(d.Curves.ToList(), e);
            // The translation is the negated centroid. For example, a centroid at (12, -3) gives a
            // move of (-12, 3).
            Vector g = new Vector()
            {
                X = -f[StringTable.CentroidXKey()],
                Y = -f[StringTable.CentroidYKey()],
                Z = 0d,
            };
            // Only the centroid entries need resetting. The extents, inertia and moduli are
            // differences from the centroid, so moving the section leaves them unchanged.
            f[StringTable.CentroidXKey()] = 0d;
            f[StringTable.CentroidYKey()] = 0d;
            return new Pair<Config2, Dictionary<string, double>>
            {
                First = TranslateSection(d, g),
                Second = f,
            };
        }

        /// <summary>
        /// Clones the config and moves each of its curves in place on that clone.
        /// </summary>
        private static Config2 TranslateSection(Config2 d, Vector e)
        {
            Config2 f = Cloner.Clone(d);
            foreach (Curve3 h in f.Curves)
            {
                TranslateCurve(h, e);
            }
            return f;
        }
        /// <summary>
        /// Moves a curve by shifting its defining points. A Segment moves both ends, a Circle its
        /// frame origin, a Ray its Center and an Arc its Origin. Each branch returns so that only
        /// the first matching type is handled.
        /// </summary>
        private static void TranslateCurve(Curve3 d, Vector e)
        {
            if (d is Segment)
            {
                (d as Segment).Start = CurveExtensions2.Translate((d as Segment).Start, e);
                (d as Segment).End = CurveExtensions2.Translate((d as Segment).End, e);
                return;
            }
            if (d is Circle l)
            {
                l.Frame.Origin = CurveExtensions2.Translate(l.Frame.Origin, e);
                return;
            }
            if (d is Ray)
            {
                (d as Ray).Center = CurveExtensions2.Translate((d as Ray).Center, e);
                return;
            }
            if (d is Arc)
            {
                (d as Arc).Origin = CurveExtensions2.Translate((d as Arc).Origin, e);
                return;
            }
            // A Path2 is handled by recursing into each of its member curves.
            if (d is Path2) foreach (Curve3 _ in (d as Path2).Curves) TranslateCurve(_, e);
            else
            {
                var a = GeometryExtensions3.SamplePoints(d);
                for (int i = 0; i < a.Count; i++) a[i] = CurveExtensions2.Translate(a[i], e);
            }
        }

        /// <summary>
        /// These are the same numeric keys as a full strip result, all set to 0. The two strip-list
        /// keys are absent, so readers of those entries must check for them.
        /// </summary>
        private static Dictionary<string, object> EmptyMetrics() => new Dictionary<string, object>()
        {
            [StringTable.AreaKey()] = 0d,
            [StringTable.CentroidYKey()] = 0d,
            [StringTable.CentroidXKey()] = 0d,
            [StringTable.WidthKey()] = 0d,
            [StringTable.HeightKey()] = 0d,
            [StringTable.InertiaXKey()] = 0d,
            [StringTable.InertiaYKey()] = 0d,
            [StringTable.PlasticModulusXKey()] = 0d,
            [StringTable.PlasticModulusYKey()] = 0d,
            [StringTable.RadiusOfGyrationXKey()] = 0d,
            [StringTable.RadiusOfGyrationYKey()] = 0d,
            [StringTable.RightExtentKey()] = 0d,
            [StringTable.LeftExtentKey()] = 0d,
            [StringTable.TopExtentKey()] = 0d,
            [StringTable.BottomExtentKey()] = 0d,
            [StringTable.ElasticModulusYKey()] = 0d,
            [StringTable.ElasticModulusXKey()] = 0d,
            [StringTable.WarpingYKey()] = 0d,
            [StringTable.WarpingXKey()] = 0d,
        };

        /// <summary>
        /// Loop-integration route. e is the FitShape tolerance, and f switches the warping terms
        /// on; when off, they are set to 0.
        /// </summary>
        public static Dictionary<string, double> ComputeProfileProperties(List<Curve3> d, double e = 0.04, bool f = true) //section
        {
            var g = new Dictionary<string, double>();
            // An empty list yields every result key set to 0, matching the keys of a full result.
            if (d.Count == 0)
            {
                g[StringTable.AreaKey()] = 0;
                g[StringTable.CentroidYKey()] = 0;
                g[StringTable.CentroidXKey()] = 0;
                g[StringTable.WidthKey()] = 0;
                g[StringTable.HeightKey()] = 0;
                g[StringTable.InertiaXKey()] = 0;
                g[StringTable.InertiaYKey()] = 0;
                g[StringTable.PlasticModulusXKey()] = 0;
                g[StringTable.PlasticModulusYKey()] = 0;
                g[StringTable.RadiusOfGyrationXKey()] = 0;
                g[StringTable.RadiusOfGyrationYKey()] = 0;
                g[StringTable.RightExtentKey()] = 0;
                g[StringTable.LeftExtentKey()] = 0;
                g[StringTable.TopExtentKey()] = 0;
                g[StringTable.BottomExtentKey()] = 0;
                g[StringTable.ElasticModulusYKey()] = 0;
                g[StringTable.ElasticModulusXKey()] = 0;
                g[StringTable.WarpingYKey()] = 0;
                g[StringTable.WarpingXKey()] = 0;
                return g;
            }

            // Curves are joined into loops within 1E-06. Open loops are only logged and still go
            // through the rest of the computation.
            List<Path2> loopsDir = GeometryExtensions2.MergeChains(d, 1E-06);
            foreach (Path2 _ in loopsDir)
            {
                if (!GeometryExtensions3.IsClosed2(_, 1E-06))
                {
                    Logger.LogError(_.ToString() + StringTable.OpenLoopMessage());
                }
            }
            //check for holes
            int[] loopCounts = new int[loopsDir.Count];
            // counts how many other loops contain the first point of loop j, which gives j's
            // nesting depth. For example, an outer plate with one hole gives outer 0 and hole 1,
            // and an island inside that hole gives 2. A single loop skips the test and keeps depth
            // 0.
            if (loopsDir.Count > 1) for (int i = 0; i < loopsDir.Count; i++) //for each loop
                for (int j = 0; j < loopsDir.Count; j++) //for each nested loop
                    if (i != j) if (GeometryExtensions3.Contains(loopsDir[i], new List<Point2> { GeometryExtensions3.GetFirstPoint(loopsDir[j]) }, true, 1E-06))
                                loopCounts[j]++;
            // This is true only when two or more loops are enclosed by no other loop. A single
            // outer boundary with holes in it gives false.
            bool containsHoles = loopCounts.Where(_ => _ == 0).Count() > 1;
            // Depth parity becomes a sign: even depth is solid (+1) and odd depth is a hole (-1).
            // For example, depths 0, 1, 2 become +1, -1, +1.
            for (int i = 0; i < loopCounts.Length; i++) if (loopCounts[i] % 2 == 0) loopCounts[i] = 1; else loopCounts[i] = -1;

            //get areas
            double a0 = 0;
            for (int i = 0; i < loopsDir.Count; i++)
            {
                // Order-0 Integrate gives the signed area. The XOR reverses a solid with negative
                // area or a hole with positive area, so solids run positive and holes negative.
                // The moments integrated later then subtract holes automatically. For example, an
                // outer area of 100 and a hole of 20 give a0 = 80.
                double A0 = GeometryExtensions2.Integrate(loopsDir[i], 0, 1E-06);
                if (A0 < 0 ^ loopCounts[i] == -1) loopsDir[i] = CurveExtensions2.Reverse(loopsDir[i]);
                a0 += Math.Abs(A0) * loopCounts[i];
            }

            //bounding box
            BoundingBox OBB = GeometryExtensions3.BoundingBox(loopsDir.Select(_ => GeometryExtensions3.GetBounds(_)).ToList());
            Point2 minPoint = OBB.Min;
            Point2 maxPoint = OBB.Max;

            double width = maxPoint.X - minPoint.X; //x - global section direction
            double height = maxPoint.Y - minPoint.Y; //y - global section direction

            List<Polyline> a1 = new List<Polyline>();
            // Each loop is approximated by a polyline using e and the larger box side. The
            // polylines are merged into TM, which serves the plastic and warping terms about Y.
            for (int i = 0; i < loopsDir.Count; i++) a1.Add(GeometryExtensions2.FitShape(loopsDir[i], e, 2.5d / 1000, 200, Math.Max(height, width)));
            Polyline TM = GeometryExtensions2.MergeShapes(a1, 1E-09);
            //list of polygon loops rotated by 90deg
            List<Path2> a2 = new List<Path2>();
            for (int i = 0; i < loopsDir.Count; i++)
            {
                // Rotating by -90 degrees about the origin maps (x, y) to (y, -x). The x-integrals
                // of the rotated loops therefore measure the original y. The fitted polylines are
                // rotated in place and merged into Tm, which serves the X-axis terms.
                a2.Add(CurveExtensions2.Rotate(loopsDir[i], Point2.Origin, Vector.ZAxis, -Math.PI / 2));
                a1[i] = CurveExtensions2.Rotate(a1[i], Point2.Origin, Vector.ZAxis, -Math.PI / 2);
            }
            Polyline Tm = GeometryExtensions2.MergeShapes(a1, 1E-09);
            // The centroid is the sum of first moments divided by the net area. Because holes run
            // negative, their moment is subtracted. The rotated loops give y and the originals
            // give x.
            double centroidY = a2.Sum(_ => GeometryExtensions2.Integrate(_, 1, 1E-06)) / a0;
            double centroidX = loopsDir.Sum(_ => GeometryExtensions2.Integrate(_, 1, 1E-06)) / a0;

            double I2 = 0;
            double W2 = 0;
            // Each loop is shifted along its own x by the centroid before its second moment is
            // taken, so I2 and W2 are centroidal. loopsDir and a2 are replaced in place, so later
            // calls use the centred loops.
            for (int i = 0; i < loopsDir.Count; i++)
            {
                loopsDir[i] = CurveExtensions2.Translate(loopsDir[i], new Vector() { X = -centroidX });
                I2 += GeometryExtensions2.Integrate(loopsDir[i], 2, 1E-06);
                a2[i] = CurveExtensions2.Translate(a2[i], new Vector() { X = -centroidY });
                W2 += GeometryExtensions2.Integrate(a2[i], 2, 1E-06);
            }
            // The polylines get the same shifts so that they stay aligned with the centred loops
            // passed next to them.
            TM = CurveExtensions2.Translate(TM, new Vector() { X = -centroidX });
            Tm = CurveExtensions2.Translate(Tm, new Vector() { X = -centroidY });

            g[StringTable.AreaKey()] = a0;
            g[StringTable.CentroidYKey()] = centroidY;
            g[StringTable.CentroidXKey()] = centroidX;
            g[StringTable.WidthKey()] = width;
            g[StringTable.HeightKey()] = height;
            // W2 comes from the rotated loops, so InertiaX sums squared y distances and InertiaY
            // sums squared x distances.
            g[StringTable.InertiaXKey()] = W2;
            g[StringTable.InertiaYKey()] = I2;
            // Each plastic value splits its polyline at half area and measures the loops of the
            // same orientation, with the net area a0 as the total.
            g[StringTable.PlasticModulusXKey()] = Tm.ComputeRegionArea(a2, a0);
            g[StringTable.PlasticModulusYKey()] = TM.ComputeRegionArea(loopsDir, a0);
            g[StringTable.RadiusOfGyrationXKey()] = Math.Sqrt(g[StringTable.InertiaXKey()] / a0);
            g[StringTable.RadiusOfGyrationYKey()] = Math.Sqrt(g[StringTable.InertiaYKey()] / a0);
            // Extreme distances use the unshifted box against the centroid, just as in the strip
            // route.
            g[StringTable.RightExtentKey()] = maxPoint.X - centroidX;//x-right
            g[StringTable.LeftExtentKey()] = centroidX - minPoint.X;//x-left
            g[StringTable.TopExtentKey()] = maxPoint.Y - centroidY;//y-TOP
            g[StringTable.BottomExtentKey()] = centroidY - minPoint.Y;//y-BOT
            g[StringTable.ElasticModulusYKey()] = g[StringTable.InertiaYKey()] / Math.Max(g[StringTable.RightExtentKey()], g[StringTable.LeftExtentKey()]);
            g[StringTable.ElasticModulusXKey()] = g[StringTable.InertiaXKey()] / Math.Max(g[StringTable.TopExtentKey()], g[StringTable.BottomExtentKey()]);

            //warping terms
            if (f) if (containsHoles)
                {
                    Logger.LogWarning(StringTable.HolesWarpingMessage());
                    g[StringTable.WarpingYKey()] = 0; g[StringTable.WarpingXKey()] = 0;
                }
                else
                {
                    g[StringTable.WarpingYKey()] = TM.ComputeShearFactor(g[StringTable.InertiaYKey()], 1E-06);
                    g[StringTable.WarpingXKey()] = Tm.ComputeShearFactor(g[StringTable.InertiaXKey()], 1E-06);
                }
            else { g[StringTable.WarpingYKey()] = 0; g[StringTable.WarpingXKey()] = 0; }

            return g;
        }

        /// <summary>
        /// Returns null if any asset or the placement is reported null. Otherwise it works on a
        /// deep clone of the assets and returns it.
        /// </summary>
        public static List<Asset> AssignSections(List<Asset> d, ProfilePlacement e)
        {
            if (d.Any(_ => SectionProperties2.ReportIfNull(_, StringTable.GetString1(), StringTable.AssignSectionsLabel())) || SectionProperties2.ReportIfNull(e, StringTable.GetString1(), StringTable.AssignSectionsLabel())) return null; // no nulls

            List<Asset> d1 = Cloner.DeepClone(d);
            // If the placement's section is not a MarketSnapshot, an error is logged but every
            // cloned asset still receives the same placement, and the list is returned.
            if (!(e.Section is MarketSnapshot))
            {
                Logger.LogError(StringTable.NotCompoundMessage());
                foreach (Asset _ in d1) _.Placement = e;
            }
            else //container section split per member
            {
                // There is one split section per asset, in input order, so index i of the sections
                // matches index i of the clones. A null from the split aborts with null.
                List<MarketSnapshot> sections = SplitContainerSections(d, e.Section as MarketSnapshot);
                if (sections == null) return null;
                List<ProfilePlacement> bbb = sections.Select(_ => FaceFactory.Create(_, e.Material, StringTable.GetString1())).ToList();
                for (int i = 0; i < bbb.Count; i++)
                {
                    // Each new placement keeps the container's material and is named from the
                    // container's name, a separator and the member index.
                    bbb[i].Name = e.Name + StringTable.NameSeparator() + i.ToString();
                    d1[i].Placement = bbb[i];
                }
            }

            return d1;
        }
        /// <summary>
        /// Returns null with a logged error unless every quote in the container has the same Kind
        /// as the first one.
        /// </summary>
        private static List<MarketSnapshot> SplitContainerSections(List<Asset> d, MarketSnapshot e)
        {
            if (e.Quotes.Values.Any(_ => _.Kind != e.Quotes.Values.First().Kind)) { Logger.LogError(StringTable.MixedKindsMessage()); return null; }
            // Member ranges are merged into polylines. More than one polyline means the members do
            // not form one chain, and the result is null.
            List<Segment> a1 = d.Select(_ => SectionProperties2.GetMemberRange(_)).ToList();
            List<Polyline> a2 = GeometryExtensions2.MergeOverlaps(a1, 1E-06);
            if (GeometryExtensions2.MergeOverlaps(a1, 1E-06).Count > 1) { Logger.LogError(StringTable.MultipleChainsMessage()); return null; }//check for a single chain
            Polyline a3 = a2[0];
            // Midpoints that FilterPointsByCurves drops or changes make the sequences unequal,
            // which also gives null.
            List<Point2> a0 = a1.Select(_ => GeometryExtensions3.PointAt(_, 0.5)).ToList(); //original midpoints
            List<Point2> a5 = GeometryExtensions2.FilterPointsByCurves(a0, a3, 1E-06, 1E-06); //updated midpoints
            if (!a0.SequenceEqual(a5)) { Logger.LogError(StringTable.MidpointMismatchMessage()); return null; } //check location of midpoints with tolerance
            //create segments
            List<double> a6 = new List<double>(e.Quotes.Keys);
            var a7 = new List<MarketSnapshot>(); //sections for each member
            foreach (Asset _ in d)
            {
                // The positions of the member's two end locations along the chain are added to the
                // quote positions if they are new, and the list is sorted. For example, with
                // quotes at 0, 0.5 and 1 and a member from 0.2 to 0.4, the list is [0, 0.2, 0.4,
                // 0.5, 1], with t1Idx 1 and t2Idx 2.
                double t1 = GeometryExtensions3.MeshParameter(a3, _.Root.Location, 1E-06); //length param
                double t2 = GeometryExtensions3.MeshParameter(a3, _.Parent.Location, 1E-06);
                var a10 = new List<double>(a6);
                if (!a10.Contains(t1)) a10.Add(t1);
                if (!a10.Contains(t2)) a10.Add(t2);
                a10.Sort();

                int t1Idx = a10.IndexOf(t1);
                int t2Idx = a10.IndexOf(t2);
                var dpo = new List<Config2>();
                var params1 = new List<double>();
                var levelIdx = GetLevelIndices(e, a10);
                // Walks every position from the member start to the member end inclusive. A
                // position that is a quote key takes its config directly, and any other position
                // is interpolated from its neighbours.
                for (int i = t1Idx; i < t2Idx + 1; i++)
                {
                    double d1 = a10[i];
                    Config2 ke;
                    if (d1 == 0) e.Quotes.TryGetValue(0, out ke);
                    else if (d1 == 1) e.Quotes.TryGetValue(1, out ke);
                    else if (e.Quotes.ContainsKey(d1)) e.Quotes.TryGetValue(d1, out ke);
                    else
                    {
                        // A neighbour may be the member's other inserted end, which is not a key,
                        // so the lookup falls back one more step. In the example, 0.2 uses 0 and,
                        // skipping 0.4, 0.5, giving factor (0.2 - 0) / (0.5 - 0) = 0.4. Position
                        // 0.4 uses 0 and 0.5, giving 0.8.
                        e.Quotes.TryGetValue(a10[i - 1], out Config2 ke1);
                        double t3 = a10[i - 1];
                        if (ke1 == null)
                        {
                            e.Quotes.TryGetValue(a10[i - 2], out ke1);
                            t3 = a10[i - 2];
                        }
                        e.Quotes.TryGetValue(a10[i + 1], out Config2 ke2);
                        double t4 = a10[i + 1];
                        if (ke2 == null)
                        {
                            e.Quotes.TryGetValue(a10[i + 2], out ke2);
                            t4 = a10[i + 2];
                        }
                        double factor = (d1 - t3) / (t4 - t3);
                        // levelIdx has one entry per interval, which is one fewer than the
                        // positions. The member's last position is clamped to the final interval.
                        int levelPos = Math.Min(i, levelIdx.Count - 1);

                        ke = ChainClustering.InterpolateDynamic(ke1, ke2, factor, levelIdx[levelPos], 0d, 1d);
                    }
                    dpo.Add(ke);
                    params1.Add(d1);
                }
                // The level slice has one entry per interval the member spans. In the example,
                // GetRange(1, 1) takes the interval from 0.2 to 0.4.
                if (t2Idx == 1 || t2Idx - t1Idx == 1) a7.Add(SectionFactory.Create(params1, dpo, levelIdx.GetRange(t1Idx, 1)));
                else a7.Add(SectionFactory.Create(params1, dpo, levelIdx.GetRange(t1Idx, t2Idx - t1Idx)));
            }
            return a7; //sections for each member
        }

        //level index for each interval of the sorted length params
        private static List<int> GetLevelIndices(MarketSnapshot e, List<double> d)
        {
            // Gives each interval of the sorted positions the level of the nearest quote at or
            // before its start. Levels are read by the key's index in the Quotes key order, so
            // Levels must be parallel to that order. For example, [0, 0.2, 0.4, 0.5, 1] with keys
            // 0, 0.5 and 1 gives the levels of 0, 0, 0 and 0.5.
            var a2 = new List<int>();
            var a1 = new List<double>(e.Quotes.Keys);
            for (int i = 0; i < d.Count - 1; i++)
            {
                bool t = e.Quotes.ContainsKey(d[i]);
                bool t1 = e.Quotes.ContainsKey(d[i + 1]);
                if (t) a2.Add(e.Levels[a1.IndexOf(d[i])]);
                else if (!t && !t1) a2.Add(e.Levels[a1.IndexOf(d[i - 1])]);
                else if (t1)
                {
                    if (e.Quotes.ContainsKey(d[i - 1])) a2.Add(e.Levels[a1.IndexOf(d[i - 1])]);
                    else a2.Add(e.Levels[a1.IndexOf(d[i - 2])]);
                }
            }
            return a2;
        }


        /// <summary>
        /// Returns NaN with a logged error for a null vector or when e runs the same way as d. A
        /// non-perpendicular e is replaced, with a warning, by ProjectVectorOntoLine against a line
        /// along d.
        /// </summary>
        public static double NeutralAxisDistance(this Vector d, Vector e)
        {
            if (e == null || d == null) { Logger.LogError(StringTable.NullVectorMessage()); return double.NaN; }
            e = CurveExtensions2.Normalize(e);
            d = CurveExtensions2.Normalize(d);
            double b2 = GeometryExtensions3.Dot(d, e);
            if (Math.Abs(1 - b2) < 1E-06) { Logger.LogError(StringTable.ParallelVectorsMessage()); return double.NaN; }
            if (Math.Abs(b2) > 1E-06) //if not perpendicular
            {
                Logger.LogWarning(StringTable.ProjectingVectorMessage());
                e = CurveExtensions2.ProjectVectorOntoLine(e, new Line2() { Direction = d });
            }
            // The reference direction is the X axis when CompareDirection of d and the X axis
            // gives 0, and otherwise Y × d. The result is DihedralAngle from it to e about d.
            Vector a0 = GeometryExtensions3.CompareDirection(d, Vector.XAxis, 1E-06) == 0 ? Vector.XAxis : GeometryExtensions3.Cross(Vector.YAxis, d);
            return GeometryExtensions3.DihedralAngle(a0, e, new Line2() { Direction = d });
        }

        /// <summary>
        /// g is the polyline's own area. Without a curve list, the polyline itself is split and the
        /// total defaults to g. With a list, the total defaults to the sum of the curves' areas,
        /// which is the net area when holes run negative.
        /// </summary>
        public static double ComputeRegionArea(this Polyline d, IEnumerable<Curve3> e = null, double f = double.NaN)
        {
            if (GeometryExtensions3.ReportIfNull(d, StringTable.GetString1(), StringTable.ShearFactorLabel())) return 0d; //null
            var g = GeometryExtensions2.Integrate(d, 0, 1E-06);
            if (e == null)
            {
                e = new List<Curve3> { d };
                if (double.IsNaN(f)) f = g;
            }
            else if (double.IsNaN(f)) f = e.Sum(_ => GeometryExtensions2.Integrate(_, 0, 1E-06)); //net area
            var h = f * 0.5;
            // The split x halves the polyline's area. If no single root is found, the result is 0
            // after a logged error.
            var i = d.FindSplitPosition(g * 0.5);
            if (double.IsNaN(i)) { Logger.LogError(StringTable.NoSplitPositionMessage()); return 0d; }
            var j = SplitAll(e, i, 1E-06).ToList(); //split segments in list

            double l = 0, m = 0, n = 0;//numerator, area, closing heights
            // Each cut piece is closed by its chord. Pieces whose midpoint lies left of the split
            // subtract their first moment, and the others add theirs and accumulate area and chord
            // height. l ends as right moment minus left moment, which does not depend on where x =
            // 0 lies when the halves are equal.
            foreach (Curve3 k in j) if (GeometryExtensions3.Evaluate(k, 0.5).X < i) l -= GeometryExtensions2.Integrate(k.CloseToChord(out _, 1E-06), 1, 1E-06);
                else
                {
                    var p = k.CloseToChord(out var height, 1E-06);
                    m += GeometryExtensions2.Integrate(p, 0, 1E-06);
                    l += GeometryExtensions2.Integrate(p, 1, 1E-06);
                    n += height;
                }

            //apply offset to match the half area
            if (Math.Abs(1 - h / m) > 1E-06)
            {
                // If the right-hand area misses half the total, the cut is shifted by z = deficit
                // / chord height. The moment is then corrected. For example, h 50, m 48 and n 10
                // give z 0.2; with i 2, y = 10·(1.8² - 4)/2 = -3.8, so l gains 7.6.
                var z = (h - m) / n;
                var y = 3 * n * (Math.Pow(i - z, 2) - Math.Pow(i, 2)) / 6;
                l -= 2 * y;
            }
            return Math.Abs(l);
        }

        /// <summary>
        /// Strips are sorted by Offset, and Length × Width areas are added until the next strip
        /// would reach half of e. The split t is the previous strip's far edge plus the needed
        /// fraction of the current width. For example, strips of width 1 at 0.5, 1.5 and 2.5, each
        /// of area 2, give t = 1 + 0.5 = 1.5.
        /// </summary>
        public static double ComputeWeightedArea(List<IntersectionResult2> d, double e, double f, double g)
        {
            var c = 0d;
            d = d.OrderBy(_ => _.Offset).ToList();

            //position of the half area
            double t = 0;
            for (int i = 0; i < d.Count; i++)
            {
                var h = d[i];
                var q = h.Length * h.Width; //area element
                if (c + q < e / 2)
                    c += q;
                else
                {
                    t = d[i - 1].Offset + d[i - 1].Width / 2;

                    var r = (e / 2 - c) / q;
                    t += r * h.Width;
                    break;
                }
            }
            var j = 0d;
            var k = 0d;
            // Each side is integrated from its bound to t. Its area is multiplied by the distance
            // from its centroid output to t, and the two products are added.
            var l = GeometryExtensions3.IntegrateBands(d, 1, f, t, ref j);
            var m = GeometryExtensions3.IntegrateBands(d, 1, g, t, ref k);

            var z = l * Math.Abs(j - t) + m * Math.Abs(k - t);
            return z;
        }

        /// <summary>
        /// An open curve is closed by a segment from its end back to its start, and e returns the
        /// end's y minus the start's y. For example, a piece from (3, -2) to (3, 4) gives 6. A
        /// curve already closed within f is cloned, with e = 0.
        /// </summary>
        private static Curve3 CloseToChord(this Curve3 d, out double e, double f = 1E-06)
        {
            var h = GeometryExtensions3.GetFirstPoint(d);
            var i = GeometryExtensions3.GetLastPoint(d);
            if (GeometryExtensions3.SquaredDistance(h, i) > f * f) { e = i.Y - h.Y; return new Path2() { Curves = new List<Curve3> { d, new Segment() { Start = i, End = h } } }; }
            e = 0;
            return Cloner.Clone(d);
        }

        /// <summary>
        /// Walks consecutive point pairs up to the third-last point. It adds each segment's area
        /// term while the term plus the vertical drop from its end stays below e, then solves for x
        /// inside the segment that crosses e.
        /// </summary>
        private static double FindSplitPosition(this Polyline d, double e) //x position that splits the area
        {
            double j = 0;
            for (int i = 0; i < d.Points.Count - 2; i++)
            {
                var g = d.Points[i];
                var h = d.Points[i + 1];
                var k = GeometryExtensions2.IntegrateSegment(g, h, 0, 1E-06);
                var l = GeometryExtensions2.IntegrateSegment(h, new Point2() { X = h.X }, 0, 1E-06);
                if (j + k + l < e) j += k;
                else
                {
                    double a11 = g.X;
                    double b11 = h.X;
                    double c11 = b11 - a11;
                    // A near-vertical segment returns its x. A near-flat segment solves linearly.
                    // Otherwise a quadratic in x is solved, and only a root inside [g.X, h.X] with
                    // 1E-09 slack is accepted; two or zero such roots give NaN with a warning.
                    if (Math.Abs(c11) < 1E-06) return a11;
                    double d11 = g.Y;
                    double e11 = h.Y - d11;
                    if (Math.Abs(e11) < 1E-06) return (e - j) / -d11;
                    double f11 = -e11 / (2 * c11);
                    double g11 = (e11 * a11 - d11 * c11) / c11;
                    double h11 = -Math.Pow(a11, 2) * e11 / (2 * c11) - (e - j);
                    double i11 = Math.Sqrt(Math.Pow(g11, 2) - 4 * f11 * h11);
                    double j11 = (-g11 + i11) / (2 * f11);
                    double k11 = (-g11 - i11) / (2 * f11);
                    var l11 = (j11 >= a11 - 1E-09) && (j11 < b11 + 1E-09);
                    var m11 = (k11 >= a11 - 1E-09) && (k11 < b11 + 1E-09);
                    if (l11 && m11) { Logger.LogWarning(StringTable.TwoRootsPrefix() + j11.ToString() + StringTable.TwoRootsSeparator() + k11.ToString()); return double.NaN; }
                    else if (l11) return j11;
                    else if (m11) return k11;
                    else { Logger.LogWarning(string.Format(StringTable.NoRootFormat(), j11, k11)); return double.NaN; }
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// dynamic picks the SplitAtX overload from each curve's runtime type. Types other than
        /// Path2, Polyline, Circle, Ray and Segment reach the Curve3 overload, which throws
        /// NotSupportedException.
        /// </summary>
        private static IEnumerable<Curve3> SplitAll(IEnumerable<Curve3> d, double e, double f = 1E-06) //split curves at x position
        {
            var a0 = new List<Curve3>();
            foreach (Curve3 _ in d) a0.AddRange(SplitAtX((dynamic)_, e, f));
            return a0;
        }

        private static IEnumerable<Curve3> SplitAtX(Path2 d, double e, double f = 1E-06)
        {
            // A path holding only a Ray is split as that Ray.
            if (d.Curves.Count == 1 && d.Curves[0] is Ray) return SplitAtX(d.Curves[0] as Ray, e, f);
            var a0 = SplitPath(d, e, f).ToList();
            // Pieces are regrouped so that each group ends on the cut, with the tolerance doubled.
            a0 = RegroupAtX(a0, e, f * 2).ToList();
            // For a closed path whose start is off the cut, the first and last pieces are one
            // region across the start point, so they are joined. The former last piece, now at
            // Count - 2, is removed before index 0 so that the index stays valid.
            if (a0.Count > 1 && GeometryExtensions3.IsClosed2(d, 1E-06) && Math.Abs(GeometryExtensions3.GetStartPoint(d).X - e) > f * 2)
            {
                a0.Add(new Path2() { Curves = GeometryExtensions3.Explode(a0.Last()).Concat(GeometryExtensions3.Explode(a0.First())).ToList() });
                a0.RemoveAt(a0.Count - 2);
                a0.RemoveAt(0);
            } //join the first and last parts of a closed path
            return a0;
        }

        /// <summary>
        /// Collects curves into a running path. When a member splits, its first part ends the
        /// running path, its middle parts stand alone and its last part starts the next path. For
        /// example, A, B (split into B1 and B2) and C give [A+B1, B2+C].
        /// </summary>
        private static IEnumerable<Curve3> SplitPath(Path2 d, double e, double f = 1E-06)
        {
            List<Curve3> a0 = new List<Curve3>();

            Path2 a11 = new Path2();
            for (int i = 0; i < d.Curves.Count; i++)
            {
                List<Curve3> a1 = SplitAtX((dynamic)d.Curves[i], e, f);
                if (a1.Count > 1)
                {
                    a11.Curves.Add(a1[0]); a0.Add(a11);
                    if (a1.Count != 2) a0.AddRange(a1.GetRange(1, a1.Count - 2));
                    a11 = new Path2();
                    a11.Curves.Add(a1.Last());
                }
                else a11.Curves.AddRange(a1);
            }
            a0.Add(a11);
            return a0;
        }

        /// <summary>
        /// Each piece is exploded into simple curves, and a new group starts after any curve ending
        /// within f of x = e. Each group is merged back and the first chain is kept.
        /// </summary>
        private static IEnumerable<Curve3> RegroupAtX(IEnumerable<Curve3> d, double e, double f = 1E-06)
        {
            List<Path2> a1 = new List<Path2>();
            foreach (Curve3 _ in d)
            {
                var a10 = GeometryExtensions3.Explode(_).ToList();
                List<Curve3> curveList = new List<Curve3>();
                for (int i = 0; i < a10.Count; i++)
                {
                    curveList.Add(a10[i]);
                    if (Math.Abs(GeometryExtensions3.GetLastPoint(a10[i]).X - e) < f)
                    {
                        a1.Add(GeometryExtensions2.MergeChains(curveList, 1E-06)[0]);
                        curveList = new List<Curve3>();
                    }
                }
                if (curveList.Count != 0) a1.Add(GeometryExtensions2.MergeChains(curveList, 1E-06)[0]);
            }
            return a1;
        }

        /// <summary>
        /// A polyline is split as a path of its segments.
        /// </summary>
        private static IEnumerable<Curve3> SplitAtX(Polyline d, double e, double f = 1E-06)
            => SplitAtX(new Path2() { Curves = GeometryExtensions3.ToSegments(d).Cast<Curve3>().ToList() }, e, f);

        /// <summary>
        /// A crossing arc first splits its full circle into a left arc (a0[0]) and a right arc
        /// (a0[1]). The arc's own start and end angles then trim or rebuild the pieces around the
        /// cut angles.
        /// </summary>
        private static IEnumerable<Curve3> SplitAtX(Circle d, double e, double f = 1E-06)
        {
            var a0 = new List<Curve3>();
            if (d.CrossesX(e, f))
            {
                Point2 i = d.Frame.Origin;
                a0.AddRange(SplitAtX(new Ray() { Center = i, Length = d.Radius }, e, f));
                //get vectors
                Point2 a1 = GeometryExtensions3.GetStartPoint(d);// startpt
                Point2 a2 = GeometryExtensions3.ComputeEndpoint(d);// endpt
                double argStart = GeometryExtensions3.SignedArcAngle(Vector.XAxis, a1 - i, Vector.ZAxis);
                double argEnd = GeometryExtensions3.SignedArcAngle(Vector.XAxis, a2 - i, Vector.ZAxis);
                bool reverse = false;
                // A clockwise arc, with a negative Z in the cross product of radius and start
                // tangent, has its ends swapped so the pieces are built counterclockwise. Each
                // piece is flipped and the order reversed at the end.
                if (GeometryExtensions3.Cross(a1 - i, GeometryExtensions3.GetStartTangent(d)).Z < 0)
                {
                    double holder = argStart;
                    argStart = argEnd;
                    argEnd = holder;
                    Point2 pausePoint = a1;
                    a1 = a2;
                    a2 = pausePoint;
                    reverse = true;
                }
                const double tau = 2 * Math.PI;
                // If the start lies right of the cut, the right arc supplies the cut angles;
                // otherwise the left arc does. Adding tau keeps each end angle above its start
                // angle.
                if (a1.X > e)
                {
                    Circle transArc = (Circle)a0[1];
                    a0.RemoveAt(1); //temporarily remove the middle to add positioned first and last
                    if (a2.X > e)
                    {
                        a0.Insert(0, CurveFactory.CreateArc(transArc.Frame, d.Radius, argStart, transArc.EndAngle < argStart ? transArc.EndAngle + tau : transArc.EndAngle));
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, transArc.StartAngle, argEnd < transArc.StartAngle ? argEnd + tau : argEnd));
                    }
                    else
                    {
                        a0.RemoveAt(0);
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, argStart, transArc.EndAngle < argStart ? transArc.EndAngle + tau : transArc.EndAngle));
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, transArc.EndAngle, argEnd < transArc.EndAngle ? argEnd + tau : argEnd));
                    }
                }
                else
                {
                    Circle transArc = (Circle)a0[0];
                    a0.RemoveAt(0); //temporarily remove the middle to add positioned first and last
                    if (a2.X > e)
                    {
                        a0.RemoveAt(0);
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, argStart + tau < transArc.EndAngle ? argStart + tau : argStart, transArc.EndAngle));
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, transArc.EndAngle, argEnd < transArc.EndAngle ? argEnd + tau : argEnd));
                    }
                    else
                    {
                        a0.Insert(0, CurveFactory.CreateArc(transArc.Frame, d.Radius, argStart + tau < transArc.EndAngle ? argStart + tau : argStart, transArc.EndAngle));
                        a0.Add(CurveFactory.CreateArc(transArc.Frame, d.Radius, transArc.StartAngle, argEnd < transArc.StartAngle ? argEnd + tau : argEnd));
                    }
                }
                if (reverse) a0 = a0.Select(_ => CurveExtensions2.Flip(_)).Reverse().ToList();
            }
            else a0.Add(Cloner.Clone(d));
            return a0; //one or more arc segments
        }

        private static IEnumerable<Curve3> SplitAtX(Ray d, double e, double f = 1E-06)
        {
            var a0 = new List<Curve3>();
            // A Ray is treated as a full circle of radius Length about Center, and it is split
            // only when the circle strictly straddles x = e. For example, with the centre at 0, R
            // 1 and e 0, i = π/2, giving arcs π/2 to 3π/2 (left) and -π/2 to π/2 (right).
            if (d.Center.X + d.Length > e && d.Center.X - d.Length < e)
            {
                Frame h = new Frame() { Origin = d.Center };
                double i = Math.Asin((d.Center.X - e) / d.Length) + Math.PI / 2;
                double j = -i;
                a0.Add(CurveFactory.CreateArc(h, d.Length, i, j + 2 * Math.PI));
                a0.Add(CurveFactory.CreateArc(h, d.Length, j, i));
                if (d.Normal.Z < 0) a0 = a0.Select(_ => CurveExtensions2.Flip(_)).ToList();
            }
            else a0.Add(Cloner.Clone(d));
            return a0;
        }

        private static IEnumerable<Curve3> SplitAtX(Segment d, double e, double f = 1E-06)
        {
            var a0 = new List<Curve3>();
            // A segment is split only when its ends lie beyond f on opposite sides of e. If no
            // crossing point is returned, the segment is cloned whole.
            if (d.Start.X < e - f && d.End.X > e + f || d.Start.X > e + f && d.End.X < e - f)
            {
                Point2 h = GeometryExtensions3.InterpolateAtX(d.Start, d.End, e, 1E-09);
                if (h != null)
                {
                    a0.Add(new Segment() { Start = d.Start, End = h });
                    a0.Add(new Segment() { Start = h, End = d.End });
                }
                else a0.Add(Cloner.Clone(d));
            }
            else a0.Add(Cloner.Clone(d));
            return a0;
        }

        private static IEnumerable<Curve3> SplitAtX(Curve3 d, double e, double f = 1E-06)
            => throw new NotSupportedException(StringTable.UnsupportedCurvePrefix() + d.GetType().Name + StringTable.GetString96());

        private static bool CrossesX(this Circle d, double e, double f = 1E-06)
        {
            // An invalid arc throws instead of returning false.
            if (!GeometryExtensions3.IsValidArc(d, 1E-06)) throw new Exception(StringTable.Text823());
            Ray dc = new Ray() { Center = d.Frame.Origin, Normal = d.Frame.Normal, Length = d.Radius }; //full circle of the arc
            if (dc.Center.X + dc.Length < e - f && dc.Center.X - dc.Length > e + f) return false;
            Point2 p1 = GeometryExtensions3.GetStartPoint(d);
            Point2 p2 = GeometryExtensions3.ComputeEndpoint(d);
            double x1, x2;
            // The x-range starts from the endpoints. It is widened by the points where x(θ) = cx +
            // cosθ·v1.X + sinθ·py.X peaks, at θ = atan(py.X / v1.X) plus multiples of π inside the
            // sweep.
            if (p1.X > p2.X) { x1 = p1.X; x2 = p2.X; } else { x1 = p2.X; x2 = p1.X; }
            //vectors
            Vector v1 = p1 - dc.Center;
            Vector py = GeometryExtensions3.Cross(dc.Normal, v1);
            Vector v2 = p2 - dc.Center;
            //renormalize to 2pi:
            double back = GeometryExtensions3.SignedArcAngle(v1, v2, dc.Normal);
            back = back < 0 ? back + 2 * Math.PI : back;
            double x = v1.X;
            double y = py.X;
            double start = Math.Abs(x) > 1E-6 ? Math.Atan(y / x) : Math.PI / 2;
            for (double theta = start; theta < back; theta += Math.PI)
            {
                if (theta > 0)
                {
                    double ans = dc.Center.X + Math.Cos(theta) * x + Math.Sin(theta) * y;
                    x1 = Math.Max(x1, ans);
                    x2 = Math.Min(x2, ans);
                }
            }
            // This is true only when the arc reaches past e by more than f on both sides.
            if (x1 > e + f && x2 < e - f) return true;  //determine if true intersection
            return false;
        }


        public static List<Payment> BuildMemberResults(List<LabelledRecord> d, List<Asset> e, List<BaseShape> f, Type g = null)
        {
            // If any list or element is reported null, the result is null.
            if (Cloner.ReportIfAnyNull(d, StringTable.GetString1(), StringTable.MemberResultsLabel()) || d.Any(_ => SectionProperties2.ReportIfNull(_, StringTable.MemberResultsLabel(), StringTable.GetString1()))
                || Cloner.ReportIfAnyNull(f, StringTable.GetString1(), StringTable.MemberResultsLabel()) || f.Any(_ => SectionProperties2.ReportIfNull(_, StringTable.GetString1(), StringTable.MemberResultsLabel()))
                || Cloner.ReportIfAnyNull(e, StringTable.GetString1(), StringTable.MemberResultsLabel()) || e.Any(_ => SectionProperties2.ReportIfNull(_, StringTable.GetString1(), StringTable.MemberResultsLabel()))) return null; // no nulls

            // Shapes are keyed by Name and assets by the Id of their component of the resolved
            // type. ToDictionary throws on a duplicate key.
            Dictionary<string, BaseShape> a3 = f.ToDictionary(_ => _.Name);
            g = Cloner.ResolveModelType(e.First(), g); if (g == null) return null; //if type mismatch

            Dictionary<string, Asset> a4 = e.ToDictionary(_ => ((IModelType)_.Components[g]).Id.ToString());
            var a5 = new List<Payment>();
            // Each record needs both its shape (by Caption) and its asset (by PrimaryKey). A
            // single miss, or a null placement, returns null rather than a partial list.
            foreach (LabelledRecord _ in d) if (a3.TryGetValue(_.Caption, out var a1) && a4.TryGetValue(_.PrimaryKey.ToString(), out var a2))
                {
                    if (SectionProperties2.ReportIfNull(a2.Placement, StringTable.GetString1(), StringTable.MemberResultsLabel())) return null;
                    var A0 = a2.Placement.Area;
                    var E = _.SumLoadComponents();
                    var y1 = a1.Depth;
                    // The summed load components times the shape depth, divided by the placement
                    // area, give the value. For example, 120 · 0.3 / 0.02 = 1800.
                    var kim = E * y1 / A0;
                    a5.Add(new Payment() { Amount = kim, Discount = a1 });
                }
                else { Logger.LogError(StringTable.MissingSectionMessage()); return null; }//no partial list
            return a5;
        }



        public static Payment BuildMemberResults(TextualRecord d, List<ContractPosition> e, List<BaseShape> f) => null;

        /// <summary>
        /// Walks consecutive point pairs up to the third-last point, passing each segment's term
        /// the running first-moment integral S of the earlier segments. It returns e² divided by
        /// the total; for example, e 100 and a total of 50 give 200.
        /// </summary>
        public static double ComputeShearFactor(this Polyline d, double e, double f = 1E-06)
        {
            if (GeometryExtensions3.ReportIfNull(d, StringTable.GetString1(), StringTable.WarpingLabel())) return 0d; //null case
            List<Point2> b = new List<Point2>(Cloner.Clone(d).Points);

            double S = 0;
            double d1 = 0;
            for (int i = 0; i < b.Count - 2; i++)
            {
                d1 += WarpingSegmentTerm(b[i], b[i + 1], S, f);
                S += GeometryExtensions2.IntegrateSegment(b[i], b[i + 1], 1, f);
            }
            return Math.Pow(e, 2) / d1;
        }

        private static double WarpingSegmentTerm(Point2 d, Point2 e, double f, double g = 1E-06) //term of one segment
        {
            if (GeometryExtensions3.ReportIfNull(d, StringTable.GetString1(), StringTable.WarpingSegmentLabel()) || GeometryExtensions3.ReportIfNull(e, StringTable.GetString1(), StringTable.WarpingSegmentLabel())) return 0d; //null case

            // local copies
            Point2 cd = Cloner.Clone(d);
            Point2 ce = Cloner.Clone(e);
            double xdif = cd.X - ce.X;

            // A near-vertical segment contributes 0.
            if (Math.Abs(xdif) < g) return 0d;

            double ydif = ce.Y - cd.Y;
            double x1sq = Math.Pow(cd.X, 2);
            double y1sq = Math.Pow(cd.Y, 2);

            // The flatness threshold is 0.3% of -min(y), floored at g. For example, y values -10
            // and -10.01 give a threshold of 0.03, so a rise of 0.01 uses the flat formula, which
            // has no division by ydif.
            double ythreshold = -Math.Min(ce.Y, cd.Y) * 0.003;
            ythreshold = ythreshold < g ? g : ythreshold;

            if (Math.Abs(ydif) < ythreshold) // avoid division by zero
                return xdif * (10 * cd.Y * Math.Pow(xdif, 2) * (3 * x1sq * cd.Y - 2 * f) - 30 * cd.X * cd.Y * xdif * (x1sq * cd.Y - 2 * f) + 15 * Math.Pow(x1sq * cd.Y - 2 * f, 2) + 3 * y1sq * Math.Pow(xdif, 4) - 15 * cd.X * y1sq * Math.Pow(xdif, 3)) / (60 * cd.Y);
            // The general formula takes Log(ce.Y / cd.Y) and divides by powers of ydif. Both y
            // values are therefore forced to at most -g, keeping the ratio positive.
            if (cd.Y > -g) { cd.Y = -g; y1sq = Math.Pow(cd.Y, 2); ydif = ce.Y - cd.Y; }
            if (ce.Y > -g) { ce.Y = -g; ydif = ce.Y - cd.Y; }

            var x1cu = Math.Pow(cd.X, 3);
            var x2sq = Math.Pow(ce.X, 2);
            var x2cu = Math.Pow(ce.X, 3);
            var y1cu = Math.Pow(cd.Y, 3);
            var y2sq = Math.Pow(ce.Y, 2);
            var y2cu = Math.Pow(ce.Y, 3);
            var dy2 = Math.Pow(ydif, 2);
            return (-(20 * Math.Pow(xdif, 2) * (24 * f * dy2 + cd.Y * (-39 * y2sq * x1sq + 6 * ce.Y * cd.X * cd.Y * (14 * cd.X - ce.X) + y1sq * (-44 * x1sq + 4 * cd.X * ce.X + x2sq)))) / dy2
                - (30 * xdif * (cd.Y * (18 * y2cu * x1cu + 3 * y2sq * x1sq * cd.Y * (5 * ce.X - 23 * cd.X) + 6 * ce.Y * cd.X * y1sq * (13 * x1sq - 3 * cd.X * ce.X - x2sq) + y1cu * (-28 * x1cu + 6 * x1sq * ce.X + 3 * cd.X * x2sq + x2cu)) - 12 * f * dy2 * (3 * ce.Y * cd.X + cd.Y * (ce.X - 4 * cd.X)))) / Math.Pow(ydif, 3)
                + 60 * cd.Y * xdif * (cd.Y * (2 * cd.X + ce.X) - 3 * ce.Y * cd.X) * (cd.Y * (6 * y2sq * x1sq - 3 * ce.Y * cd.X * cd.Y * (3 * cd.X + ce.X) + y1sq * (4 * x1sq + cd.X * ce.X + x2sq)) - 12 * f * dy2) / Math.Pow(ydif, 4)
                + 60 * Math.Log(ce.Y / cd.Y) * Math.Pow(cd.Y * (3 * y2sq * x1sq - 3 * ce.Y * cd.X * cd.Y * (cd.X + ce.X) + y1sq * (x1sq + cd.X * ce.X + x2sq)) - 6 * f * dy2, 2) / Math.Pow(ydif, 5)
                + 40 * ydif * Math.Pow(xdif, 4) - 48 * Math.Pow(xdif, 3) * (3 * ce.Y * cd.X - 5 * cd.X * cd.Y + 2 * cd.Y * ce.X)
                + 15 * Math.Pow(xdif, 2) * (9 * y2sq * x1sq - 6 * ce.Y * cd.X * cd.Y * (8 * cd.X - 5 * ce.X) + y1sq * (40 * x1sq - 32 * cd.X * ce.X + x2sq)) / ydif) * (xdif / 2160);
        }



        public static double SumLoadComponents(this LabelledRecord d)
        {
            // Returns the sum of the record's five components, or 0 when ReportIfNull reports the
            // record.
            if (!SectionProperties2.ReportIfNull(d, StringTable.LoadComponentsLabel(), StringTable.GetString1())) return d.Minimum + d.Maximum + d.Median + d.Mode + d.Spread;
            return 0d;
        }
        public static double SumLoadComponents(this TextualRecord d)
        {
            // Returns the sum of the record's six values, or 0 when ReportIfNull reports the
            // record.
            if (!SectionProperties2.ReportIfNull(d, StringTable.LoadComponentsLabel(), StringTable.GetString1())) return d.FirstValue + d.SecondValue + d.ThirdValue + d.FourthValue + d.FifthValue + d.SixthValue;
            return 0d;
        }
    }
}
