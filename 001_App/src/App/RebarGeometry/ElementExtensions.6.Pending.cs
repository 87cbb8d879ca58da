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
