/*
 * Collects, filters and shapes annotation data for an export of the active view. GatherTagSources
 * walks the host document and each linked document it is given, keeping elements that match an
 * enabled category section, are not hidden, pass the spatial checks and lie within the profile
 * faces. It then groups those elements by the settings rule they match. ExportElementGeometry runs
 * a custom exporter over the active view to produce per-element records.
 * BuildIndependentTagEntries, BuildSpatialTagEntries and BuildTextNoteEntries add leader segments,
 * shared shape settings and a closed Target outline to those records. GetTaggableElements and
 * BuildTagGroups pair tags with their hosts and warning groups with input settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit;
using App.Settings;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using App.Geometry;
using Diagram.Model;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;
using LineSegment = Geometry.LineSegment;



namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Concatenates five of the change lists in a fixed order: outputs, warnings, errors,
        /// notes, then tags. Inputs are not included. No de-duplication is done, so a group held in
        /// two lists appears twice in the result.
        /// </summary>
        public static List<ElementGroup> CollectAllTags(this ChangeSets changeSets)
        {
            return
            changeSets.Outputs.
            Concat(changeSets.Warnings).
            Concat(changeSets.Errors).
            Concat(changeSets.Notes).
            Concat(changeSets.Tags).ToList();
        }

        /// <summary>
        /// Keeps only entries whose origin matches the given document. When the document is a link,
        /// it keeps entries that have a link instance; when it is the host, it keeps entries
        /// without one. For each kept entry, the linked element id is used, falling back to the
        /// host element id.
        /// </summary>
        public static List<ElementId> GetLinkedHostIds(this List<LinkElementId> linkElementIds, Document document)
        {
            List<ElementId> result =
            new List<ElementId>();
            foreach (
            LinkElementId linkElementId in
            linkElementIds)
            {
                // An entry counts as coming from a link only when its link instance id is non-null
                // and not -1.
                bool isFromLink =
                linkElementId.LinkInstanceId != null &&
                -1 != RevitExtensions.ElementExtensions.GetIntegerId(linkElementId.LinkInstanceId);
                // Entries of the other origin are skipped. For example, a host-side entry is
                // ignored while a linked document is being walked, and a link-side entry while the
                // host is walked.
                if ((document.IsLinked && !isFromLink) ||
                (!document.IsLinked && isFromLink))
                {
                    continue;
                }
                ElementId elementId =
                linkElementId.LinkedElementId;
                // A null or -1 linked id means the entry refers to a host element. For example,
                // LinkedElementId -1 with HostElementId 42 yields 42.
                if (null == elementId ||
                -1 == RevitExtensions.ElementExtensions.GetIntegerId(elementId))
                    elementId = linkElementId.HostElementId;
                result.Add(elementId);
            }
            return result;
        }


        /// <summary>
        /// The ids and the optional per-element offsets and shared settings go to the export
        /// context, which collects geometry while the exporter runs. BuildElementResults then turns
        /// what it gathered into records keyed by element id. Elements the exporter never reaches
        /// get no record.
        /// </summary>
        public static Dictionary<ElementId, ElementRecord> ExportElementGeometry(this List<ElementId> elementIds, IExportSettings exportSettings, Dictionary<ElementId, double> startOffsets = null, Dictionary<ElementId, double> endOffsets = null, Dictionary<ElementId, List<ISharedSettings>> sharedSettings = null)
        {
            Document document =
            exportSettings.Profile.ActiveView.Document;
            PlanExportContext context =
            new PlanExportContext(elementIds, exportSettings, startOffsets, endOffsets, sharedSettings);
            // Annotation objects are included so that tags and text reach the context, while
            // pattern lines are left out. ShouldStopOnError ends the export at the first error.
            CustomExporter exporter =
            new CustomExporter(document, context)
            {
                ShouldStopOnError = true,
                IncludeGeometricObjects = true,
                Export2DIncludingAnnotationObjects = true,
                Export2DGeometricObjectsIncludingPatternLines = false
            };
            // Only the active view is exported, so elements not drawn in it produce no geometry.
            exporter.Export(new List<ElementId>() { exportSettings.Profile.ActiveView.Id });
            Dictionary<ElementId, ElementRecord> results =
            context.BuildElementResults();
            return results;
        }
        /// <summary>
        /// Finds tag-like elements in the active view that reference known hosts. The tag category
        /// comes from the detail's ExpiryTicks and the host category from MaxAgeTicks, both cast to
        /// BuiltInCategory.
        /// </summary>
        public static List<Element> GetTaggableElements(this SettingsBase settings, IExportSettings exportSettings, List<ElementKey2> hostKeys)
        {
            Document document = exportSettings.Document;
            ProjectSettings detail =
            settings.Detail;
            BuiltInCategory tagCategory =
            (BuiltInCategory)detail.ExpiryTicks;
            BuiltInCategory hostCategory =
            (BuiltInCategory)detail.MaxAgeTicks;
            ElementFilter filter =
            null;
            List<ElementId> viewHostIds = null;
            // For framing host categories, only the tag category is collected and no view-host
            // check is made. Otherwise, the host ids visible in the view are gathered first, and a
            // second fixed category is collected alongside the tag category.
            if (CategoryPresets.FramingCategories.Contains(hostCategory))
            {
                filter =
                new ElementCategoryFilter(tagCategory);
            }
            else
            {
                viewHostIds =
                new FilteredElementCollector(document, exportSettings.Profile.ActiveView.Id).
                WhereElementIsNotElementType().
                WherePasses(new ElementCategoryFilter(hostCategory)).ToElementIds().ToList();
                filter =
                new LogicalOrFilter(
                new List<ElementFilter>()
                {
                    new ElementCategoryFilter(tagCategory),
                    new ElementCategoryFilter((BuiltInCategory)(-2005022))
                });
            }
            // Candidates are instances, not types, taken from the active view only.
            List<Element> candidates =
            new FilteredElementCollector(document, exportSettings.Profile.ActiveView.Id).
            WhereElementIsNotElementType().
            WherePasses(filter).ToList();
            List<Element> result = new
            List<Element>();
            foreach (Element element in candidates)
            {
                // A null result from GetTaggedHostRefs is treated like an empty one, and the
                // element is dropped.
                List<ElementKey2> keys =
                GetTaggedHostRefs(element)?.ToList();
                if (keys == null || !keys.Any())
                {
                    continue;
                }
                // A null hostKeys accepts every candidate. Otherwise, at least one of the
                // element's host keys must appear in hostKeys.
                if (null != hostKeys &&
                !hostKeys.Intersect(keys).Any())
                {
                    continue;
                }
                // This check applies only on the non-framing path, and only to IndependentTag. The
                // tag is kept only if every local element it tags is among the host ids found in
                // the view. A single host outside the view drops the tag.
                if (null != viewHostIds &&
                element is IndependentTag tag)
                {
                    if (!GetTaggedLocalElementIds(tag).All(
                    id => viewHostIds.Contains(id)))
                    {
                        continue;
                    }
                }
                result.Add(element);
            }
            return result;
        }
        public static List<TagGroup> BuildTagGroups(this ChangeSets changeSets, IExportSettings exportSettings)
        {
            // The scope carries the export settings, and its ToRecord converts elements to records
            // below.
            ElementRecordMapScope recordScope = new ElementRecordMapScope();
            recordScope.Context = exportSettings;
            List<ElementGroup> inputs =
            changeSets.Inputs;
            Dictionary<Element, SettingsBase> settingsByElement =
            new Dictionary<Element, SettingsBase>();
            // Maps each input element to its group's settings. If an element sits in several input
            // groups, the last group's settings win.
            foreach (ElementGroup group in inputs)
            {
                foreach (Element element in
                group.Elements)
                {
                    settingsByElement[element] =
                    group.Settings;
                }
            }
            List<TagGroup> result =
            new List<TagGroup>();
            // Only warning groups become tag groups. Each group's elements are converted to
            // records, and every entry in the options that intersects them is collected.
            foreach (ElementGroup group in
            changeSets.Warnings)
            {
                HandleGroup handles = new HandleGroup();
                List<Element> elements =
                group.Elements;
                handles.Records =
                elements.Select(recordScope.ToRecord).ToArray();
                List<ElementRecord> records =
                recordScope.Context.Options.Entries.Where(
                handles.IntersectsRecords).ToList();
                // Settings are looked up by the group's first element only. A group whose first
                // element is not in any input group is skipped, and an empty group would fail on
                // elements[0].
                if (!settingsByElement.TryGetValue(elements[0], out SettingsBase settings))
                {
                    continue;
                }
                // Every matched entry gets the group's record count as Priority and the group's
                // records as a set. For example, a group of 3 elements gives Priority 3. An entry
                // matched by several groups keeps the values of the last one.
                foreach (ElementRecord record in records)
                {
                    record.Priority = handles.Records.Count();
                    record.ReferencedElements = handles.Records.ToHashSet();
                }
                result.Add(
                new TagGroup()
                {
                    Records = records,
                    Settings = settings
                });
            }
            return result;
        }

        public static List<ElementRecord> BuildIndependentTagEntries(this Document document, TagLists tagLists, Dictionary<ElementId, ElementRecord> records, IExportSettings exportSettings, Dictionary<ElementKey2, ISharedSettings> sharedSettings)
        {
            List<ElementRecord> result =
            new List<ElementRecord>();
            foreach (
            IndependentTag tag in
            tagLists.IndependentTags)
            {
                // Only tags that already have an exported record are processed, so this must run
                // after ExportElementGeometry has filled records.
                if (!records.TryGetValue(tag.Id, out ElementRecord record))
                {
                    continue;
                }
                List<ElementKey2> keys =
                GetTaggedHostRefs(tag);
                if (!keys.Any())
                {
                    continue;
                }
                // Shapes is replaced, not appended to. It holds the shared settings of each host
                // key that has an entry, in host-key order; keys with no entry are skipped.
                record.Shapes =
                keys.Where(key => sharedSettings.ContainsKey(key)).
                Select(key => sharedSettings[key]).ToList();
                // Tags without a leader are returned with their Target left as it was.
                if (!tag.HasLeader)
                {
                    result.Add(record);
                    continue;
                }
                // Leader routing fills record.Connections. Those segments are then closed into the
                // Target outline, so the order of these two calls matters.
                ViewTagExtensions.ApplyLeaderRouting(record, tag, exportSettings, document);
                record.Target =
                GeometryExtensions.ToClosedPolyline(record.Connections);
                result.Add(record);
            }
            return result;
        }
        public static List<ElementRecord> BuildSpatialTagEntries(this Document document, TagLists tagLists, Dictionary<ElementId, ElementRecord> records, IExportSettings exportSettings, Dictionary<ElementKey2, ISharedSettings> sharedSettings)
        {
            List<ElementRecord> result =
            new List<ElementRecord>();
            Pose viewPose =
            exportSettings.Profile.ViewPose;
            // Room tags and space tags are handled alike through their common SpatialElementTag
            // base.
            List<SpatialElementTag> tags =
            tagLists.RoomTags.Cast<SpatialElementTag>().
            Concat(tagLists.SpaceTags).ToList();
            foreach (SpatialElementTag tag in tags)
            {
                if (!records.TryGetValue(tag.Id, out ElementRecord record))
                {
                    continue;
                }
                if (tag.HasLeader)
                {
                    // Leader points are projected onto the view plane so that every segment lies
                    // in it.
                    Vector3D leaderEnd =
                    GeometryExtensions2.ProjectPointOntoPlane(
                    ElementConverters.XyzToPointData(tag.LeaderEnd), viewPose);
                    // The leader starts at the record's Bounds, or at Parent2 when Bounds is null.
                    Vector3D leaderStart =
                    record.Bounds ?? record.Parent2;
                    leaderStart =
                    GeometryExtensions2.ProjectPointOntoPlane(leaderStart, viewPose);
                    // With an elbow, two segments run start to elbow to end; without one, a single
                    // segment runs from start to end.
                    if (tag.HasElbow)
                    {
                        Vector3D elbow =
                        GeometryExtensions2.ProjectPointOntoPlane(
                        ElementConverters.XyzToPointData(tag.LeaderElbow), viewPose);
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = leaderStart,
                            Second = elbow
                        });
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = elbow,
                            Second = leaderEnd
                        });
                    }
                    else
                    {
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = leaderStart,
                            Second = leaderEnd
                        });
                    }
                }
                // Only the first host reference is used. A tag with none is dropped even though
                // leader segments may already have been added to its record.
                ElementKey2 hostKey =
                GetTaggedHostRefs((Element)tag).FirstOrDefault();
                if (hostKey == null)
                {
                    continue;
                }
                // Unlike independent tags, the shared settings are appended to any Shapes the
                // record already holds.
                if (sharedSettings.TryGetValue(hostKey, out ISharedSettings shared))
                {
                    record.Shapes.Add(shared);
                }
                // Target is rebuilt from all Connections, including any the record carried before
                // this method.
                record.Target =
                GeometryExtensions.ToClosedPolyline(record.Connections);
                result.Add(record);
            }
            return result;
        }
        /// <summary>
        /// Builds a new record for each text note from its own geometry, without using exported
        /// records.
        /// </summary>
        public static List<ElementRecord> BuildTextNoteEntries(this Document document, TagLists tagLists, ViewExportContext viewContext)
        {
            List<ElementRecord> result =
            new List<ElementRecord>();
            foreach (TextNote note in
            tagLists.TextNotes)
            {
                Vector3D origin =
                ElementConverters.XyzToPointData(note.Coord);
                // Base and up directions are projected onto the view plane and normalized, so the
                // box corners lie in that plane with unit axes.
                Vector3 baseDirection =
                GeometryExtensions2.Normalize(
                GeometryExtensions2.ProjectVectorOntoPlane(
                ElementConverters.ToVectorData(note.BaseDirection), viewContext.ViewPose));
                Vector3 upDirection =
                GeometryExtensions2.Normalize(
                GeometryExtensions2.ProjectVectorOntoPlane(
                ElementConverters.ToVectorData(note.UpDirection), viewContext.ViewPose));
                // Width and height are converted with ConvertToInternal and multiplied by the view
                // scale. For example, a converted width of 0.1 at scale 50 becomes 5.
                double width =
                ElementConverters.ConvertToInternal(note.Width, SpecTypeId.Length) *
                viewContext.Scale;
                double height =
                ElementConverters.ConvertToInternal(note.Height, SpecTypeId.Length) *
                viewContext.Scale;
                // Corners are placed around the origin according to the note's horizontal and
                // vertical alignment.
                List<Vector3D> corners =
                GetTextBoundsPoints(baseDirection, upDirection, width, height, origin,
                note.HorizontalAlignment, note.VerticalAlignment);
                // Notes whose corners give no bounds are skipped and get no record.
                BoundingBox bounds =
                GeometryExtensions3.BoundsOfBoxes(corners);
                if (bounds == null)
                {
                    continue;
                }
                // StartOffset and EndOffset hold the scaled width and height, LevelId holds the
                // note id, and Pivot holds the bounds. The only child is the corner polyline
                // closed with a 1E-6 tolerance.
                ElementRecord record =
                new ElementRecord()
                {
                    StartOffset = width,
                    LevelId = note.Id,
                    EndOffset = height,
                    Parent2 = origin,
                    Pivot = bounds,
                    Children = new List<Polyline>()
                    {
                        GeometryExtensions2.CloseLoop(
                        new Polyline()
                        {
                            Corners =
                            corners
                        }, 1E-6)
                    }
                };
                // All leaders of a note add their segments to the same Connections list, so Target
                // covers every leader.
                foreach (Leader leader in
                note.GetLeaders())
                {
                    Vector3D end =
                    GeometryExtensions2.ProjectPointOntoPlane(
                    ElementConverters.XyzToPointData(leader.End), viewContext.ViewPose);
                    Vector3D anchor =
                    GeometryExtensions2.ProjectPointOntoPlane(
                    ElementConverters.XyzToPointData(leader.Anchor), viewContext.ViewPose);
                    Vector3D elbow = null;
                    // An elbow that coincides with the anchor is treated as no elbow. This gives
                    // one straight segment from anchor to end instead of a zero-length first
                    // segment.
                    if (!leader.Elbow.IsAlmostEqualTo(leader.Anchor))
                    {
                        elbow =
                        GeometryExtensions2.ProjectPointOntoPlane(
                        ElementConverters.XyzToPointData(leader.Elbow), viewContext.ViewPose);
                    }
                    if (elbow != null)
                    {
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = anchor,
                            Second = elbow
                        });
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = elbow,
                            Second = end
                        });
                    }
                    else
                    {
                        record.Connections.Add(
                        new LineSegment()
                        {
                            First = anchor,
                            Second = end
                        });
                    }
                }
                record.Target =
                GeometryExtensions.ToClosedPolyline(record.Connections);
                result.Add(record);
            }
            return result;
        }
        public static bool IsValidSpatialElement(this SpatialElement spatialElement, Transform linkTransform, IExportSettings exportSettings, int excludedCategoryId, ElementId phaseId)
        {
            // Areas are always rejected.
            if (spatialElement is Area) return false;
            // With PlacedOnly set, any spatial status other than 0 rejects the element.
            if (exportSettings.Profile.PlacedOnly)
            {
                if (0 != (int)RevitExtensions.ElementExtensions.GetSpatialStatus(spatialElement))
                    return false;
            }
            // A missing phase parameter yields null, which is rejected unless phaseId is also
            // null.
            if (spatialElement.get_Parameter((BuiltInParameter)(-1012113))?.AsElementId() !=
            phaseId)
            {
                return false;
            }
            // Linked elements have further checks: a link transform must exist, the category must
            // differ from excludedCategoryId, and IntersectsSpace must pass with that transform.
            // Host elements skip all three.
            if (spatialElement.Document.IsLinked)
            {
                if (null == linkTransform)
                {
                    return false;
                }
                if (RevitExtensions.ElementExtensions.GetIntegerId(spatialElement.Category.Id) == excludedCategoryId)
                {
                    return false;
                }
                if (!IntersectsSpace(spatialElement, linkTransform,
                exportSettings.Profile))
                {
                    return false;
                }
            }
            return true;
        }
        public static LogicalOrFilter BuildCategoryFilter(this IExportSettings exportSettings, ExportOptions options)
        {
            // The builder carries the export settings so that GetCategoryKey can map the primary
            // categories to numeric keys.
            CategoryFilterBuilder2 builder = new CategoryFilterBuilder2();
            builder.Context = exportSettings;
            List<long> categoryKeys =
            GetPrimaryCategories(builder.Context).
            Select(builder.GetCategoryKey).ToList();
            List<ElementFilter> filters =
            new List<ElementFilter>();
            // Disabled sections are skipped. An enabled section adds a filter only when its
            // MaxAgeTicks key is among the primary category keys.
            foreach (SettingsBase section in
            options.Sections)
            {
                if (false ==
                section.Detail.IsEnabled)
                {
                    continue;
                }
                long categoryKey =
                section.Detail.MaxAgeTicks;
                if (categoryKeys.Contains(categoryKey))
                    filters.Add(
                    new ElementCategoryFilter(
                    ElementConverters.ToElementId(categoryKey)));
            }
            // Returns null when no section matches, which callers test for instead of expecting an
            // empty filter.
            if (!filters.Any()) return null;
            return new LogicalOrFilter(filters);
        }

        public static List<ElementGroup> GatherTagSources(this IExportSettings exportSettings, TagLists tagLists, List<ElementKey2> hostKeys, ExportOptions options)
        {
            ElementKeyHolder holder = new ElementKeyHolder();
            holder.Context = exportSettings;
            LogicalOrFilter categoryFilter =
            BuildCategoryFilter(holder.Context, options);
            // With no category filter, nothing can match, so an empty result is returned before
            // any document is visited.
            if (categoryFilter == null) return new List<ElementGroup>();
            Document document =
            holder.Context.Document;
            // An empty hostKeys list behaves like null, and all elements of each document are
            // collected.
            bool filterByHosts =
            null != hostKeys &&
            hostKeys.Any();
            // Ids stored under key -1 are taken as the link instances allowed below.
            List<long> visibleLinkIds =
            holder.Context.Profile.ElementLinks[-1L];
            // Link ids from the tag lists are resolved per document further down into ids to skip.
            List<LinkElementId> excludedLinkIds =
            ToLinkElementIds(holder.Context, tagLists);
            int spaceCategoryId =
            (int)BuiltInCategory.OST_MEPSpaces;
            Dictionary<SettingsBase, List<Element>> elementsBySettings =
            new Dictionary<SettingsBase, List<Element>>();
            foreach (Document sourceDocument in
            GetLinkedDocumentsInView(document, holder.Context).ToList())
            {
                LinkScope scope = new LinkScope();
                scope.Holder = holder;
                scope.Document = sourceDocument;
                // Linked documents are skipped entirely when the options are not visible.
                if (true == scope.Document.IsLinked &&
                false == options.IsVisible)
                {
                    continue;
                }
                RevitLinkInstance linkInstance = null;
                // A linked document is matched to its instance by path name; a document with no
                // matching instance is skipped.
                if (true == scope.Document.IsLinked &&
                !scope.Holder.Context.LinksByName.TryGetValue(scope.Document.PathName, out linkInstance))
                {
                    continue;
                }
                // Links whose instance is no longer valid, or whose id is not in the allowed list,
                // are skipped. The host document has no instance and passes.
                if (null != linkInstance &&
                (!linkInstance.IsValidObject || !visibleLinkIds.Contains(RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id))))
                {
                    continue;
                }
                // With host keys, collection is limited to the ids belonging to this document. If
                // none belong here, the document is skipped.
                FilteredElementCollector collector = null;
                // With host keys, collection is limited to the ids belonging to this document. If
                // none belong here, the document is skipped.
                if (filterByHosts)
                {
                    List<ElementId> hostIds =
                    hostKeys.
                    Where(scope.MatchesContextKey).
                    Select(DelegateCache.Instance.BoxedIdOf).ToList();
                    if (hostIds.Any())
                        collector = new FilteredElementCollector(scope.Document, hostIds);
                    else
                        continue;
                }
                else
                {
                    collector = new FilteredElementCollector(scope.Document);
                }
                collector =
                collector.WherePasses(categoryFilter).WhereElementIsNotElementType();
                // The host document gets a null transform and matrix, so its bounds are used
                // untransformed.
                Transform linkTransform =
                linkInstance?.GetTotalTransform();
                Matrix4x4 linkMatrix =
                null != linkTransform ?
                ElementConverters.ToMatrixData(linkTransform) : null;
                // Ids resolved for this document's side of the link are excluded from collection.
                List<ElementId> hiddenIds =
                GetLinkedHostIds(excludedLinkIds, scope.Document);
                // The phase is resolved per document, so linked elements are compared against the
                // phase that applies through their link.
                ElementId phaseId =
                GetLinkedPhaseId(scope.Document, linkInstance, scope.Holder.Context.Profile.ActiveView);
                foreach (Element element in collector)
                {
                    TagBounds tagBounds = new TagBounds();
                    if (hiddenIds.Contains(element.Id))
                    {
                        continue;
                    }
                    // The MEP spaces category is passed as the excluded category, so linked spaces
                    // fail here while host spaces do not.
                    if (element is SpatialElement spatialElement &&
                    !IsValidSpatialElement(spatialElement, linkTransform,
                    scope.Holder.Context, spaceCategoryId, phaseId))
                    {
                        continue;
                    }
                    // Elements that match no settings rule are dropped.
                    SettingsBase elementSettings =
                    GetMatchedRule(scope.Holder.Context, element);
                    if (elementSettings == null)
                    {
                        continue;
                    }
                    View view = scope.Holder.Context.Profile.ActiveView;
                    // Bounds are taken in the active view; elements without bounds there are
                    // skipped.
                    tagBounds.Point =
                    ElementConverters.ToBoundsData(element.get_BoundingBox(view));
                    if (tagBounds.Point == null)
                    {
                        continue;
                    }
                    // For linked elements, both corners are moved into host coordinates and
                    // rebuilt into a box. Under a rotated link, the transformed min can exceed the
                    // transformed max on some axis.
                    if (linkMatrix != null)
                    {
                        Vector3D min =
                        GeometryExtensions2.TransformPoint(tagBounds.Point.Min, linkMatrix);
                        Vector3D max =
                        GeometryExtensions2.TransformPoint(tagBounds.Point.Max, linkMatrix);
                        tagBounds.Point =
                        GeometryExtensions3.BoundsOfBoxes(new List<Vector3D>() { min, max });
                    }
                    tagBounds.Tolerance =
                    1E-6;
                    if (view is ViewSection)
                    {
                        tagBounds.Tolerance =
                        1E-6;
                    }
                    // An element is dropped only when it lies beyond tolerance of every profile
                    // face. With no faces, All returns true and every element is dropped.
                    if (scope.Holder.Context.Profile.Faces.All(tagBounds.IsBeyondTolerance))
                    {
                        continue;
                    }
                    // Elements are grouped under the settings object they matched. Those buckets
                    // are then turned into the returned group list.
                    PathExtensions.AddToListDictionary(
                    elementsBySettings, elementSettings, element);
                }
            }
            return ToGroupList(elementsBySettings);
        }
    }
}
