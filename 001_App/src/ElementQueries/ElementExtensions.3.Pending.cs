// Members of ElementExtensions.3.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
    public static partial class ElementExtensions
    {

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
            if(_filterNoExportIDs != null) filterIds = filterIds.Except(_filterNoExportIDs).ToList();
            // Ids listed in the settings are excluded unless they also appear in the no-export
            // list, which is handled by the collector built from that list instead.
            if (filterIds.Any()) collector.Excluding(filterIds);
            foreach (var element in collector.ToElements())
            {
                var cate = element.Category;
                var visibling = cate != null && cate.IsVisibleInUI;
                // Only categories shown in the UI that accept bound parameters are kept. A null
                // category fails the visibility test first, so AllowsBoundParameters is never read
                // on null.
                if (!visibling || !cate.AllowsBoundParameters) continue;
                // In the host document an element without a bounding box in the profile view is
                // skipped; linked elements are kept without this check.
                if (!_doc.IsLinked && element.get_BoundingBox(_config.Profile.View) == null) continue;
                exports.Add(element);
            }
            return exports;
        }
        public static List<SettingsBase> CollectMatchingRules(this ElementCategoryInfo _collection, Element _element)
        {
            var matchs = new List<SettingsBase>();
            // A rule with kind Kind0 applies in both table states. Other rules apply only when
            // their kind equals the kind chosen by table visibility.
            var findLinked = _collection.Table.IsVisible ? ExportKind.Kind2 : ExportKind.Kind1;
            // The element's category must be non-null here, because Id is read without a check.
            if (_collection.RulesByCategory.TryGetValue(_element.Category.Id.GetIntegerId(), out var rules))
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
                        // The element classification is cached per id pair, so it is computed once
                        // per element across rules and calls.
                        if (!_collection.ClassificationByElement.TryGetValue(ind, out status2))
                        {
                            status2 = _element.ClassifyElement(_collection, rule);
                            _collection.ClassificationByElement[ind] = status2;
                        }
                    }
                    if (_element.IsRuleMatch(rule, status, status2, _collection)) matchs.Add(rule);
                }
            }
            return matchs;
        }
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
                    // A NamedOptions rule with Format Kind0 matches any connection kind. Otherwise
                    // its Format must equal the element's kind.
                    if (cate != SharedKindH.Kind0 && cate != mCate) continue;
                }
                matchs.Add( rule );
            }
            return matchs;
        }
        public static bool IsRuleMatch(this Element _element, SettingsBase _rule, SharedKindA _status, SharedKindC _status2, ElementCategoryInfo _collection)
        {
            var ruleF = _rule.Detail;
            if (!ruleF.IsEnabled) return false;
            if (ruleF.MaxAgeTicks != _element.Category.Id.GetIntegerId()) return false;
            // Status2 stays Kind0 for rules that are not ScaledSettings, so those rules are
            // checked by placement status alone.
            if(_status2 == SharedKindC.Kind0)
            {
                var refStatus = (SharedKindA)ruleF.Misses;
                if (refStatus != SharedKindA.Kind0 && refStatus != _status) return false;
            } else
            {
                var refStatus2 = (SharedKindC)ruleF.MaxRetries;
                // A classified element never matches a rule whose MaxRetries is Kind0. Kind5
                // accepts any classification.
                if (refStatus2 == SharedKindC.Kind0) return false;
                if (refStatus2 != SharedKindC.Kind5 && refStatus2 != _status2) return false;
                var parameters = _rule.GetSourceKey().RenderOptions;
                if (!parameters.HasEntries()) return false;
            }
            if (ruleF.AllowEviction && _element.IsSubComponent()) return false;
            if (ruleF.IsCacheable && _element.IsInPlaceFamily()) return false;
            var result = true;
            // Named filters take precedence, and Store is evaluated only when there are none. A
            // filter name not found is ignored, so unknown names do not block a match. A null
            // condition result counts as no match.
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

        public static SettingsBase GetMatchedRule(this IExportSettings _config, Element _element)
        {
            if (_element == null) return null;
            var matchableRules = _config.GetApplicableRules(_element);
            if (!matchableRules.Any()) return null;
            var matchedRules = new List<SettingsBase>();
            // When the element has a recorded case, any case other than Kind0 keeps all applicable
            // rules. Kind0 drops GeometrySettings rules whose entries all match.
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
            // OrderBy is stable, so on equal priority the rule listed later wins. For example,
            // scores 12, 25 and 25 pick the second 25.
            var lastMatchRule = matchedRules.OrderBy(e => e.GetPriority()).Last();
            if (lastMatchRule.Detail.IsPinned)
            {
                // A pinned rule applies only when the element is on the view's level; otherwise no
                // rule is returned and no placement status is stored.
                if (!_element.IsOnViewLevel(_config.Profile.View)) return null;
            }
            var status = _element.ClassifyPlacement(_config, lastMatchRule);
            // The placement status is written only for an element that ends up with a rule, and it
            // overwrites any earlier entry for the same id pair.
            _config.DesignByElement[_element.ToIdPair(_config)] = status;
            return lastMatchRule;
        }
        /// <summary>
        /// The dynamic dispatch picks the overload for the runtime settings type. A type with no
        /// CollectMatchingRules overload fails at runtime.
        /// </summary>
        public static List<SettingsBase> GetApplicableRules(this IExportSettings _config, Element _element)
            => CollectMatchingRules((dynamic)_config, _element);
}
}
