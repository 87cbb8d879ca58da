using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Contracts3;
using App.Settings;
using Configuration2;
using Diagram.Model;
using ElementTagExport;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Elements missing from elementMap are dropped silently. Group order follows the first
        /// appearance of each settings object, because that is how LINQ GroupBy orders its groups.
        /// </summary>
        public static List<ElementGroup> GroupByKey(this List<Autodesk.Revit.DB.Element> elements, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap)
        {
            var mapped = elements.Where(element => elementMap.ContainsKey(element)).ToArray();
            var pairs = new List<(App.Settings.SettingsBase settings, Autodesk.Revit.DB.Element element)>();
            foreach (var element in mapped)
            {
                var settings = elementMap[element];
                pairs.Add((settings, element));
            }
            var groups = pairs.GroupBy(pair => pair.settings, pair => pair.element).Select(grouping =>
            {
                var key = grouping.Key;
                var groupElements = grouping.ToList();
                return new ElementGroup
                {
                    Elements = groupElements,
                    Settings = key
                };
            }).ToList();
            return groups;
        }
        /// <summary>
        /// Each inner list is split further by settings, so one inner list can yield several
        /// groups. Unlike GroupByKey, every element must be present in elementMap, or the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public static List<ElementGroup> GroupNestedByKey(this List<List<Autodesk.Revit.DB.Element>> elementLists, Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> elementMap, bool convert)
        {
            var groups = new List<ElementGroup>();
            foreach (var elements in elementLists)
            {
                var pairs = new List<(App.Settings.SettingsBase settings, Autodesk.Revit.DB.Element element)>();
                foreach (var element in elements)
                {
                    var settings = elementMap[element];
                    pairs.Add((settings, element));
                }
                var groupings = pairs.GroupBy(pair => pair.settings, pair => pair.element).ToArray();

                foreach (var grouping in groupings)
                {
                    var key = grouping.Key;
                    if (convert)
                        key = key.ConvertDynamic();
                    groups.Add(new ElementGroup
                    {
                        Elements = grouping.ToList(),
                        Settings = key
                    });
                }
            }
            return groups;
        }










        /// <summary>
        /// Keeps only elements whose own Id value equals the RuleId of a section that is enabled
        /// and whose rendering has entries. If no section qualifies, the result is empty.
        /// </summary>
        public static List<Autodesk.Revit.DB.Element> GetElementsNotExcluded(this List<ElementGroup> groups, IExportSettings exportSettings, App.Settings.ExportOptions options)
        {
            var idScope = new
            {
                CategoryIds = new List<long>()
            };
            foreach (var section in options.Sections)
            {
                var rendering = section.GetSourceKey().Rendering;
                if (section.Detail.IsEnabled == true)
                {
                    if (rendering.HasEntries())
                    {
                        idScope.CategoryIds.Add(section.Detail.RuleId);
                    }
                }
            }

            var elements = groups.SelectMany(group => group.Elements).Where(element => idScope.CategoryIds.Contains(element.Id.Value)).ToList();
            return elements;
        }
        /// <summary>
        /// "Belowground" marks settings whose elements go through filter clustering in
        /// PartitionByCategory. The SettingsBase overload below applies the same test.
        /// </summary>
        public static bool HasFilters(this ElementGroup group)
        {
            var segments = GetSourceKey(group.Settings).Rendering.Segments;
            return segments.Any(reading => reading.Name == "Belowground");
        }
        public static bool HasFilters(this App.Settings.SettingsBase settings)
        {
            var segments = GetSourceKey(settings).Rendering.Segments;
            return segments.Any(reading => reading.Name == "Belowground");
        }
        /// <summary>
        /// Treats settings as an excluded type when any rendering segment is instance-based. Such
        /// elements become bundle candidates in PartitionByCategory.
        /// </summary>
        public static bool IsExcludedType(this App.Settings.SettingsBase settings)
        {
            var segments = GetSourceKey(settings).Rendering.Segments;
            return segments.Any(reading => DelegateCache.Instance.IsInstanceParameter(reading));
        }
    }
}
