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
    }
}
