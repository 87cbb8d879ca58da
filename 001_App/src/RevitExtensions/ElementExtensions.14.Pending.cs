// Members of ElementExtensions.14.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LineSegment = Geometry.LineSegment;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Graph2;
using App.Operations;
using Diagnostics;
using Geometry;
using Loading;
using Mapping; // the using line named AngleUtils, declared nowhere (EnsureRoot, MetadataExtensions)
using Options;
using Resources;
using Valuation;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// This method returns the Revit Column's centerline.
        /// </summary>
        /// <param name="column">The Column to find the centerline for.</param>
        /// <returns>The centerline of the Column, represented by a LineSegment.</returns>
        public static LineSegment GetColumnSegment(this Autodesk.Revit.DB.FamilyInstance column, ConfigRoot anglesAndLengths = null)
        {
            anglesAndLengths = ModelExtensions.EnsureRoot(anglesAndLengths);

            LineSegment centerLine = null;

            // A slanted column takes its centre line straight from the location curve; a vertical
            // one is rebuilt from base and top level parameters below.
            if (column.IsSlantedColumn)
                centerLine = ElementConverters.ToSurfaceData((column.Location as LocationCurve).Curve) as LineSegment;
            else
            {
                Parameter baseLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);

                // With no base level parameter the line stays null, which sends the column to the
                // solid-intersection fallback further down.
                if (baseLevelParam != null)
                {
                    Parameter topLevelParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    Parameter baseOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter topOffsetParam = column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);

                    double baseElevation = (column.Document.GetElement(baseLevelParam.AsElementId()) as Level).ProjectElevation;
                    double topElevation = (column.Document.GetElement(topLevelParam.AsElementId()) as Level).ProjectElevation;

                    double baseOffset = baseOffsetParam.AsDouble();
                    double topOffset = topOffsetParam.AsDouble();

                    XYZ point = (column.Location as LocationPoint).Point;

                    // Both ends share the location point's X and Y, so this line is always
                    // vertical. Example: base level 0 with offset 1 and top level 10 with offset
                    // -0.5 give Z values of 1 and 9.5.
                    XYZ baseXYZ = new XYZ(point.X, point.Y, baseElevation + baseOffset);
                    XYZ topXYZ = new XYZ(point.X, point.Y, topElevation + topOffset);

                    centerLine = new LineSegment { First = ElementConverters.XyzToPointData(baseXYZ), Second = ElementConverters.XyzToPointData(topXYZ) };
                }
            }

            if (centerLine != null)
            {
                PairHolder<double, double> anglesAndDistances = ComputeCenterlineAnglesAndDistances(column, anglesAndLengths);
                double xAndYShift = anglesAndDistances.First;
                double zShift = anglesAndDistances.Second;

                // The ends move only when a shift is larger than the Ratio tolerance, so tiny
                // shifts leave the computed line as it is.
                if (System.Math.Abs(xAndYShift) > anglesAndLengths.Ratio || System.Math.Abs(zShift) > anglesAndLengths.Ratio)
                {
                    Vector3 direction = GeometryExtensions3.UnitEdgeVector(centerLine, 1E-6);
                    // The start moves back along the direction by the first shift and the end
                    // moves forward by the second, so positive values lengthen the line at both
                    // ends.
                    centerLine = new LineSegment { First = centerLine.First - direction * xAndYShift, Second = centerLine.Second + direction * zShift };
                }
            }
            else
            {
                Autodesk.Revit.DB.Options geomOptions = new Autodesk.Revit.DB.Options();
                Solid solid = GetTransformedSolid(column, geomOptions);

                XYZ centerPoint = GetElementCentroid(column, geomOptions);

                // The cross product of hand and facing orientation gives the family's local up
                // axis. Scaling it by 1000 makes a line long enough to pass right through the
                // solid.
                XYZ shift = column.HandOrientation.CrossProduct(column.FacingOrientation) * 1000;
                Autodesk.Revit.DB.Line lineThroughMassCenter = Autodesk.Revit.DB.Line.CreateBound(centerPoint - shift, centerPoint + shift);

                Autodesk.Revit.DB.SolidCurveIntersection intersection = solid.IntersectWithCurve(lineThroughMassCenter, new SolidCurveIntersectionOptions());

                // Only a single intersection segment is accepted. Zero segments, several segments
                // or a null result leave the line null, and that is logged below.
                if (intersection?.SegmentCount == 1)
                    centerLine = ElementConverters.ToSurfaceData(intersection.GetCurveSegment(0)) as LineSegment;
            }

            if (centerLine == null)
                FamilyLoaderExtensions.LogFamilyInstanceMessageB(column);

            return centerLine;
        }


        public static List<PointIndexSet> GetGeometryItems(this Element element, Autodesk.Revit.DB.Options ptions,
            ConfigRoot anglesAndLengths = null)
        {
            if (element == null)
                return null;
            List<PointIndexSet> elementFaces = GetFaces(element, ptions, anglesAndLengths)
                .Select(x => new PointIndexSet() { Face = x })
                .ToList();

            elementFaces.AddRange(GetElementGeometry(element, ptions, anglesAndLengths).Where(g => g.GetType() == typeof(Mesh))
                .Cast<Mesh>().Select(m => new PointIndexSet { Mesh = m }));

            elementFaces.AddRange(GetGeometryCurves(element, ptions, anglesAndLengths, false).Select(e => new PointIndexSet() { Curve = e }));

            return elementFaces.Where(f => !f.IsEmpty).ToList();
        }

        public static OperationList CreateMullionRecord(this Mullion mullion, ConfigRoot anglesAndLengths,
            Dictionary<string, List<IEntity>> limits = null)
        {
            if (mullion?.Symbol == null)
                return null;

            // A record already stored under this mullion id is returned as is, so each mullion is
            // built only once per limits cache.
            OperationList mullionFace = GetSingleElementByKey<OperationList>(limits, mullion.Id);

            if (mullionFace != null)
                return mullionFace;

            Node mullionCurves = BuildInstanceMaterial(mullion, anglesAndLengths, limits);
            INodeInfo mullionProfile = ElementConverters.GetSectionProfile(mullion.MullionType, anglesAndLengths, limits);

            // A missing profile is only logged; the extrusion is still attempted with a null
            // profile.
            if (mullionProfile == null)
                Logger.LogWarning(string.Format(StringTable.MullionProfileMissingFormat(), GetIntegerId(mullion.Id)));

            double mullionDepth = ObtainMullionTolerance(mullion, anglesAndLengths);

            List<PriceQuote> extrusion = new List<PriceQuote>() { ShapeFactory.ComputeExtrusion(mullionProfile, mullionCurves, mullionDepth, mullion.Symbol.Name) };

            mullionFace = new OperationList() { Description = mullion.Symbol.Name, Operations = extrusion };

            PointTransforms.StoreMullionGeometry(mullionFace, mullion.Symbol);

            PointTransforms.SaveUniqueFaces(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            PointTransforms.SaveTemplateValues(mullionFace, mullion.Symbol, anglesAndLengths.Templates);

            // Storing under the mullion id is what lets the cache lookup above find this record on
            // later calls.
            PointTransforms.StoreElementGeometry(limits, mullion.Id, mullionFace);

            return mullionFace;
        }
    }
}
