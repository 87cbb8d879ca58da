/*
 * Static extension helpers that derive scalar measures, picked vertices or edges, labels and
 * filtered lists from the contouring, charting, portfolio and reporting models, mostly by handing
 * the geometry to the Geometry extension classes. Most methods check their reference arguments
 * first, log an error, and return a fixed fallback instead of throwing: 0 for weights, -1 for
 * distances and angles, null for points and labels, and the current time for dates. The node-based
 * overloads turn the node into its polyline through x15e68967bb48d1e6 and call the polyline
 * overload, so the real work is in the polyline versions. No state is kept between calls, but both
 * RemoveDuplicates overloads and ConvertToUnits change or replace what they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analysis.Filters
{
    public static partial class GeometryExtensions2
    {
        public static double TotalWeight(this Charting.Filters.EntryList list)
        {
            // A null list counts as zero weight, so a caller that adds up several lists still gets
            // a number.
            if (list == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aej());
                return 0;
            }

            double total = 0;
            // Each entry goes through the WeightedPoint overload, so a null entry or an entry with
            // a null Point adds 0 and logs an error; the sum does not stop there.
            foreach (Charting.Filters.WeightedPoint point in list.Entries)
                total += point.TotalWeight();
            return total;
        }

        public static double TotalWeight(this Charting.Filters.WeightedPoint point)
        {
            if (point == null || point.Point == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeK());
                return 0;
            }

            // Only Point is checked here; the number comes from whatever TotalWeight overload fits
            // the type of Point.
            return point.Point.TotalWeight();
        }

        public static double TotalWeight(this App.Portfolio.Holding holding)
        {
            if (holding == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aek());
                return 0;
            }
            // The match is cast with 'as', so an entry of any other type gives null and the weight
            // falls back to 0.
            App.Profiles.ExtendedProfileParameters parameters = holding.Entries.Where(entry => entry.TotalWeight() == Contouring.Text.StringTable.aEO()).FirstOrDefault() as App.Profiles.ExtendedProfileParameters;

            if (parameters == null) return 0;
            // The larger of Lambda and Mu is taken as the share, which must lie in [0, 1]; for
            // example Lambda 0.3 and Mu 0.7 give a share of 0.7 and a result of 0.3.
            double share = Math.Max(parameters.Lambda, parameters.Mu);
            if (share > 1 || share < 0)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeL());
                return 0;
            }

            return 1 - share;
        }

        public static List<List<Contouring.Model.Order>> FilterRingsContaining(this Contouring.Model.Order node, List<List<Contouring.Model.Order>> rings)
        {
            // The rings keep their order and are the same list instances, not copies, so changes
            // to a returned ring show up in the input.
            return rings.Where(ring => ring.Contains(node)).ToList();
        }

        public static double GetFirstDistance(this x3d03648e77019a9a.Entity entity)
        {
            // -1 flags the null case, which only works because a real distance is never negative.
            if (entity == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.ael());
                return -1;
            }
            else
                return Geometry.GeometryExtensions3.xd1e80a401000cd6f(entity.x15e68967bb48d1e6()).DgM.Dmu;
        }

        public static double GetDistanceDifference(this x3d03648e77019a9a.Entity entity)
        {
            if (entity == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeM());
                return -1;
            }
            else
            {
                Geometry.Model.BoundingBox box = Geometry.GeometryExtensions3.xd1e80a401000cd6f(entity.x15e68967bb48d1e6());
                // The difference between the box's two corners along Dmu; with DgM.Dmu 2 and
                // Dgm.Dmu 5 the result is 3.
                return box.Dgm.Dmu - box.DgM.Dmu;
            }
        }

        public static double GetDihedralAngle(this Contouring.Model.Order node)
            => Chains.NodeAccess.x024dc204d7ba77a8((RecordContracts.Shape)node);

        public static double GetDihedralAngle(this List<Contouring.Model.Order> nodes)
        {
            // No best solution within 1E-06 gives 0. Otherwise the area of that solution, read as
            // a curve, is returned.
            if (nodes.FindBestSolution(1E-06) == null) return 0;
            return Geometry.GeometryExtensions3.Area((Geometry.Model.Curve2)nodes.FindBestSolution(1E-06), 1E-06);
        }

        public static double MeasureAngleFrom(this x3d03648e77019a9a.Entity entity, Geometry.Model.Vector direction)
        {
            if (entity == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aem());
                return -1;
            }
            if (direction == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeN());
                return -1;
            }
            // Passes the entity's polyline on, so a null polyline is reported by the polyline
            // overload.
            return MeasureAngleFrom(entity.x15e68967bb48d1e6(), direction);
        }

        public static double MeasureAngleFrom(this Geometry.Model.Polyline polyline, Geometry.Model.Vector direction)
        {
            if (polyline == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aen());
                return -1;
            }
            if (direction == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeN());
                return -1;
            }
            List<Geometry.Model.Point2> vertices = Geometry.GeometryExtensions3.GetVertices((Geometry.Model.Curve2)polyline, 1E-06, 1E-06);
            // A plane needs at least three vertices and a closed outline, so open or degenerate
            // outlines get the -1 sentinel.
            if (vertices.Count < 3 || !Geometry.GeometryExtensions3.IsClosed2(polyline, 1E-06))
                return -1;
            // Builds the reference plane from the first three vertices only; its normal DgT is
            // then turned so it agrees with the outline's winding.
            Geometry.Model.Line2 plane = Geometry.CurveFactory.xc66523fc0372c5cb(vertices[0], vertices[1], vertices[2]);
            // Turning the normal makes the angle depend on the outline's counter-clockwise
            // orientation, not on which way the first three vertices happen to run.
            if (!Geometry.GeometryExtensions3.IsCounterClockwise((Geometry.Model.Curve2)polyline, plane.DgT, 1E-06))
                plane.DgT = -plane.DgT;
            double angle;
            // If the Dgu part of the normal is exactly 1 or -1, the normal lies along that axis
            // and projection would give a zero vector, so 0 or 180 degrees is returned directly.
            if (Geometry.CurveExtensions2.x0878d4f1e0c38ec6(plane.DgT).Dgu == 1)
                angle = 0;
            else if (Geometry.CurveExtensions2.x0878d4f1e0c38ec6(plane.DgT).Dgu == -1)
                angle = 180;
            else
            {
                // Both vectors are projected onto Line2.bUm before the signed angle is measured
                // about Vector.bUq, so only their parts in that plane count.
                Geometry.Model.Vector projectedNormal = Geometry.CurveExtensions2.ProjectVectorOntoLine(plane.DgT, Geometry.Model.Line2.bUm);
                Geometry.Model.Vector projectedDirection = Geometry.CurveExtensions2.ProjectVectorOntoLine(direction, Geometry.Model.Line2.bUm);
                angle = Geometry.GeometryExtensions3.SignedArcAngle(projectedNormal, projectedDirection, Geometry.Model.Vector.bUq) * 180 / Math.PI;
                // Brings the signed result into [0, 360); for example a signed angle of -π/2
                // becomes -90 and then 270.
                if (angle < 0)
                    angle = 360 + angle;
            }

            return angle;
        }

        public static Geometry.Model.Curve3 FindNearestCandidate(
            this x3d03648e77019a9a.Entity entity
            , double firstTolerance = 1E-06
            , double secondTolerance = 1E-06
            , double angleTolerance = 1E-06
        )
        {

            if (entity == null)
                return null;
            double angle = entity.x9498a18774830c62(firstTolerance, secondTolerance);
            // An angle within angleTolerance of 0 or 180 degrees has no usable candidate, so a
            // warning is logged and null returned instead of an edge.
            if (angle >= 0 - angleTolerance && angle <= 0 + angleTolerance || angle >= 180 - angleTolerance && angle <= 180 + angleTolerance)
            {
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.aeO());
                return null;
            }
            Geometry.Model.Polyline outline = entity.x15e68967bb48d1e6();
            if (outline == null)
                return null;
            double lowest = double.MaxValue;
            Geometry.Model.Curve3 nearest = null;
            foreach (Geometry.Model.Curve3 piece in Geometry.CurveExtensions2.xb29b7de45ae49b56(outline, Geometry.GeometryExtensions3.GetVertices((Geometry.Model.Curve2)outline, 1E-06, 1E-06), 1E-06))
            {
                Geometry.Model.Point2 first = Geometry.GeometryExtensions3.x9c62909d1aae956f(piece);
                Geometry.Model.Point2 last = Geometry.GeometryExtensions3.GetLastPoint(piece);
                // Taking both ends ≤ lowest and then setting lowest to the larger end keeps the
                // piece whose higher endpoint has the smallest Dmu. With ends (5,2), (3,4), (4,3)
                // the first sets lowest to 5, the second to 4, and the third wins on the tie
                // because the test is ≤.
                if (last.Dmu <= lowest && first.Dmu <= lowest)
                {
                    lowest = Math.Max(last.Dmu, first.Dmu);
                    nearest = piece;
                }
            }
            // Stays null if the outline splits into no pieces.
            return nearest;
        }

        public static Geometry.Model.Point2 FindAttachmentPoint(this Contouring.Model.Order node, List<Contouring.Model.Order> nodes)
        {
            if (node == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeo());
                return null;
            }
            if (nodes == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeP());
                return null;
            }
            // Both lookups share the same selection logic and differ only in which side of the
            // axis the chosen vertex lies on.
            return node.x15e68967bb48d1e6().FindAttachmentPoint(nodes);
        }

        public static Geometry.Model.Point2 FindAttachmentPoint(this Geometry.Model.Polyline polyline, List<Contouring.Model.Order> nodes)
        {
            if (polyline == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aep());
                return null;
            }
            if (nodes == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeQ());
                return null;
            }

            Geometry.Model.Vector normal = Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)polyline, 1E-06);
            // When the polyline is not a hollow region of the given nodes, the normal is taken
            // from the x2449d137ea15fd2b form of the outline.
            if (!polyline.IsHollowRegion(nodes, 1E-06))
                normal = Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)Geometry.CurveExtensions2.x2449d137ea15fd2b(polyline), 1E-06);
            if (normal == null)
                return null;

            // The axis starts at the point given by xddfdaa723c03b4c8; if that is null, the mean
            // of the filtered outline points is used.
            Geometry.Model.Point2 origin = Geometry.GeometryExtensions3.xddfdaa723c03b4c8((Geometry.Model.Curve2)polyline, 1E-06);
            if (origin == null)
                origin = Geometry.GeometryExtensions3.Mean((IEnumerable<Geometry.Model.Point2>)Geometry.GeometryExtensions2.xc34049c3f401061f(polyline.dlp, 1E-06));
            // The axis runs from the origin one normal length along the normal, and
            // IsLeftOfSegment sorts the vertices into two sides against it.
            var axis = new Geometry.Model.Segment()
            {
                Start = origin,
                End = Geometry.CurveExtensions2.Translate(origin, normal)
            };
            List<Geometry.Model.Point2> vertices = Geometry.GeometryExtensions3.GetVertices((Geometry.Model.Curve2)polyline, 1E-06, 1E-06);
            bool rotated = false;
            Geometry.Model.Transform2 rotation = null;
            // When every vertex has the same Dmu, the outline is turned by 1.5708 radians (about
            // 90 degrees) about the unit Dgt axis so the vertices differ in Dmu, and the axis end
            // is rebuilt from the turned outline's normal.
            if (vertices.Min(p => p.Dmu) == vertices.Max(p => p.Dmu))
            {
                rotation = Geometry.CurveFactory.xe1f22ec33aab72c7(Geometry.GeometryExtensions3.xddfdaa723c03b4c8((Geometry.Model.Curve2)polyline, 1E-06), new Geometry.Model.Vector() { Dgt = 1, DgU = 0, Dgu = 0 }, 1.5708);
                polyline = Geometry.CurveExtensions2.xd2d68041b53daa75(polyline, rotation);
                vertices = polyline.dlp;
                axis.End = Geometry.CurveExtensions2.Translate(axis.Start, Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)polyline, 1E-06));
                rotated = true;
            }

            Geometry.Model.Point2 best = null;
            // Among vertices on the left of the axis, the one with the lowest Dmu wins; the strict
            // > keeps the earlier vertex on ties.
            foreach (Geometry.Model.Point2 vertex in vertices)
                if (IsLeftOfSegment(axis, vertex))
                    if (best == null || best.Dmu > vertex.Dmu)
                        best = vertex;

            // A vertex picked in the turned frame is mapped back with the inverse transform, so
            // the caller gets it in the original coordinates.
            if (rotated && best != null)
                best = Geometry.CurveExtensions2.xd2d68041b53daa75(best, Geometry.CurveExtensions2.x7e04f2ffb9334e3d(rotation));
            // Null when no vertex lies on the left of the axis.
            return best;
        }

        public static Geometry.Model.Point2 FindAlternateAttachmentPoint(this Contouring.Model.Order node, List<Contouring.Model.Order> nodes)
        {
            if (node == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeq());
                return null;
            }
            if (nodes == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeR());
                return null;
            }
            // Same preparation as FindAttachmentPoint, but the chosen vertex comes from the other
            // side of the axis.
            return node.x15e68967bb48d1e6().FindAlternateAttachmentPoint(nodes);
        }

        public static Geometry.Model.Point2 FindAlternateAttachmentPoint(this Geometry.Model.Polyline polyline, List<Contouring.Model.Order> nodes)
        {
            if (polyline == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aer());
                return null;
            }
            if (nodes == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aeS());
                return null;
            }

            Geometry.Model.Vector normal = Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)polyline, 1E-06);
            if (!polyline.IsHollowRegion(nodes, 1E-06))
                normal = Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)Geometry.CurveExtensions2.x2449d137ea15fd2b(polyline), 1E-06);
            if (normal == null)
                return null;

            Geometry.Model.Point2 origin = Geometry.GeometryExtensions3.xddfdaa723c03b4c8((Geometry.Model.Curve2)polyline, 1E-06);
            if (origin == null)
                origin = Geometry.GeometryExtensions3.Mean((IEnumerable<Geometry.Model.Point2>)Geometry.GeometryExtensions2.xc34049c3f401061f(polyline.dlp, 1E-06));
            var axis = new Geometry.Model.Segment()
            {
                Start = origin,
                End = Geometry.CurveExtensions2.Translate(origin, normal)
            };
            List<Geometry.Model.Point2> vertices = Geometry.GeometryExtensions3.GetVertices((Geometry.Model.Curve2)polyline, 1E-06, 1E-06);
            bool rotated = false;
            Geometry.Model.Transform2 rotation = null;
            if (vertices.Min(p => p.Dmu) == vertices.Max(p => p.Dmu))
            {
                rotation = Geometry.CurveFactory.xe1f22ec33aab72c7(Geometry.GeometryExtensions3.xddfdaa723c03b4c8((Geometry.Model.Curve2)polyline, 1E-06), new Geometry.Model.Vector() { Dgt = 1, DgU = 0, Dgu = 0 }, 1.5708);
                polyline = Geometry.CurveExtensions2.xd2d68041b53daa75(polyline, rotation);
                vertices = polyline.dlp;
                axis.End = Geometry.CurveExtensions2.Translate(axis.Start, Geometry.GeometryExtensions3.PolygonNormal((Geometry.Model.Curve2)polyline, 1E-06));
                rotated = true;
            }

            Geometry.Model.Point2 best = null;
            foreach (Geometry.Model.Point2 vertex in vertices)
                if (!IsLeftOfSegment(axis, vertex))
                    if (best == null || best.Dmu > vertex.Dmu)
                        best = vertex;

            if (rotated && best != null)
                best = Geometry.CurveExtensions2.xd2d68041b53daa75(best, Geometry.CurveExtensions2.x7e04f2ffb9334e3d(rotation));
            // Null when every vertex tests as left of the axis.
            return best;
        }

        public static Geometry.Model.BoundingBox GetRingPlane(this Contouring.Model.Order node)
        {
            if (node == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aes());
                return null;
            }
            else
                return Geometry.GeometryExtensions3.BoundingBox(node.x15e68967bb48d1e6());
        }

        public static List<Contouring.Model.Measurement> ConvertToUnits(this List<App.Core.IResettable> items)
        {
            // Reassigning the parameter swaps in the cloner's result without touching the caller's
            // list reference.
            items = Diagnostics2.Cloner.x7b0de7064c78b32e(items, typeof(Contouring.Model.Measurement));
            List<Contouring.Model.Measurement> measurements = new List<Contouring.Model.Measurement>();
            foreach (App.Core.IResettable item in items)
                measurements.Add(item as Contouring.Model.Measurement);
            return measurements;
        }

        public static string ToDirectionLabel(double angle, int divisions = 8)
        {
            // An angle outside ±2π only raises a warning; the lookup still runs and can fail at
            // the end.
            if (angle > (2 * Math.PI) || angle < -(2 * Math.PI))
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.aeT());

            // The table is rebuilt on every call. Each finer list holds the next coarser list at
            // its even positions, so an angle at the centre of a coarse sector gets the same label
            // at every resolution.
            Dictionary<int, List<string>> labels = new Dictionary<int, List<string>>()
            {
                { 4, new List<string>{ Contouring.Text.StringTable.aet(), Contouring.Text.StringTable.aeU(), Contouring.Text.StringTable.aeu() , Contouring.Text.StringTable.Nk() } },
                { 8, new List<string>{ Contouring.Text.StringTable.aet(), Contouring.Text.StringTable.aeV(), Contouring.Text.StringTable.aeU(), Contouring.Text.StringTable.aev(), Contouring.Text.StringTable.aeu(), Contouring.Text.StringTable.aeW(), Contouring.Text.StringTable.Nk(), Contouring.Text.StringTable.aew() } },
                { 16, new List<string>
                        { Contouring.Text.StringTable.aet() ,
                          Contouring.Text.StringTable.aeX() ,
                          Contouring.Text.StringTable.aeV() ,
                          Contouring.Text.StringTable.aex() ,
                          Contouring.Text.StringTable.aeU() ,
                          Contouring.Text.StringTable.aeY() ,
                          Contouring.Text.StringTable.aev() ,
                          Contouring.Text.StringTable.aey() ,
                          Contouring.Text.StringTable.aeu() ,
                          Contouring.Text.StringTable.aeZ() ,
                          Contouring.Text.StringTable.aeW() ,
                          Contouring.Text.StringTable.aez() ,
                          Contouring.Text.StringTable.Nk() ,
                          Contouring.Text.StringTable.aFA() ,
                          Contouring.Text.StringTable.aew() ,
                          Contouring.Text.StringTable.aFa()
                        }
                },
                { 32, new List<string>
                        { Contouring.Text.StringTable.aet() ,
                          Contouring.Text.StringTable.aFB() ,
                          Contouring.Text.StringTable.aeX() ,
                          Contouring.Text.StringTable.aFb() ,
                          Contouring.Text.StringTable.aeV() ,
                          Contouring.Text.StringTable.aFC() ,
                          Contouring.Text.StringTable.aex() ,
                          Contouring.Text.StringTable.aFc() ,
                          Contouring.Text.StringTable.aeU() ,
                          Contouring.Text.StringTable.aFD() ,
                          Contouring.Text.StringTable.aeY() ,
                          Contouring.Text.StringTable.aFd() ,
                          Contouring.Text.StringTable.aev() ,
                          Contouring.Text.StringTable.aFE() ,
                          Contouring.Text.StringTable.aey() ,
                          Contouring.Text.StringTable.aFe() ,
                          Contouring.Text.StringTable.aeu() ,
                          Contouring.Text.StringTable.aFF() ,
                          Contouring.Text.StringTable.aeZ() ,
                          Contouring.Text.StringTable.aFf() ,
                          Contouring.Text.StringTable.aeW() ,
                          Contouring.Text.StringTable.aFG() ,
                          Contouring.Text.StringTable.aez() ,
                          Contouring.Text.StringTable.aFg() ,
                          Contouring.Text.StringTable.Nk() ,
                          Contouring.Text.StringTable.aFH() ,
                          Contouring.Text.StringTable.aFA() ,
                          Contouring.Text.StringTable.aFh() ,
                          Contouring.Text.StringTable.aew() ,
                          Contouring.Text.StringTable.aFI() ,
                          Contouring.Text.StringTable.aFa() ,
                          Contouring.Text.StringTable.aFi()
                        }
                }
            };

            // Only 4, 8, 16 and 32 divisions have label lists; any other count logs the supported
            // keys and returns null.
            if (!labels.Keys.ToList().Contains(divisions))
            {
                Diagnostics.Logger.LogError(string.Format(Contouring.Text.StringTable.aFJ(),
                    string.Join(Contouring.Text.StringTable.GetString168(), labels.Keys)));
                return null;
            }

            // Converts radians to degrees and moves negatives into [0, 360); -π/2 becomes 270.
            angle = angle * 180 / Math.PI;
            if (angle < 0)
                angle += 360;

            int index = 0;
            foreach (string label in labels[divisions])
            {
                // Each label covers one sector centred on index × sector. With 8 divisions the
                // sector is 45 and the half-sector 22.5, so 90 degrees falls in [67.5, 112.5) and
                // gets the third label.
                double sector = 360.0 / labels[divisions].Count;
                double halfSector = sector / 2;
                if (index == 0)
                {
                    // Sector 0 spans the wrap-around, so it needs its own test covering both [360
                    // − half, 360) and [0, half).
                    if (angle >= 360 - halfSector || angle < halfSector)
                        return label;
                }
                else if (angle >= index * sector - halfSector && angle < index * sector + halfSector)
                    return label;
                index++;
            }

            // Reached when the degree value is still outside [0, 360); for example 7 radians is
            // about 401 degrees and matches no sector.
            Diagnostics.Logger.LogError(string.Format(Contouring.Text.StringTable.aFj(), angle, angle * Math.PI / 180));
            return null;
        }

        public static List<Geometry.Model.Polyline> PartitionFragments(this List<Contouring.Model.Order> nodes)
        {
            List<Geometry.Model.Polyline> mergeable = new List<Geometry.Model.Polyline>();
            List<Geometry.Model.Polyline> others = new List<Geometry.Model.Polyline>();
            foreach (Contouring.Model.Order node in nodes)
                if (node.Priority == Contouring.Model.FeatureKind.Yo)
                    mergeable.Add(node.x15e68967bb48d1e6());
                else
                    others.Add(node.x15e68967bb48d1e6());
            List<Geometry.Model.Polyline> result = Geometry.GeometryExtensions2.MergeSegments(mergeable, 1E-06);
            // Merged polylines come first, then the untouched ones in input order.
            result.AddRange(others);
            return result;
        }

        public static List<List<Contouring.Model.Order>> FilterValidRings(this List<List<Contouring.Model.Order>> rings)
        {
            List<List<Contouring.Model.Order>> valid = new List<List<Contouring.Model.Order>>();
            foreach (List<Contouring.Model.Order> ring in rings)
                if (ring.IsWellConnected(1E-06))
                    valid.Add(ring);
            return valid;
        }

        public static string FindMostFrequentName(this List<Contouring.Model.Order> nodes)
        {
            List<string> names = nodes.GetDistinctNames();
            Dictionary<string, int> counts = new Dictionary<string, int>();

            // Counts are seeded with every distinct name at zero, so the counting loop only
            // increments existing keys.
            foreach (string name in names)
                counts.Add(name, 0);
            foreach (Contouring.Model.Order node in nodes)
                foreach (string note in node.Notes)
                    if (note != Contouring.Text.StringTable.aFK())
                        counts[note]++;

            // On a tie, the first maximal pair that Where yields wins; an empty dictionary gives
            // the default pair, so the result is null.
            return counts.Where(pair => pair.Value == counts.Values.Max()).FirstOrDefault().Key;
        }

        public static List<Charting.Filters.EntryList> FilterByName(this List<Charting.Filters.EntryList> lists, string name) => GeometryExtensions.FlowCalculations.x53841ac19f266361(lists, name);

        public static List<Contouring.Model.Order> RemoveDuplicates(this List<Contouring.Model.Order> nodes)
        {
            // Marks later copies with the same geometry as null inside the caller's list, so the
            // first occurrence always survives.
            for (int i = 0; i < nodes.Count; i++)
                if (nodes[i] != null)
                    for (int j = i + 1; j < nodes.Count; j++)
                        if (nodes[i].HasSameGeometry(nodes[j]))
                            nodes[j] = null;
            // Returns a new list without the null markers, and any nulls already in the input go
            // too. The caller's list keeps the nulls, e.g. [A, B, A′] stays [A, B, null] and the
            // result is [A, B].
            return nodes.Where(node => node != null).ToList();
        }

        public static List<List<Contouring.Model.Order>> RemoveDuplicates(this List<List<Contouring.Model.Order>> groups)
        {
            for (int i = 0; i < groups.Count; i++)
            {
                List<Contouring.Model.Order> current = groups[i];
                for (int j = i + 1; j < groups.Count; j++)
                {
                    List<Contouring.Model.Order> other = groups[j];
                    // Two groups are checked only when they have the same size and every node of
                    // the earlier one is in the later one, so order inside a group does not
                    // matter: [a,b] and [b,a] match.
                    if (other.Count == current.Count)
                    {
                        bool same = true;
                        foreach (Contouring.Model.Order node in current)
                        {
                            same &= other.Contains(node);
                            if (!same)
                                break;
                        }
                        if (same)
                            groups[j] = new List<Contouring.Model.Order>();
                    }
                }
            }
            // Drops the emptied slots and any group that was empty already.
            return groups.Where(group => group.Count() > 0).ToList();
        }

        public static DateTime ToDateTime(this App.Reporting.Preferences preferences)
        {
            if (preferences == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aFk());
                // Falls back to the current local time rather than a fixed value, so two failed
                // calls give different results.
                return System.DateTime.Now;
            }
            return preferences.Timestamp.ToDateTime();
        }

        public static DateTime ToDateTime(this App.Reporting.Timestamp timestamp)
        {
            if (timestamp == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aFL());
                return System.DateTime.Now;
            }
            // Each field is cast to int before construction; DateTime's constructor throws
            // ArgumentOutOfRangeException if the fields do not form a valid date and time.
            return new DateTime((int)timestamp.Year, (int)timestamp.Month, (int)timestamp.Day, (int)timestamp.Hour, (int)timestamp.Minute, (int)timestamp.Second, (int)timestamp.Millisecond);
        }

        public static List<Contouring.Model.Order> ExcludeMembers(this List<Contouring.Model.Order> nodes, List<List<Contouring.Model.Order>> groups)
        {
            List<Contouring.Model.Order> remaining = new List<Contouring.Model.Order>();
            foreach (Contouring.Model.Order node in nodes)
                if (!groups.GroupContainsAtom(node))
                    remaining.Add(node);
            return remaining;
        }

        public static App.Core.Triple<List<Geometry.Model.Curve3>, List<Geometry.Model.Curve3>, List<Geometry.Model.Curve3>> CollectCandidates(
            this x3d03648e77019a9a.Entity entity
            , double firstTolerance = 1E-06
            , double secondTolerance = 1E-06
            , double angleTolerance = 1E-06
        )
        {
            var candidates = new App.Core.Triple<List<Geometry.Model.Curve3>, List<Geometry.Model.Curve3>, List<Geometry.Model.Curve3>>()
            {
                First = new List<Geometry.Model.Curve3>(),
                Second = new List<Geometry.Model.Curve3>(),
                Third = new List<Geometry.Model.Curve3>()
            };

            // A null entity still gets a triple with three empty lists, so callers can read all
            // three without null checks.
            if (entity == null)
                return candidates;

            // First always gets exactly one element, and it may be null when FindNearestCandidate
            // finds nothing or rejects the angle.
            candidates.First.Add(entity.FindNearestCandidate(firstTolerance, secondTolerance, angleTolerance));
            candidates.Second.AddRange(entity.x1c3607d5f4fd9535(firstTolerance, secondTolerance, angleTolerance));
            // Third also gets one element from FindNearestEdge, while Second gets every candidate
            // from x1c3607d5f4fd9535.
            candidates.Third.Add(entity.FindNearestEdge(firstTolerance, secondTolerance, angleTolerance));
            return candidates;
        }

        public static bool IsSimpleAtom(this Contouring.Model.Order node)
        {
            if (node == null)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aFl());
                return false;
            }
            // Priorities YR, Yv and Yp always count as simple; any other priority is decided by
            // IsMarkedKind.
            if (node.Priority != Contouring.Model.FeatureKind.YR &&
                node.Priority != Contouring.Model.FeatureKind.Yv &&
                node.Priority != Contouring.Model.FeatureKind.Yp)
                return node.IsMarkedKind();
            return true;
        }

        public static List<Contouring.Model.Order> FilterByLevel(this List<Contouring.Model.Order> nodes, int level)
        {
            // A negative level is logged but still used, and it matches nothing because an array
            // length is never negative.
            if (level < 0)
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.aFM());

            // Levels above 3 only warn; nodes with that many notes are still returned.
            if (level > 3)
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.aFm());
            // The level is the number of notes on a node, so level 2 keeps exactly the nodes with
            // two notes.
            return nodes.Where(node => node.Notes.Length == level).ToList();
        }
    }
}
