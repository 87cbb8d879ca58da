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



namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        /// <summary>
        /// Flattens all change-set categories into one list in a fixed order: outputs, warnings,
        /// errors, notes, tags. Duplicates are kept.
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
        /// Selects the ids that belong to this document: link-sourced entries only for linked
        /// documents, host entries only for the host. The linked id is used when valid, otherwise
        /// the host id.
        /// </summary>
        public static List<ElementId> GetLinkedHostIds(this List<LinkElementId> linkElementIds, Document document)
        {
            List<ElementId> result =
            new List<ElementId>();
            foreach (
            LinkElementId linkElementId in
            linkElementIds)
            {
                bool isFromLink =
                linkElementId.LinkInstanceId != null &&
                -1 != RevitExtensions.ElementExtensions.GetIntegerId(linkElementId.LinkInstanceId);
                if ((document.IsLinked && !isFromLink) ||
                (!document.IsLinked && isFromLink))
                {
                    continue;
                }
                ElementId elementId =
                linkElementId.LinkedElementId;
                if (null == elementId ||
                -1 == RevitExtensions.ElementExtensions.GetIntegerId(elementId))
                    elementId = linkElementId.HostElementId;
                result.Add(elementId);
            }
            return result;
        }


        /// <summary>
        /// Runs a CustomExporter over the active view only and returns per-element geometry records
        /// collected by PlanExportContext. The optional offset and settings maps are passed to the
        /// context unchanged.
        /// </summary>
        public static Dictionary<ElementId, ElementRecord> ExportElementGeometry(this List<ElementId> elementIds, IExportSettings exportSettings, Dictionary<ElementId, double> startOffsets = null, Dictionary<ElementId, double> endOffsets = null, Dictionary<ElementId, List<ISharedSettings>> sharedSettings = null)
        {
            Document document =
            exportSettings.Profile.ActiveView.Document;
            PlanExportContext context =
            new PlanExportContext(elementIds, exportSettings, startOffsets, endOffsets, sharedSettings);
            // Annotation objects are included because tags and notes are annotations; pattern
            // lines are left out so fill patterns do not add geometry.
            CustomExporter exporter =
            new CustomExporter(document, context)
            {
                ShouldStopOnError = true,
                IncludeGeometricObjects = true,
                Export2DIncludingAnnotationObjects = true,
                Export2DGeometricObjectsIncludingPatternLines = false
            };
            exporter.Export(new List<ElementId>() { exportSettings.Profile.ActiveView.Id });
            Dictionary<ElementId, ElementRecord> results =
            context.BuildElementResults();
            return results;
        }
            /// <summary>
        /// Returns the tag elements in the active view whose tagged hosts match the section's host
        /// category. When hostKeys is non-null, only tags sharing at least one key with it are
        /// kept; a null list keeps every tag that has any host key.
        /// </summary>
        public static List<Element> GetTaggableElements(this SettingsBase settings, IExportSettings exportSettings, List<ElementKey2> hostKeys)
        {
            Document document = exportSettings.Document;
            ProjectSettings detail =
            settings.Detail;
            // The tag and host categories are read from numeric fields of the detail settings and
            // cast straight to BuiltInCategory, so those fields must hold category ids.
            BuiltInCategory tagCategory =
            (BuiltInCategory)detail.ExpiryTicks;
            BuiltInCategory hostCategory =
            (BuiltInCategory)detail.MaxAgeTicks;
            ElementFilter filter =
            null;
            List<ElementId> viewHostIds = null;
            // For framing host categories, tags are taken by tag category alone and no view-host
            // list is built, so the per-host visibility check further down is skipped.
            if (CategoryPresets.FramingCategories.Contains(hostCategory))
            {
                filter =
                new ElementCategoryFilter(tagCategory);
            }
            else
            {
                // Host ids visible in the active view; tags on hosts outside this list are dropped
                // below.
                viewHostIds =
                new FilteredElementCollector(document, exportSettings.Profile.ActiveView.Id).
                WhereElementIsNotElementType().
                WherePasses(new ElementCategoryFilter(hostCategory)).ToElementIds().ToList();
                // Besides the configured tag category, a second fixed category is also collected
                // here.
                filter =
                new LogicalOrFilter(
                new List<ElementFilter>()
                {
                    new ElementCategoryFilter(tagCategory),
                    new ElementCategoryFilter((BuiltInCategory)(-2005022))
                });
            }
            List<Element> candidates =
            new FilteredElementCollector(document, exportSettings.Profile.ActiveView.Id).
            WhereElementIsNotElementType().
            WherePasses(filter).ToList();
            List<Element> result = new
            List<Element>();
            foreach (Element element in candidates)
            {
                List<ElementKey2> keys =
                GetTaggedHostRefs(element)?.ToList();
                // Elements with no tagged-host references cannot be grouped by host, so they are
                // skipped.
                if (keys == null || !keys.Any())
                {
                    continue;
                }
                if (null != hostKeys &&
                !hostKeys.Intersect(keys).Any())
                {
                    continue;
                }
                // Only IndependentTag instances get this check. Every locally tagged element must
                // be visible in the view; a tag on several hosts is dropped if even one is
                // missing.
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
    }
}
