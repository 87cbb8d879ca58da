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
    }
}
