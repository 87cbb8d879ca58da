/*
 * Gathers reference faces from host elements, derives an orientation frame from an element's
 * geometry, builds a driving curve for curve-based family instances, and looks up catalog
 * materials by name. GetHostReferenceFaces resolves the overload on the host's runtime type, so
 * walls, floors, roofs and ceilings each get their own face rule, and other hosts reach a fallback
 * that logs and returns an empty list. Walls are cut along a vertical plane through their location
 * line, and only planar faces lying on that plane are kept, with config.Scale and config.Ratio as
 * the tolerances. GetFamilyInstanceGeometry picks column, bounding or curve-based geometry from
 * the instance's category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Diagnostics;
using Geometry;
using LineSegment = Geometry.LineSegment;
using Mapping;
using Model;
using Options;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Both ids are read in GetCurveBasedGeometry: a non-NaN start value moves the segment's
        /// first point backward along its direction, and the end value moves the second point
        /// forward.
        /// </summary>
        private const BuiltInParameter StartExtensionParameter = (BuiltInParameter)(-1152357);
        private const BuiltInParameter EndExtensionParameter = (BuiltInParameter)(-1152358);

        public static List<Face> GetHostReferenceFaces(this HostObject host, ConfigRoot config)
        {
            // The dynamic cast defers overload choice to run time, so a Wall typed as HostObject
            // still reaches the Wall overload. A host with no specific overload binds to the
            // private HostObject version.
            return GetReferenceFaces((dynamic)host, config);
        }

        public static List<Face> GetReferenceFaces(this Wall wall, ConfigRoot config)
        {
            var cutter = new HalfSpaceCutter();
            // A curved or missing location gives no Line. That case is logged and returns null,
            // unlike the other overloads, which return lists, so callers must handle null.
            Line locationLine = (wall?.Location as LocationCurve)?.Curve as Line;
            if (locationLine == null)
            {
                Logger.LogError(StringTable.NonLinearWallMessage());
                return null;
            }

            // The location direction crossed with world Z gives a horizontal normal across the
            // wall's thickness. For a wall along +X, (1,0,0)×(0,0,1) = (0,-1,0).
            XYZ normal = locationLine.Direction.CrossProduct(XYZ.BasisZ);
            cutter.CutPlane = Plane.CreateByNormalAndOrigin(normal, locationLine.Origin);
            List<Solid> solids = GetSolids(wall, new Autodesk.Revit.DB.Options(), null);
            // Each solid is cut by the half-space bounded by the plane through the location line.
            // Results that the cache predicate rejects are dropped before faces are read.
            List<Solid> cutSolids = solids.Select(cutter.CutWithPlane).Where(DelegateCache.SharedInstance.IsSolidPresent).ToList();
            var faces = new List<Face>();
            foreach (Solid solid in cutSolids)
            {
                foreach (Face face in solid.Faces)
                {
                    var planarFace = face as PlanarFace;
                    if (planarFace == null)
                    {
                        continue;
                    }

                    // Keeps faces whose normal is parallel or antiparallel to the cut normal,
                    // within config.Scale. With Scale 0.001, |dot| must be at least 0.999, which
                    // is about 2.6 degrees.
                    if (1d - Math.Abs(planarFace.FaceNormal.DotProduct(normal)) > config.Scale)
                    {
                        continue;
                    }

                    // Distance from the face origin to the cut plane along the normal. Only faces
                    // lying on the plane, within config.Ratio, are kept.
                    if (Math.Abs(normal.DotProduct(planarFace.Origin - cutter.CutPlane.Origin)) > config.Ratio)
                    {
                        continue;
                    }

                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this Floor floor, ConfigRoot config)
        {
            var faces = new List<Face>();
            // Only top faces that resolve to planar geometry are kept. Roofs below follow the same
            // rule.
            foreach (Reference reference in HostObjectUtils.GetTopFaces(floor))
            {
                var planarFace = floor.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this RoofBase roof, ConfigRoot config)
        {
            var faces = new List<Face>();
            foreach (Reference reference in HostObjectUtils.GetTopFaces(roof))
            {
                var planarFace = roof.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        public static List<Face> GetReferenceFaces(this Ceiling ceiling, ConfigRoot config)
        {
            var faces = new List<Face>();
            // Ceilings use their bottom faces instead of top faces.
            foreach (Reference reference in HostObjectUtils.GetBottomFaces(ceiling))
            {
                var planarFace = ceiling.GetGeometryObjectFromReference(reference) as PlanarFace;
                if (planarFace != null)
                {
                    faces.Add(planarFace);
                }
            }

            return faces;
        }

        /// <summary>
        /// Private fallback reached through the dynamic dispatch. It logs the unsupported type name
        /// and returns an empty list rather than null.
        /// </summary>
        private static List<Face> GetReferenceFaces(this HostObject host, ConfigRoot config)
        {
            Logger.LogError(StringTable.UnsupportedHostMessagePrefix() + host.GetType().Name + StringTable.UnsupportedHostMessageSuffix());
            return new List<Face>();
        }

        /// <summary>
        /// Family instances return their total transform directly. Other elements get a frame built
        /// from the directions that carry the most straight-line length in their geometry.
        /// </summary>
        public static Transform GetElementOrientation(this Element element)
        {
            var tolerance = new ToleranceHolder();
            if (element == null)
            {
                return null;
            }

            if (element is FamilyInstance familyInstance)
            {
                return familyInstance.GetTotalTransform();
            }

            // The same 0.001 tolerance is used for grouping parallel lines and for the
            // perpendicular and along-X tests below.
            tolerance.Tolerance = 0.001;
            List<Line> lines = GetGeometryCurves(element, new Autodesk.Revit.DB.Options(), null, true).OfType<Line>().ToList();
            var lengthByDirection = new Dictionary<XYZ, double>();
            foreach (Line line in lines)
            {
                var parallelFilter = new ParallelLineFilter();
                parallelFilter.Tolerance = tolerance;
                parallelFilter.Line = line;
                // A line parallel to an existing key adds its length to that key. Otherwise its
                // own direction becomes a new key, so each key is the direction of the first line
                // in its group.
                XYZ direction = lengthByDirection.Keys.FirstOrDefault(parallelFilter.IsParallelToLine);
                if (direction != null)
                {
                    lengthByDirection[direction] += parallelFilter.Line.Length;
                }
                else
                {
                    lengthByDirection[parallelFilter.Line.Direction] = parallelFilter.Line.Length;
                }
            }

            // Geometry with no straight lines gives the identity frame.
            if (lengthByDirection.Count == 0)
            {
                return Transform.Identity;
            }

            if (lengthByDirection.Count == 1)
            {
                XYZ axisX = lengthByDirection.Keys.First();
                XYZ axisY;
                // Along world X (either sign), Y is world Y. For axisX = (-1,0,0), Z then comes
                // out as (0,0,-1).
                bool isAlongX = 1d - Math.Abs(axisX.DotProduct(XYZ.BasisX)) <= tolerance.Tolerance;
                if (isAlongX)
                {
                    axisY = XYZ.BasisY;
                }
                else
                {
                    // (a×X)×a is world X with its component along a removed, which makes it
                    // perpendicular to a. For a = (0,0,1) it gives Y = (1,0,0) and Z = (0,1,0).
                    axisY = axisX.CrossProduct(XYZ.BasisX).CrossProduct(axisX).Normalize();
                }

                Transform transform = Transform.Identity;
                transform.BasisX = axisX;
                transform.BasisY = axisY;
                transform.BasisZ = axisX.CrossProduct(axisY);
                return transform;
            }

            // Sorting by summed length puts the direction with the most total line length first,
            // and that direction becomes the frame's X axis.
            List<XYZ> directions = lengthByDirection
                .OrderByDescending(DelegateCache.SharedInstance.GetPointValue)
                .Select(DelegateCache.SharedInstance.GetPointKey)
                .ToList();
            XYZ primary = directions[0];
            XYZ secondary = null;
            double smallestDot = 2d;
            Transform orientation = Transform.Identity;
            // The first candidate perpendicular to the primary within tolerance ends the search.
            // Otherwise the candidate with the smallest |dot|, the least parallel one, is kept as
            // secondary.
            foreach (XYZ candidate in directions.Skip(1))
            {
                double dot = Math.Abs(primary.DotProduct(candidate));
                if (dot <= tolerance.Tolerance)
                {
                    secondary = candidate;
                    orientation.BasisX = primary;
                    orientation.BasisY = secondary;
                    orientation.BasisZ = primary.CrossProduct(secondary);
                    return orientation;
                }

                if (dot < smallestDot)
                {
                    smallestDot = dot;
                    secondary = candidate;
                }
            }

            // Z is rebuilt from the cross product and Y from Z×X, so the frame is orthogonal even
            // if secondary is not. For primary (1,0,0) and secondary (0.1,0.995,0), Z is (0,0,1)
            // and Y is (0,1,0).
            orientation.BasisX = primary;
            orientation.BasisZ = primary.CrossProduct(secondary).Normalize();
            orientation.BasisY = orientation.BasisZ.CrossProduct(primary);
            return orientation;
        }

        public static Curve2 GetCurveBasedGeometry(this FamilyInstance familyInstance, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);
            Curve locationCurve = (familyInstance.Location as LocationCurve)?.Curve;
            Curve2 curve = locationCurve == null ? null : ElementConverters.ToCurveData(locationCurve);

            // This fallback runs when there is no location curve, or when a non-parametric curve
            // is no longer than config.Ratio. It probes the transformed solid with a 2000-unit
            // line through the centroid along HandOrientation.
            if (curve == null || !(curve is ParametricCurve) && GeometryExtensions3.LengthDynamic(curve) <= config.Ratio)
            {
                var options = new Autodesk.Revit.DB.Options();
                Solid solid = GetTransformedSolid(familyInstance, options);
                XYZ centroid = GetElementCentroid(familyInstance, options);
                XYZ halfSpan = familyInstance.HandOrientation * 1000d;
                Line probe = Line.CreateBound(centroid - halfSpan, centroid + halfSpan);
                SolidCurveIntersection intersection = solid.IntersectWithCurve(probe, new SolidCurveIntersectionOptions());
                // Only a single intersection segment is accepted. Zero or several segments are
                // reported and return null.
                if (intersection?.SegmentCount == 1)
                {
                    return ElementConverters.ToCurveData(intersection.GetCurveSegment(0));
                }

                FamilyLoaderExtensions.ReportInstanceGuard(familyInstance);
                return null;
            }

            var segment = curve as LineSegment;
            if (segment == null)
            {
                // Non-line curves are reported and returned unchanged.
                FamilyLoaderExtensions.ReportInstanceCount(familyInstance);
                return curve;
            }

            Transform transform = familyInstance.GetTotalTransform();
            Vector3 direction = GeometryExtensions3.UnitEdgeVector(segment, 1e-06);
            var startPose = new Pose { Location = segment.First, Direction = direction };
            var endPose = new Pose { Location = segment.Second, Direction = direction };
            // The axis runs through the instance origin along its transformed X basis. Each
            // endpoint is replaced by the intersection of that axis with a line through the
            // endpoint along the segment direction.
            LineSegment axis = GeometryFactory.CreateOffsetSegment(ElementConverters.XyzToPointData(transform.Origin), ElementConverters.ToVectorData(transform.BasisX));
            segment = new LineSegment
            {
                First = GeometryExtensions3.IntersectSegmentWithLine(axis, startPose, true, 1e-06),
                Second = GeometryExtensions3.IntersectSegmentWithLine(axis, endPose, true, 1e-06)
            };

            // NaN means no value was read. A start value of 0.5 with direction (1,0,0) moves First
            // from (0,0,0) to (-0.5,0,0).
            double startExtension = GetDoubleBuiltInParameter(familyInstance, StartExtensionParameter, true);
            if (!double.IsNaN(startExtension))
            {
                segment.First = segment.First - direction * startExtension;
            }

            double endExtension = GetDoubleBuiltInParameter(familyInstance, EndExtensionParameter, true);
            if (!double.IsNaN(endExtension))
            {
                segment.Second = segment.Second + direction * endExtension;
            }

            return segment;
        }

        public static IAnalysisBase FindMaterialByName(this StructuralMaterialType materialType, string materialName)
        {
            if (string.IsNullOrWhiteSpace(materialName))
            {
                return null;
            }

            Func<IEntity, bool> filter;
            // Material types outside these four have no catalog filter and return null.
            switch (materialType)
            {
                case StructuralMaterialType.Concrete:
                case StructuralMaterialType.PrecastConcrete:
                    filter = DelegateCache.SharedInstance.IsScoreRecord;
                    break;
                case StructuralMaterialType.Steel:
                    filter = DelegateCache.SharedInstance.IsShapeSummary;
                    break;
                case StructuralMaterialType.Aluminum:
                    filter = DelegateCache.SharedInstance.IsSolidVolumeGeometry;
                    break;
                case StructuralMaterialType.Wood:
                    filter = DelegateCache.SharedInstance.IsShapeDetail;
                    break;
                default:
                    return null;
            }

            // An entity matches when its name occurs inside materialName, so "C30 Concrete"
            // matches an entity named "C30". The first match in catalog order wins. An entity that
            // is not IAnalysisBase gives null without trying later entries.
            foreach (IEntity entity in FileIndex.GetAllItems(StringTable.MaterialCatalogKey()).Where(filter))
            {
                if (materialName.Contains(entity.Name))
                {
                    return entity as IAnalysisBase;
                }
            }

            return null;
        }

        public static Curve2 GetFamilyInstanceGeometry(this FamilyInstance familyInstance, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);
            Curve2 geometry = null;
            // The category id is checked against each type's category set in order. The first set
            // that contains it decides the geometry, and a category in none of them returns null.
            var category = (BuiltInCategory)(int)GetIntegerId(familyInstance.Category.Id);
            if (GetCategories(typeof(ShipmentRecord)).Contains(category))
            {
                geometry = GetColumnSegment(familyInstance, config);
            }
            else if (GetCategories(typeof(LedgerEntry)).Contains(category))
            {
                geometry = GetBoundingSegment(familyInstance, config);
            }
            else if (GetCategories(typeof(IPivotBinding)).Contains(category))
            {
                geometry = GetCurveBasedGeometry(familyInstance, config);
            }

            return geometry;
        }
    }
}
