// Members of ElementExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    using Geometry = global::Geometry;
    public static partial class ElementExtensions
    {





    

        /// <summary>
        /// Finds the containing space for each element, trying each document in turn. Once an
        /// element is assigned it is removed from later tries, so the first document that holds it
        /// wins. The key is the space, the link and the region within the space's outline.
        /// </summary>
        public static Dictionary<ElementTagExport.ElementKey, List<Autodesk.Revit.DB.Element>> GroupByHost(
            this List<Autodesk.Revit.DB.Element> elements, ElementTagExport.IExportSettings settings, App.Settings.ExportOptions options)
        {
            var groups = new Dictionary<ElementTagExport.ElementKey, List<Autodesk.Revit.DB.Element>>
            {
                [UnassignedKey] = new List<Autodesk.Revit.DB.Element>()
            };
            var document = settings.Document;
            var assigned = new List<Autodesk.Revit.DB.Element>();
            var level = (settings.Profile.View as Autodesk.Revit.DB.ViewPlan)?.GenLevel;
            var remaining = new List<Autodesk.Revit.DB.Element>(elements);
            var plane = settings != null ? RevitExtensions.ElementConverters.ToPlane(settings.Profile.WorkPlane) : null;
            // VisibleLinkIds under -1 holds the ids of link instances shown in the host view. When
            // the entry is missing, no link is filtered out.
            settings.Profile.VisibleLinkIds.TryGetValue(-1L, out var visibleLinkIds);
            foreach (var linkedDocument in GetAllLinkedDocuments(document))
            {
                // Documents are matched to link instances by path name. A linked document with no
                // matching instance, or with an instance that is hidden, is skipped.
                settings.LinksByName.TryGetValue(linkedDocument.PathName, out var linkInstance);
                if (linkedDocument.IsLinked)
                {
                    if (linkInstance == null)
                    {
                        continue;
                    }
                    else if (visibleLinkIds?.Contains(RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id)) == false)
                    {
                        continue;
                    }
                }

                var phases = GetPhasesReversed(linkedDocument);
                ViewTagExtensions.UpdateLinkedElementEntries(settings, linkedDocument, linkInstance, options);
                // The inverse link transform moves element points into the linked document's
                // coordinates. The host document keeps the identity transform.
                var inverseLinkTransform = Autodesk.Revit.DB.Transform.Identity;
                if (linkInstance != null)
                {
                    inverseLinkTransform = linkInstance.GetTotalTransform().Inverse;
                }

                foreach (var element in remaining)
                {
                    var elementTransform = element.GetElementTransform(settings, linkedDocument, inverseLinkTransform);
                    var point = GetPointAtLevel(element, level, elementTransform);
                    // Elements with no point at the level stay in the remaining list, so a later
                    // document can still try them.
                    if (point == null)
                    {
                        continue;
                    }

                    var space = FindContainingSpace(element, linkedDocument, phases, options.Layout, point, settings);
                    if (space == null)
                    {
                        // An element with no space here is put in the unassigned list but stays in
                        // the remaining list. If a later document finds its space, the clean-up
                        // below removes it from the unassigned list.
                        groups[UnassignedKey].Add(element);
                        continue;
                    }

                    // LinkId is -1 for spaces in the host document, so a space in the host and a
                    // space in a link with equal ids still get different keys.
                    var hostKey = new ElementTagExport.ElementKey
                    {
                        HostId = RevitExtensions.ElementExtensions.GetIntegerId(space.Id),
                        LinkId = linkInstance != null ? RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id) : -1L
                    };
                    var samplePoints = new List<Geometry.Vector3D>
                    {
                        RevitExtensions.ElementConverters.XyzToPointData(RevitExtensions.PointTransforms.ProjectOntoPlane(point, plane))
                    };
                    if (settings.MaterialByElement.TryGetValue(ToIdPair(space, settings), out var bundle))
                    {
                        // RegionIndex is the first route whose outline contains the projected
                        // point. When no route matches, it stays at its default, so those elements
                        // share one group for the space.
                        for (var routeIndex = 0; routeIndex < bundle.Routes.Count; routeIndex++)
                        {
                            if (App.Geometry.GeometryExtensions3.ContainsAllVertices(bundle.Routes[routeIndex].Outline, samplePoints, true, 1E-06))
                            {
                                hostKey.RegionIndex = routeIndex;
                                break;
                            }
                        }
                    }

                    if (!groups.ContainsKey(hostKey))
                    {
                        groups[hostKey] = new List<Autodesk.Revit.DB.Element>();
                    }

                    groups[hostKey].Add(element);
                    assigned.Add(element);
                }

                // Only elements assigned in this document are removed. Unassigned ones carry on to
                // the next document.
                remaining = remaining.Except(assigned).ToList();
            }

            if (remaining.Any())
            {
                groups[UnassignedKey].AddRange(remaining);
            }

            if (groups.TryGetValue(UnassignedKey, out var unassigned))
            {
                var assignedElements = groups.Where(entry => entry.Key != UnassignedKey).SelectMany(entry => entry.Value).ToList();
                foreach (var assignedElement in assignedElements)
                {
                    // Elements are compared by id, so an element that is both unassigned in one
                    // document and assigned in another ends up only in its host group.
                    unassigned.RemoveAll(candidate => candidate.Id == assignedElement.Id);
                }
            }

            return groups.ToDictionary(entry => entry.Key, entry => entry.Value);
        }
        /// <summary>
        /// First holds the groups of two or more elements that share a host. Second holds
        /// unassigned elements plus any host group with a single member.
        /// </summary>
        public static App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>> PartitionElements(
            this List<Autodesk.Revit.DB.Element> elements, ElementTagExport.IExportSettings settings, App.Settings.ExportOptions options)
        {
            if (!elements.Any())
            {
                return new App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>>
                {
                    First = new List<List<Autodesk.Revit.DB.Element>>(),
                    Second = new List<Autodesk.Revit.DB.Element>()
                };
            }

            var groups = GroupByHost(elements, settings, options);
            // GroupByHost always seeds the unassigned key, so this branch is not reached from the
            // shown code.
            if (!groups.Any())
            {
                return new App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>>
                {
                    First = new List<List<Autodesk.Revit.DB.Element>>(),
                    Second = elements
                };
            }

            // The unassigned list is taken from the dictionary as is, so adding singles to it
            // below also changes the dictionary that GroupByHost returned.
            if (!groups.TryGetValue(UnassignedKey, out var singles))
            {
                singles = new List<Autodesk.Revit.DB.Element>();
            }

            var clusters = new List<List<Autodesk.Revit.DB.Element>>();
            foreach (var group in groups)
            {
                if (group.Key == UnassignedKey)
                {
                    continue;
                }

                if (group.Value.Count == 1)
                {
                    singles.Add(group.Value[0]);
                    continue;
                }

                clusters.Add(group.Value);
            }

            return new App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>>
            {
                First = clusters,
                Second = singles
            };
        }
}
}
