/*
 * Computes centroids of outlines, planar faces (area-weighted over a triangulation) and solids
 * (volume-weighted), finds the element nearest to a given element, and builds ceiling hatch lines.
 * The nearest-element search compares location points or curves, or bounding-box centres, from the
 * host document and optionally from loaded link documents. Before comparing, it maps all geometry
 * through each document's link transform. For hatching, GetCeilingHatchLines picks a host material
 * and asks FindHatchOrigin for the pattern origin and rotation. FindHatchOrigin reads these from
 * dimensions created inside a transaction that it then rolls back. GetMaterialHatchLines then lays
 * the fill-grid lines in a frame rotated by that angle, clips them to the area and rotates them
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using Diagnostics;
using Geometry;
using Mapping;
using Color = System.Drawing.Color;
using ConfigRoot = Options.ConfigRoot;
using Curve = Autodesk.Revit.DB.Curve;
using Line = Autodesk.Revit.DB.Line;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// 取得邊界盒中心。
        /// </summary>
        /// <param name="outline">邊界盒。</param>
        /// <returns>邊界盒的中心點。</returns>
        public static XYZ GetCenter(this Outline outline)
        {
            // Midpoint of the two corners, e.g. min (0,0,0) and max (2,4,6) give (1,2,3).
            return (outline.MinimumPoint + outline.MaximumPoint) / 2;
        }

        /// <summary>
        /// 計算平面的幾何中心。
        /// </summary>
        /// <param name="face">欲分析得面。</param>
        /// <returns>平面的幾何中心。</returns>
        public static XYZ GetFaceCentroid(this PlanarFace face)
        {
            // Triangulates the face and averages the triangle centroids, each weighted by its
            // triangle's area.
            return face.Triangulate().ComputeMeshCentroid();
        }

        /// <summary>
        /// Example: triangles of area 1 and 3 with centroids at x = 0 and x = 4 give x = (0·1 +
        /// 4·3) / 4 = 3. With no triangles, or a total area of zero, every coordinate is 0/0 and
        /// comes out as NaN.
        /// </summary>
        private static XYZ ComputeMeshCentroid (this Mesh mesh)
        {
            double surSum = 0;
            var xSum = 0d;
            var ySum = 0d;
            var zSum = 0d;
            for (var i = 0; i < mesh.NumTriangles; i++)
            {
                var tri = mesh.get_Triangle(i);
                var a = tri.get_Vertex(0);
                var b = tri.get_Vertex(1);
                var c = tri.get_Vertex(2);
                // A triangle's area is half the length of the cross product of two of its edge
                // vectors.
                var sur = 0.5 * (b - a).CrossProduct(c - a).GetLength();
                // A triangle's centroid is the average of its three vertices.
                var mid = (a + b + c) / 3;
                xSum += mid.X * sur;
                ySum += mid.Y * sur;
                zSum += mid.Z * sur;
                surSum += sur;
            }
            return new XYZ(xSum/surSum, ySum/surSum, zSum/surSum);
        }

        /// <summary>
        /// Returns an XYZ for point-based elements, a Curve for curve-based ones, otherwise the
        /// centre of the model bounding box as an XYZ, or null. Callers must type-test the result.
        /// </summary>
        private static object GetReferencePoint(Element element)
        {
            if (element?.Location is LocationPoint) return (element?.Location as LocationPoint)?.Point;
            if (element?.Location is LocationCurve) return (element?.Location as LocationCurve)?.Curve;
            else
            {
                var boundBoxXYZ = element?.get_BoundingBox(null);
                if (boundBoxXYZ != null)
                {
                    Logger.Information(string.Format("id {0}, {1} 有使用非 PointBased 或 CurveBased 的 LocationObj，以 BoundingBox 取而代之。", element.Id, element.Name));
                    return (boundBoxXYZ.Min + boundBoxXYZ.Max) / 2;
                }
                return null;
            }
        }

        /// <summary>
        /// A null transform returns the input untouched; any type other than XYZ or Curve returns
        /// null.
        /// </summary>
        private static object TransformGeometry(object geo, Transform transform)
        {
            if (transform == null) return geo;
            if (geo is XYZ) return transform.OfPoint((XYZ)geo);
            else if (geo is Curve) return (geo as Curve).CreateTransformed(transform);
            return null;
        }

        /// <summary>
        /// Handles the four point/curve pairings in either order. Any other pairing, including a
        /// null argument, gives NaN, which the search treats as "skip".
        /// </summary>
        private static double MeasureDistance(object argument, object target)
        {
            if (argument is XYZ && target is XYZ) return ((XYZ)argument).DistanceTo((XYZ)target);
            else if (argument is Curve && target is XYZ) return ((Curve)argument).Distance((XYZ)target);
            else if (argument is XYZ && target is Curve) return ((Curve)target).Distance((XYZ)argument);
            else if (argument is Curve && target is Curve)
            {
                IList<ClosestPointsPairBetweenTwoCurves> closestPoints = new List<ClosestPointsPairBetweenTwoCurves>();
                ((Curve)argument).ComputeClosestPoints((Curve)target, true, true, false, out closestPoints);
                // Of all closest-point pairs returned, the smallest distance is used.
                return closestPoints.OrderBy(i => i.Distance).First().Distance;
            }
            else return double.NaN;
        }
        
        /// <summary>
        /// Transparency 0–100 maps inversely to alpha, e.g. 0 → 255 (opaque), 25 → round(0.75·255)
        /// = 191, 100 → 0. A face with no material comes out opaque black.
        /// </summary>
        public static Color GetFaceColor(this Face face, Document doc)
        {
            var mat = doc.GetElement(face.MaterialElementId) as Material;
            if (mat != null)
            {
                return Color.FromArgb(
                    (int)Math.Round((100d - mat.Transparency) / 100d * 255d),
                    mat.Color.Red,
                    mat.Color.Green,
                    mat.Color.Blue);
            }
            else return Color.Black;
        }

        /// <summary>
        /// 取得此構件的幾何中心。
        /// </summary>
        /// <param name="Element">欲計算的構件。</param>
        /// <returns>構建的幾何中心</returns>
        public static XYZ GetElementCentroid(this Element Element, Autodesk.Revit.DB.Options opt)
          => GetSolids(Element, opt, null).GetSolidsCentroid();

        /// <summary>
        /// 取得所有實體的幾何中心。
        /// </summary>
        /// <param name="solids">欲計算的實體列表。</param>
        /// <returns>所有實體的幾何中心。</returns>
        public static XYZ GetSolidsCentroid(this IEnumerable<Solid> solids)
        {
            // Only solids with positive volume count. The list is materialised so that the volume
            // filter runs only once for the three later passes.
            solids = solids?.Where(x => x.Volume > 0).ToList();
            // A null input, or one with no positive-volume solid, logs an error and returns null.
            if (solids == null || !solids.Any()) { Logger.Error(PluginText.NullOrWithoutSolids); return null; }
            var midPoints = solids.Select(x => x.ComputeCentroid() * x.Volume);
            // Each centroid is weighted by its volume: volumes 1 and 3 at x = 0 and x = 4 give x =
            // 12/4 = 3.
            var midPoint = midPoints.Aggregate((x0, x1) => x0 + x1) / solids.Sum(x => x.Volume);
            return midPoint;
        }

        /// <summary>
        /// 取得距離最近的構件。
        /// </summary>
        /// <param name="distance">最大搜尋距離。</param>
        public static Element FindNearestElement(this Document doc, Element argument, double distance = double.MaxValue, BuiltInCategory cat = default(BuiltInCategory), bool fromLink = false)
        {
            // A distance of zero can never be beaten, since a candidate must be strictly closer,
            // so the search returns null up front.
            if (doc == null || argument == null || distance == 0) return null;
            // The host document is always searched; link documents are appended only when fromLink
            // is set.
            var linkDocs = new List<Document> { doc };
            if (fromLink)
            {
                var ids = GetLinkInstanceIds(doc, null, true, null);
                if (ids.Any())
                {
                    foreach (var id in ids)
                    {
                        var linkInstance = doc.GetElement(id) as RevitLinkInstance;
                        var linkDoc = linkInstance?.GetLinkDocument();
                        // A link instance with no loaded document is skipped.
                        if (linkDoc != null) linkDocs.Add(linkDoc);
                    }
                }
            }
            var target = GetReferencePoint(argument);
            if (target == null) {Logger.Warning(string.Format(PluginText.NullWithId, argument.Id, argument.Name)); return null;}
            // A linked argument's geometry is moved into the host frame, matching how candidates
            // from linked documents are mapped below.
            if (argument.Document.IsLinked) target = TransformGeometry(target, GetLinkTransform(argument.Document));
            // The search radius doubles as the running best distance, so any result must lie
            // strictly within it.
            var nearest = distance;
            Element nearestEle = null;
            foreach (var activeDoc in linkDocs)
            {
                Transform linkDocTransform = null;
                if (activeDoc.IsLinked) linkDocTransform = GetLinkTransform(activeDoc);
                var sets = new FilteredElementCollector(activeDoc).WhereElementIsNotElementType();
                // Leaving cat at its default value applies no category filter. OfCategory narrows
                // this same collector in place.
                if (cat != default(BuiltInCategory)) sets.OfCategory(cat);
                foreach (var set in sets)
                {
                    // The argument itself is excluded only in its own document; the same id in
                    // another document is a different element.
                    if (set.Id == argument.Id && activeDoc.Equals(argument.Document)) continue;
                    var geo1 = GetReferencePoint(set);
                    if (geo1 == null) continue;
                    geo1 = TransformGeometry(geo1, linkDocTransform);
                    var temDistance = MeasureDistance(target, geo1);
                    // Only strictly smaller distances replace the best, so on a tie the first
                    // element found is kept.
                    if (double.IsNaN(temDistance) || !(temDistance < nearest)) continue;
                    nearestEle = set;
                    nearest = temDistance;
                }
            }
            return nearestEle;
        }
        /// <summary>
        /// Material choice goes: last compound-structure layer, else first non-paint material, else
        /// (when no origin is found) the paint material with the largest area. Without a group,
        /// hatch lines are built for each key of the element map; with one, only for that group.
        /// </summary>
        public static List<LineSegment> GetCeilingHatchLines(
          this Ceiling ceiling,
          ConfigRoot config,
          ConstraintGroup group = null)
        {
            var ceilingType = ceiling.Document.GetElement(ceiling.GetTypeId()) as CeilingType;
            var ceilingCompoundStructure = ceilingType.GetCompoundStructure();
            Material hostMaterial = null;
            if (ceilingCompoundStructure != null && ceilingCompoundStructure.GetLayers().Count > 0)
                hostMaterial = ceiling.Document.GetElement(ceilingCompoundStructure.GetLayers().Last().MaterialId) as Material;
            else
            {
                // GetMaterialIds(false) excludes paint materials.
                var firstMatId = ceiling.GetMaterialIds(false)?.FirstOrDefault();
                if (firstMatId != null)
                    hostMaterial = ceiling.Document.GetElement(firstMatId) as Material;
            }
            if (hostMaterial == null)
            {
                Logger.Error(string.Format("Failed to get material of ceiling {0}.", ceiling.Id));
                return new List<LineSegment>();
            }

            var origin = ceiling.FindHatchOrigin(hostMaterial, config, out var rotation);
            if (origin == null)
            {
                // Fallback: GetMaterialIds(true) lists painted materials, and the one with the
                // largest painted area is retried; on equal areas the earlier id wins.
                var matIds = ceiling.GetMaterialIds(true);
                if (matIds.Count > 0)
                {
                    var matId = matIds.Aggregate((id0, id1) => ceiling.GetMaterialArea(id1, true) > ceiling.GetMaterialArea(id0, true) ? id1 : id0);
                    hostMaterial = (Material)ceiling.Document.GetElement(matId);
                    origin = ceiling.FindHatchOrigin(hostMaterial, config, out rotation);
                }
            }
            // With no origin even after the fallback, an empty list is returned and nothing is
            // hatched.
            if (origin == null)
            {
                Logger.Error(string.Format("Failed to get origin of ceiling {0}.", ceiling.Id));
                return new List<LineSegment>();
            }
            var grids = new List<LineSegment>();
            if (group == null)
            {
                foreach (var ob in BuildElementMap(ceiling, ceiling.FindInserts(true, true, true, true), config).Keys)
                {
                    grids.AddRange(hostMaterial.GetMaterialHatchLines(ob, config, origin, rotation));
                }
            }
            else grids.AddRange(hostMaterial.GetMaterialHatchLines(group, config, origin, rotation));
            return grids;
        }

        /// <summary>
        /// The area is rotated by -rotation so pattern lines can be laid along the axes. Every
        /// emitted segment is rotated back by +rotation. The area's boundary segments are always
        /// appended to the result, except when the pattern is a solid fill; then the result is
        /// empty.
        /// </summary>
        public static List<LineSegment> GetMaterialHatchLines(
          this Material material,
          ConstraintGroup area,
          ConfigRoot config,
          XYZ origin = null,
          double rotation = 0)
        {
            area = GeometryExtensions2.RotateAroundAxis(area, Vector3D.Zero, Vector3.UnitZ, -rotation);
            var bb = GeometryExtensions3.DynamicBounds(area);
            if (origin != null)
                origin = Transform.CreateRotation(XYZ.BasisZ, -rotation).OfPoint(origin);
            // Half the box height and width serve as margins, so the sweep starts before and ends
            // after the box.
            var t = (bb.Max.Y - bb.Min.Y) / 2;
            var d = (bb.Max.X - bb.Min.X) / 2;
            // All lines are placed at the highest Z of the area's points.
            var level = GeometryExtensions3.AsPointList(area.Parent).Max(p => p.Z);
            var diagonal = GeometryExtensions3.Distance(bb.Min, bb.Max);
            // Vertical lines on the box's left and right edges. Rotated grid lines are first
            // trimmed to these.
            var l0 = new LineSegment
            {
                First = new Vector3D { X = bb.Min.X, Y = bb.Min.Y, Z = level },
                Second = new Vector3D { X = bb.Min.X, Y = bb.Max.Y, Z = level }
            };
            var l1 = new LineSegment
            {
                First = new Vector3D { X = bb.Max.X, Y = bb.Min.Y, Z = level },
                Second = new Vector3D { X = bb.Max.X, Y = bb.Max.Y, Z = level }
            };
            // The area boundary is turned into segments. They are used to split grid lines and are
            // also returned.
            var bounds = GeometryExtensions3.ToPeriods(GeometryExtensions2.DiscretizeDynamic(area.Parent, config.Scale, 100)).ToList();
            var grids = new List<LineSegment>();

            if (material.SurfaceForegroundPatternId is ElementId patternId)
            {
                if (material.Document.GetElement(patternId) is FillPatternElement fillPattern)
                {
                    var pattern = fillPattern.GetFillPattern();
                    if (pattern == null || pattern.IsSolidFill)
                        return new List<LineSegment>();
                    var fillGrids = pattern.GetFillGrids();
                    foreach (var fillGrid in fillGrids)
                    {
                        var offset = ElementConverters.ConvertToInternal(fillGrid.Offset, SpecTypeId.Length);
                        // The cast truncates toward zero, e.g. Min.Y = 10, t = 4, offset = 3 gives
                        // (int)(6/3)·3 = 6.
                        var start = (int)((bb.Min.Y - t) / offset) * offset;
                        var end = (int)((bb.Min.X - d) / offset) * offset;
                        double s0 = end;
                        var s1 = bb.Max.X + d;
                        // A grid whose angle exceeds the config.Scale threshold sweeps along Y and
                        // is rotated; otherwise lines of constant X sweep along X.
                        var isOrthogonal = ElementConverters.ConvertToInternal(fillGrid.Angle, SpecTypeId.Angle) > config.Scale;
                        if (isOrthogonal)
                        {
                            s0 = start;
                            s1 = bb.Max.Y + t;
                        }
                        // The origin shifts the line phase by its coordinate modulo the grid
                        // offset, e.g. origin.X = 7 and offset 3 shift by 1 (before unit
                        // conversion).
                        if (origin != null)
                        {
                            if (isOrthogonal)
                                s0 += ElementConverters.ConvertToInternal(origin.Y % fillGrid.Offset, SpecTypeId.Length);
                            else s0 += ElementConverters.ConvertToInternal(origin.X % fillGrid.Offset, SpecTypeId.Length);
                        }
                        // Each iteration draws at s0 + offset and stops once that reaches the far
                        // margin s1.
                        while (s0 + offset < s1)
                        {
                            var p0 = new Vector3D { X = s0 + offset, Y = bb.Min.Y, Z = level };
                            var p1 = new Vector3D { X = s0 + offset, Y = bb.Max.Y, Z = level };
                            var grid = new LineSegment { First = p0, Second = p1 };
                            if (isOrthogonal)
                            {
                                // The vertical seed is rotated by the grid angle about its centre,
                                // then pinned to Y = s0 + offset.
                                var center = GeometryExtensions3.Centroid(grid, 1e-6);
                                grid = GeometryExtensions2.RotateAroundAxis(grid, center, Vector3.UnitZ, ElementConverters.ConvertToInternal(fillGrid.Angle, SpecTypeId.Angle));
                                grid.First.Y = s0 + offset;
                                grid.Second.Y = s0 + offset;
                                var preReplace = GeometryExtensions3.IntersectionPoint(grid, l0, true, 1e-6, 1e-6);
                                if (preReplace != null) grid.First = preReplace;
                                preReplace = GeometryExtensions3.IntersectionPoint(grid, l1, true, 1e-6, 1e-6);
                                if (preReplace != null) grid.Second = preReplace;
                                // Each end is pushed outward by the segment's own vector times the
                                // diagonal, so the line overshoots the box. The boundary split
                                // below decides which parts survive.
                                var dir0 = grid.Second - grid.First;
                                dir0 *= diagonal;
                                var dir1 = grid.First - grid.Second;
                                dir1 *= diagonal;
                                grid.First = GeometryExtensions2.TranslateBy(grid.First, dir1);
                                grid.Second = GeometryExtensions2.TranslateBy(grid.Second, dir0);
                            }
                            var divs = new List<Vector3D>();
                            foreach (var b in bounds)
                            {
                                // Unbounded intersection with each boundary segment gives the cut
                                // points.
                                var point = GeometryExtensions3.IntersectionPoint(grid, b, false, 1e-6, 1e-6);
                                if (point != null) divs.Add(point);
                            }
                            var split = new List<LineSegment>();
                            // With no cut point, the whole line is tested as one piece.
                            if (divs.Count > 0) split = GeometryExtensions2.SplitAtIntersections(grid, divs, 1e-6);
                            else split.Add(grid);
                            foreach (var s in split)
                            {
                                // A piece is kept only if its sample points plus its centroid pass
                                // the region test against the area.
                                var points = GeometryExtensions3.SamplePoints(s);
                                points.Add(GeometryExtensions3.Centroid(s, 1e-6));
                                if (!GeometryExtensions3.InvokeIsWithinRegion(area.Parent, points, true, 1e-6)) continue;
                                var spt = GeometryExtensions2.RotateAroundAxis(s, Vector3D.Zero, Vector3.UnitZ, rotation);
                                grids.Add(spt);
                            }
                            s0 += offset;
                        }
                    }
                }
            }
            grids.AddRange(bounds.Select(x => GeometryExtensions2.RotateAroundAxis(x, Vector3D.Zero, Vector3.UnitZ, rotation)));
            return grids;
        }

        /// <summary>
        /// Works only for patterns with exactly two grids. It uses the first planar face pointing
        /// down: 1 + n·Z ≤ config.Scale, so n = (0,0,-1) gives 0 and passes, while n = (0,0,1)
        /// gives 2 and is skipped. No such face gives null.
        /// </summary>
        private static XYZ FindHatchOrigin(this Ceiling ceiling, Material material, ConfigRoot config,
      out double rotation)
        {
            rotation = 0;
            if (ceiling == null || material == null) return null;
            var document = ceiling.Document;
            // The out rotation is already 0 at every early null return.
            if (document.GetElement(material.SurfaceForegroundPatternId) is not FillPatternElement pattern) return null;
            var fillPattern = pattern?.GetFillPattern();
            if (fillPattern == null || fillPattern.GridCount != 2) return null;
            XYZ origin = null;
            config = ModelExtensions.EnsureRoot(config);
            var opt = new Autodesk.Revit.DB.Options
            {
                ComputeReferences = true
            };
            // For a linked ceiling, references and dimensions are created in the host document,
            // and the link instance's transform maps results back.
            var geoDoc = document.IsLinked ? GetHostDocument(document) : document;
            var linkInst = document.IsLinked ? FindLinkInstanceOfActiveDocument(document) : null;
            var linkTransform = linkInst == null ? Transform.Identity : linkInst.GetTotalTransform();
            foreach (var geoObj in ceiling.get_Geometry(opt))
            {
                if (!(geoObj is Solid geoSolid)) continue;
                foreach (Face geoFace in geoSolid.Faces)
                {
                    if (!(geoFace is PlanarFace planarFace)) continue;
                    if (1 + planarFace.FaceNormal.DotProduct(XYZ.BasisZ) > config.Scale) continue;
                    var reference = geoFace.Reference;
                    // The face reference is turned into a link reference and normalised against
                    // the host, so its stable string parses there.
                    if (document.IsLinked) reference = FamilyLoaderExtensions.NormalizeStableReference(reference.CreateLinkReference(linkInst), geoDoc);
                    var refStr = reference.ConvertToStableRepresentation(geoDoc);
                    var refArr1 = new ReferenceArray();
                    refArr1.Append(Reference.ParseFromStableRepresentation(geoDoc, refStr + ":SURFACE"));
                    // The grid suffix index comes from GridCount: with two grids it is 6 here and
                    // 5 for the second array.
                    refArr1.Append(Reference.ParseFromStableRepresentation(geoDoc, refStr + ":GRID" + (2 + fillPattern.GridCount * 2)));
                    var refArr2 = new ReferenceArray();
                    refArr2.Append(Reference.ParseFromStableRepresentation(geoDoc, refStr + ":EDGE"));
                    refArr2.Append(Reference.ParseFromStableRepresentation(geoDoc, refStr + ":GRID" + (1 + fillPattern.GridCount * 2)));

                    // The transaction is rolled back after reading the dimensions, so the created
                    // dimensions and moves never persist. It must be possible to start a
                    // transaction on the host document at this point.
                    using var t = new Transaction(geoDoc, "GetHostMaterialOrigin");
                    t.Start();
                    var dim0 = geoDoc.Create.NewDimension(geoDoc.ActiveView, Line.CreateBound(XYZ.Zero, planarFace.XVector), refArr1);
                    var dim1 = geoDoc.Create.NewDimension(geoDoc.ActiveView, Line.CreateBound(XYZ.Zero, planarFace.YVector), refArr2);
                    ElementTransformUtils.MoveElement(geoDoc, dim0.Id, XYZ.BasisX);
                    ElementTransformUtils.MoveElement(geoDoc, dim1.Id, XYZ.BasisX);
                    // The rotation is the dimension line's angle to X, negated, plus the link's
                    // own X-axis angle.
                    rotation = -(dim0.Curve as Line).Direction.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ);
                    rotation += (linkTransform.BasisX).AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ);
                    var preRot = Transform.CreateRotation(XYZ.BasisZ, rotation);
                    // Dimension origins are mapped out of the link frame and un-rotated; X is
                    // taken from the first dimension and Y from the second.
                    var x = (preRot.Inverse.OfPoint(linkTransform.Inverse.OfPoint(dim0.Origin))).X;
                    var y = (preRot.Inverse.OfPoint(linkTransform.Inverse.OfPoint(dim1.Origin)))
                      .Y;
                    t.RollBack();
                    // Each grid adds half its offset to the coordinate it steps along, using the
                    // same angle threshold as the hatch builder.
                    foreach (var fillGrid in fillPattern.GetFillGrids())
                    {
                        if (ElementConverters.ConvertToInternal(fillGrid.Angle, SpecTypeId.Angle) > config.Scale)
                            y += fillGrid.Offset * 0.5;
                        else x += fillGrid.Offset * 0.5;
                    }
                    // The origin is returned in the rotated frame, and the loop stops after the
                    // first qualifying face.
                    origin = preRot.OfPoint(new XYZ(x, y, 0));
                    break;
                }
            }
            return origin;
        }
    }
}
