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










    }
}
