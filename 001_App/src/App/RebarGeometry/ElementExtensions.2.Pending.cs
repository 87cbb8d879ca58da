// Members of ElementExtensions.2.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Resources;
using RevitExtensions;
using RoutingGeometry = Routing.GeometryExtensions;
using ExportOptions = App.Settings.ExportOptions;
using LineSegment = Geometry.LineSegment;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// 將元素列表依照類型分群後交給鋼筋組分群處理
        /// 只有單一元素的類型群組會直接列為未分群元素
        /// </summary>
        public static PairHolder<List<List<Element>>, List<Element>> GroupElementsForBundling(
            this List<Element> elements,
            BundleContext context,
            ExportOptions options,
            Dictionary<Element, SettingsBase> elementSettings
        )
        {
            var singles = new List<Element>();
            var groups = new List<List<Element>>() { elements };

            // Only these two layouts are partitioned first. Every other layout treats all elements
            // as one group.
            if ((options.Layout == SharedKindD.埋入) || (options.Layout == SharedKindD.Kind1))
            {
                var partition = PartitionElements(elements, context, options);
                groups = partition.First;
                singles = partition.Second;
            }

            var typeGroups = new List<List<Element>>();
            foreach (var group in groups)
            {
                foreach (var typeGroup in group.GroupBy(x => x.GetTypeId()))
                {
                    var members = typeGroup.ToList();
                    // A type that has only one element cannot be bundled, so it goes straight to
                    // the singles.
                    if (members.Count == 1)
                        singles.Add(members[0]);
                    else
                        typeGroups.Add(members);
                }
            }

            var rebarSets = GroupRebarSets(typeGroups, context, options, elementSettings);
            var grouped = rebarSets.First;
            // Elements that GroupRebarSets returns as leftovers are added to the singles.
            singles.AddRange(rebarSets.Second);

            return new PairHolder<List<List<Element>>, List<Element>>() { First = grouped, Second = singles };
        }
    }
}
