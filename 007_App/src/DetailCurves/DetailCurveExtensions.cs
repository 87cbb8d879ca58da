/*
 * Turns shape-model geometry such as rectangles, boundaries, graph items, scenes, nested nodes and
 * crosses into Revit detail curves in a view. Most builders convert their input to Revit lines,
 * drop segments that are too short, and hand the list to CreateFromLines, which puts the lines on
 * the view plane and creates one detail curve array. The drawing methods default the view to the
 * active view. Their transaction flag either opens and commits a transaction of their own or
 * expects the caller to have one open. CreateEachSegment opens one transaction and draws every
 * boundary inside it with the flag off.
 */
using System.Linq;
using App.Resources;
using Autodesk.Revit.DB;
using Geometry.Extensions;
using RevitElementFactory;
using ShapeModels;
using Segment = ShapeModels.Segment;

namespace DetailCurves
{
    public static class DetailCurveExtensions
    {
        /// <summary>
        /// The filters compare with a strict greater-than, so a segment exactly this long is
        /// dropped as well.
        /// </summary>
        private const double MinimumSegmentLength = 0.000780368637062501;

        /// <summary>
        /// Outlines the box as a closed five-point path. For Min (0,0) and Max (2,1) the points run
        /// (0,0), (0,1), (2,1), (2,0), (0,0), which gives four edges. The two built corners take Z
        /// = 0, while Min and Max keep their own Z.
        /// </summary>
        public static DetailCurveArray CreateRectangleCurves(this Document d, Anchor faceBoundingBox,
            View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            Caption point1 = faceBoundingBox.Min;
            Caption point2 = faceBoundingBox.Max;
            Caption point3 = new Caption {X = point1.X, Y = point2.Y, Z = 0};
            Caption point4 = new Caption {X = point2.X, Y = point1.Y, Z = 0};

            Node boundingBox = new Node
            {
                Points = new System.Collections.Generic.List<Caption> { point1, point3, point2, point4, point1 }
            };

            return d.CreateFromSegments(boundingBox, viewToDraw, transaction);
        }

        /// <summary>
        /// Flattens the home node and the waypoints of every unit in every group into one list.
        /// Each node is then drawn as its own array, so the result holds one entry per node in that
        /// order.
        /// </summary>
        public static System.Collections.Generic.List<DetailCurveArray> CreateFromGroups(this Document d, System.Collections.Generic.List<Model.Group2> boundaries, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var bounds = new System.Collections.Generic.List<Node>();
            foreach (var b in boundaries)
                foreach (var t in b.Units)
                {
                    bounds.Add(t.Home);
                    bounds.AddRange(t.Waypoints);
                }

            return d.CreateEachSegment(bounds, viewToDraw, transaction);
        }

        /// <summary>
        /// Collects each item's own segments plus the segments of its nodes and anchors, all
        /// filtered by MinimumSegmentLength, into a single array. Returns null if nothing passes
        /// the filter.
        /// </summary>
        public static DetailCurveArray CreateFromCurveGroups(this Document d, System.Collections.Generic.List<Model.GraphItem> items,
            View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var lines = new System.Collections.Generic.List<Line>();
            foreach (var item in items)
            {
                item.Segments.Where(x => GeometryExtensions.GetLength(x) > MinimumSegmentLength).ToList()
                    .ForEach(x => lines.Add(ElementCreationExtensions.ToRevit(x)));
                foreach (var node in item.Nodes.Concat(item.Anchors))
                {
                    var segments = GeometryExtensions.GetSegments(node);
                    var nodeLines = segments.Where(x => GeometryExtensions.GetLength(x) > MinimumSegmentLength)
                        .Select(x => ElementCreationExtensions.ToRevit(x)).ToList();
                    lines.AddRange(nodeLines);
                }
            }

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        public static DetailCurveArray CreateFromCurveList(this Document d, System.Collections.Generic.List<Model.Scene> scenes,
            View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var lines = new System.Collections.Generic.List<Line>();
            // Scenes are filtered by the application's short-curve tolerance, converted out of
            // internal units as a length, rather than by the fixed constant.
            var tolerance = ElementCreationExtensions.FromInternalUnits(d.Application.ShortCurveTolerance, SpecTypeId.Length);
            foreach (var scene in scenes)
            {
                scene.Zones.Where(x => GeometryExtensions.GetLength(x) > tolerance).ToList()
                    .ForEach(x => lines.Add(ElementCreationExtensions.ToRevit(x)));
                scene.Edges.ForEach(edge =>
                {
                    GeometryExtensions.GetSegments(edge).Where(x => GeometryExtensions.GetLength(x) > tolerance).ToList()
                        .ForEach(y => lines.Add(ElementCreationExtensions.ToRevit(y)));
                });
            }

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        /// <summary>
        /// Receives the lines from the other builders. An empty list returns null before any
        /// transaction is opened. Each line passes through FixHeight against a plane through the
        /// view origin, normal to the view direction, and lines for which FixHeight returns null
        /// are left out.
        /// </summary>
        public static DetailCurveArray CreateFromLines(this Document d, System.Collections.Generic.List<Line> lines,
            View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;
            if (!lines.Any()) return null;

            CurveArray profileCurves = new CurveArray();
            Plane plane = Plane.CreateByNormalAndOrigin(viewToDraw.ViewDirection, viewToDraw.Origin);
            foreach (Line line in lines)
            {
                Line fixedLine = line.FixHeight(plane);
                if (fixedLine != null) profileCurves.Append(fixedLine);
            }

            // required only if we are not in a transaction already
            if (transaction)
                using (Transaction transaction1 =
                       new Transaction(d, StringTable.CachedString2204()))
                {
                    transaction1.Start();
                    var lineArray2 = d.Create.NewDetailCurveArray(viewToDraw, profileCurves);
                    transaction1.Commit();

                    return lineArray2;
                }

            // With the flag off, the curves are created directly, so a transaction must already be
            // open on d or the Revit API rejects the change.
            return d.Create.NewDetailCurveArray(viewToDraw, profileCurves);
        }

        public static DetailCurveArray CreateCrossDetails(this Document d, Caption faceBoundingBox, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            // The arms are half the view's right and up vectors, so the cross fits a unit square
            // around the point in the view's own orientation.
            var h = viewToDraw.RightDirection * 0.5;
            var v = viewToDraw.UpDirection * 0.5;
            var c = ElementCreationExtensions.ToXyz(faceBoundingBox);
            var lines = CreateCrossLines(c, h, v);

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        /// <summary>
        /// Draws a cross at every point, all in one array and one transaction. An empty point list
        /// yields null through CreateFromLines.
        /// </summary>
        public static DetailCurveArray CreateCrossFromPoints(this Document d, System.Collections.Generic.List<Caption> points,
            View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var h = viewToDraw.RightDirection * 0.5;
            var v = viewToDraw.UpDirection * 0.5;
            var lines = points.SelectMany(r => CreateCrossLines(ElementCreationExtensions.ToXyz(r), h, v)).ToList();

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        /// <summary>
        /// Builds an X from two diagonals around the centre c. With h (0.5,0,0), v (0,0.5,0) and c
        /// (5,5,0), l1 runs from (5.5,5.5,0) to (4.5,4.5,0) and l2 runs from (4.5,5.5,0) to
        /// (5.5,4.5,0).
        /// </summary>
        public static System.Collections.Generic.List<Line> CreateCrossLines(
            this XYZ c, XYZ h, XYZ v)
        {
            var p1 = c + h + v;
            var p2 = c - h - v;
            var l1 = Line.CreateBound(p1, p2);

            var p3 = c - h + v;
            var p4 = c + h - v;
            var l2 = Line.CreateBound(p3, p4);

            return new System.Collections.Generic.List<Line> { l1, l2 };
        }

        /// <summary>
        /// Splits the boundary into segments, keeps those longer than MinimumSegmentLength, and
        /// returns one array, or null if none remain.
        /// </summary>
        public static DetailCurveArray CreateFromSegments(this Document d, Node boundary, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var lines = GeometryExtensions.GetSegments(boundary).Where(x => GeometryExtensions.GetLength(x) > MinimumSegmentLength)
                .Select(x => ElementCreationExtensions.ToRevit(x)).ToList();

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        /// <summary>
        /// With the flag set, a single transaction wraps all boundaries so they commit together,
        /// and the inner calls pass false so none starts its own. An empty list comes back empty
        /// without touching the document. A boundary with no usable segment adds a null entry.
        /// </summary>
        public static System.Collections.Generic.List<DetailCurveArray> CreateEachSegment(this Document d,
            System.Collections.Generic.List<Node> bounds, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var lineArrays = new System.Collections.Generic.List<DetailCurveArray>();

            if (!bounds.Any()) return lineArrays;

            if (transaction)
                using (var transaction1 =
                       new Transaction(d, StringTable.CachedString2204()))
                {
                    transaction1.Start();
                    bounds.ForEach(r => lineArrays.Add(d.CreateFromSegments(r, viewToDraw, false)));
                    transaction1.Commit();
                }
            else
                bounds.ForEach(r => lineArrays.Add(d.CreateFromSegments(r, viewToDraw, false)));

            return lineArrays;
        }

        /// <summary>
        /// Only the array built from leaf nodes found directly in nodes is returned. Nodes with
        /// children are drawn by the recursive call, which makes a separate array for its level
        /// with the same transaction flag.
        /// </summary>
        public static DetailCurveArray CreateFromNestedCurves(this Document d, System.Collections.Generic.List<Model.Node> nodes, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;
            var lines = new System.Collections.Generic.List<Line>();

            foreach (var node in nodes)
                if (node.Children.Any())
                {
                    d.CreateFromNestedCurves(node.Children, viewToDraw, transaction);
                }
                else
                {
                    // Start and End go after the middle segments. Null entries are skipped by the
                    // loop below.
                    var segments = new System.Collections.Generic.List<Segment>(node.Style.Segments) { node.Style.Start, node.Style.End };
                    foreach (var p in segments)
                        if (p != null && GeometryExtensions.GetLength(p) > MinimumSegmentLength)
                        {
                            lines.Add(ElementCreationExtensions.ToRevit(p));
                        }
                }

            return d.CreateFromLines(lines, viewToDraw, transaction);
        }

        /// <summary>
        /// Returns null before any transaction is opened in two cases: when the curve is null, or
        /// when the first derivative at raw parameter 0.5 has a Z component above 1e-6, meaning the
        /// curve is not level there.
        /// </summary>
        public static DetailCurve CreateDetailCurve(this Document d, Curve curve, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            if (curve == null) return null;

            var direction = curve.ComputeDerivatives(0.5, false).BasisX;
            if (System.Math.Abs(direction.Z) > 0.000001) return null;
            
            if (transaction)
                using (Transaction transaction1 =
                       new Transaction(d, StringTable.CachedString2205()))
                {
                    transaction1.Start();
                    var detailCurve = d.Create.NewDetailCurve(viewToDraw, curve);
                    transaction1.Commit();
                    return detailCurve;
                }
            else
                return d.Create.NewDetailCurve(viewToDraw, curve);
        }

        /// <summary>
        /// Uses the first filled region type whose foreground or background is the first solid fill
        /// pattern found. First throws InvalidOperationException if either lookup finds nothing.
        /// </summary>
        public static FilledRegion CreateFilledRegion(this Document d, CurveLoop curveLoop, View viewToDraw = null, bool transaction = true)
        {
            if (viewToDraw == null) viewToDraw = d.ActiveView;

            var fillPatternId = new FilteredElementCollector(d).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>()
                .Where(r => r.GetFillPattern().IsSolidFill).First().Id;
            var filledRegionType = new FilteredElementCollector(d).OfClass(typeof(FilledRegionType))
                .Cast<FilledRegionType>()
                .Where(r => r.ForegroundPatternId == fillPatternId || r.BackgroundPatternId == fillPatternId)
                .First();

            if (transaction)
                using (Transaction transaction1 = new Transaction(d, StringTable.CachedString2206()))
                {
                    transaction1.Start();
                    var region = FilledRegion.Create(d, filledRegionType.Id, viewToDraw.Id,
                        new System.Collections.Generic.List<CurveLoop> { curveLoop });
                    transaction1.Commit();
                    return region;
                }

            return FilledRegion.Create(d, filledRegionType.Id, viewToDraw.Id,
                new System.Collections.Generic.List<CurveLoop> { curveLoop });
        }
    }
}
