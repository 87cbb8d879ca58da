using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Conditions;
using App.Geometry;
using App.Settings;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using UnitConversions;
using ExportOptions = App.Settings.ExportOptions;
using LineSegment = Geometry.LineSegment;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    using Options = Autodesk.Revit.DB.Options;
    public static partial class ElementExtensions
    {
        #region Export Element

        public static FilteredElementCollector WherePasses(this FilteredElementCollector _collector, Document _doc)
        {
            var filters = new List<ElementFilter>();
            foreach (Category category in _doc.Settings.Categories)
            {

                if(!category.AllowsBoundParameters)
                {
                    var master = new ElementCategoryFilter( (BuiltInCategory)category.Id.GetIntegerId(), true );
                    filters.Add( master );
                    foreach(Category sub in category.SubCategories)
                    {
                        var subFilter = new ElementCategoryFilter((BuiltInCategory)sub.Id.GetIntegerId(), true);
                        filters.Add(subFilter);
                    }
                }
            }
            // Every filter built here excludes one category (the inverted flag), so the AND keeps
            // only elements whose category and subcategory allow bound parameters. With no such
            // categories the list is empty.
            return _collector.WherePasses(new LogicalAndFilter(filters));
        }


        public static int GetPriority(this SettingsBase _ma)
        {
            // The dynamic cast dispatches at runtime, so NamedOptions uses its own overload that
            // adds the Format value.
            return ComputeScore((dynamic)_ma);
        }
        /// <summary>
        /// Score equals Misses times 10, plus MaxRetries, plus the number of children in Store. For
        /// example, Misses 1, MaxRetries 2 and three children give 15.
        /// </summary>
        public static int ComputeScore(this SettingsBase _ma)
        {
            int num = 0;
            num += _ma.Detail.Misses * 10;
            num += _ma.Detail.MaxRetries;
            if (_ma.Detail.Store != null) num += ObjectExtensions.EnumerateChildren(_ma.Detail.Store).Count();
            return num;
        }

        public static int ComputeScore(this NamedOptions _ca)
        {
            var num = ((SettingsBase)_ca).ComputeScore();
            num += (int)_ca.Format;
            return num;
        }



        #endregion
        #region Face

        public static XYZ ClosestPoint(this XYZ _point, IEnumerable<XYZ> _collection)
        {
            var pickedPoint = _point;
            // Returns null when the collection is empty.
            return _collection.ToList().OrderBy(p => p.DistanceTo(pickedPoint)).FirstOrDefault();
        }

        public static double DistanceAlong(this XYZ _start, XYZ _end, XYZ _norm)
        {
            var axis = (_end - _start);
            // This gives the unsigned length of the start-to-end vector projected on the axis, so
            // direction along the axis is lost.
            return Math.Abs(axis.DotProduct(_norm.Normalize()));
        }

        #endregion
        #region CurveLoop

        public static bool HasNonLinearCurves(this CurveLoop _loop)
        {
            foreach (var s in _loop) if (!(s is Line) && !(s is Arc)) return true;
            return false;
        }
        #endregion
        #region GraphicPattern




        #endregion
        #region Coordinate

        public static bool IsParallelTo(this Curve _curve, Table _item, double _minDegree = 15)
        {
            var xyz = ElementConverters.ToVectorData(_curve.GetEndPoint(1) - _curve.GetEndPoint(0));
            return GeometryExtensions3.AcuteVectorAngle(xyz, _item.Left.Direction) < DoubleUnitExtensions.ConvertAngle5To14(_minDegree);
        }

        public static bool IsParallelTo(this Face _face, Table _item, Transform _trans)
        {
            // The normal is sampled at UV (0.5, 0.5), which is assumed to represent the whole
            // face.
            var normal = _face.ComputeNormal(new UV(0.5, 0.5)).Normalize();
            if (_trans != null)
            {
                normal = _trans.OfVector(normal).Normalize();
            }
            // A face counts as parallel when its normal is perpendicular to the direction, with
            // the dot product rounded to three decimals.
            return Math.Round(GeometryExtensions3.Dot(ElementConverters.ToVectorData(normal), _item.Left.Direction), 3) == 0;
        }

        #endregion


        public static FilteredElementCollector WherePasses(this FilteredElementCollector _collector, Document _doc, ExportOptions _atlas)
        {
            // Despite its name, MaxAgeTicks is compared against category ids here and in
            // IsRuleMatch, so it is read as the category a rule section targets.
            var enabledCategoryIds = _atlas.Sections.Where(e => e.Detail.IsEnabled).Select(e => e.Detail.MaxAgeTicks).ToList();
            var filters = new List<ElementFilter>();
            foreach (Category category in _doc.Settings.Categories)
            {
                long categoryId = category.Id.GetIntegerId();
                if (enabledCategoryIds.Contains(categoryId))
                {
                    filters.Add(new ElementCategoryFilter((BuiltInCategory)categoryId));
                }
            }
            // Level categories are always added, so levels pass even when no section enables them,
            // and the filter list is never empty at this point.
            CategoryPresets.LevelCategories.ForEach(category => filters.Add(new ElementCategoryFilter(category)));
            if (filters.Any()) return _collector.WherePasses(new LogicalOrFilter(filters));
            return _collector;
        }

        public static bool IsParallelTo(this LineSegment _xyz, Table _item, double _minDegree = 15)
        {
            var xyz = GeometryExtensions3.UnitEdgeVector(_xyz, 1e-06);
            // Parallel means within the given angle of the table direction, 15 degrees by default.
            // The angle is acute, so opposite directions also count.
            return GeometryExtensions3.AcuteVectorAngle(xyz, _item.Left.Direction) < DoubleUnitExtensions.ConvertAngle5To14(_minDegree);
        }

        public static List<Face> GetBottomFaces(this Element _element, IExportSettings _config)
        {
            var returns = new List<Face>();
            Transform trans = null;
            if (_element.Document.IsLinked)
            {
                // Linked elements are moved into host coordinates. The link must be registered
                // under the document path, or the indexer throws.
                var link = _config.LinksByName[_element.Document.PathName];
                trans = link.GetTotalTransform();
            }
            foreach(var geo in _element.get_Geometry(new Options()))
            {
                if (!( geo is Solid) ) continue;
                var solid = geo as Solid;
                if(trans != null)
                {
                    solid = SolidUtils.CreateTransformed(solid, trans);
                }
                foreach(Face face in solid.Faces)
                {
                    var pFace = face as PlanarFace;
                    if (pFace == null) continue;
                    var normal = pFace.GetCenterNormal();
                    // Only planar faces whose centre normal points straight down, rounded to three
                    // decimals, are kept. A normal Z of -0.9996 rounds to -1 and passes.
                    if (Math.Round(normal.Z, 3) != -1 ) continue;
                    returns.Add(pFace);
                }
            }
            return returns;
        }

        public static CurveLoop GetOuterCurveLoop(this Face _face)
        {
            var curveLoops = _face.GetEdgesAsCurveLoops().ToList();
            // The first closed counterclockwise loop about the face normal is taken as the outer
            // loop.
            var curveLoop = curveLoops.FirstOrDefault(c => !c.IsOpen() && c.IsCounterclockwise(_face.GetCenterNormal()));
            if (curveLoop == null)
            {
                // Fallback: the loop with the largest bounding extent of its tessellated points is
                // used. It stays null only when the face has no loops.
                var length = double.MinValue;
                foreach (var sLoop in curveLoops)
                {
                    var points = new List<Vector3D>();
                    foreach (Curve curve in sLoop)
                        points.AddRange(curve.Tessellate().Select(p => p.ToVector3D()));
                    var checkLength = GeometryExtensions.GetExtentLength(GeometryExtensions3.BoundsOfShapeGroupWrapper(new Polyline { Corners = points }));
                    if (checkLength > length)
                    {
                        length = checkLength;
                        curveLoop = sLoop;
                    }
                }
            }
            return curveLoop;
        }

        public static bool IsDashed(this Face _face, Document _doc)
        {
            var results = new List<bool>();
            foreach (EdgeArray loop in _face.EdgeLoops)
            {
                foreach (Edge edge in loop)
                {
                    var style = _doc.GetElement(edge.GraphicsStyleId) as GraphicsStyle;
                    results.Add(IsDashed(style));
                }
            }
            // A face counts as dashed only when it has edges and every edge style is dashed. Edges
            // with no graphics style count as not dashed.
            return results.Any() && results.All(e => e);
        }

        public static bool IsDashed(this LineProperties _lp, Document _doc)
        {
            var style = _doc.GetElement(_lp.PatternId) as LinePatternElement;
            if (style == null) return false;
            return style.GetLinePattern().GetSegments().Any(s => s.Type == LinePatternSegmentType.Dash);
        }

        public static bool IsDashed(this Solid _solid, Document _doc)
        {
            var style = _doc.GetElement(_solid.GraphicsStyleId) as GraphicsStyle;
            return IsDashed(style);
        }

        public static bool IsDashed(this GraphicsStyle _gs)
        {
            if (_gs == null) return false;
            var patternid = _gs.GraphicsStyleCategory.GetLinePatternId(GraphicsStyleType.Projection);
            var linePattern = (LinePatternElement.GetLinePattern((_gs as Element).Document, patternid));
            if (linePattern == null)
            {
                return false;
            }
            return linePattern.GetSegments().Any(s => s.Type == LinePatternSegmentType.Dash);
        }
    }
}
