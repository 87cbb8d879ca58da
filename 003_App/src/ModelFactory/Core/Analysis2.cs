/*
 * Computes per-item measurements for lists of placed items against a boundary polyline or outline.
 * Analyze places a template polygon at each item, projects the boundary onto an axis through it
 * and reports how much of the template that projection covers. Trace picks a start point on the
 * boundary and measures offsets from it to the item and to a neighbour. Evaluate finds the widest
 * angle an outline spans around each item. All three share static fields (the kd-tree from
 * BuildTree, the search radius, the settings, and the per-item withinRange flag), and each call
 * overwrites that state for the calls that follow.
 */
using Accord.Collections;
using App.Models4;
using App.Wrappers;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Models2;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ModelFactory.Core
{
    // 要素の配置点を解析する拡張機能
    public static class Analysis2
    {
        // 解析条件
        private static TuningModel settings;

        // 境界形状から求めた探索範囲
        private static double boundarySpan;

        // 近傍探索に使用する kd-tree
        private static KDTree<ItemModel> tree;

        // 追跡条件
        private static WaveModel traceModel;

        // kd-tree の探索半径
        private static double searchRadius;

        // 近傍要素が条件を満たしているか
        private static bool withinRange = true;

        // 要素ごとに境界内に収まる割合を解析する
        public static List<PairedSample> Analyze(this ModelList models, Polyline boundary, TuningModel tuning = null, bool parallel = false)
        {
            // A null tuning is rejected here, and that includes the parameter's default, so
            // callers must pass one explicitly.
            if (models == null || tuning == null || boundary == null)
            {
                Logger.LogError(StringTable.AnalyzeArgumentError());
                // Bad input is logged and yields an empty list rather than an exception.
                return new List<PairedSample>();
            }
            return AnalyzeModels(models, tuning, boundary, parallel);
        }

        /// <summary>
        /// Applies the same checks as the single-list overload and returns one inner list per
        /// ModelList, in input order.
        /// </summary>
        public static List<List<PairedSample>> Analyze(this List<ModelList> modelLists, Polyline boundary, TuningModel tuning = null, bool parallel = false)
        {
            List<List<PairedSample>> lst = new List<List<PairedSample>>();

            if (modelLists == null || tuning == null || boundary == null)
            {
                Logger.LogError(StringTable.AnalyzeArgumentError());
                return lst;
            }

            // Each list goes through AnalyzeModels separately, so Initialize runs again and the
            // tree is rebuilt (when enabled) for every list.
            foreach (ModelList models in modelLists) lst.Add(AnalyzeModels(models, tuning, boundary, parallel));
            return lst;
        }

        private static List<PairedSample> AnalyzeModels(ModelList models, TuningModel tuning, Polyline boundary, bool parallel)
        {
            // Initialize fills settings and boundarySpan, which AnalyzeItem and FindNeighbors
            // read, so it must come first; an invalid template leaves the whole list without
            // samples.
            if (!Initialize(tuning)) return new List<PairedSample>();
            // The tree is needed only for neighbour coverage, which AnalyzeItem computes under the
            // same settings.Enabled check, so the two checks must stay in step.
            if (settings.Enabled) BuildTree(models);

            if (parallel)
            {
                // ConcurrentBag gathers results from the worker threads, and its enumeration order
                // is not defined, so in parallel mode the samples need not follow the order of
                // models.Models.
                var results = new ConcurrentBag<PairedSample>();
                Parallel.ForEach<ItemModel>(models.Models, item => results.Add(AnalyzeItem(item, GetDirection(item), boundary)));
                return results.ToList();
            }

            var samples = new List<PairedSample>();
            foreach (ItemModel item in models.Models) samples.Add(AnalyzeItem(item, GetDirection(item), boundary));
            return samples;
        }

        // 解析に使用する方向を求める
        private static Vector GetDirection(this ItemModel item)
        {
            // Without a Bounds point each item is analysed along its own State vector; with one,
            // the direction runs from the item's Summary toward that common point, e.g. Bounds
            // (10,0,0) and Summary (4,0,0) give (6,0,0).
            if (settings.Bounds == (Point2)null) return item.Header.Item.State;
            return settings.Bounds - item.Header.Item.Summary;
        }

        // 要素の位置から kd-tree を作成する
        private static void BuildTree(ModelList models)
        {
            var points = new List<double[]>();
            foreach (ItemModel item in models.Models)
            {
                // Tree keys are the full X, Y, Z of Summary, so the radius search is
                // three-dimensional even though FindNeighbors later flattens offsets.
                double[] point = new double[] { item.Header.Item.Summary.X, item.Header.Item.Summary.Y, item.Header.Item.Summary.Z };
                points.Add(point);
            }
            // The tree holds deep clones, so the neighbours it returns are copies, not the objects
            // in models; FindNeighbors sets aside the item's own clone by its zero offset rather
            // than by reference.
            ModelList copy = Cloner.DeepClone<ModelList>(models);
            // Points and values are built in the same order, so the i-th key belongs to the i-th
            // cloned item.
            tree = KDTree.FromData<ItemModel>(points.ToArray(), copy.Models.ToArray(), true);
        }

        private static PairedSample AnalyzeItem(ItemModel item, Vector direction, Polyline boundary)
        {
            Point2 position = item.Header.Item.Summary;
            // normal is horizontal and perpendicular to State; side and up complete a frame around
            // direction, with up turned by Reverse, and all three vectors are normalised before
            // use.
            Vector normal = GeometryExtensions3.Cross(Vector.UnitZ, item.Header.Item.State);
            Vector side = GeometryExtensions3.Cross(direction, normal);
            Vector up = GeometryExtensions3.Cross(direction, side);
            up = CurveExtensions2.Reverse(up);
            up = CurveExtensions2.Normalize(up);
            side = CurveExtensions2.Normalize(side);
            direction = CurveExtensions2.Normalize(direction);

            // テンプレートを要素の位置へ移動する
            Transform2 transform = CurveFactory.CreateTransform(CurveFactory.CreateFrame(item.Header.Item.Summary, up, side));
            // settings.Anchor is in local coordinates; the frame built from Summary, up and side
            // places it at the item.
            Polyline template = CurveExtensions2.Transform(settings.Anchor, transform);
            Line2 axis = GeometryExtensions2.ToAxis(template, 1e-06);
            // The axis comes from the placed template, but its direction is replaced so that
            // clipping and projection follow the analysis direction.
            axis.Direction = direction;

            // The boundary part ahead of the axis origin is projected from the item's position
            // onto the axis, and only the first piece where that projection meets the template
            // counts.
            Polyline front = ClipInFront(axis, boundary);
            Polyline projected = ProjectThroughLine(axis, front, item.Header.Item.Summary);
            Polyline overlap = IntersectFirst(projected, template);
            // Coverage is a percentage of the template area. For example, an overlap of 2 on a
            // template of 8 gives 25; no overlap gives 0.
            double coverage = overlap == null ? 0d : GeometryExtensions3.Area((Curve2)overlap, 1e-06) / GeometryExtensions3.Area((Curve2)template, 1e-06) * 100d;

            // Neighbour coverage stays 0 unless neighbour search is enabled and the item's own
            // overlap exists.
            double neighborCoverage = 0d;
            var neighborOverlaps = new List<Polyline>();
            if (settings.Enabled && overlap != null)
            {
                // boundarySpan is twice the template's widest angle, so neighbours must lie within
                // that angle of State on either side.
                List<ItemModel> neighbors = FindNeighbors(item, boundarySpan);
                if (neighbors.Count > 0)
                {
                    List<Polyline> overlaps = CollectNeighborOverlaps(neighbors, item, axis, overlap);
                    if (overlaps.Count > 0)
                    {
                        neighborOverlaps = overlaps;
                        // Pieces are summed as they come and divided by the template area; e.g.
                        // two pieces of area 2 on a template of 8 give 50.
                        neighborCoverage = overlaps.Sum(o => GeometryExtensions3.Area((Curve2)o, 1e-06)) / GeometryExtensions3.Area((Curve2)template, 1e-06) * 100d;
                    }
                }
            }
            // Besides both percentages, the sample carries the projected boundary, the overlap,
            // the placed template, the position and the neighbour pieces.
            return new PairedSample(item.Id, StringTable.GetString1(), 0d, coverage, neighborCoverage, projected, overlap, template, position, neighborOverlaps);
        }

        // 近傍要素と重なる範囲を求める
        private static List<Polyline> CollectNeighborOverlaps(List<ItemModel> neighbors, ItemModel item, Line2 axis, Polyline overlap)
        {
            var result = new List<Polyline>();
            foreach (ItemModel neighbor in neighbors)
            {
                // foot is the point on the axis closest to the neighbour; neighbours farther than
                // settings.Weight from the axis contribute nothing.
                Point2 foot = GeometryExtensions3.ClosestPoint(axis, neighbor.Header.Item.Summary);
                if (GeometryExtensions3.Distance(neighbor.Header.Item.Summary, foot) <= settings.Weight)
                {
                    // The neighbour's Detail outline is projected from the item's own position, as
                    // the boundary was, so both shapes lie on the same axis.
                    Polyline projected = ProjectThroughLine(axis, neighbor.Detail, item.Header.Item.Summary);
                    // A neighbour whose outline has no point that projects onto the axis is
                    // skipped.
                    if (projected.Points.Count != 0)
                    {
                        List<Polyline> intersections = GeometryExtensions2.IntersectPolylines(overlap, projected, 1e-06, 1e-06);
                        // Only the first intersection piece per neighbour is kept.
                        if (intersections.Count > 0) result.Add(intersections[0]);
                    }
                }
            }
            return result;
        }

        // 軸の前方にある境界の部分を取り出す
        private static Polyline ClipInFront(Line2 axis, Polyline polyline)
        {
            var points = new List<Point2>();
            foreach (Segment segment in GeometryExtensions3.Segments(polyline))
            {
                Point2 start = GeometryExtensions3.StartPoint(segment);
                // offset runs from the segment start to the axis origin, so a negative dot product
                // means the start lies ahead along the direction; e.g. origin (0,0), direction
                // (1,0) and start (3,0) give offset (-3,0) and dot -3, so the start is kept.
                Vector offset = CurveFactory.CreateVector(axis.Origin) - CurveFactory.CreateVector(start);
                if (GeometryExtensions3.Dot(axis.Direction, offset) < 0d) points.Add(start);
                // A crossing with the axis is added after the segment's start, so the clipped
                // outline keeps the boundary's point order.
                Point2 crossing = GeometryExtensions3.IntersectSegment(segment, axis, false, 1e-06);
                if (crossing != (Point2)null) points.Add(crossing);
            }
            // The first point, if any, is repeated to close the shape; when no vertex is ahead and
            // nothing crosses the axis the shape stays empty.
            if (points.Count > 0) points.Add(points[0]);
            return CurveFactory.CreatePolyline(points);
        }

        // 基点から各点へ向かう線分と軸の交点で形状を作成する
        private static Polyline ProjectThroughLine(Line2 axis, Polyline polyline, Point2 origin)
        {
            var points = new List<Point2>();
            foreach (Point2 point in polyline.Points)
            {
                // Each point is replaced by where the segment from origin to it meets the axis;
                // points whose segment misses the axis are dropped, so the result may have fewer
                // points or none.
                Point2 hit = GeometryExtensions3.IntersectSegment(CurveFactory.CreateSegment(origin, point), axis, true, 1e-06);
                if (hit != (Point2)null) points.Add(hit);
            }
            return CurveFactory.CreatePolyline(points);
        }

        private static Polyline IntersectFirst(Polyline projected, Polyline template)
        {
            // A null result means no overlap; AnalyzeItem then reports 0 coverage and skips
            // neighbours.
            List<Polyline> intersections = GeometryExtensions2.IntersectPolylines(template, projected, 1e-06, 1e-06);
            if (intersections.Count > 0) return intersections[0];
            return null;
        }

        // 解析の前処理を行う
        private static bool Initialize(TuningModel tuning)
        {
            // settings refers to the caller's TuningModel, so a default Anchor assigned below is
            // written into that object, and later calls find it already defined.
            settings = tuning == null ? new TuningModel() : tuning;
            // For Analyze the search radius is Weight, the same value CollectNeighborOverlaps uses
            // as its distance limit from the axis.
            searchRadius = tuning.Weight;

            // テンプレートが未定義の場合は矩形を作成する
            if (settings.Anchor.Points.Count == 0)
            {
                // The default template is a Rate by Spread rectangle centred on the local origin
                // at height Margin, closed by repeating the first corner; e.g. Rate 4 and Spread 2
                // give corners at x ±2, y ±1.
                double halfWidth = settings.Rate / 2d;
                double halfDepth = settings.Spread / 2d;

                var corners = new List<Point2>()
                {
                    CurveFactory.CreatePoint(-halfWidth, -halfDepth, settings.Margin),
                    CurveFactory.CreatePoint(halfWidth, -halfDepth, settings.Margin),
                    CurveFactory.CreatePoint(halfWidth, halfDepth, settings.Margin),
                    CurveFactory.CreatePoint(-halfWidth, halfDepth, settings.Margin),
                    CurveFactory.CreatePoint(-halfWidth, -halfDepth, settings.Margin)
                };
                settings.Anchor = CurveFactory.CreatePolyline(corners);

                Logger.LogWarning(StringTable.DefaultAnchorWarning());
            }

            if (!GeometryExtensions3.IsValid(settings.Anchor, 1e-06) || !GeometryExtensions3.IsValid(settings.Anchor, 1e-06))
            {
                Logger.LogError(StringTable.AnchorAreaError());
                // An invalid anchor stops the analysis, and AnalyzeModels then returns no samples.
                return false;
            }

            // An empty anchor has just been replaced, so the loop sees at least one point and
            // maxAngle leaves its starting value.
            double maxAngle = double.MinValue;
            foreach (Point2 point in settings.Anchor.Points)
            {
                // Each anchor point is projected onto Line2.Axis and the vector from the local
                // origin to that projection is compared with UnitZ; the largest angle is kept.
                Vector projected = CurveFactory.CreateVector(new Point2(), CurveExtensions2.ProjectPointOntoLine(point, Line2.Axis));
                double angle = GeometryExtensions3.ArcAngle(Vector.UnitZ, projected);
                if (angle > maxAngle) maxAngle = angle;
            }

            // The angle is doubled because FindNeighbors accepts offsets within half the spread on
            // either side of State.
            boundarySpan = maxAngle * 2d;
            return true;
        }

        // 境界から要素までの距離を求める
        public static List<RegionSample> Trace(this ModelList models, WaveModel wave, Polyline boundary, Point2 origin = null)
        {
            if (models == null || wave == null || boundary == null)
            {
                // As with Analyze, bad input is logged and gives an empty list.
                Logger.LogError(StringTable.TraceArgumentError());
                return new List<RegionSample>();
            }
            return TraceModels(models, wave, boundary, origin);
        }

        public static List<List<RegionSample>> Trace(this List<ModelList> modelLists, WaveModel wave, Polyline boundary, Point2 origin = null)
        {
            if (modelLists == null || wave == null || boundary == null)
            {
                Logger.LogError(StringTable.TraceArgumentError());
                return new List<List<RegionSample>>();
            }

            var lst = new List<List<RegionSample>>();
            // One inner list per ModelList in input order; each rebuilds the tree and resets the
            // trace state.
            foreach (ModelList models in modelLists) lst.Add(TraceModels(models, wave, boundary, origin));
            return lst;
        }

        private static List<RegionSample> TraceModels(ModelList models, WaveModel wave, Polyline boundary, Point2 origin = null)
        {
            var samples = new List<RegionSample>();

            // An empty list returns before BuildTree, so the tree from an earlier call stays in
            // place.
            if (models.Models.Count == 0) return samples;

            // Unlike Analyze, the tree is always rebuilt here, because MeasureNeighborDistance
            // searches it for every item.
            BuildTree(models);

            traceModel = wave;
            // For Trace the search radius is Beta, the same value that later bounds the measured
            // neighbour distance.
            searchRadius = wave.Beta;
            // A null origin becomes the default point; only Manual mode uses it.
            if (origin == (Point2)null) origin = new Point2();

            foreach (ItemModel item in models.Models)
            {
                // MeasureNeighborDistance may clear this shared flag, so it is reset for each
                // item, and the distance must be measured before CreateRegionSample reads the
                // flag.
                withinRange = true;

                Point2 start = GetStartPoint(item, boundary, origin);

                double distance = MeasureNeighborDistance(item, start);

                samples.Add(CreateRegionSample(item, start, distance));
            }

            return samples;
        }

        // 距離を求めるベクトルの始点を求める
        private static Point2 GetStartPoint(ItemModel item, Polyline boundary, Point2 origin)
        {
            // A Mode other than the four handled leaves this default point as the start.
            Point2 start = new Point2();

            switch (traceModel.Mode)
            {
                case ModeKind.Perpendicular:
                    start = PerpendicularStart(item, boundary);
                    break;
                case ModeKind.Nearest:
                    start = NearestStart(item, boundary);
                    break;
                case ModeKind.Intersection:
                    start = IntersectStart(item, boundary);
                    break;
                case ModeKind.Manual:
                    start = origin;
                    break;
            }
            return start;
        }

        private static RegionSample CreateRegionSample(ItemModel item, Point2 start, double neighborDistance)
        {
            // offset runs from the start to the item; e.g. start (0,0,0) and Summary (3,4,12) give
            // length 13, planarLength 5 and height 12.
            Vector offset = item.Header.Item.Summary - start;

            double length = GeometryExtensions3.Length(offset);
            double planarLength = GeometryExtensions3.Length(CurveFactory.CreateVector(offset.X, offset.Y, 0d));

            double height = item.Header.Item.Summary.Z - start.Z;

            double distance;
            // When no neighbour qualified, the WaveModel's Alpha is reported in place of a
            // measured distance.
            if (!withinRange) distance = traceModel.Alpha; else distance = neighborDistance;

            return new RegionSample(item.Id, StringTable.GetString1(), 0d, distance, planarLength, height, length, start);
        }

        // 法線方向の直線と境界の交点のうち最も近い点を求める
        private static Point2 IntersectStart(ItemModel item, Polyline boundary)
        {
            // The line runs through the item along the horizontal normal of State; of its
            // intersections with the boundary, the one nearest the item wins, and with none the
            // default point is returned.
            Vector normal = GeometryExtensions3.Cross(Vector.UnitZ, item.Header.Item.State);
            Point2 nearest = new Point2();
            Line2 line = CurveFactory.CreateLine(item.Header.Item.Summary, normal);

            double shortest = double.MaxValue;
            foreach (Point2 point in GeometryExtensions3.IntersectCurveDynamic(boundary, line, 1e-06))
            {
                if (GeometryExtensions3.Distance(point, line.Origin) < shortest)
                {
                    nearest = point;
                    shortest = GeometryExtensions3.Distance(point, line.Origin);
                }
            }

            return nearest;
        }

        /// <summary>
        /// Takes the boundary point closest to Summary, regardless of State.
        /// </summary>
        private static Point2 NearestStart(ItemModel item, Polyline boundary) => GeometryExtensions3.ClosestPoint(boundary, item.Header.Item.Summary);

        // 境界の各頂点から法線方向に伸ばした線分と直線の交点のうち最も近い点を求める
        private static Point2 PerpendicularStart(ItemModel item, Polyline boundary)
        {
            Vector normal = GeometryExtensions3.Cross(Vector.UnitZ, item.Header.Item.State);
            Point2 nearest = new Point2();
            Line2 line = CurveFactory.CreateLine(item.Header.Item.Summary, normal);
            double shortest = double.MaxValue;
            Point2 hit = new Point2();

            foreach (Segment segment in GeometryExtensions3.Segments(boundary))
            {
                // For each boundary segment, a segment from its start point along normal is marked
                // Flipped and intersected with the item's line; across all segments, the hit
                // nearest the item is kept.
                Segment ray = CurveFactory.CreateSegment(GeometryExtensions3.StartPoint(segment), GeometryExtensions3.StartPoint(segment) + normal);
                ray.Flipped = true;

                hit = GeometryExtensions3.IntersectSegment(ray, line, true, 1e-06);

                if (GeometryExtensions3.Distance(hit, line.Origin) < shortest)
                {
                    nearest = hit;
                    shortest = GeometryExtensions3.Distance(hit, line.Origin);
                }
            }

            return nearest;
        }

        // 近傍要素までの距離を求める
        private static double MeasureNeighborDistance(ItemModel item, Point2 start)
        {
            // Candidates come from the tree within searchRadius (Beta) and must lie within half of
            // Gamma of the item's State.
            List<ItemModel> neighbors = FindNeighbors(item, traceModel.Gamma);

            if (neighbors.Count == 0)
            {
                // With no candidate the item is out of range, and CreateRegionSample reports
                // Alpha.
                withinRange = false;
                return 0d;
            }

            // State × UnitZ is the reverse of the order used elsewhere, so this normal points the
            // opposite way; it is normalised before the line is built.
            Vector normal = GeometryExtensions3.Cross(item.Header.Item.State, Vector.UnitZ);
            Line2 line = CurveFactory.CreateLine(item.Header.Item.Summary, CurveExtensions2.Normalize(normal));
            double shortest = double.MaxValue;
            Point2 closest = null;

            foreach (ItemModel neighbor in neighbors)
            {
                Point2 foot = GeometryExtensions3.ClosestPoint(line, neighbor.Header.Item.Summary);
                // The distance from the foot to the item is the neighbour's offset along that
                // line; the smallest offset picks the neighbour.
                double distance = GeometryExtensions3.Distance(foot, item.Header.Item.Summary);
                if (distance < shortest)
                {
                    shortest = distance;
                    closest = foot;
                }
            }

            // e.g. with Beta 2, a nearest offset of 2.5 marks the item out of range, while 1.5
            // goes on to the measurement below.
            if (shortest > traceModel.Beta)
            {
                // 近傍要素が範囲外にある場合は距離条件を満たさない
                withinRange = false;
                return 0d;
            }

            // toStart is perpendicular to both the start vector and normal; the vertical segment
            // through the chosen foot meets the line along toStart, and the distance from the foot
            // to that point is returned.
            Vector toStart = GeometryExtensions3.Cross(CurveFactory.CreateVector(item.Header.Item.Summary, start), normal);
            Line2 startLine = CurveFactory.CreateLine(item.Header.Item.Summary, toStart);
            Segment vertical = CurveFactory.CreateSegment(closest, Vector.UnitZ);
            return GeometryExtensions3.Distance(closest, GeometryExtensions3.IntersectSegment(vertical, startLine, true, 1e-06));
        }

        // 要素の向きに対して角度の範囲内にある近傍要素を取得する
        private static List<ItemModel> FindNeighbors(ItemModel item, double spread)
        {
            DetailedItem detail = item.Header.Item;
            double[] position = new double[] { detail.Summary.X, detail.Summary.Y, detail.Summary.Z };
            // Accord's radius search returns every node within searchRadius of the position,
            // measured in three dimensions.
            List<NodeDistance<KDTreeNode<ItemModel>>> nearest = tree.Nearest(position, searchRadius);
            var neighbors = new List<ItemModel>();
            foreach (NodeDistance<KDTreeNode<ItemModel>> node in nearest)
            {
                Vector offset = node.Node.Value.Header.Item.Summary - detail.Summary;
                // Z is zeroed so the angle test compares horizontal directions only.
                offset.Z = 0d;
                // A zero horizontal offset excludes the item's own clone and any item straight
                // above or below it; the rest must lie within half the spread of State, e.g. a
                // spread of 1.0 keeps offsets less than 0.5 from State in ArcAngle's units.
                if (GeometryExtensions3.Length(offset) != 0d && GeometryExtensions3.ArcAngle(offset, detail.State) < spread / 2d) neighbors.Add(node.Node.Value);
            }

            return neighbors;
        }

        // 形状の角度範囲を評価する
        public static List<BucketSample> Evaluate(this ModelList models, KindModel kind, Placement placement)
        {
            if (models == null || kind == null || placement == null)
            {
                // Bad input is logged and gives an empty list.
                Logger.LogError(StringTable.EvaluateArgumentError());
                return new List<BucketSample>();
            }
            return EvaluateModels(models, kind, placement);
        }

        public static List<List<BucketSample>> Evaluate(this List<ModelList> modelLists, KindModel kind, Placement placement)
        {
            var lst = new List<List<BucketSample>>();
            if (modelLists == null || kind == null || placement == null)
            {
                Logger.LogError(StringTable.EvaluateArgumentError());
                return lst;
            }
            foreach (ModelList models in modelLists) lst.Add(EvaluateModels(models, kind, placement));
            return lst;
        }

        private static List<BucketSample> EvaluateModels(ModelList models, KindModel kind, Placement placement)
        {
            var samples = new List<BucketSample>();

            BuildTree(models);

            foreach (ItemModel item in models.Models)
            {
                Vector normal = GeometryExtensions3.Cross(Vector.UnitZ, item.Header.Item.State);
                Vector direction = item.Header.Item.State;

                // With Kind 0 the direction points from the item to placement.Bounds; other kinds
                // keep State, and EvaluateItem then reports a rotation of 0.
                if (kind.Kind == 0) direction = placement.Bounds - item.Header.Item.Summary;
                // placement.Offset is the outline whose angular extent is measured around the
                // item.
                samples.Add(EvaluateItem(item, normal, direction, placement.Offset, kind));
            }
            return samples;
        }

        private static BucketSample EvaluateItem(ItemModel item, Vector normal, Vector direction, Polyline outline, KindModel kind)
        {
            Vector side = GeometryExtensions3.Cross(direction, normal);
            side = CurveExtensions2.Normalize(side);
            // Both lines pass through the item; side is perpendicular to both direction and the
            // horizontal normal.
            Line2 normalLine = CurveFactory.CreateLine(item.Header.Item.Summary, normal);
            Line2 sideLine = CurveFactory.CreateLine(item.Header.Item.Summary, side);

            double sideAngle = 0;
            double normalAngle = 0;

            Vector first = new Vector();
            Vector second = new Vector();
            Point2 sideStart = new Point2();
            Point2 sideEnd = new Point2();
            Point2 normalStart = new Point2();
            Point2 normalEnd = new Point2();
            double maxSideAngle = 0;
            double maxNormalAngle = 0;

            // Every ordered pair of distinct outline points is tested, so n points make n(n-1)
            // pairs; with fewer than two points the maxima stay 0 and the end points stay at the
            // default point.
            for (int x = 0; x < outline.Points.Count; x++)
            {
                first = outline.Points[x] - item.Header.Item.Summary;
                for (int y = 0; y < outline.Points.Count; y++) if (x != y)
                    {
                        second = outline.Points[y] - item.Header.Item.Summary;
                        sideAngle = GeometryExtensions3.DihedralAngle(first, second, sideLine);
                        normalAngle = GeometryExtensions3.DihedralAngle(first, second, normalLine);
                        // Angles above π are folded back so each lies in 0..π; e.g. 3π/2 becomes
                        // π/2.
                        if (sideAngle > Math.PI) sideAngle = 2 * Math.PI - sideAngle;
                        if (normalAngle > Math.PI) normalAngle = 2 * Math.PI - normalAngle;
                        // The strict comparison keeps the first pair found when angles tie.
                        if (maxSideAngle < sideAngle)
                        {
                            maxSideAngle = sideAngle;
                            sideStart = outline.Points[x];
                            sideEnd = outline.Points[y];
                        }
                        if (maxNormalAngle < normalAngle)
                        {
                            maxNormalAngle = normalAngle;
                            normalStart = outline.Points[x];
                            normalEnd = outline.Points[y];
                        }
                    }
            }

            // ラジアンを度に変換する
            maxSideAngle *= 57.2958;
            maxNormalAngle *= 57.2958;

            Vector[] normalVectors = new Vector[2];
            // The reported vectors are unit directions from the item to the two points that gave
            // the widest angle about each line.
            normalVectors[0] = CurveExtensions2.Normalize(normalStart - item.Header.Item.Summary);
            normalVectors[1] = CurveExtensions2.Normalize(normalEnd - item.Header.Item.Summary);

            Vector[] sideVectors = new Vector[2];
            sideVectors[0] = CurveExtensions2.Normalize(sideStart - item.Header.Item.Summary);
            sideVectors[1] = CurveExtensions2.Normalize(sideEnd - item.Header.Item.Summary);

            double rotation = 0d;
            // The rotation is the angle between State and the direction toward Bounds, converted
            // to degrees like the spans above.
            if (kind.Kind == 0) rotation = GeometryExtensions3.ArcAngle(item.Header.Item.State, direction) * 57.2958;
            return new BucketSample(StringTable.GetString1(), StringTable.GetString1(), 0d, rotation, maxSideAngle, sideVectors, normalVectors, maxNormalAngle);
        }
    }
}
