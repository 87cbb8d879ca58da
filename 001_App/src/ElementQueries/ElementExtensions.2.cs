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

    }
}
