/*
 * Turns polylines and surfaces into sampled points, height values, rectangular outlines and
 * kind-tagged region orders. BuildContour shrinks the outline and grows each hole by holeSize,
 * then moves the outline into a flat local frame. There it lays a tileSize grid of cell centres
 * over the bounding box and keeps the centres that are inside the outline and outside every hole.
 * It maps the kept points back to world space, lifted along the polygon normal by scale.
 * ComputeExtremes, BuildCellPolygon and the ToContourLayers/ToRegion pair each build their results
 * from the geometry helpers on their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Graph;
using App.Instruments;
using Chains;
using Contouring.Model;
using Contouring.Options;
using Contouring.Sampling;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;

namespace Analysis.Filters
{
    public static class ContourGenerator
    {
        /// <summary>
        /// Returns null only when polyline is null; a missing index or name only logs a warning and
        /// processing continues.
        /// </summary>
        public static Node BuildContour(this Polyline polyline, List<Polyline> holePolylines = null, int index = -1, string name = "", double tileSize = 0.2, double holeSize = 0.1, double scale = 0.765)
        {
            // 检查 polyline 是否为 null
            if (polyline == null)
            {
                Logger.LogError("输入不能为空");
                return null;
            }

            // 如果 holePolylines 为 null，创建一个空列表
            holePolylines = holePolylines ?? new List<Polyline>();

            // 验证 index 参数
            if (index == -1) Logger.LogWarning("构件编号不能为空");

            // 验证 name 参数  
            if (name == StringTable.GetString1()) Logger.LogWarning("构名称不能为空");

            // Taken from the original polyline and used only at the end, to push every sampled
            // point off the plane by scale.
            Vector orientation = CurveExtensions2.Normalize(Geometry.GeometryExtensions3.PolygonNormal((Curve2)polyline, 0.000001));

            // Together with the outward hole offsets below, this keeps sampled points at least
            // holeSize away from the outer edge and from every hole edge.
            Polyline closedPolyline = CurveExtensions2.Offset(polyline, -holeSize); // 对polyline进行向内偏移 offset=-holeSize

            List<Polyline> offsetHolePolylines = new List<Polyline>();
            foreach (var holePolyline in holePolylines)
            {
                offsetHolePolylines.Add(CurveExtensions2.Offset(holePolyline, holeSize)); // 对holePolyline进行向外偏移 offset=holeSize
            }

            Vector dir = CurveFactory.CreateVector(0, 0, 1);

            Vector normal = Geometry.GeometryExtensions2.ToAxisDynamic(closedPolyline, 0.000001).Normal;

            List<Point2> vertices = Geometry.GeometryExtensions3.GetVerticesDynamic(closedPolyline, 0.000001, 0.000001);
            Point2 minVertex = vertices.Min();

            // Subtracting minVertex from its own copy with Z set to 0 gives a pure Z shift, so
            // translating by it drops the transformed shape to the plane of that vertex; the same
            // shift is reversed when mapping back.
            Vector difference = CurveFactory.CreatePoint(minVertex.X, minVertex.Y, 0) - minVertex;

            // The rotation axis is normal × Z and the angle is the one between them; together with
            // the lowest vertex they define the local frame.
            Vector axisFromNormal = CurveExtensions2.Normalize(Geometry.GeometryExtensions3.Cross(normal, dir));  //切割面的向量

            double angle = Geometry.GeometryExtensions3.ArcAngle(normal, dir);

            Transform2 axisSystem = CurveFactory.CreateTransform(vertices.Min(), axisFromNormal, angle);

            // Holes get exactly the same transform and shift as the outline, so the containment
            // tests below compare shapes in one frame.
            Polyline closedPolylineUV = CurveExtensions2.Translate(CurveExtensions2.Transform(closedPolyline, axisSystem), difference);

            List<Polyline> holePolylineUVs = new List<Polyline>();
            foreach (var holePolyline in offsetHolePolylines)
            {
                holePolylineUVs.Add(CurveExtensions2.Translate(CurveExtensions2.Transform(holePolyline, axisSystem), difference));
            }

            List<Point2> boundingPoints = Geometry.GeometryExtensions3.GetVerticesDynamic(closedPolylineUV, 0.000001, 0.000001);

            List<double> safeX = (boundingPoints.Select(c => c.X)).ToList();
            List<double> safeY = (boundingPoints.Select(c => c.Y)).ToList();

            // For example, a width of 1.0 with tileSize 0.2 gives 5 columns, with centres at
            // min+0.1, 0.3, …, 0.9; rounding rather than flooring can add a column whose centre
            // still lies within the box.
            var stepX = Math.Round((safeX.Max() - safeX.Min()) / tileSize);
            var stepY = Math.Round((safeY.Max() - safeY.Min()) / tileSize);

            List<Point2> gridPoints = new List<Point2>();

            for (int i = 0; i < stepX; i++)
            {
                for (int j = 0; j < stepY; j++)
                {
                    // Grid points are cell centres, half a tile in from each cell corner; i is the
                    // outer loop, so points run column by column.
                    gridPoints.Add(new Point2
                    {
                        X = safeX.Min() + i * tileSize + 0.5 * tileSize,
                        Y = safeY.Min() + j * tileSize + 0.5 * tileSize
                    });
                }
            }

            List<Point2> safePoints = new List<Point2>();

            // 筛选挖空区域之外的网格点
            foreach (Point2 ptI in gridPoints)
            {
                // A point inside any grown hole is dropped before the outline test.
                var isHoled = holePolylineUVs.Where(hole => Geometry.GeometryExtensions3.Contains(hole, new List<Point2>() { ptI }, true, 0.000001)).FirstOrDefault();
                if (isHoled != null) continue;

                if (Geometry.GeometryExtensions3.Contains(closedPolylineUV, new List<Point2>() { ptI }, true, 0.000001))
                    safePoints.Add(ptI);
            }

            List<Point2> finalPoints = new List<Point2>();

            // 将点坐标转换为世界坐标
            foreach (var item in safePoints)
                finalPoints.Add(CurveExtensions2.Translate(CurveExtensions2.Transform(CurveExtensions2.Translate(item, CurveExtensions2.Reverse(difference)), CurveExtensions2.Inverse(axisSystem)), orientation * scale)); // 需要从uv转到世界坐标

            List<Entry> ret = new List<Entry>();

            // 构造结果
            for (int i = 0; i < finalPoints.Count; i++)
            {
                // Ids start at 1 and follow the column-by-column grid order of the kept points.
                ret.Add(new Entry
                {
                    Id4 = i + 1,
                    Source = finalPoints[i],
                });
            }

            // The node keeps the caller's polyline and the un-offset holes; only the entries
            // reflect the offsets.
            var node = new Node(polyline, new ReadOnlyCollection<Polyline>(holePolylines), new ReadOnlyCollection<Entry>(ret), index)
            { Name = name };

            return node;
        }

        /// <summary>
        /// For each holder, the boundary is tessellated into at most 100 pieces and its minimum and
        /// maximum heights are rounded to digits. A flat boundary adds one entry, and differing
        /// heights add two. Entries are not deduplicated across holders.
        /// </summary>
        public static List<NamedMeasure> ComputeExtremes(List<IPinHolder> holders, int digits = 6, double tolerance = 0.000001)
        {
            List<NamedMeasure> clsPtList = new List<NamedMeasure>();
            foreach (var holder in holders)
            {
                Polyline closedPolyline = CurveExtensions2.TessellateDynamic(holder.Boundary, tolerance, 100); // 100为最大分割份数
                double pLeft = GeometryExtensions2.GetMinHeight(closedPolyline, digits);
                double pRight = GeometryExtensions2.GetMaxHeight(closedPolyline, digits);

                clsPtList.Add(SectionFactory.Create(Math.Round(pLeft, digits)));
                if (pLeft != pRight)
                    clsPtList.Add(SectionFactory.Create(Math.Round(pRight, digits)));
            }

            return clsPtList;
        }

        /// <summary>
        /// Returns null on any null input or when no order contains the probe point. Otherwise it
        /// returns a rectangle Width wide, centred on origin along the region axis, that spans Z
        /// from origin+Elevation to origin+Elevation+Height.
        /// </summary>
        public static Batch BuildCellPolygon(Point2 origin, RegionOptions packParam, List<Order> orders, double tolerance = 0.000001)
        {
            if (origin == null)
            {
                Logger.LogError("生成包边-封闭射线为空");
                return null;
            }

            if (packParam == null)
            {
                Logger.LogError("生成包边-参数格式错误");
                return null;
            }

            if (orders == null)
            {
                Logger.LogError("生成包边-单元3838厚度数据为空");
                return null;
            }

            Point2 ptOrg = Cloner.Clone(origin);
            // The probe sits at mid-height of the rectangle; for example, Z 0 with Elevation 1 and
            // Height 2 probes at Z 2 for a rectangle from Z 1 to 3.
            ptOrg.Z += packParam.Elevation;
            ptOrg.Z += packParam.Height / 2;

            Order region = orders.Where(v => GeometryExtensions2.AtomMatchesSite(v, ptOrg, false, tolerance)).FirstOrDefault();

            if (region == null) return null;

            Point2 ray_0 = Cloner.Clone(origin);
            ray_0.Z += packParam.Elevation;

            Curve3 axis = GeometryExtensions2.FindNearestCandidate(region);

            // Scaling the axis to half the width and stepping both ways from the base point makes
            // the total width equal Width.
            Vector gaxis = Geometry.GeometryExtensions3.GetLastPoint(axis) - Geometry.GeometryExtensions3.GetFirstPoint(axis);
            gaxis = CurveExtensions2.Normalize(gaxis);
            gaxis *= packParam.Width / 2;

            Point2 ptL = CurveExtensions2.Translate(Cloner.Clone(ray_0), gaxis);
            Point2 ptR = CurveExtensions2.Translate(Cloner.Clone(ray_0), -gaxis);

            Point2 ptLV = Cloner.Clone(ptL);
            ptLV.Z += packParam.Height;

            Point2 ptRV = Cloner.Clone(ptR);
            ptRV.Z += packParam.Height;

            // The loop runs top-left, top-right, bottom-right, bottom-left, and repeats the first
            // point to close the outline.
            List<Point2> linesP = new List<Point2>() { ptLV, ptRV, ptR, ptL, ptLV };
            Polyline pl = new Polyline() { Points = linesP };

            return new Batch()
            {
                Shelves = pl.WrapShapes(),
                Name = packParam.Name,
                Status = packParam.Flag
            };
        }

        /// <summary>
        /// Unwraps the collection's surfaces and defers to the list overload.
        /// </summary>
        public static List<Order> ToContourLayers(this FeatureCollection collection, string layerName = null, double tolerance = 0.000001, FeatureKind lowKind = FeatureKind.Low, FeatureKind mediumKind = FeatureKind.Medium, FeatureKind highKind = FeatureKind.High, FeatureKind neutralKind = FeatureKind.Neutral, FeatureKind fewKind = FeatureKind.Few, FeatureKind manyKind = FeatureKind.Many)
        {
            if (collection == null)
            {
                Logger.LogError("生成提单图数据-封闭区域为空");
                return null;
            }
            return collection.Surfaces.ToList().ToContourLayers(layerName, tolerance, lowKind, mediumKind, highKind, neutralKind, fewKind, manyKind);
        }

        public static List<Order> ToContourLayers(this List<Surface> surfaces, string layerName = null, double tolerance = 0.000001, FeatureKind lowKind = FeatureKind.Low, FeatureKind mediumKind = FeatureKind.Medium, FeatureKind highKind = FeatureKind.High, FeatureKind neutralKind = FeatureKind.Neutral, FeatureKind fewKind = FeatureKind.Few, FeatureKind manyKind = FeatureKind.Many)
        {
            if (surfaces == null)
            {
                Logger.LogError("根据Fentetor.Polylines文件生成提单图数据-165数据为空");
                return null;
            }

            // Every order from one call shares this single name.
            layerName = layerName ?? "填" + Guid.NewGuid().ToString();

            // Innermost first: surfaces become Unassigned orders with nulls removed, then kinds
            // are set by range (low/medium/high), then neutral, then by count (few/many).
            return SequenceExtensions.AssignKindsByCount(
                SequenceExtensions.AssignKinds(
                    SequenceExtensions.AssignKindsByRange(
                        (from t in surfaces.Select(s => ToRegion(s, layerName, tolerance, FeatureKind.Unassigned))
                         where t != null
                         select t).ToList(),
                        lowKind, mediumKind, highKind),
                    neutralKind, FeatureKind.Neutral),
                fewKind, manyKind);
        }


        /// <summary>
        /// Only an exact Surface2 is rejected, because the check compares types and not
        /// assignability.
        /// </summary>
        public static Order ToRegion(this Surface surface, string name = null, double tolerance = 0.000001, FeatureKind kind = FeatureKind.Unassigned)
        {
            if (surface.GetType() == typeof(Surface2))
            {
                Logger.LogError("区域转图簇失败");
                return null;
            }

            if (name == null) name = Guid.NewGuid().ToString();

            List<Polyline> polylines = new List<Polyline>();
            // Each segment curve is tessellated into at most 100 pieces and becomes its own batch
            // with Default status.
            if (Geometry.GeometryExtensions3.CollectSegmentsDynamic(surface) != null)
                polylines = Geometry.GeometryExtensions3.CollectSegmentsDynamic(surface).Select(s => CurveExtensions2.TessellateDynamic(s, tolerance, 100)).ToList(); // "100"表示拆分数量

            List<Batch> batches = new List<Batch>();
            foreach (var b in polylines)
                batches.Add(new Batch() { Shelves = b.WrapShapes(), Status = ComponentFlag.Default });

            List<Curve3> elements = Geometry.GeometryExtensions3.ResolveElements(surface);
            // A missing element list only logs a warning; the order is still built, with Items
            // derived from an empty list.
            if (elements == null)
            {
                Logger.LogWarning("体积块(" + name + ")" + surface.GetType().Name + StringTable.GetString96());
                elements = new List<Curve3>();
            }

            return new Order()
            {
                Items = Geometry.GeometryExtensions2.MergeOverlaps(elements.Select(s => CurveExtensions2.TessellateDynamic(s, tolerance, 100)).ToList(), 0.000001).WrapShapes(), // "100"表示拆分数量
                Notes = new List<string> { name },
                Batches = batches,
                Priority = kind
            };
        }
    }
}
