using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using App.Slots;
using CurveHelpers;
using ElementHelpers;
using GeometryModel;
using ItemOperations;
using static Fentetor.App;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;
    using Options = Autodesk.Revit.DB.Options;

    /// <summary>
    /// Grid, column and unit queries of the column dimensions.
    /// </summary>
    public static partial class TagExtensions3
    {
        public static List<Solid> GetSolids(this Element element0, Options options)
        {
            List<Solid> solids = new List<Solid>();
            var lst1 = element0.get_Geometry(options);

            foreach (var geometry in lst1)
            {
                if ((geometry is Solid solid)) { solids.Add(solid); }

                else if (geometry is GeometryInstance geometryInstance)
                {
                    foreach (var item in geometryInstance.SymbolGeometry)
                    {
                        if (item is Solid solid1)
                        {
                            solids.Add(solid1);
                        }
                    }
                }
            }
            return solids;
        }

        public static Candidate ProjectOntoCurve(this Candidate point, GridOffset curve) => curve switch
        {
            GeometryCurve line => CurveMeasures.ClosestPoint(line, point, false),
            GeometryArc arc => CurveMeasures.ClosestPoint(arc, point, 1e-6),
            _ => point,
        };

        public static List<Candidate> IntersectCurves(this GridOffset first, GridOffset second)
        {
            if (first is GeometryCurve line)
            {
                if (second is GeometryCurve otherLine)
                    return CurveMeasures.IntersectLines(line, otherLine, false, 1e-6);
                if (second is GeometryArc otherArc)
                    return CurveMeasures.Intersect(line, otherArc, 1e-6);
            }
            else if (first is GeometryArc arc)
            {
                if (second is GeometryCurve otherLine)
                    return CurveMeasures.Intersect(arc, otherLine, 1e-6);
                if (second is GeometryArc otherArc)
                    return CurveMeasures.Intersect(arc, otherArc, 1e-6);
            }
            return new List<Candidate>();
        }

        public static List<GridIntersection> FindGridIntersections(this List<Grid> grids)
        {
            List<GridIntersection> intersections = new List<GridIntersection>();
            LeaderBuilder builder = LeaderBuilder.Identity;

            for (int i = 0; i < grids.Count; i++)
            {
                Grid grid = grids[i];
                GridOffset curve = VectorConverter.ToGeometry(grid.Curve);
                if (curve == null)
                    continue;

                curve = CurveTransforms.Apply(curve, builder);

                for (int j = 0; j < grids.Count; j++)
                {
                    if (j == i)
                        continue;

                    Grid otherGrid = grids[j];
                    GridOffset otherCurve = VectorConverter.ToGeometry(otherGrid.Curve);
                    if (otherCurve == null)
                        continue;
                    if (Geometry.AreParallel(curve, otherCurve, 1e-6))
                        continue;

                    List<Candidate> points = IntersectCurves(curve, otherCurve);
                    if (points.Count == 0)
                        continue;

                    otherCurve = CurveTransforms.Apply(otherCurve, builder);
                    foreach (Candidate point in points)
                    {
                        intersections.Add(new GridIntersection()
                        {
                            HorizontalGrid = grid,
                            VerticalGrid = otherGrid,
                            Point = point,
                            HorizontalOffset = curve,
                            VerticalOffset = otherCurve
                        });
                    }
                }
            }
            return intersections;
        }

        public static List<Grid> GetAllGrids(this Document doc)
        {
            List<Grid> targetGridList = new List<Grid>();
            foreach (Element element in new FilteredElementCollector(doc).OfClass(typeof(Grid)))
            {
                if (element is Grid grid)
                {
                    targetGridList.Add(grid);
                }
                else if (element is MultiSegmentGrid multiSegmentGrid)
                {
                    foreach (var id in multiSegmentGrid.GetGridIds())
                    {
                        targetGridList.Add(doc.GetElement(id) as Grid);
                    }
                }
            }
            return targetGridList.GroupBy(gt => CurveProvider.GetIdValue(gt.Id)).Select(gt => gt.First()).ToList();
        }

        public static bool HasArcEdges(this FamilyInstance fi)
        {
            if (fi.StructuralMaterialType != StructuralMaterialType.Concrete)
                return false;
            foreach (var geometry in fi.get_Geometry(new Options()))
            {
                if (geometry is Solid solid)
                {
                    foreach (Edge edge in solid.Edges)
                    {
                        if (edge.AsCurve() is Arc)
                            return true;
                    }
                }
                else if (geometry is GeometryInstance geometryInstance)
                {
                    foreach (var geo in geometryInstance.SymbolGeometry)
                    {
                        if (!(geo is Solid symbolSolid))
                            continue;
                        foreach (Edge edge in symbolSolid.Edges)
                        {
                            if (edge.AsCurve() is Arc)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool IsOnCurve(this Candidate point, GridOffset curve)
        {
            return CurveMeasures.Distance(point, ProjectOntoCurve(point, curve)) < 1e-6;
        }

        public static bool IsOnCurve(this XYZ point, GridOffset curve)
        {
            return IsOnCurve(VectorConverter.ToCandidate(point), curve);
        }

        public static List<DimensionType> GetDimensionTypes(this Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(DimensionType)).Cast<DimensionType>().Where(dimType => dimType.StyleType == DimensionStyleType.Linear).ToList();
        }

        public static ForgeTypeId GetLengthUnitId()
        {
            FormatOptions formatOptions = cFe.Document.GetUnits().GetFormatOptions(SpecTypeId.Length);
            ForgeTypeId unitTypeId = formatOptions.GetUnitTypeId();
            if (unitTypeId.TypeId == UnitTypeId.FeetFractionalInches.TypeId)
            {
                unitTypeId = UnitTypeId.Feet;
            }
            return unitTypeId;
        }

        public static List<Grid> GetSelectedGrids(this Document doc, out Dictionary<ElementId, ElementId> childrenAndParentDictionary)
        {
            List<Grid> targetGridList = new List<Grid>();
            childrenAndParentDictionary = new Dictionary<ElementId, ElementId>();
            foreach (var elementId in cFe.UiDocument.Selection.GetElementIds())
            {
                var element = doc.GetElement(elementId);
                if (element is Grid grid)
                {
                    targetGridList.Add(grid);
                }
                else if (element is MultiSegmentGrid multiSegmentGrid)
                {
                    var gridIds = multiSegmentGrid.GetGridIds();
                    foreach (var id in gridIds)
                    {
                        childrenAndParentDictionary[id] = multiSegmentGrid.Id;
                        targetGridList.Add(doc.GetElement(id) as Grid);
                    }
                }
            }
            return targetGridList.GroupBy(gt => CurveProvider.GetIdValue(gt.Id)).Select(gt => gt.First()).ToList();
        }
    }
}
