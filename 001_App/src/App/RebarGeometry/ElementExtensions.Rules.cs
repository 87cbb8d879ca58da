/*
 * Extension methods that choose which Revit elements to export and which settings rule governs
 * each one. GetExportElements narrows a collector in stages: non-type elements, removal of
 * categories that disallow bound parameters, an optional caller filter, an OR of enabled-rule
 * categories plus level categories, then listed ids. It then drops elements in hidden categories
 * and, in host documents, elements with no bounding box in the profile view. GetMatchedRule
 * dispatches CollectMatchingRules on the config's runtime type, applies the ScheduleByElement
 * cache, keeps the highest-scoring rule, and records its placement class in DesignByElement. The
 * other helpers test faces, curves and styles for orientation, dash patterns and outer loops.
 */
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

        /// <summary>
        /// Builds one inverted category filter for each category that does not allow bound
        /// parameters, and for each of its subcategories. ANDing them rejects elements in any of
        /// those categories.
        /// </summary>
        public static FilteredElementCollector WherePasses(this FilteredElementCollector _collector, Document _doc)
        {
            var filters = new List<ElementFilter>();
            foreach (Category category in _doc.Settings.Categories)
            {

                if(!category.AllowsBoundParameters)
                {
                    // The true argument inverts the filter, so elements of this category fail it.
                    var master = new ElementCategoryFilter( (BuiltInCategory)category.Id.GetIntegerId(), true );
                    filters.Add( master );
                    foreach(Category sub in category.SubCategories)
                    {
                        var subFilter = new ElementCategoryFilter((BuiltInCategory)sub.Id.GetIntegerId(), true);
                        filters.Add(subFilter);
                    }
                }
            }
            return _collector.WherePasses(new LogicalAndFilter(filters));
        }


        /// <summary>
        /// The dynamic cast picks the ComputeScore overload from the runtime type, so a
        /// NamedOptions rule also gets its Format added.
        /// </summary>
        public static int GetPriority(this SettingsBase _ma)
        {
            return ComputeScore((dynamic)_ma);
        }
        /// <summary>
        /// The score is Misses * 10 + MaxRetries + the child count of Store. For example, Misses 2,
        /// MaxRetries 3 and four Store children give 20 + 3 + 4 = 27.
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
            // The cast binds to the SettingsBase overload; without it this method would call
            // itself.
            var num = ((SettingsBase)_ca).ComputeScore();
            num += (int)_ca.Format;
            return num;
        }



        #endregion
        #region Face

        /// <summary>
        /// Sorts by distance to _point and returns the first, which is null for an empty
        /// collection. OrderBy is stable, so on a tie the earlier point wins.
        /// </summary>
        public static XYZ ClosestPoint(this XYZ _point, IEnumerable<XYZ> _collection)
        {
            var pickedPoint = _point;
            return _collection.ToList().OrderBy(p => p.DistanceTo(pickedPoint)).FirstOrDefault();
        }

        /// <summary>
        /// Gives the length of the start-to-end vector's projection onto the normalised direction,
        /// always non-negative. From (0,0,0) to (3,4,0), _norm (2,0,0) gives 3 and _norm (0,0,5)
        /// gives 0.
        /// </summary>
        public static double DistanceAlong(this XYZ _start, XYZ _end, XYZ _norm)
        {
            var axis = (_end - _start);
            return Math.Abs(axis.DotProduct(_norm.Normalize()));
        }

        #endregion
        #region CurveLoop

        /// <summary>
        /// An empty loop, or one made only of lines and arcs, returns false.
        /// </summary>
        public static bool HasNonLinearCurves(this CurveLoop _loop)
        {
            foreach (var s in _loop) if (!(s is Line) && !(s is Arc)) return true;
            return false;
        }
        #endregion
        #region GraphicPattern




        #endregion
        #region Coordinate

        /// <summary>
        /// Uses the chord from the start point to the end point, so a curved edge is judged by its
        /// endpoints only. The result is true when its acute angle to the table's Left direction is
        /// below the converted threshold.
        /// </summary>
        public static bool IsParallelTo(this Curve _curve, Table _item, double _minDegree = 15)
        {
            var xyz = ElementConverters.ToVectorData(_curve.GetEndPoint(1) - _curve.GetEndPoint(0));
            return GeometryExtensions3.AcuteVectorAngle(xyz, _item.Left.Direction) < DoubleUnitExtensions.ConvertAngle5To14(_minDegree);
        }

        /// <summary>
        /// The normal is taken at parameter (0.5, 0.5) and moved into the target space when a
        /// transform is given. A dot product that rounds to 0 at three decimals means the normal is
        /// perpendicular to the Left direction.
        /// </summary>
        public static bool IsParallelTo(this Face _face, Table _item, Transform _trans)
        {
            var normal = _face.ComputeNormal(new UV(0.5, 0.5)).Normalize();
            if (_trans != null)
            {
                normal = _trans.OfVector(normal).Normalize();
            }
            return Math.Round(GeometryExtensions3.Dot(ElementConverters.ToVectorData(normal), _item.Left.Direction), 3) == 0;
        }

        #endregion


        /// <summary>
        /// Each enabled section contributes its MaxAgeTicks, which is compared against category ids
        /// here. Matching categories and the level preset categories are ORed together. If the list
        /// ends up empty, the collector is returned unfiltered.
        /// </summary>
        public static FilteredElementCollector WherePasses(this FilteredElementCollector _collector, Document _doc, ExportOptions _atlas)
        {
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
            CategoryPresets.LevelCategories.ForEach(category => filters.Add(new ElementCategoryFilter(category)));
            if (filters.Any()) return _collector.WherePasses(new LogicalOrFilter(filters));
            return _collector;
        }

        /// <summary>
        /// The 1e-06 value is passed to UnitEdgeVector together with the segment, and the angle
        /// test is the same as in the Curve overload.
        /// </summary>
        public static bool IsParallelTo(this LineSegment _xyz, Table _item, double _minDegree = 15)
        {
            var xyz = GeometryExtensions3.UnitEdgeVector(_xyz, 1e-06);
            return GeometryExtensions3.AcuteVectorAngle(xyz, _item.Left.Direction) < DoubleUnitExtensions.ConvertAngle5To14(_minDegree);
        }

        /// <summary>
        /// For an element from a linked document, the link is looked up by document path and its
        /// total transform moves every solid into host coordinates. Only top-level Solid objects
        /// are examined; other geometry objects are skipped.
        /// </summary>
        public static List<Face> GetBottomFaces(this Element _element, IExportSettings _config)
        {
            var returns = new List<Face>();
            Transform trans = null;
            if (_element.Document.IsLinked)
            {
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
                    // Keeps only planar faces that point straight down. A Z of -0.9996 rounds to
                    // -1 and is kept, while -0.998 is not.
                    if (Math.Round(normal.Z, 3) != -1 ) continue;
                    returns.Add(pFace);
                }
            }
            return returns;
        }

        /// <summary>
        /// Prefers the first closed loop that runs counterclockwise about the face normal.
        /// Otherwise it takes the loop whose tessellated points have the largest extent length. A
        /// face with no loops yields null.
        /// </summary>
        public static CurveLoop GetOuterCurveLoop(this Face _face)
        {
            var curveLoops = _face.GetEdgesAsCurveLoops().ToList();
            var curveLoop = curveLoops.FirstOrDefault(c => !c.IsOpen() && c.IsCounterclockwise(_face.GetCenterNormal()));
            if (curveLoop == null)
            {
                var length = double.MinValue;
                foreach (var sLoop in curveLoops)
                {
                    var points = new List<Vector3D>();
                    foreach (Curve curve in sLoop)
                        points.AddRange(curve.Tessellate().Select(p => p.XyzToPointData()));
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

        /// <summary>
        /// True only when the face has at least one edge and every edge's style is dashed. An edge
        /// whose style is not a GraphicsStyle counts as not dashed.
        /// </summary>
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
            return results.Any() && results.All(e => e);
        }

        /// <summary>
        /// False when the pattern id does not resolve to a LinePatternElement. Otherwise true when
        /// any pattern segment is a dash.
        /// </summary>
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

        /// <summary>
        /// Reads the projection line pattern of the style's category. A null style or a missing
        /// pattern gives false.
        /// </summary>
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
        /// <summary>
        /// A null collector from GetFilteredCollector yields an empty list. The collector's filter
        /// methods modify it in place, which is why the return value of the first chain is not
        /// kept.
        /// </summary>
        public static List<Element> GetExportElements(this Document _doc, List<ElementId> _filterNoExportIDs, ElementFilter _nemComponent, TagLists _settings, IExportSettings _config, ExportOptions _atlas)
        {
            var exports = new List<Element>();
            var collector = _doc.GetFilteredCollector(_filterNoExportIDs, _config);
            if (collector == null) return exports;
            collector
                .WhereElementIsNotElementType()
                .WherePasses(_doc);
            if(_nemComponent != null) collector.WherePasses(_nemComponent);
            collector = collector.WherePasses(_doc, _atlas);
            var filterIds = _settings.ElementIds;
            // Ids already passed as no-export are removed from the settings list before exclusion.
            // Excluding is only called with a non-empty set.
            if(_filterNoExportIDs != null) filterIds = filterIds.Except(_filterNoExportIDs).ToList();
            if (filterIds.Any()) collector.Excluding(filterIds);
            foreach (var element in collector.ToElements())
            {
                var cate = element.Category;
                var visibling = cate != null && cate.IsVisibleInUI;
                if (!visibling || !cate.AllowsBoundParameters) continue;
                // The view bounding-box test applies only to host documents; linked elements skip
                // it.
                if (!_doc.IsLinked && element.get_BoundingBox(_config.Profile.View) == null) continue;
                exports.Add(element);
            }
            return exports;
        }
        /// <summary>
        /// A rule's Hits value acts as an export kind: Kind0 matches always, and any other kind
        /// must equal the one chosen by table visibility. A ScaledSettings rule's element
        /// classification is computed once per element id pair and cached in ScheduleByElement.
        /// Every other rule keeps status2 at Kind0.
        /// </summary>
        public static List<SettingsBase> CollectMatchingRules(this ElementCategoryInfo _collection, Element _element)
        {
            var matchs = new List<SettingsBase>();
            var findLinked = _collection.Table.IsVisible ? ExportKind.Kind2 : ExportKind.Kind1;
            if (_collection.RowsById.TryGetValue(_element.Category.Id.GetIntegerId(), out var rules))
            {
                foreach (var rule in rules)
                {
                    var matchType = (ExportKind)rule.Detail.Hits;
                    if (matchType != ExportKind.Kind0 && matchType != findLinked) continue;
                    var status = _element.ClassifyPlacement(_collection, rule);
                    var status2 = SharedKindC.Kind0;
                    if (rule is ScaledSettings repRule)
                    {
                        var ind = _element.ToIdPair((IExportSettings)_collection);
                        if (!_collection.ScheduleByElement.TryGetValue(ind, out status2))
                        {
                            status2 = _element.ClassifyElement(_collection, rule);
                            _collection.ScheduleByElement[ind] = status2;
                        }
                    }
                    if (_element.IsRuleMatch(rule, status, status2, _collection)) matchs.Add(rule);
                }
            }
            return matchs;
        }
        /// <summary>
        /// Runs the ElementCategoryInfo overload first. A NamedOptions rule then survives only if
        /// its Format is Kind0 or equals the element's connection kind. Null entries are dropped.
        /// </summary>
        public static List<SettingsBase> CollectMatchingRules(this BundleContext _collection, Element _element)
        {
            var mCate = GetConnectionKind(_element, _collection);
            var matchs = new List<SettingsBase>();
            var rules = ((ElementCategoryInfo)_collection).CollectMatchingRules(_element);
            foreach(var rule in rules)
            {
                if (rule == null) continue;
                if(rule is NamedOptions cRule)
                {
                    var cate = cRule.Format;
                    if (cate != SharedKindH.Kind0 && cate != mCate) continue;
                }
                matchs.Add( rule );
            }
            return matchs;
        }
        /// <summary>
        /// Checks run in this order: enabled, same category id, then a status test. With status2 at
        /// Kind0, Misses must be Kind0 or equal _status. Otherwise MaxRetries must be non-Kind0,
        /// and either Kind5 or equal to status2, and the source key needs render entries.
        /// Sub-components and in-place families are then rejected when the matching flags are set.
        /// </summary>
        public static bool IsRuleMatch(this Element _element, SettingsBase _rule, SharedKindA _status, SharedKindC _status2, ElementCategoryInfo _collection)
        {
            var ruleF = _rule.Detail;
            if (!ruleF.IsEnabled) return false;
            if (ruleF.MaxAgeTicks != _element.Category.Id.GetIntegerId()) return false;
            if(_status2 == SharedKindC.Kind0)
            {
                var refStatus = (SharedKindA)ruleF.Misses;
                if (refStatus != SharedKindA.Kind0 && refStatus != _status) return false;
            } else
            {
                var refStatus2 = (SharedKindC)ruleF.MaxRetries;
                if (refStatus2 == SharedKindC.Kind0) return false;
                if (refStatus2 != SharedKindC.Kind5 && refStatus2 != _status2) return false;
                var parameters = _rule.GetSourceKey().RenderOptions;
                if (!parameters.HasEntries()) return false;
            }
            if (ruleF.AllowEviction && _element.IsSubComponent()) return false;
            if (ruleF.IsCacheable && _element.IsInPlaceFamily()) return false;
            var result = true;
            // Named filters apply only when Tags5 has entries; any of them found and failed
            // rejects the element, and names not found are ignored. The Store condition is used
            // only without Tags5, and a null evaluation counts as false.
            if (ruleF.Tags5.Any())
            {
                foreach (var filter in ruleF.Tags5)
                {

                    if (_collection.FiltersByName.TryGetValue(filter, out var pfe))
                    {
                        if (!pfe.GetElementFilter().PassesFilter(_collection.Document, _element.Id)) { result = false; break; }
                    }
                }
            }
            else if(ruleF.Store != null)
            {
                result = ObjectExtensions.EvaluateCondition(_element, ruleF.Store) ?? false;
            }
            return result;
        }

        /// <summary>
        /// Dynamic dispatch picks the BundleContext or ElementCategoryInfo overload from the
        /// config's runtime type.
        /// </summary>
        public static List<SettingsBase> GetApplicableRules(this IExportSettings _config, Element _element)
            => CollectMatchingRules((dynamic)_config, _element);

        public static SettingsBase GetMatchedRule(this IExportSettings _config, Element _element)
        {
            if (_element == null) return null;
            var matchableRules = _config.GetApplicableRules(_element);
            if (!matchableRules.Any()) return null;
            var matchedRules = new List<SettingsBase>();
            // A cached non-Kind0 case keeps all rules. In the Kind0 branch the inner check is
            // always true, so a GeometrySettings rule whose AllEntriesMatch is true is dropped.
            // With no cache entry, all rules are kept.
            if (_config.ScheduleByElement.TryGetValue(_element.ToIdPair(_config), out var matchRuleCase))
            {
                if (matchRuleCase != SharedKindC.Kind0)
                {
                    matchedRules = matchableRules;
                } else
                {
                    foreach (var rule in matchableRules)
                    {
                        if(rule is GeometrySettings copyRule)
                        {
                            if (copyRule.AllEntriesMatch())
                            {
                                if (matchRuleCase == SharedKindC.Kind0) continue;
                            }
                        }
                        matchedRules.Add(rule);
                    }
                }
            }
            else matchedRules = matchableRules;
            if (!matchedRules.Any()) return null;
            // OrderBy is stable, so Last returns the highest score and, on ties, the later rule in
            // match order.
            var lastMatchRule = matchedRules.OrderBy(e => e.GetPriority()).Last();
            if (lastMatchRule.Detail.IsPinned)
            {
                // A pinned rule applies only when the element is on the profile view's level;
                // otherwise no rule is returned.
                if (!_element.IsOnViewLevel(_config.Profile.View)) return null;
            }
            var status = _element.ClassifyPlacement(_config, lastMatchRule);
            // Overwrites any earlier placement recorded for this element id pair.
            _config.DesignByElement[_element.ToIdPair(_config)] = status;
            return lastMatchRule;
        }
    }
}
