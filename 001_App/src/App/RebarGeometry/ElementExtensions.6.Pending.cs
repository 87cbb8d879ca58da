// Members of ElementExtensions.6.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

namespace App.RebarGeometry
{
    /// <summary>
    /// Extension methods for reading element geometry and classifying elements for tagging.
    /// </summary>
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Computes host-relative facing orientation.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="familyInstance"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static XYZ GetProjectedFacingDirection(this Cell self, FamilyInstance familyInstance, Plane plane)
        {
            // A vertical facing orientation cannot be projected into the plan, so the hand
            // orientation is used instead.
            XYZ tagfx = familyInstance.FacingOrientation;
            if (tagfx.IsAlmostEqualTo(XYZ.BasisZ))
                tagfx = familyInstance.HandOrientation;

            tagfx = PointTransforms.ProjectOntoPlane(tagfx, plane);

            // If the projection collapses, the hand orientation is tried as-is. With neither
            // direction usable the method returns null.
            if (tagfx.GetLength() < 1e-6)
            {
                tagfx = familyInstance.HandOrientation;

                if (tagfx.GetLength() < 1e-6) //No facing orientation at all. We can't process this tag.
                    return null;
            }

            XYZ p0 = ElementConverters.ToXyz(self.Label.Start);
            XYZ p1 = ElementConverters.ToXyz(self.Label.End);

            Vector3 centerlinevector = ElementConverters.ToVectorData(PointTransforms.ProjectOntoPlane(p1 - p0, plane));

            //Project to plane
            XYZ tagfxProj = PointTransforms.ProjectOntoPlane(tagfx, plane);
            // This is the horizontal direction perpendicular to the projected facing.
            XYZ propSideDir_X = tagfxProj.CrossProduct(XYZ.BasisZ);

            double dotFX = GeometryExtensions3.AcuteVectorAngle(centerlinevector, ElementConverters.ToVectorData(tagfxProj));
            double dotSX = GeometryExtensions3.AcuteVectorAngle(centerlinevector, ElementConverters.ToVectorData(propSideDir_X));

            // Of the facing direction and its side direction, the one making the larger angle with
            // the label's centerline is returned.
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
            // More than two corners means the curves are not a single straight segment, so the
            // element is not classified. The First() call below relies on at least one segment
            // being present.
            if (curves == null || curves.Corners.Count > 2)
            {
                return SharedKindC.Kind0;
            }

            LineSegment segment = GeometryExtensions3.ToPeriods(curves).First();
            ViewExportContext context = settings.Profile;
            // The deviation is how far the angle between the segment and the view border is from a
            // right angle. For example, an angle of 60° gives a deviation of 30°, which is under
            // the 45° limit, so the result is Kind0. An angle of 10° gives 80° and goes on to the
            // next checks.
            double deviation = Math.Abs(GeometryExtensions3.AcuteVectorAngle(GeometryExtensions3.UnitEdgeVector(segment, 1e-6), context.Border) - Math.PI / 2);
            if (deviation < Math.PI / 4)
            {
                return SharedKindC.Kind0;
            }
            if (context.IsVisible)
            {
                return SharedKindC.Kind5;
            }

            List<LineSegment> segments = new List<LineSegment>() { segment };
            MEPCurve mepCurve = self as MEPCurve;
            if (mepCurve != null)
            {
                // Only ducts and pipes are extended along their connected run. Other MEP curves
                // keep just their own segment.
                if (mepCurve is Duct || mepCurve is Pipe)
                {
                    segments = GetConnectedCurves(mepCurve, segment, settings);
                }
            }

            // The 1e-6 raise means a hit exactly at the level elevation counts as at or below the
            // level, not above it.
            double levelElevation = ElementConverters.ConvertToInternal(context.ActiveView.GenLevel.ProjectElevation, SpecTypeId.Length) + 1e-6;
            List<Pose> sheets = settings.Sheets;
            List<Vector3D> hits = new List<Vector3D>();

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

            if (!hits.Any())
            {
                // With no section or trace hits, a duct, pipe or other MEP curve is left
                // unclassified (Kind0) and any other opening gets Kind5.
                return mepCurve != null ? SharedKindC.Kind0 : SharedKindC.Kind5;
            }

            double lowest = hits.Min(point => point.Z);
            double highest = hits.Max(point => point.Z);

            // The order matters here. If every hit is at or below the level the result is Kind2,
            // if every hit is above it the result is Kind1, and if the hits straddle it the result
            // is Kind3.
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
            if (settings.ViewFilters.TryGetValue(key, out EmptyCalibration cached))
            {
                return cached;
            }

            XYZ direction;
            FamilyPlacementType placementType = self.Family.FamilyPlacementType;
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
                // Unsupported placement types are cached as null so later calls return at once
                // without reading geometry.
                settings.ViewFilters[key] = null;
                return null;
            }

            // Fine detail and non-visible objects are requested so the profile faces are read from
            // the full symbol geometry.
            Autodesk.Revit.DB.Options options = new Autodesk.Revit.DB.Options() { DetailLevel = ViewDetailLevel.Fine, IncludeNonVisibleObjects = true };
            List<Solid> solids = GetNonEmptySolids(self.get_Geometry(options));
            List<Curve2> curves = new List<Curve2>();

            foreach (Solid solid in solids)
            {
                foreach (Face face in solid.Faces)
                {
                    // Only planar faces whose normal points against the placement direction
                    // contribute edges. This is the start face of the member.
                    if (face is PlanarFace planarFace && planarFace.FaceNormal.Normalize().IsAlmostEqualTo(-direction, 0.001))
                    {
                        foreach (EdgeArray loop in planarFace.EdgeLoops)
                        {
                            foreach (Edge edge in loop)
                            {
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
                // The offset moves the curves so the solids' centroid lands on the origin across
                // the axis, while their position along the axis stays put. For example, with axis
                // Z, centroid (2,3,5) and the first curve at z=0, the dot product is 5 and the
                // offset is (-2,-3,-5)+(0,0,5) = (-2,-3,0).
                Vector3 offset = Vector3D.Zero - centroid + GeometryExtensions3.Dot(centroid - GeometryExtensions3.GetValue(curves[0]), axis) * axis;
                if (GeometryExtensions3.Magnitude(offset) > 1e-6)
                {
                    curves = curves.Select(curve => curve.Translate(offset)).ToList();
                }

                if (self.Family.FamilyPlacementType == FamilyPlacementType.CurveDrivenStructural)
                {
                    // The framing profile is turned a quarter turn about Y and then about Z.
                    // Rotations do not commute, so this order has to stay.
                    double angle = -Math.PI / 2;
                    curves = curves.Select(curve => curve.RotateAboutY(angle)).ToList();
                    curves = curves.Select(curve => curve.RotateAboutZ(angle)).ToList();
                }
            }

            // A symbol with no matching faces still gets an empty profile cached rather than null.
            EmptyCalibration profile = new EmptyCalibration(curves);
            settings.ViewFilters[key] = profile;
            return profile;
        }
}
}
