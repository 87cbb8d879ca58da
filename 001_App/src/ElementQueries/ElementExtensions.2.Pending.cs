// Members of ElementExtensions.2.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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
        /// Collects taggable elements from the host document and every linked document in the view,
        /// and groups them by the settings that apply to each. Returns an empty list when no
        /// enabled section matches a primary category.
        /// </summary>
        public static List<ElementGroup> GatherTagSources(this IExportSettings exportSettings, TagLists tagLists, List<ElementKey2> hostKeys, ExportOptions options)
        {
            ElementKeyHolder holder = new ElementKeyHolder();
            holder.Context = exportSettings;
            LogicalOrFilter categoryFilter =
            BuildCategoryFilter(holder.Context, options);
            if (categoryFilter == null) return new List<ElementGroup>();
            Document document =
            holder.Context.Document;
            bool filterByHosts =
            null != hostKeys &&
            hostKeys.Any();
            // The list stored under key -1 in ElementLinks is read as the set of link instance ids
            // visible in this view. An absent key throws.
            List<long> visibleLinkIds =
            holder.Context.Profile.ElementLinks[-1L];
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
                // Linked documents are skipped entirely when the options are not marked visible.
                if (true == scope.Document.IsLinked &&
                false == options.IsVisible)
                {
                    continue;
                }
                RevitLinkInstance linkInstance = null;
                // A linked document is matched to its instance by path name; a link with no
                // matching instance is skipped.
                if (true == scope.Document.IsLinked &&
                !scope.Holder.Context.LinksByName.TryGetValue(scope.Document.PathName, out linkInstance))
                {
                    continue;
                }
                if (null != linkInstance &&
                (!linkInstance.IsValidObject || !visibleLinkIds.Contains(RevitExtensions.ElementExtensions.GetIntegerId(linkInstance.Id))))
                {
                    continue;
                }
                FilteredElementCollector collector = null;
                // With host keys, collection is limited to the ids belonging to this document. If
                // none belong here, the whole document is collected.
                if (filterByHosts)
                {
                    List<ElementId> hostIds =
                    hostKeys.
                    Where(scope.MatchesContextKey).
                    Select(DelegateCache.Instance.BoxedIdOf).ToList();
                    if (hostIds.Any())
                        collector = new FilteredElementCollector(scope.Document, hostIds);
                    else
                        collector = new FilteredElementCollector(scope.Document);
                }
                else
                {
                    collector = new FilteredElementCollector(scope.Document);
                }
                collector =
                collector.WherePasses(categoryFilter).WhereElementIsNotElementType();
                Transform linkTransform =
                linkInstance?.GetTotalTransform();
                Matrix4x4 linkMatrix =
                null != linkTransform ?
                ElementConverters.ToMatrixData(linkTransform) : null;
                // Ids in excludedLinkIds for this document are taken out of the results.
                List<ElementId> hiddenIds =
                GetLinkedHostIds(excludedLinkIds, scope.Document);
                ElementId phaseId =
                GetLinkedPhaseId(scope.Document, linkInstance, scope.Holder.Context.Profile.ActiveView);
                foreach (Element element in collector)
                {
                    TagBounds tagBounds = new TagBounds();
                    if (hiddenIds.Contains(element.Id))
                    {
                        continue;
                    }
                    if (element is SpatialElement spatialElement &&
                    !IsValidSpatialElement(spatialElement, linkTransform,
                    scope.Holder.Context, spaceCategoryId, phaseId))
                    {
                        continue;
                    }
                    SettingsBase elementSettings =
                    GetSettingsForElement(scope.Holder.Context, element);
                    if (elementSettings == null)
                    {
                        continue;
                    }
                    View view = scope.Holder.Context.Profile.ActiveView;
                    tagBounds.Point =
                    ElementConverters.ToBoundingBoxData(element.get_BoundingBox(view));
                    if (tagBounds.Point == null)
                    {
                        continue;
                    }
                    // Bounds taken from a linked element are in link coordinates, so both corners
                    // are moved into host coordinates and re-boxed, because a rotation can swap
                    // min and max.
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
                    // An element lying beyond tolerance of every profile face is outside the view
                    // extents and is dropped.
                    if (scope.Holder.Context.Profile.Faces.All(tagBounds.IsBeyondTolerance))
                    {
                        continue;
                    }
                    PathExtensions.AddToListDictionary(
                    elementsBySettings, elementSettings, element);
                }
            }
            return ToGroupList(elementsBySettings);
        }
}
}
