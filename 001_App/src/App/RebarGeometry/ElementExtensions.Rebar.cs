/*
 * Derives polylines for Revit elements and sorts elements into host-based or rule-based groups for
 * tag export. GetElementCurves picks a curve source by element kind (rebar layout, coarse-plan
 * brace primary line, framing driving curve or location curve) and stores each result in the
 * settings caches under ToIdPair, so later calls for the same element reuse it. GroupByHost visits
 * each document from GetAllLinkedDocuments. In each one it maps elements through
 * GetElementTransform, finds a containing space and region, and keys them by space, link and
 * region. PartitionElements and GroupRebarSets turn those groups into multi-element clusters and
 * leftover singles.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.RebarGeometry
{
    using Geometry = global::Geometry;
    using Routing = global::Routing;
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Picks the transform GroupByHost passes to GetPointAtLevel for the document being
        /// searched. A host element gets the inverse link transform. A linked element from that
        /// same document gets null. A linked element from another link with a known transform gets
        /// inverse times link transform. Otherwise it keeps Identity.
        /// </summary>
        public static Autodesk.Revit.DB.Transform GetElementTransform(
            this Autodesk.Revit.DB.Element element, ElementTagExport.IExportSettings settings, Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Transform inverseLinkTransform)
        {
            var elementDocument = element.Document;
            var transform = Autodesk.Revit.DB.Transform.Identity;
            if (elementDocument.IsLinked)
            {
                // Compared by file path, so a linked element whose path matches the searched
                // document gets no transform at all.
                if (elementDocument.PathName == document.PathName)
                {
                    transform = null;
                }
                else if (settings.TransformsByName.TryGetValue(elementDocument.PathName, out var linkTransform))
                {
                    transform = inverseLinkTransform * linkTransform;
                }
            }
            else
            {
                transform = inverseLinkTransform;
            }

            return transform;
        }


        /// <summary>
        /// The ViewStatesB lookup runs before the type switch, so any result stored there (null
        /// included) is returned without recomputing. Coarse-plan braces are cached in ViewStatesA
        /// instead and are checked only after a ViewStatesB miss.
        /// </summary>
        public static Geometry.Polyline GetElementCurves(this Autodesk.Revit.DB.Element element, ElementTagExport.IExportSettings settings)
        {
            var key = ToIdPair(element, settings);
            Geometry.Polyline result;
            if (settings.ViewStatesB.TryGetValue(key, out result))
            {
                return result;
            }

            switch (element)
            {
                case Autodesk.Revit.DB.Structure.Rebar rebar:
                    var rebarCurves = rebar.GetRebarCurves(settings);
                    settings.ViewStatesB[key] = rebarCurves;
                    return rebarCurves;
                case Autodesk.Revit.DB.FamilyInstance familyInstance:
                    var view = settings.Profile.View;
                    // Only plan views at Coarse detail use the brace primary line; sections, 3D
                    // views and finer plans fall through to the location or driving curve.
                    var isCoarsePlan = view is Autodesk.Revit.DB.ViewPlan && view.DetailLevel == Autodesk.Revit.DB.ViewDetailLevel.Coarse;
                    var isBrace = familyInstance != null && familyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Brace;
                    if (isBrace && isCoarsePlan)
                    {
                        if (settings.ViewStatesA.TryGetValue(key, out var cachedCurves))
                        {
                            return cachedCurves;
                        }

                        // GetPrimaryLine returns null when the location is not a straight Line,
                        // and the null is cached like any other result.
                        var primaryLine = familyInstance.GetPrimaryLine(settings);
                        var primaryCurves = primaryLine != null ? ToProfile(primaryLine) : null;
                        settings.ViewStatesA[key] = primaryCurves;
                        return primaryCurves;
                    }
                    else
                    {
                        var curve = (familyInstance.Location as Autodesk.Revit.DB.LocationCurve)?.Curve;
                        // For the category id held in StructuralFraming, a swept-profile instance
                        // uses the profile's driving curve instead of its location curve. Other
                        // swept instances keep the location curve.
                        if (familyInstance.HasSweptProfile())
                        {
                            var categoryId = RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id);
                            const long StructuralFraming = -2001320L;
                            if (categoryId == StructuralFraming)
                            {
                                curve = familyInstance.GetSweptProfile().GetDrivingCurve();
                            }
                        }

                        // Elements without a LocationCurve (point-located instances, for example)
                        // yield null rather than an empty polyline.
                        var curves = curve != null ? ToProfile(curve) : null;
                        settings.ViewStatesB[key] = curves;
                        return curves;
                    }
                default:
                    var locationCurve = (element.Location as Autodesk.Revit.DB.LocationCurve)?.Curve;
                    var defaultCurves = locationCurve != null ? ToProfile(locationCurve) : null;
                    settings.ViewStatesB[key] = defaultCurves;
                    return defaultCurves;
            }
        }

        /// <summary>
        /// A Single-layout bar returns its driving curves joined into chains at 1E-06, keeping only
        /// the first chain. A set returns one point per existing bar position joined into a
        /// simplified path. For example, five positions with one hidden give four points.
        /// </summary>
        public static Geometry.Polyline GetRebarCurves(this Autodesk.Revit.DB.Structure.Rebar rebar, ElementTagExport.IExportSettings settings)
        {
            Geometry.Polyline result = null;
            if (rebar.LayoutRule == Autodesk.Revit.DB.Structure.RebarLayoutRule.Single)
            {
                var accessor = rebar.GetShapeDrivenAccessor();
                // Only the first merged chain is returned, so driving curves that do not join
                // within 1E-06 lose every chain after the first.
                result = App.Geometry.GeometryExtensions.MergeChains(accessor.ComputeDrivingCurves().Select(curve => ToProfile(curve)).ToList(), 1E-06).FirstOrDefault();
            }
            else
            {
                var workPlane = settings.Profile.WorkPlane;
                // Positions where DoesBarExistAtPosition is false are skipped, so a set with only
                // one visible bar returns null like a single-position set.
                var positions = Enumerable.Range(0, rebar.NumberOfBarPositions).Where(position => rebar.DoesBarExistAtPosition(position)).ToList();
                if (positions.Count < 2)
                {
                    return null;
                }

                var points = new List<Geometry.Vector3D>();
                foreach (var position in positions)
                {
                    // Each bar's centerline is tessellated and flattened onto the view work plane
                    // before choosing its representative point, so all points lie in that plane.
                    var centerlineCurves = rebar.GetTransformedCenterlineCurves(true, true, true, Autodesk.Revit.DB.Structure.MultiplanarOption.IncludeAllMultiplanarCurves, position);
                    var barPoints = centerlineCurves.SelectMany(curve => curve.Tessellate())
                        .Select(point => RevitExtensions.ElementConverters.XyzToPointData(
                            RevitExtensions.PointTransforms.ProjectOntoPlane(point, RevitExtensions.ElementConverters.ToPlane(workPlane)))).ToList();
                    // A straight bar is represented by the midpoint of its fitted line (parameter
                    // 0.5). A bent bar falls through to the centroid of its tessellated points.
                    if (App.Geometry.GeometryExtensions3.IsSmooth(barPoints, 1E-06))
                    {
                        var fittedLine = App.Geometry.GeometryExtensions.FitLine(barPoints, 1E-06);
                        var midPoint = fittedLine != null ? App.Geometry.GeometryExtensions3.PointAt(fittedLine, 0.5) : null;
                        if (midPoint != null)
                        {
                            points.Add(midPoint);
                        }

                        // Skips the centroid step even when the fitted line or midpoint is null,
                        // so that bar contributes no point.
                        continue;
                    }

                    var centroid = App.Geometry.GeometryExtensions3.PointCentroid(barPoints);
                    if (centroid != null)
                    {
                        points.Add(centroid);
                    }
                }

                if (points.Count == 0)
                {
                    return null;
                }

                result = new Geometry.Polyline
                {
                    Corners = points
                };
                // The raw points follow bar position order, and SimplifyPath is applied to that
                // ordered path.
                result = Routing.GeometryExtensions.SimplifyPath(result);
            }

            return result;
        }

        /// <summary>
        /// Searches the instance's view geometry, including hidden objects, for lines drawn in a
        /// primary line style and parallel to the location line. It returns the longest match, or
        /// the location line itself when nothing matches.
        /// </summary>
        public static Autodesk.Revit.DB.Line GetPrimaryLine(this Autodesk.Revit.DB.FamilyInstance familyInstance, ElementTagExport.IExportSettings settings)
        {
            var locationLine = (familyInstance.Location as Autodesk.Revit.DB.LocationCurve)?.Curve as Autodesk.Revit.DB.Line;
            if (locationLine == null)
            {
                return null;
            }

            var options = new Autodesk.Revit.DB.Options
            {
                View = settings.Profile.View,
                IncludeNonVisibleObjects = true
            };
            var direction = locationLine.Direction;
            var candidates = new List<Autodesk.Revit.DB.Line>();
            // Only lines nested inside GeometryInstance objects are examined. Top-level solids or
            // curves in the geometry element are ignored.
            foreach (var geometryObject in familyInstance.get_Geometry(options))
            {
                if (!(geometryObject is Autodesk.Revit.DB.GeometryInstance instance))
                {
                    continue;
                }

                using (var enumerator = instance.GetInstanceGeometry().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (!(enumerator.Current is Autodesk.Revit.DB.Line line))
                        {
                            continue;
                        }

                        var styleId = line.GraphicsStyleId;
                        if (styleId == null && styleId == Autodesk.Revit.DB.ElementId.InvalidElementId)
                        {
                            continue;
                        }

                        // A line survives only if its graphics style resolves to a GraphicsStyle
                        // element that IsPrimaryLineStyle accepts.
                        if (!(familyInstance.Document.GetElement(styleId) is Autodesk.Revit.DB.GraphicsStyle style) || !IsPrimaryLineStyle(style))
                        {
                            continue;
                        }

                        // Angles are measured in the XY plane about BasisZ, and testing both the
                        // direction and its negation accepts lines drawn in either sense. For
                        // example, an antiparallel line gives about π for the first angle and
                        // about 0 for the second.
                        var angle = Math.Abs(line.Direction.AngleOnPlaneTo(direction, Autodesk.Revit.DB.XYZ.BasisZ));
                        var oppositeAngle = Math.Abs(line.Direction.AngleOnPlaneTo(-direction, Autodesk.Revit.DB.XYZ.BasisZ));
                        if (Math.Min(angle, oppositeAngle) <= 1E-06)
                        {
                            candidates.Add(line);
                        }
                    }
                }
            }

            if (!candidates.Any())
            {
                return locationLine;
            }

            // Among several parallel primary lines, the longest one is chosen.
            return candidates.OrderByDescending(candidate => candidate.Length).First();
        }
        /// <summary>
        /// Returns a segment only when the element's polyline has exactly two corners, taking the
        /// first entry ToPeriods produces from it. Bent or multi-point paths return null.
        /// </summary>
        public static Geometry.LineSegment GetBoundaryPoint(this Autodesk.Revit.DB.Element element, ElementTagExport.IExportSettings settings)
        {
            var curves = GetElementCurves(element, settings);
            if (curves == null || curves.Corners.Count != 2)
            {
                return null;
            }
            else
            {
                return App.Geometry.GeometryExtensions3.ToPeriods(curves).FirstOrDefault();
            }
        }

        /// <summary>
        /// Splits each group into sub-groups by rule and clusters them by position. It returns
        /// clusters in First and one-element sub-groups in Second. The settings, clustering
        /// tolerance and category of a group are all taken from its first element.
        /// </summary>
        public static App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>> GroupRebarSets(
            this List<List<Autodesk.Revit.DB.Element>> groups, ElementTagExport.IExportSettings settings, App.Settings.ExportOptions options,
            Dictionary<Autodesk.Revit.DB.Element, App.Settings.SettingsBase> settingsByElement)
        {
            var singles = new List<Autodesk.Revit.DB.Element>();
            var clusters = new List<List<Autodesk.Revit.DB.Element>>();
            var ductTerminalCategoryId = Autodesk.Revit.DB.Category.GetCategory(settings.Document, Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal).Id;
            foreach (var group in groups)
            {
                if (!group.Any())
                {
                    continue;
                }

                // A group whose first element has no entry in settingsByElement is dropped
                // entirely; none of its elements reach either result list.
                if (!settingsByElement.TryGetValue(group.First(), out var elementSettings))
                {
                    continue;
                }

                var tolerance = GetSourceKey(elementSettings).Clustering.Tolerance;
                var categoryId = group.First().Category.Id;
                var namedOptions = elementSettings as App.Settings.NamedOptions;
                // Id grouping applies only to the duct terminal category with enabled
                // NamedOptions. Elements stay together only when they share an Id integer, so any
                // element with a unique id forms its own sub-group and goes to singles.
                var groupById = categoryId == ductTerminalCategoryId && namedOptions != null && namedOptions.IsEnabled;
                var subGroups = new List<List<Autodesk.Revit.DB.Element>>();
                if (groupById)
                {
                    subGroups = group.GroupBy(element => element.Id.IntegerValue).Select(x => x.ToList()).ToList();
                }
                else if (namedOptions?.Description5 != null)
                {
                    // Otherwise, when Description5 is set, elements are bucketed by the text
                    // FormatTemplate produces for them. Elements with equal text are clustered
                    // together.
                    subGroups = group.GroupBy(element => global::RevitHelpers.RevitExtensions2.FormatTemplate(element, namedOptions.Description5)).Select(x => x.ToList()).ToList();
                }

                if (subGroups.Any())
                {
                    foreach (var subGroup in subGroups)
                    {
                        // A one-element sub-group skips ClusterByPosition and goes straight to
                        // singles.
                        if (subGroup.Count == 1)
                        {
                            singles.Add(subGroup[0]);
                            continue;
                        }

                        var subClusters = ClusterByPosition(subGroup, settings, options, tolerance, true);
                        clusters.AddRange(subClusters);
                    }
                }
                else
                {
                    // Without an id or template rule, the whole group is clustered by position.
                    // Here even a single element goes through ClusterByPosition.
                    clusters.AddRange(ClusterByPosition(group, settings, options, tolerance, true));
                }
            }

            return new App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>>
            {
                First = clusters,
                Second = singles
            };
        }
        /// <summary>
        /// Assigns each element to the first searched document in which FindContainingSpace finds a
        /// space for its level point. The key combines space id, link instance id (-1 for the host)
        /// and route region index. Elements never placed are collected under UnassignedKey, which
        /// is always present in the result.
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
            // When no entry exists for -1, visibleLinkIds is null. The `?.Contains(...) == false`
            // test is then false, so no link is hidden by this filter.
            settings.Profile.VisibleLinkIds.TryGetValue(-1L, out var visibleLinkIds);
            foreach (var linkedDocument in GetAllLinkedDocuments(document))
            {
                settings.LinksByName.TryGetValue(linkedDocument.PathName, out var linkInstance);
                // A linked document is searched only if a link instance is registered for its
                // path. The host document is searched with Identity as its inverse transform.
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
                // Linked element entries for this document are refreshed before any element in it
                // is tested.
                ViewTagExtensions.UpdateLinkedElementEntries(settings, linkedDocument, linkInstance, options);
                var inverseLinkTransform = Autodesk.Revit.DB.Transform.Identity;
                if (linkInstance != null)
                {
                    inverseLinkTransform = linkInstance.GetTotalTransform().Inverse;
                }

                foreach (var element in remaining)
                {
                    var elementTransform = element.GetElementTransform(settings, linkedDocument, inverseLinkTransform);
                    var point = GetPointAtLevel(element, level, elementTransform);
                    // An element with no point here stays in remaining and is retried in the next
                    // document.
                    if (point == null)
                    {
                        continue;
                    }

                    var space = FindContainingSpace(element, linkedDocument, phases, options.Layout, point, settings);
                    if (space == null)
                    {
                        // A failed space lookup can repeat in several documents, so the Contains
                        // check keeps one copy in the unassigned list.
                        if (!groups[UnassignedKey].Contains(element))
                        {
                            groups[UnassignedKey].Add(element);
                        }

                        continue;
                    }

                    var hostKey = new ElementTagExport.ElementKey
                    {
                        HostId = RevitExtensions.ElementExtensions.GetIntegerId(space.Id),
                        LinkId = linkInstance != null ? RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id) : -1L
                    };
                    var samplePoints = new List<Geometry.Vector3D>
                    {
                        RevitExtensions.ElementConverters.XyzToPointData(RevitExtensions.PointTransforms.ProjectOntoPlane(point, plane))
                    };
                    // RegionIndex is set to the first route whose outline contains the projected
                    // point. If no bundle is cached for the space, or no outline matches, the key
                    // is left without setting RegionIndex.
                    if (settings.MaterialByElement.TryGetValue(ToIdPair(space, settings), out var bundle))
                    {
                        for (var routeIndex = 0; routeIndex < bundle.Routes.Count; routeIndex++)
                        {
                            if (App.Geometry.GeometryExtensions3.IsWithinRegion(bundle.Routes[routeIndex].Outline, samplePoints, true, 1E-06))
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

                // Removing assigned elements after each document makes the first containing
                // document win. Later links never reassign an element.
                remaining = remaining.Except(assigned).ToList();
            }

            if (remaining.Any())
            {
                // Elements that never produced a point or space are added here, again without
                // duplicates.
                groups[UnassignedKey].AddRange(remaining.Where(element => !groups[UnassignedKey].Contains(element)).ToList());
            }

            if (groups.TryGetValue(UnassignedKey, out var unassigned))
            {
                var assignedElements = groups.Where(entry => entry.Key != UnassignedKey).SelectMany(entry => entry.Value).ToList();
                foreach (var assignedElement in assignedElements)
                {
                    // Removal is by Id, which clears elements that were marked unassigned in an
                    // earlier document pass but placed in a later one.
                    unassigned.RemoveAll(candidate => candidate.Id == assignedElement.Id);
                }
            }

            // A new dictionary is returned, but its lists are the same instances built above.
            return groups.ToDictionary(entry => entry.Key, entry => entry.Value);
        }
        /// <summary>
        /// Splits elements by host. Host groups of two or more become clusters; one-element host
        /// groups and all unassigned elements become singles. For example, hosts with 3 and 1
        /// elements plus 2 unassigned give one cluster and three singles.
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
            if (!groups.Any())
            {
                return new App.Contracts3.PairHolder<List<List<Autodesk.Revit.DB.Element>>, List<Autodesk.Revit.DB.Element>>
                {
                    First = new List<List<Autodesk.Revit.DB.Element>>(),
                    Second = elements
                };
            }

            // singles is the unassigned list taken from the dictionary, so adding to it also grows
            // that list in the groups dictionary.
            if (!groups.TryGetValue(UnassignedKey, out var singles))
            {
                singles = new List<Autodesk.Revit.DB.Element>();
            }

            var clusters = new List<List<Autodesk.Revit.DB.Element>>();
            foreach (var group in groups)
            {
                // The unassigned bucket is never treated as a cluster, whatever its size.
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
