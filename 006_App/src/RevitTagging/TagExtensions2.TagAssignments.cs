/*
 * Turns a list of tag view entries into tag copies whose leaders start at computed origins. It
 * first checks that the criteria's view and document are still valid, then indexes the entries by
 * element key and collects the tags whose elements belong to connection groups or element groups.
 * Each group of two or more gets one shared leader origin, and every other tag gets its own. Each
 * copy is made by CopyTagWithLeaders with a LeaderBuilder carrying that origin and the caller's
 * leader direction, then checked against the excluded context. Any failed check ends the run with
 * null, so no list is returned after a failure.
 */
using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using ScheduleModel;
using SettingsModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fentetor.Dialogs;
using TextUtilities;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    public static partial class TagExtensions2
    {
        /// <summary>
        /// Returns null when the view or document is missing, when a grouped tag passes the filter
        /// check, or when a copy fails placement. Otherwise it returns one copy per entry that
        /// received one, in input order.
        /// </summary>
        public static List<TagElement> BuildTagAssignments(this List<TagViewEntry> entries, FilterSet filterSet, DirectionInfo leaderDirection)
        {
            NegatedFilter filter = new NegatedFilter();
            // The null-conditional chain covers a missing filter set, criteria, context or view,
            // and IsValidObject catches a view that still exists as an object but is no longer
            // valid in the model.
            if (filterSet?.Criteria?.GetContext()?.GetView() == null || !filterSet.Criteria.GetContext().GetView().IsValidObject)
            {
                TaskDialog.Show(StringTable.LazyString311(), StringTable.LazyString312());
                return null;
            }
            else if (filterSet.Criteria.GetDocument() == null || !filterSet.Criteria.GetDocument().IsValidObject)
            {
                TaskDialog.Show(StringTable.LazyString311(), StringTable.LazyString313());
                return null;
            }
            else
            {
                PreviewTagUpdates(entries, filterSet);
                // The context set here serves as the exclusion for the group checks and for every
                // IsValidPlacement call below.
                filter.Exclusion = filterSet.Criteria.GetContext();

                // Both maps get the same keys. If two entries resolve to the same element key, the
                // later entry overwrites the earlier one in both maps.
                Dictionary<ElementKey, ElementId> tagIdsByKey = new Dictionary<ElementKey, ElementId>();
                Dictionary<ElementKey, TagElement> tagsByKey = new Dictionary<ElementKey, TagElement>();
                foreach (TagViewEntry entry in entries)
                {
                    ElementKey key = ActiveViewAccessor.GetElementKey(entry.TagStyle.GetSource());
                    tagsByKey[key] = entry.TagStyle;
                    tagIdsByKey[key] = entry.TagElementId;
                }

                // Collect the tags of connected and grouped elements
                List<ElementKey> groupedKeys = new List<ElementKey>();
                // Each inner list holds only the tags of one connected or grouped set that have an
                // entry, and elements without an entry are skipped.
                List<List<TagElement>> groups = new List<List<TagElement>>();
                foreach (ConnectionSet connectionSet in filterSet.Scope.GetConnectionSets())
                {
                    foreach (List<ConnectedElement> connectedElements in connectionSet.GetGroups())
                    {
                        List<TagElement> group = new List<TagElement>();
                        foreach (ConnectedElement connectedElement in connectedElements)
                        {
                            ElementKey key = ActiveViewAccessor.GetElementKey(connectedElement);
                            if (tagsByKey.TryGetValue(key, out TagElement tag))
                            {
                                group.Add(tag);
                                groupedKeys.Add(key);
                            }
                        }
                        if (group.Any())
                        {
                            // One member for which IsNotExcluded is true abandons the whole build,
                            // not just this group, and no dialog is shown.
                            if (group.Any(filter.IsNotExcluded)) return null;
                            groups.Add(group);
                        }
                    }
                }
                foreach (ElementGroup elementGroup in filterSet.Scope.GetElementGroups())
                {
                    foreach (List<GroupedElement> groupedElements in elementGroup.GetGroups())
                    {
                        List<TagElement> group = new List<TagElement>();
                        foreach (GroupedElement groupedElement in groupedElements)
                        {
                            ElementKey key = ActiveViewAccessor.GetElementKey(groupedElement);
                            if (tagsByKey.TryGetValue(key, out TagElement tag))
                            {
                                group.Add(tag);
                                groupedKeys.Add(key);
                            }
                        }
                        if (group.Any())
                        {
                            // This applies the same rule as for connection groups, but uses the
                            // alternate filter check.
                            if (group.Any(filter.IsNotExcludedAlt)) return null;
                            groups.Add(group);
                        }
                    }
                }

                // A key found in any group is kept out of this list, even when its group has only
                // one tag, and those one-tag groups are added back below. An element in two groups
                // is copied once per group.
                List<TagElement> ungrouped = new List<TagElement>();
                foreach (TagViewEntry entry in entries)
                {
                    ElementKey key = ActiveViewAccessor.GetElementKey(entry.TagStyle.GetSource());
                    if (!groupedKeys.Contains(key)) ungrouped.Add(entry.TagStyle);
                }

                // Groups share one leader origin
                List<TagElement> copies = new List<TagElement>();
                foreach (List<TagElement> group in groups)
                {
                    // A group that matched only one tag gets no shared origin and is handled like
                    // a single tag.
                    if (group.Count < 2)
                    {
                        ungrouped.AddRange(group);
                    }
                    else
                    {
                        // The first member's source type picks the origin rule for the whole
                        // group. For any other source type, origin stays null.
                        CenterBase source = group.First().GetSource();
                        Candidate origin = null;
                        if (source is GroupedElement)
                        {
                            origin = CurveMeasures.GetCentroid(group.Select(DelegateCache.DelegateTargets.GetLocation));
                        }
                        else if (source is ConnectedElement)
                        {
                            // For example, connected tags with lengths 2, 5 and 3 all take the
                            // anchor of the length-5 tag as their common origin.
                            TagElement longest = group.OrderByDescending(DelegateCache.DelegateTargets.GetLength).First();
                            origin = longest.GetGeometry().GetAnchor();
                        }
                        LeaderBuilder builder = new LeaderBuilder();
                        builder.SetOrigin(origin);
                        builder.SetDirection(leaderDirection);
                        foreach (TagElement tag in group)
                        {
                            // A member whose key has no tag id is left out without aborting the
                            // run.
                            if (!tagIdsByKey.TryGetValue(ActiveViewAccessor.GetElementKey(tag.GetSource()), out ElementId tagId)) continue;
                            TagElement copy = CopyTagWithLeaders(tag, builder, tagId, filterSet);
                            // One invalid placement discards every copy made so far and returns
                            // null.
                            if (!Geometry.IsValidPlacement(copy, filter.Exclusion)) return null;
                            copies.Add(copy);
                        }
                    }
                }

                // Single tags get their own leader origin
                foreach (TagElement tag in ungrouped)
                {
                    if (!tagIdsByKey.TryGetValue(ActiveViewAccessor.GetElementKey(tag.GetSource()), out ElementId tagId)) continue;
                    // The geometry's anchor is the default origin, and the branches below may
                    // replace it.
                    Candidate origin = tag.GetGeometry().GetAnchor();
                    if (tag is ItemRecord record && record.GetCenters().Count > 1)
                    {
                        // Several centers move the origin to their centroid only when the
                        // document's tag is a multi-leader tag. Otherwise the anchor stays.
                        if (TagExtensions3.IsMultiLeaderTag(tagId, filterSet.Criteria.GetDocument()))
                            origin = CurveMeasures.GetCentroid(record.GetCenters().Select(DelegateCache.DelegateTargets.GetCenter));
                    }
                    else if (tag is PlanarElement planar && planar.GetGeometry().GetDirection() is null)
                    {
                        // A path-based origin is used only for planar tags that have no direction
                        // and a connected source.
                        if (planar.GetSource() is ConnectedElement connected)
                        {
                            ConnectorScope scope = new ConnectorScope();
                            scope.Curve = tag.GetGeometry().GetCenter();
                            // Each line of the connected path is transformed relative to the tag's
                            // center, and the result with the highest measure wins. An empty path
                            // gives null here.
                            origin = CurveMeasures.GetLines(connected.GetPath())
                                .Select(scope.Transform)
                                .OrderByDescending(scope.Measure)
                                .FirstOrDefault();
                        }
                    }
                    // Falling back to the geometry center covers the empty-path case and a null
                    // anchor.
                    if (origin == null) origin = tag.GetGeometry().GetCenter();
                    LeaderBuilder builder = new LeaderBuilder();
                    builder.SetOrigin(origin);
                    builder.SetDirection(leaderDirection);
                    TagElement copy = CopyTagWithLeaders(tag, builder, tagId, filterSet);
                    if (!Geometry.IsValidPlacement(copy, filter.Exclusion)) return null;
                    copies.Add(copy);
                }

                // Keep the order of the input entries
                List<TagElement> results = new List<TagElement>();
                // This rebuilds input order by a nested scan. Entries without a copy are dropped,
                // and entries sharing a key each receive the first matching copy.
                foreach (TagViewEntry entry in entries)
                {
                    foreach (TagElement copy in copies)
                    {
                        if (ActiveViewAccessor.GetElementKey(copy.GetSource()) == ActiveViewAccessor.GetElementKey(entry.TagStyle.GetSource()))
                        {
                            results.Add(copy);
                            break;
                        }
                    }
                }
                return results;
            }
        }
    }
}
