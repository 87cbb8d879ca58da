/*
 * Extension methods on Revit elements that work out their nominal size, end proximity and
 * centerline geometry during extraction. The size helpers read a diameter, height or width from
 * the MEP curve classes, or from a type configuration for elements in the category held in
 * DuctCategoryId. They then add one parameter value and can convert the result to display units.
 * GetCenterline picks a source curve by element kind, turns it into a Polyline, applies the link
 * transform for the element's document and stores the result in the context caches.
 * GetStraightSegment builds on these centerlines, and PartitionElements splits a list into
 * multi-member groups and leftovers using GroupElements.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Documents;
using Extraction;
using Geometry;
using Geometry.Model;
using Model;
using PathPlanning;
using RevitHelpers;
using UnitConversion;
using Segment = Geometry.Model.Segment;

namespace App.Geometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns the diameter for round ducts, round flex ducts, pipes, flex pipes and conduits,
        /// and the height for non-round ducts and cable trays. Elements in the DuctCategoryId
        /// category take the Outer entry from their type configuration instead.
        /// </summary>
        public static double GetNominalSize(this Element source, bool includeInsulation = false)
        {
            Autodesk.Revit.DB.Document doc = source.Document;
            // The shared field is filled from the first document seen and then reused by every
            // later call, for any document.
            if (DuctCategoryId == null)
                DuctCategoryId = Category.GetCategory(doc, BuiltInCategory.OST_StructuralFraming).Id;

            // Elements that match no branch keep 0.0, so the result is then only the parameter
            // addition below, if there is one.
            double diameter = 0.0;

            if (source is Duct duct)
            {
                if (duct.DuctType.Shape == ConnectorProfileType.Round)
                    diameter = duct.Diameter;
                else
                    diameter = duct.Height;
            }
            else if (source is FlexDuct flexduct)
            {
                if (flexduct.FlexDuctType.Shape == ConnectorProfileType.Round)
                    diameter = flexduct.Diameter;
                else
                    diameter = flexduct.Height;
            }
            else if (source is Pipe pipe)
                diameter = pipe.Diameter;
            else if (source is FlexPipe flexPipe)
                diameter = flexPipe.Diameter;
            else if (source is CableTray tray)
                diameter = tray.Height;
            else if (source is Conduit conduit)
                diameter = conduit.Diameter;
            else if (source.Category.Id == DuctCategoryId)
            {
                var familyType = doc.GetElement(source.GetTypeId()) as FamilySymbol;
                var paramResults = GeometryConverter.ReadTypeConfig(familyType, null, null);
                // First throws InvalidOperationException when the configuration has no Outer
                // entry.
                var paramDiaGroup = paramResults.Dic.First(x => x.Key == ParamDiamete.Outer);
                diameter = GeometryExtensions3.ToLength(paramDiaGroup);
            }

            // Looked up by a fixed built-in id. When the parameter exists its value is added in
            // internal units, e.g. a size of 0.5 plus 0.1 gives 0.6, before any conversion.
            Parameter trimParam = source.get_Parameter((BuiltInParameter)(-1150431));
            if (trimParam != null) diameter += trimParam.AsDouble();
            // When the flag is true the sum is converted from internal length units to display
            // units; otherwise it is returned in internal units.
            if (includeInsulation) diameter = GeometryConverter.ToDisplayUnits(diameter, SpecTypeId.Length);
            return diameter;
        }
        /// <summary>
        /// Same flow as GetNominalSize, but non-round ducts and cable trays give their width and
        /// the type configuration uses the Width entry. Round profiles, pipes and conduits still
        /// give the diameter, so both methods agree for them.
        /// </summary>
        public static double GetNominalWidth(this Element source, bool includeInsulation = false)
        {
            Autodesk.Revit.DB.Document doc = source.Document;
            if (DuctCategoryId == null)
                DuctCategoryId = Category.GetCategory(doc, BuiltInCategory.OST_StructuralFraming).Id;

            double diameter = 0.0;

            if (source is Duct duct)
            {
                if (duct.DuctType.Shape == ConnectorProfileType.Round)
                    diameter = duct.Diameter;
                else
                    diameter = duct.Width;
            }
            else if (source is FlexDuct flexduct)
            {
                if (flexduct.FlexDuctType.Shape == ConnectorProfileType.Round)
                    diameter = flexduct.Diameter;
                else
                    diameter = flexduct.Width;
            }
            else if (source is Pipe pipe)
                diameter = pipe.Diameter;
            else if (source is FlexPipe flexPipe)
                diameter = flexPipe.Diameter;
            else if (source is CableTray tray)
                diameter = tray.Width;
            else if (source is Conduit conduit)
                diameter = conduit.Diameter;
            else if (source.Category.Id == DuctCategoryId)
            {
                var familyType = doc.GetElement(source.GetTypeId()) as FamilySymbol;
                var paramResults = GeometryConverter.ReadTypeConfig(familyType, null, null);
                var paramDiaGroup = paramResults.Dic.First(x => x.Key == ParamDiamete.Width);
                diameter = GeometryExtensions3.ToLength(paramDiaGroup);
            }

            Parameter trimParam = source.get_Parameter((BuiltInParameter)(-1150431));
            if (trimParam != null) diameter += trimParam.AsDouble();
            if (includeInsulation) diameter = GeometryConverter.ToDisplayUnits(diameter, SpecTypeId.Length);
            return diameter;
        }

        /// <summary>
        /// Only toleranced document keys can produce a result, and only MEPCurve elements are
        /// tested; everything else returns None. The first direction is checked before the second,
        /// so a direction within tolerance of both reports First.
        /// </summary>
        public static EndProximity GetEndProximity(this Element source, ExtractionContext context, DocumentKey documentKey)
        {
            TolerancedDocumentKey tolerancedKey = documentKey as TolerancedDocumentKey;
            if (tolerancedKey == null) return EndProximity.None;

            DocumentSettings settings = context.Settings;
            EndProximity proximity = EndProximity.None;

            // The key's tolerance is passed through ConvertAngle5To14 so it can be compared
            // directly with the values UnsignedAngle returns.
            double maxAngle = UnitConversionExtensions.ConvertAngle5To14(tolerancedKey.AngleTolerance);

            MEPCurve mEPCurve = source as MEPCurve;
            if (mEPCurve != null)
            {
                // The location point is treated as a vector and projected onto the settings'
                // projection line before it is compared with either direction.
                Vector direction = CurveExtensions2.ProjectVectorOntoLine(GeometryConverter.ToVector(mEPCurve.GetLocationPoint(context)), settings.ProjectionLine);
                // Either test is enough: near-equality at 1e-06 or an unsigned angle at or below
                // the tolerance.
                if (PlanningExtensions.IsAlmostEqualTo(direction, settings.FirstDirection, 1e-06) || GeometryExtensions3.UnsignedAngle(direction, settings.FirstDirection) <= maxAngle)
                {
                    proximity = EndProximity.First;
                }
                else if (PlanningExtensions.IsAlmostEqualTo(direction, settings.SecondDirection, 1e-06) || GeometryExtensions3.UnsignedAngle(direction, settings.SecondDirection) <= maxAngle)
                {
                    proximity = EndProximity.Second;
                }
            }

            return proximity;
        }

        /// <summary>
        /// The cases are checked in a fixed order: cache, rebar, elements that are not family
        /// instances, coarse plan-view braces, swept structural framing, and finally the plain
        /// location curve. Null results are cached as well, so elements without a curve are not
        /// recomputed.
        /// </summary>
        public static Polyline GetCenterline(this Element element, ExtractionContext context)
        {
            ElementCacheKey key = GetCacheKey(element, context);
            Polyline cached;
            // A hit returns the stored value even when it is null.
            if (context.CenterlineCache.TryGetValue(key, out cached))
                return cached;

            Rebar rebar = element as Rebar;
            if (rebar != null)
            {
                Polyline rebarCenterline = rebar.GetRebarCenterline(context).ApplyLinkTransform(element, context);
                context.CenterlineCache[key] = rebarCenterline;
                return rebarCenterline;
            }

            FamilyInstance familyInstance = element as FamilyInstance;
            if (familyInstance == null)
            {
                // Elements without a LocationCurve get a null centerline.
                Curve locationCurve = (element.Location as LocationCurve)?.Curve;
                Polyline curveCenterline = locationCurve == null ? null : ToPolyline(locationCurve).ApplyLinkTransform(element, context);
                context.CenterlineCache[key] = curveCenterline;
                return curveCenterline;
            }

            View view = context.Settings.View;

            // Braces in a coarse plan view take their line from view geometry, so they are stored
            // in a separate cache. The CenterlineCache lookup above never finds them.
            bool isViewPlanAndDetailCoarse = view is ViewPlan && view.DetailLevel == ViewDetailLevel.Coarse;
            bool isBrace = familyInstance != null && familyInstance.StructuralType == StructuralType.Brace;

            if (isViewPlanAndDetailCoarse && isBrace)
            {
                Polyline cachedCoarse;
                if (context.CoarseCenterlineCache.TryGetValue(key, out cachedCoarse))
                    return cachedCoarse;

                Line line = familyInstance.GetLocationLine(context);
                Polyline lineCenterline = line == null ? null : ToPolyline(line).ApplyLinkTransform(element, context);
                context.CoarseCenterlineCache[key] = lineCenterline;
                return lineCenterline;
            }

            Curve curve = (familyInstance.Location as LocationCurve)?.Curve;

            // Only family instances in the structural framing category switch to the swept
            // profile's driving curve. Other swept instances keep their location curve.
            if (familyInstance.HasSweptProfile())
            {
                if (element.Category.Id.GetIdValue() == (long)BuiltInCategory.OST_StructuralFraming)
                {
                    curve = familyInstance.GetSweptProfile().GetDrivingCurve();
                }
            }

            Polyline centerline = curve != null ? ToPolyline(curve).ApplyLinkTransform(element, context) : null;
            context.CenterlineCache[key] = centerline;
            return centerline;
        }
        /// <summary>
        /// Single-layout bars merge their driving curves and return the first merged polyline, or
        /// null if there is none. Other layouts yield one point per existing bar position, so the
        /// polyline runs across the bar set.
        /// </summary>
        public static Polyline GetRebarCenterline(this Rebar rebar, ExtractionContext context)
        {
            Polyline pts = null;
            if (rebar.LayoutRule == RebarLayoutRule.Single)
            {
                RebarShapeDrivenAccessor shape = rebar.GetShapeDrivenAccessor();
                List<Polyline> allCurves = shape.ComputeDrivingCurves().Select(c => ToPolyline(c)).ToList();

                pts = GeometryExtensions2.MergeOverlaps(allCurves, 1e-06)
                    .FirstOrDefault();
            }
            else
            {
                var projectionLine = context.Settings.ProjectionLine;

                // Positions where no bar exists are skipped. Fewer than two remaining positions
                // return null, because one point cannot form a line.
                List<int> indexes = Enumerable.Range(0, rebar.NumberOfBarPositions).Where(_ => rebar.DoesBarExistAtPosition(_)).ToList();
                if (indexes.Count < 2) return null;

                List<Point2> allPts = new List<Point2>();
                foreach (int index in indexes)
                {
                    IList<Curve> curves = rebar.GetTransformedCenterlineCurves(true, true, true, MultiplanarOption.IncludeAllMultiplanarCurves, index);
                    // Each curve is cloned before it is tessellated, and every point is projected
                    // onto the settings' projection line.
                    List<Point2> listPts = curves.SelectMany(curve => curve.Clone().Tessellate())
                    .Select(_ => CurveExtensions2.ProjectPointOntoLine(GeometryConverter.ToPoint2(_), projectionLine))
                    .ToList();

                    // A convex point set contributes the midpoint of its oriented-box segment,
                    // while other sets contribute their mean. Null points are dropped in both
                    // cases.
                    if (GeometryExtensions3.IsConvex(listPts, 1e-06))
                    {
                        Segment segment = GeometryExtensions2.ComputeOrientedBox(listPts, 1e-06);
                        Point2 ptsCL = segment == null ? null : GeometryExtensions3.PointAt(segment, 0.5);
                        if (ptsCL != null) allPts.Add(ptsCL);
                    }
                    else
                    {
                        Point2 ptsCL = GeometryExtensions3.Mean((IEnumerable<Point2>)listPts);
                        if (ptsCL != null) allPts.Add(ptsCL);
                    }
                }

                // Null when no position produced a point.
                if (allPts.Count == 0) return null;

                pts = new Polyline { Points = allPts };
                // Removes repeated points, e.g. bars whose centers project to the same spot.
                pts = PlanningExtensions.RemoveDuplicates(pts);
            }

            return pts;

        }

        /// <summary>
        /// Starts from the straight location line and returns null when the location is not a line.
        /// It then searches the view geometry, including non-visible objects, but only inside
        /// nested geometry instances. Lines with a centerline style that run parallel or
        /// anti-parallel to the location line are candidates, and the longest one wins.
        /// </summary>
        public static Line GetLocationLine(this FamilyInstance familyInstance, ExtractionContext context)
        {
            Line lineCL = (familyInstance.Location as LocationCurve)?.Curve as Line;
            if (lineCL == null) return null;

            Options options = new Options { View = context.Settings.View, IncludeNonVisibleObjects = true };
            XYZ direcActive = lineCL.Direction;

            List<Line> parallelLines = new List<Line>();
            foreach (GeometryObject geometryObject in familyInstance.get_Geometry(options))
            {
                GeometryInstance geometryInstance = geometryObject as GeometryInstance;
                if (geometryInstance == null) continue;
                foreach (GeometryObject geometry in geometryInstance.GetInstanceGeometry())
                {
                    if (geometry is Line line)
                    {
                        ElementId graphicID = line.GraphicsStyleId;
                        if (graphicID != null && graphicID != ElementId.InvalidElementId)
                        {
                            GraphicsStyle graphicsStyle = familyInstance.Document.GetElement(graphicID) as GraphicsStyle;
                            if (graphicsStyle != null && IsCenterlineStyle(graphicsStyle))
                            {
                                // Angles are measured in the plane with normal Z, against the
                                // direction and against its reverse. A line pointing exactly
                                // opposite therefore gives 0 for the second angle and is accepted.
                                double angle90 = Math.Abs(line.Direction.AngleOnPlaneTo(direcActive, XYZ.BasisZ));
                                double angle45 = Math.Abs(line.Direction.AngleOnPlaneTo(-direcActive, XYZ.BasisZ));
                                if (Math.Min(angle90, angle45) <= 0.000001)
                                    parallelLines.Add(line);
                            }
                        }
                    }
                }
            }
            if (!parallelLines.Any()) return lineCL;

            // Ties in length keep the first line in geometry order, since OrderByDescending is
            // stable.
            return parallelLines.OrderByDescending(x => x.Length).First();
        }

        /// <summary>
        /// Keyed by the element document's path name. Without an entry, the same polyline instance
        /// is returned unchanged.
        /// </summary>
        public static Polyline ApplyLinkTransform(this Polyline source, Autodesk.Revit.DB.Element element, ExtractionContext context)
        {
            Transform mapping;
            if (!context.LinkTransforms.TryGetValue(element.Document.PathName, out mapping)) return source;
            return CurveExtensions2.ApplyTransform(source, GeometryConverter.ConvertTransform(mapping));
        }

        /// <summary>
        /// Only a centerline with exactly two points gives a segment. Arcs tessellated into more
        /// points, or missing centerlines, return null.
        /// </summary>
        public static Segment GetStraightSegment(this Element element, ExtractionContext context)
        {
            Polyline pts = element.GetCenterline(context);
            if (pts == null || pts.Points.Count != 2) return null;
            return GeometryExtensions3.GetSegments(pts).FirstOrDefault();
        }

        /// <summary>
        /// Groups with two or more elements go to First. Singleton groups are appended to the
        /// UngroupedKey list, which becomes Second. For example, groups A:[e1,e2], B:[e3] and
        /// Ungrouped:[e4] give First [[e1,e2]] and Second [e4,e3].
        /// </summary>
        public static Pair<List<List<Element>>, List<Element>> PartitionElements(this List<Element> listElements, ExtractionContext context, DocumentContext documentContext)
        {
            if (!listElements.Any()) return new Pair<List<List<Element>>, List<Element>>() { First = new List<List<Element>>(), Second = new List<Element>() };

            Dictionary<ElementGroupKey, List<Element>> flattenEls = GroupElements(listElements, context, documentContext);
            // When nothing is grouped, Second is the input list itself, not a copy.
            if (!flattenEls.Any()) { return new Pair<List<List<Element>>, List<Element>>() { First = new List<List<Element>>(), Second = listElements }; }

            List<Element> ungroupedElements;
            // The ungrouped list taken from the dictionary is the same list that singleton groups
            // are added to below.
            if (!flattenEls.TryGetValue(UngroupedKey, out ungroupedElements))
                ungroupedElements = new List<Element>();

            List<List<Element>> groupedElements = new List<List<Element>>();
            foreach (var keyValue in flattenEls)
            {
                if (keyValue.Key == UngroupedKey) continue;

                if (keyValue.Value.Count == 1)
                    ungroupedElements.Add(keyValue.Value[0]);
                else
                    groupedElements.Add(keyValue.Value);
            }

            return new Pair<List<List<Element>>, List<Element>>() { First = groupedElements, Second = ungroupedElements };
        }
    }
}
