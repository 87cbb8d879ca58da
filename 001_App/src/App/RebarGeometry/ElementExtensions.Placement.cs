/*
 * Reads placement points, profiles and solids from Revit elements and converts them into the app's
 * polyline and segment types, then uses them to sort opening-category elements into SharedKindC
 * kinds. Classification goes through ClassifyElement, which dispatches on the runtime type of the
 * options. The geometry variant tests a single straight segment against the profile border and
 * extends duct and pipe segments through GetConnectedCurves and CollectMatchingCurves. It then
 * compares where those segments meet sheet planes and view groups with the active level.
 * GetSymbolProfile keeps its results in the settings' ViewFilters dictionary, so repeated calls
 * for one symbol reuse the first result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using App.Curves;
using App.Geometry;
using App.Options;
using App.Settings;
using Diagnostics;
using ElementTagExport;
using Filters;
using GeoClustering;
using Geometry;
using Records4;
using RevitExtensions;
using Routing;
using RevitElementExtensions = RevitExtensions.ElementExtensions;
using LineSegment = Geometry.LineSegment;
using Curve2 = Geometry.Curve2;
using Network2 = Diagram.Model.Network2;
using ISharedSettings = Diagram.Model.ISharedSettings;
using SharedKindC = Diagram.Model.SharedKindC;
using Cell = Diagram.Model.Cell;
using GeometryExtensions = GeoClustering.GeometryExtensions;

namespace App.RebarGeometry
{
    /// <summary>
    /// Extension methods for reading element geometry and classifying elements for tagging.
    /// </summary>
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Simple method to get the location coordinate of the element.
        /// Point-based elements return their location point; curve-based elements
        /// return the midpoint, the lower or the higher end of their curve.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="pointType"></param>
        /// <returns></returns>
        public static XYZ GetPlacementPoint(this Element self, SortOrder pointType)
        {

            // Stays null when the location is neither a point nor a curve, so such elements yield
            // null.
            XYZ answer = null;

            Location location = self.Location;
            if (location is LocationPoint)
            {
                answer = ((LocationPoint)location).Point;
            }
            else if (location is LocationCurve)
            {

                Curve curve = ((LocationCurve)location).Curve;

                // Descending picks the curve midpoint by normalized parameter; Ascending and
                // Unsorted compare the two ends by Z.
                if (pointType == SortOrder.Descending)
                    answer = curve.Evaluate(0.5, true);
                else
                {
                    XYZ low = curve.Evaluate(0, true);
                    XYZ high = curve.Evaluate(1, true);

                    // Ascending keeps the lower end and Unsorted the higher; with ends at Z 3 and
                    // Z 9, Ascending returns the Z 3 end and Unsorted the Z 9 end. On equal Z,
                    // Ascending takes the start and Unsorted the end.
                    if (pointType == SortOrder.Ascending)
                        answer = low.Z > high.Z ? high : low;
                    else if (pointType == SortOrder.Unsorted)
                        answer = low.Z > high.Z ? low : high;
                }
            }


            return answer;
        }


        /// <summary>
        /// Computes face normal at 0.5,0.5. 
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static XYZ GetCenterNormal(this Face self)
        {
            return self.ComputeNormal(new UV(0.5, 0.5));
        }







        /// <summary>
        /// Checks whether two points lie within the given distance of each other in plan.
        /// </summary>
        public static bool IsWithinDistance(this Vector3D self, Vector3D other, double tolerance = 0.001)
        {
            // Z is ignored, so points stacked vertically count as equal; (0,0,5) and
            // (0.0006,0.0008,0) are 0.001 apart in plan and pass the default tolerance, since the
            // test is inclusive.
            double distance = Math.Sqrt(Math.Pow(self.X - other.X, 2) + Math.Pow(self.Y - other.Y, 2));
            return distance <= tolerance;
        }

        public static XYZ FlattenToXY(this XYZ self)
        {
            return new XYZ(self.X, self.Y, 0);
        }


        /// <summary>
        /// Returns the solids of the geometry that have at least one face.
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        public static List<Solid> GetNonEmptySolids(this GeometryElement self)
        {
            // Only objects that are themselves Solid are taken; other geometry objects are passed
            // over, and solids without faces are dropped.
            List<Solid> solids = new List<Solid>();
            foreach (GeometryObject geometryObject in self)
            {
                if (geometryObject is Solid)
                {
                    Solid solid = geometryObject as Solid;
                    if (!solid.Faces.IsEmpty)
                    {
                        solids.Add(solid);
                    }
                }
            }
            return solids;
        }

        public static double DistanceSquared(this XYZ self, XYZ other)
        {
            double dx = self.X - other.X;
            double dy = self.Y - other.Y;
            double dz = self.Z - other.Z;
            // Skipping the square root keeps this cheap for comparisons, so compare it against a
            // squared tolerance; (0,0,0) to (1,2,2) gives 9, the square of 3.
            return dx * dx + dy * dy + dz * dz;
        }




        /// <summary>
        /// Returns the rotation of the matrix about the Z axis.
        /// </summary>
        public static double GetRotationAngle(this Matrix4x4 self)
        {
            // Reads the angle from the upper-left entries: with [0,0] = 0 and [1,0] = 1 the result
            // is Atan2(1, 0) = π/2; Atan2 keeps the result within -π to π.
            double[,] elements = self.Elements;
            double sin = elements[1, 0];
            double cos = elements[0, 0];
            return Math.Atan2(sin, cos);
        }




        /// <summary>
        /// Cuts the polyline's segments against a solid and keeps the parts that lie inside it.
        /// Segments shorter than the buffer are skipped.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="solid"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static List<LineSegment> IntersectCurvesWithSolid(this Polyline self, Solid solid, double buffer)
        {
            List<LineSegment> cutLines = new List<LineSegment>();

            // Each straight period of the polyline is cut separately, so pieces from one period
            // are never joined with pieces from the next.
            foreach (var line in GeometryExtensions3.ToPeriods(self))
            {
                // Periods shorter than buffer are dropped before the solid test, so a buffer of
                // zero keeps every period.
                if (GeometryExtensions3.SegmentLength(line) < buffer)
                {
                    continue;
                }

                // Uses the shared intersectionOptions; each curve segment the intersection reports
                // is cast to Line before conversion.
                var solidCurveIntersection = solid.IntersectWithCurve(ElementConverters.ToCurve(line), intersectionOptions);

                for (int i = 0; i < solidCurveIntersection.SegmentCount; i++)
                {
                    cutLines.Add(ElementConverters.ToLineSegment(solidCurveIntersection.GetCurveSegment(i) as Line));
                }
            }

            return cutLines;
        }

        public static Polyline ToProfile(this Curve2 self)
        {
            // Points are simplified with tolerance 1e-6 before CloseLoop, the same steps as the
            // CurveLoop overload below.
            List<Vector3D> points = PathExtensions.SimplifyPolyline((List<Vector3D>)GeometryExtensions3.AsPointList(self), 1e-6);
            return GeometryExtensions2.CloseLoop(new Polyline() { Corners = points }, 1e-6);
        }

        public static long GetElementIdValue(this Network2 self)
        {
            if (self == null)
            {
                return -1;
            }

            // A null network and one that Cloner does not turn into an ElementHandle both give -1,
            // so -1 marks a missing id.
            ElementHandle handle = Cloner.CloneAs<ElementHandle>(self, null);
            return handle == null ? -1 : handle.IdValue;
        }

        public static Polyline ToProfile(this CurveLoop self)
        {
            // Each curve of the loop is tessellated and the points are joined in loop order, so
            // end points shared by neighbouring curves appear twice before simplification.
            List<Vector3D> points = PathExtensions.SimplifyPolyline(self.SelectMany(curve => curve.Tessellate()).Select(point => ElementConverters.XyzToPointData(point)).ToList(), 1e-6);
            return GeometryExtensions2.CloseLoop(new Polyline() { Corners = points }, 1e-6);
        }

        public static Polyline ToProfile(this Curve self)
        {
            // Unlike the other overloads, this one neither simplifies nor closes the tessellated
            // points, and null input gives null.
            if (self == null)
            {
                return null;
            }

            List<Vector3D> points = self.Tessellate().Select(point => ElementConverters.XyzToPointData(point)).ToList();
            Polyline polyline = new Polyline() { Corners = points };
            return polyline;
        }
        /// <summary>
        /// Collects the segments of the duct or pipe run that the curve belongs to,
        /// following the stored element chains from both ends.
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="segment"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static List<LineSegment> GetConnectedCurves(MEPCurve curve, LineSegment segment, IExportSettings settings)
        {
            Document doc = curve.Document;
            // Keyed by element id, so each curve appears once in the result; seeding it with the
            // starting curve means CollectMatchingCurves never returns that curve.
            Dictionary<ElementId, LineSegment> entries = new Dictionary<ElementId, LineSegment>() { { curve.Id, segment } };

            // When the document has no stored chains, the result is the segment itself.
            if (!settings.ParameterPaths.TryGetValue(doc.PathName, out List<List<ElementId>> chains))
            {
                return new List<LineSegment>() { segment };
            }
            if (!chains.Any())
            {
                return new List<LineSegment>() { segment };
            }

            // Chains come from ParameterPaths under the document's PathName, and only the first
            // chain holding the curve is used as the starting chain.
            List<ElementId> chain = chains.FirstOrDefault(ids => ids.Contains(curve.Id));
            if (chain == null)
            {
                return new List<LineSegment>() { segment };
            }

            // Every later match is measured against this one plan point, the middle of the
            // starting segment.
            Vector3D midpoint = GeometryExtensions3.PointAt(segment, 0.5);
            List<(ElementId, LineSegment)> matches = CollectMatchingCurves(doc, chain, midpoint, entries, settings);
            matches.ForEach(match => entries[match.Item1] = match.Item2);

            // Both ends of the starting chain are followed; a one-element chain lists the same id
            // twice.
            List<ElementId> ends = new List<ElementId>() { chain.First(), chain.Last() };

            foreach (ElementId endId in ends)
            {
                // Every chain containing the end id is walked, the starting chain included.
                List<List<ElementId>> branches = chains.Where(ids => ids.Contains(endId)).ToList();
                for (int i = 0; i < branches.Count; i++)
                {
                    List<ElementId> branch = branches[i];
                    while (branch != null)
                    {
                        int index = branch.IndexOf(endId);
                        // When endId opens the branch the walk continues from its last element,
                        // otherwise from its first; on later steps endId may not be in the branch,
                        // IndexOf gives -1, and the first element is used.
                        int farIndex = index == 0 ? branch.Count - 1 : 0;
                        List<(ElementId, LineSegment)> found = CollectMatchingCurves(doc, branch, midpoint, entries, settings);
                        // The walk stops at the first branch that adds no new curve; each step
                        // that goes on adds at least one curve to entries, so the walk ends.
                        if (!found.Any())
                        {
                            break;
                        }
                        found.ForEach(match => entries[match.Item1] = match.Item2);
                        ElementId nextId = branch[farIndex];
                        // Moves to the first chain containing the far element, which may be the
                        // branch just walked; its curves are then already known, so the next pass
                        // finds nothing and stops.
                        branch = chains.FirstOrDefault(ids => ids.Contains(nextId));
                    }
                }
            }

            // Holds the starting segment plus every segment matched along all walked chains.
            return entries.Values.ToList();
        }
        /// <summary>
        /// Returns the not yet known duct and pipe segments of the chain whose ends both lie
        /// on the given point in plan.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="ids"></param>
        /// <param name="point"></param>
        /// <param name="known"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static List<(ElementId, LineSegment)> CollectMatchingCurves(this Document doc, List<ElementId> ids, Vector3D point, Dictionary<ElementId, LineSegment> known, IExportSettings settings)
        {
            List<(ElementId, LineSegment)> result = new List<(ElementId, LineSegment)>();
            foreach (ElementId id in ids)
            {
                // Collected ids are skipped, which keeps results free of duplicates and lets
                // GetConnectedCurves see when a walk stops adding curves.
                if (known.ContainsKey(id))
                {
                    continue;
                }

                MEPCurve mepCurve = doc.GetElement(id) as MEPCurve;
                if (mepCurve == null)
                {
                    continue;
                }

                // Elements without a boundary segment are skipped rather than ending the search.
                LineSegment segment = GetBoundaryPoint(mepCurve, settings);
                if (segment == null)
                {
                    continue;
                }

                // Both ends must lie within 0.001 of the point in plan, which selects segments
                // standing over it; with point (10,4) a segment from (10,4,0) to (10,4,12) matches
                // while a horizontal one does not.
                if (IsWithinDistance(segment.First, point, 0.001) && IsWithinDistance(segment.Second, point, 0.001))
                {
                    result.Add((id, segment));
                }
            }
            return result;
        }

        /// <summary>
        /// Classifies the element by dispatching on the runtime type of the settings.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="settings"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public static SharedKindC ClassifyElement(this Element self, IExportSettings settings, SettingsBase options)
        {
            // The dynamic cast defers overload choice to run time: ElementSettings and
            // GeometrySettings instances reach their own overloads, and any other SettingsBase
            // falls back to the Kind0 overload.
            return ClassifyByOptions(self, settings, (dynamic)options);
        }

        public static SharedKindC ClassifyByOptions(this Element self, IExportSettings settings, SettingsBase options)
        {
            // Fallback for option types without a dedicated classifier.
            return SharedKindC.Kind0;
        }

        public static SharedKindC ClassifyByOptions(this Element self, IExportSettings settings, ElementSettings options)
        {
            // Only categories in CategoryPresets.OpeningCategories are classified; the element
            // needs a Category, since its Id is read directly.
            if (!CategoryPresets.OpeningCategories.Contains((BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(self.Category.Id)))
            {
                return SharedKindC.Kind0;
            }

            LineSegment boundary = GetBoundaryPoint(self, settings);
            if (boundary == null)
            {
                return SharedKindC.Kind0;
            }

            ViewExportContext context = settings.Profile;
            // Measures how far the segment is from perpendicular to the border: an angle of 80°
            // gives a deviation of 10°, under 45°, so Kind0; an angle of 20° gives 70°, so Kind5.
            // Segments nearer to parallel with the border become Kind5.
            double deviation = Math.Abs(GeometryExtensions3.AcuteVectorAngle(GeometryExtensions3.UnitEdgeVector(boundary, 1e-6), context.Border) - Math.PI / 2);
            if (deviation < Math.PI / 4)
            {
                return SharedKindC.Kind0;
            }
            return SharedKindC.Kind5;
        }

        public static long GetElementIdValue(this ISharedSettings self)
        {
            return ToIdPair(self).ElementIdValue;
        }

        /// <summary>
        /// Computes host-relative facing orientation.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="familyInstance"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static XYZ GetProjectedFacingDirection(this Cell self, FamilyInstance familyInstance, Plane plane)
        {
            // Facing is the first choice; a facing that points straight up has no plan direction,
            // so hand orientation replaces it.
            XYZ tagfx = familyInstance.FacingOrientation;
            if (tagfx.IsAlmostEqualTo(XYZ.BasisZ))
                tagfx = familyInstance.HandOrientation;

            tagfx = PointTransforms.ProjectOntoPlane(tagfx, plane);

            // If the projection vanishes, the unprojected hand orientation is used, and null is
            // returned only when that too has no length.
            if (tagfx.GetLength() < 1e-6)
            {
                tagfx = familyInstance.HandOrientation;

                if (tagfx.GetLength() < 1e-6) //No facing orientation at all. We can't process this tag.
                    return null;
            }

            XYZ p0 = ElementConverters.ToXyz(self.Label.Start);
            XYZ p1 = ElementConverters.ToXyz(self.Label.End);

            // Direction of the label line from Start to End, flattened onto the plane.
            Vector3 centerlinevector = ElementConverters.ToVectorData(PointTransforms.ProjectOntoPlane(p1 - p0, plane));

            //Project to plane
            XYZ tagfxProj = PointTransforms.ProjectOntoPlane(tagfx, plane);
            // Perpendicular to the facing in the XY plane, giving the second candidate axis.
            XYZ propSideDir_X = tagfxProj.CrossProduct(XYZ.BasisZ);

            double dotFX = GeometryExtensions3.AcuteVectorAngle(centerlinevector, ElementConverters.ToVectorData(tagfxProj));
            double dotSX = GeometryExtensions3.AcuteVectorAngle(centerlinevector, ElementConverters.ToVectorData(propSideDir_X));

            // Returns whichever candidate makes the larger angle with the label line, the one
            // running more across it; on a tie the side direction wins.
            XYZ chosen = dotFX > dotSX ? tagfxProj : propSideDir_X;
            return chosen;
        }
        public static SharedKindC ClassifyByOptions(this Element self, IExportSettings settings, GeometrySettings options)
        {
            if (!CategoryPresets.OpeningCategories.Contains((BuiltInCategory)(int)RevitElementExtensions.GetIntegerId(self.Category.Id)))
            {
                return SharedKindC.Kind0;
            }

            Polyline curves = GetElementCurves(self, settings);
            // More than two corners means the element is not a single straight segment, and such
            // elements stay Kind0.
            if (curves == null || curves.Corners.Count > 2)
            {
                return SharedKindC.Kind0;
            }

            LineSegment segment = GeometryExtensions3.ToPeriods(curves).First();
            ViewExportContext context = settings.Profile;
            double deviation = Math.Abs(GeometryExtensions3.AcuteVectorAngle(GeometryExtensions3.UnitEdgeVector(segment, 1e-6), context.Border) - Math.PI / 2);
            if (deviation < Math.PI / 4)
            {
                return SharedKindC.Kind0;
            }
            // A visible context skips the elevation check entirely.
            if (context.IsVisible)
            {
                return SharedKindC.Kind5;
            }

            // Ducts and pipes are extended through their connected chains so the elevation test
            // covers the whole run; other elements use their own segment.
            List<LineSegment> segments = new List<LineSegment>() { segment };
            MEPCurve mepCurve = self as MEPCurve;
            if (mepCurve != null)
            {
                if (mepCurve is Duct || mepCurve is Pipe)
                {
                    segments = GetConnectedCurves(mepCurve, segment, settings);
                }
            }

            // Level elevation is converted to internal length units, plus 1e-6 so hits exactly at
            // the level count as not above it.
            double levelElevation = ElementConverters.ConvertToInternal(context.ActiveView.GenLevel.ProjectElevation, SpecTypeId.Length) + 1e-6;
            List<Pose> sheets = settings.Sheets;
            List<Vector3D> hits = new List<Vector3D>();

            // Hits come from two optional sources, sheet planes and view groups; with both options
            // off the list stays empty.
            if (options.ShowAnnotations)
            {
                foreach (Pose plane in sheets)
                {
                    foreach (LineSegment part in segments)
                    {
                        Vector3D hit = GeometryExtensions3.IntersectSegmentWithLine(part, plane, true, 1e-6);
                        if (hit != null)
                        {
                            hits.Add(hit);
                        }
                    }
                }
            }

            if (options.ExcludeLinked)
            {
                foreach (ConstraintGroup group in settings.Views)
                {
                    foreach (LineSegment part in segments)
                    {
                        List<Vector3D> traced = GeometryExtensions.TraceFromSegment((IPersistable)group, part, false, 1e-6);
                        hits.AddRange(traced);
                    }
                }
            }

            // Without hits, MEP curves stay Kind0 while other elements become Kind5.
            if (!hits.Any())
            {
                return mepCurve != null ? SharedKindC.Kind0 : SharedKindC.Kind5;
            }

            double lowest = hits.Min(point => point.Z);
            double highest = hits.Max(point => point.Z);

            // With the level at 10: hits at Z 4 and 8 give Kind2 (all at or below), hits at 12 and
            // 15 give Kind1 (all above), and hits at 8 and 12 give Kind3 (spanning the level).
            if (highest <= levelElevation)
            {
                return SharedKindC.Kind2;
            }
            if (lowest > levelElevation)
            {
                return SharedKindC.Kind1;
            }
            if (lowest <= levelElevation && levelElevation < highest)
            {
                return SharedKindC.Kind3;
            }
            return SharedKindC.Kind0;
        }

        /// <summary>
        /// Builds the profile outline of a column or structural framing symbol from the
        /// faces that point against its placement direction. Results are cached per symbol.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static EmptyCalibration GetSymbolProfile(this FamilySymbol self, IExportSettings settings)
        {
            ElementKey2 key = ToIdPair(self, settings);
            // The cache can hold null for unsupported placement types, and a cached null is
            // returned as is, without recomputing.
            if (settings.ViewFilters.TryGetValue(key, out EmptyCalibration cached))
            {
                return cached;
            }

            XYZ direction;
            FamilyPlacementType placementType = self.Family.FamilyPlacementType;
            // Framing is read across its X axis and two-level columns across Z; every other
            // placement type is cached as null.
            if (placementType == FamilyPlacementType.CurveDrivenStructural)
            {
                direction = XYZ.BasisX;
            }
            else if (placementType == FamilyPlacementType.TwoLevelsBased)
            {
                direction = XYZ.BasisZ;
            }
            else
            {
                settings.ViewFilters[key] = null;
                return null;
            }

            // Fine detail and non-visible objects are requested so the symbol's full solids are
            // available.
            Autodesk.Revit.DB.Options options = new Autodesk.Revit.DB.Options() { DetailLevel = ViewDetailLevel.Fine, IncludeNonVisibleObjects = true };
            List<Solid> solids = GetNonEmptySolids(self.get_Geometry(options));
            List<Curve2> curves = new List<Curve2>();

            foreach (Solid solid in solids)
            {
                foreach (Face face in solid.Faces)
                {
                    // Only planar faces whose normal points against the placement direction within
                    // 0.001 are used, such as a column's bottom face; edges from all of their
                    // loops go into the profile.
                    if (face is PlanarFace planarFace && planarFace.FaceNormal.Normalize().IsAlmostEqualTo(-direction, 0.001))
                    {
                        foreach (EdgeArray loop in planarFace.EdgeLoops)
                        {
                            foreach (Edge edge in loop)
                            {
                                // Edges that ElementConverters does not convert are left out.
                                Curve2 curve = ElementConverters.ToCurveData(edge.AsCurve());
                                if (curve != null)
                                {
                                    curves.Add(curve);
                                }
                            }
                        }
                    }
                }
            }

            if (curves.Any())
            {
                Vector3D centroid = GeometryExtensions3.PointCentroid(solids.Select(solid =>
                {
                    XYZ center = solid.ComputeCentroid();
                    return new Vector3D(center.X, center.Y, center.Z);
                }));
                Vector3 axis = GeometryExtensions2.Normalize(ElementConverters.ToVectorData(direction));
                // Adding this offset places the first curve's GetValue point relative to the solid
                // centroid, with the part along the axis removed. Axis Z, centroid (5,5,10), point
                // (4,4,0): the dot term is 10, the offset (-5,-5,0), and the point moves to
                // (-1,-1,0).
                Vector3 offset = Vector3D.Zero - centroid + GeometryExtensions3.Dot(centroid - GeometryExtensions3.GetValue(curves[0]), axis) * axis;
                // Offsets below 1e-6 are skipped, so profiles already in place are not rebuilt.
                if (GeometryExtensions3.Magnitude(offset) > 1e-6)
                {
                    curves = curves.Select(curve => curve.Translate(offset)).ToList();
                }

                // Framing profiles were taken across X, so only they get the quarter turns about Y
                // and then Z; column profiles, taken across Z, are left as they are.
                if (self.Family.FamilyPlacementType == FamilyPlacementType.CurveDrivenStructural)
                {
                    double angle = -Math.PI / 2;
                    curves = curves.Select(curve => curve.RotateAboutY(angle)).ToList();
                    curves = curves.Select(curve => curve.RotateAboutZ(angle)).ToList();
                }
            }

            // Even with no matching faces a profile is built from the empty list and cached, so
            // such symbols are not searched again.
            EmptyCalibration profile = new EmptyCalibration(curves);
            settings.ViewFilters[key] = profile;
            return profile;
        }
    }
}
