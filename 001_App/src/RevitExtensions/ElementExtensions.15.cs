using System.Linq;
using System.Collections.Generic;
using System;
using static System.Math;
using Autodesk.Revit.DB;
using App.Geometry;
using App.Models4;
using App.Records;
using Diagnostics;
using Geometry;
using Options;
using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Null or empty records, a null parameter, or a blank definition name all give null.
        /// Otherwise the first matching record is returned.
        /// </summary>
        public static IRecord FindByParameterName(this IEnumerable<IRecord> records, Parameter parameter) { var context = new ParameterContext { Parameter = parameter }; return records != null && context.Parameter != null && !string.IsNullOrWhiteSpace(context.Parameter.Definition.Name) ?
        records.FirstOrDefault(context.HasParameterName) : null; }

        public static UnitCode? ToCategoryKind(this BuiltInCategory category) => category switch { BuiltInCategory.OST_Ceilings => (UnitCode?)UnitCode.Ceiling, BuiltInCategory.OST_Roofs => UnitCode.Roof,
        BuiltInCategory.OST_Floors => UnitCode.Floor, BuiltInCategory.OST_Walls => UnitCode.Wall, _ => null, };
        /// <summary>
        /// A null category gives null, and so do categories other than ceilings, roofs, floors and
        /// walls.
        /// </summary>
        public static UnitCode? ToCategoryKind(this Category category) => category == null ? null : ToCategoryKind((BuiltInCategory)(int)GetIntegerId(category.Id));

        private static Dictionary<ConstraintGroup, List<ConstraintGroup>> GetPlanarFaceLoops(this HostObject hostObject, IEnumerable<ElementId> elementIds = null, ConfigRoot tolerance = null)
        {
            var matcher = new GeneratingIdsMatcher { HostObject = hostObject, ElementIds = elementIds }; var faces = GetHostFaces(matcher.HostObject, tolerance);
            if (faces == null) return null;
            var planarFaces = faces.Where(DelegateCache.SharedInstance.IsPlanarFace).Cast<PlanarFace>().ToList();
            // A warning is logged when some host faces are not planar. Those faces are ignored.
            if (faces.Count != planarFaces.Count) Logger.LogWarning(string.Format("{0} {1}", matcher.HostObject.Id, matcher.HostObject.Document.PathName));
            var loops = new Dictionary<ConstraintGroup, List<ConstraintGroup>>(); List<Face> generatedFaces = null;
            // Generated faces are only looked up when at least one element id is given. Otherwise
            // every edge is kept as it stands.
            if (matcher.ElementIds != null && matcher.ElementIds.Any()) generatedFaces = GetFaces(matcher.HostObject, new Autodesk.Revit.DB.Options(), tolerance).Where(matcher.GeneratedFromAnyId).ToList();
            foreach (var face in planarFaces)
            {
                Curve2 outer = null; var inner = new List<Curve2>(); var loopIndex = 0;
                foreach (EdgeArray edgeLoop in face.EdgeLoops)
                {
                    ++loopIndex; var boundary = new CompositeCurve();
                    if (generatedFaces != null)
                    {
                        var curves = new List<Curve2>();
                        // Edges lying on faces generated from the given ids are dropped, so the
                        // loop can have gaps.
                        foreach (Edge edge in edgeLoop) { var curve = edge.AsCurveFollowingFace(face); if (!IsCurveOnFaces(curve, generatedFaces, tolerance)) curves.Add(ElementConverters.ToCurveData(curve)); }
                        // The loop walks backwards so inserting a bridge at index leaves the
                        // indices still to be visited unchanged. A straight segment is added
                        // wherever two neighbouring curves are further apart than tolerance.Ratio.
                        for (int index = curves.Count - 1; index > 0; index--)
                        {
                            var previousPoint = GeometryExtensions3.StartPoint(curves[index - 1]); var nextPoint = GeometryExtensions3.GetValue(curves[index]);
                            if (GeometryExtensions3.Distance(previousPoint, nextPoint) > tolerance.Ratio) curves.Insert(index, new LineSegment() { First = previousPoint, Second = nextPoint });
                        }
                        if (curves.Count != 0)
                        {
                            // The loop is closed with one more segment when the last and first
                            // curves are further apart than tolerance.Ratio.
                            var lastPoint = GeometryExtensions3.StartPoint(curves.Last()); var firstPoint = GeometryExtensions3.GetValue(curves[0]);
                            if (GeometryExtensions3.Distance(lastPoint, firstPoint) > tolerance.Ratio) curves.Add(new LineSegment() { First = lastPoint, Second = firstPoint });
                            boundary.Curves = curves;
                        }
                    }
                    else { foreach (Edge edge in edgeLoop) boundary.Curves.Add(ElementConverters.ToCurveData(edge.AsCurveFollowingFace(face))); }
                    // The first edge loop is treated as the outer boundary and later ones as
                    // holes. An empty loop still advances loopIndex. If the first loop is empty,
                    // outer stays null and the face is skipped.
                    if (boundary.Curves.Count == 0) continue; else if (loopIndex == 1) outer = boundary; else inner.Add(boundary);
                }
                if (outer != null) loops.Add(new ConstraintGroup(outer, new List<Curve2>()), inner.Select(DelegateCache.SharedInstance.WrapSegmentNode).ToList());
            }
            return loops;
        }
    }
}
