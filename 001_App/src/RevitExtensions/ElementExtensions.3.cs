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
            return (outline.MinimumPoint + outline.MaximumPoint) / 2;
        }

        /// <summary>
        /// 計算平面的幾何中心。
        /// </summary>
        /// <param name="face">欲分析得面。</param>
        /// <returns>平面的幾何中心。</returns>
        public static XYZ GetFaceCentroid(this PlanarFace face)
        {
            return face.Triangulate().ComputeMeshCentroid();
        }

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
                // Each triangle's area is half the length of the cross product; its centroid is
                // weighted by that area.
                var sur = 0.5 * (b - a).CrossProduct(c - a).GetLength();
                var mid = (a + b + c) / 3;
                xSum += mid.X * sur;
                ySum += mid.Y * sur;
                zSum += mid.Z * sur;
                surSum += sur;
            }
            // A mesh with no triangles, or with zero total area, divides by zero and yields NaN
            // coordinates.
            return new XYZ(xSum/surSum, ySum/surSum, zSum/surSum);
        }

        private static object GetReferencePoint(Element element)
        {
            // Point-based elements give an XYZ, curve-based elements give a Curve, and anything
            // else falls back to the centre of its bounding box in model coordinates.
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

        private static object TransformGeometry(object geo, Transform transform)
        {
            if (transform == null) return geo;
            if (geo is XYZ) return transform.OfPoint((XYZ)geo);
            else if (geo is Curve) return (geo as Curve).CreateTransformed(transform);
            // Geometry that is neither a point nor a curve becomes null when there is a transform,
            // but passes through unchanged when the transform is null.
            return null;
        }

        private static double MeasureDistance(object argument, object target)
        {
            if (argument is XYZ && target is XYZ) return ((XYZ)argument).DistanceTo((XYZ)target);
            else if (argument is Curve && target is XYZ) return ((Curve)argument).Distance((XYZ)target);
            else if (argument is XYZ && target is Curve) return ((Curve)target).Distance((XYZ)argument);
            else if (argument is Curve && target is Curve)
            {
                IList<ClosestPointsPairBetweenTwoCurves> closestPoints = new List<ClosestPointsPairBetweenTwoCurves>();
                ((Curve)argument).ComputeClosestPoints((Curve)target, true, true, false, out closestPoints);
                // The curve-to-curve case takes the smallest of the closest-point distances; First
                // throws if the list comes back empty.
                return closestPoints.OrderBy(i => i.Distance).First().Distance;
            }
            else return double.NaN;
        }
        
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
            solids = solids?.Where(x => x.Volume > 0).ToList();
            if (solids == null || !solids.Any()) { Logger.Error(PluginText.NullOrWithoutSolids); return null; }
            var midPoints = solids.Select(x => x.ComputeCentroid() * x.Volume);
            // The result is a volume-weighted average; only solids with positive volume count, and
            // null is returned when none remain.
            var midPoint = midPoints.Aggregate((x0, x1) => x0 + x1) / solids.Sum(x => x.Volume);
            return midPoint;
        }

        /// <summary>
        /// 取得距離最近的構件。
        /// </summary>
        /// <param name="distance">最大搜尋距離。</param>
        public static Element FindNearestElement(this Document doc, Element argument, double distance = double.MaxValue, BuiltInCategory cat = default(BuiltInCategory), bool fromLink = false)
        {
            // A distance of zero returns null at once; the default, double.MaxValue, means the
            // search is unbounded.
            if (doc == null || argument == null || distance == 0) return null;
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
                        if (linkDoc != null) linkDocs.Add(linkDoc);
                    }
                }
            }
            var target = GetReferencePoint(argument);
            if (target == null) {Logger.Warning(string.Format(PluginText.NullWithId, argument.Id, argument.Name)); return null;}
            // The target is moved into host coordinates when the argument comes from a linked
            // model; the candidates in each linked document are transformed the same way.
            if (argument.Document.IsLinked) target = TransformGeometry(target, GetLinkTransform(argument.Document));
            var nearest = distance;
            Element nearestEle = null;
            foreach (var activeDoc in linkDocs)
            {
                Transform linkDocTransform = null;
                if (activeDoc.IsLinked) linkDocTransform = GetLinkTransform(activeDoc);
                var sets = new FilteredElementCollector(activeDoc).WhereElementIsNotElementType();
                if (cat != default(BuiltInCategory)) sets.OfCategory(cat);
                foreach (var set in sets)
                {
                    var geo1 = GetReferencePoint(set);
                    if (geo1 == null) continue;
                    geo1 = TransformGeometry(geo1, linkDocTransform);
                    var temDistance = MeasureDistance(target, geo1);
                    // Pairs MeasureDistance cannot measure give NaN and are skipped; only a
                    // strictly smaller distance replaces the current nearest, so the first match
                    // wins a tie.
                    if (double.IsNaN(temDistance) || !(temDistance < nearest)) continue;
                    nearestEle = set;
                    nearest = temDistance;
                }
            }
            return nearestEle;
        }
    }
}
