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
}
}
