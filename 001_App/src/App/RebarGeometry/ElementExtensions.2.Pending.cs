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
        public static List<ElementGroup> GroupElementsInPanels(
            this List<ElementGroup> groups,
            IExportSettings settings
        )
        {
            // The cache is shared across calls, so it is cleared and refilled for each group
            // before IsWithinDistanceOnPlane reads from it.
            elementInfoCache.Clear();

            // 2. 執行分群
            var result = new List<ElementGroup>();
            foreach (var group in groups)
            {
                var positionGroups = new List<List<Element>>();

                // Every element of a group must be cached here. IsWithinDistanceOnPlane indexes
                // the cache directly and throws for an element that is missing.
                group.Elements.ForEach(
                    e => elementInfoCache[e] = e.Location.ToPositionPoint().AlignToPlane(settings.Profile.Offset)
                );

                // --- 3. 初始分組（平面投影位置相同者同群） ---
                foreach (var element in group.Elements)
                {
                    bool found = false;
                    foreach (var positionGroup in positionGroups)
                    {
                        // An element joins the first group that has any member at the same
                        // projected position. Groups are never merged afterwards, so the result
                        // depends on input order.
                        if (positionGroup.Any(x => IsWithinDistanceOnPlane(element, x, settings)))
                        {
                            found = true;
                            positionGroup.Add(element);
                            break;
                        }
                    }

                    if (!found)
                        positionGroups.Add(new List<Element>() { element });
                }

                var offset = settings.Profile.Offset;
                var location = settings.Profile.WorkPlane.Location;

                // Every position group is sorted along the tag direction of the first element in
                // the whole group.
                var sortedGroups = positionGroups.Select(x =>
                    x.SortAlong(
                        group.Elements[0].GetTagPlacement(settings, location, offset, true).Direction
                    )
                ).ToList();

                // Only the first element after sorting is kept from each position group. The
                // others are not added to the result.
                foreach (var sortedGroup in sortedGroups)
                {
                    result.Add(new ElementGroup()
                    {
                        Elements = new List<Element>() { sortedGroup[0] },
                        Source = group.Source,
                    });
                }
            }
            return result;
        }
        /// <summary>
        /// 將元素陣列依照分群條件分群
        /// 
        /// 分群流程：
        /// 1. 依打標類型先將元素分割為可分群及排除的元素
        /// 2. 可分群的元素依元素類型及位置分群
        /// 3. 排除的元素依類別及位置分群
        /// </summary>
        /// <param name="elements">要分群的元素列表</param>
        /// <param name="settings">打標系統設定（用於取得打標平面）</param>
        /// <param name="options">打標類型設定</param>
        /// <param name="elementSettings">元素對應的設定</param>
        /// <param name="limitByBoundingBox">是否依元素外框尺寸限制分群距離</param>
        /// <returns>分群後的元素列表</returns>
        public static List<List<Element>> ClusterElementsByGroup(
            this List<Element> elements,
            IExportSettings settings,
            ExportOptions options,
            Dictionary<Element, SettingsBase> elementSettings,
            bool limitByBoundingBox
        )
        {
            // Empty input returns no groups, so group.First() below is never reached on an empty
            // list.
            if (!elements.Any())
                return new List<List<Element>>();

            var excluded = new List<Element>();
            var groups = new List<List<Element>>() { elements };

            // 1. 依打標類型先進行分割
            if ((options.Layout == SharedKindD.埋入) || (options.Layout == SharedKindD.Kind1))
            {
                var partition = PartitionElements(elements, settings, options);
                groups = partition.First;
                excluded = partition.Second;
            }

            // 2. 依元素類型及位置分群
            var result = new List<List<Element>>();

            foreach (var group in groups)
            {
                // A group is skipped entirely when the settings for its first element are missing,
                // and none of its elements appear in the result.
                if (!elementSettings.TryGetValue(group.First(), out var groupSettings))
                    continue;

                var maxDistance = GetSourceKey(groupSettings).Grouping.MaxDistance;
                foreach (var typeGroup in group.GroupBy(x => x.GetTypeId()))
                {
                    result.AddRange(
                        typeGroup.ToList().ClusterByPosition(settings, options, maxDistance, limitByBoundingBox)
                    );
                }
            }

            // 3. 排除的元素依類別及位置分群
            foreach (var categoryGroup in excluded.GroupBy(x => x.Category.Id))
            {
                // The same rule applies here: missing settings for the first element drop the
                // whole category group.
                if (!elementSettings.TryGetValue(categoryGroup.First(), out var groupSettings))
                    continue;

                var maxDistance = GetSourceKey(groupSettings).Grouping.MaxDistance;
                result.AddRange(
                    categoryGroup.ToList().ClusterByPosition(settings, options, maxDistance, limitByBoundingBox)
                );
            }

            return result;
        }
    }
}
