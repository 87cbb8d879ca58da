using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using App.Strings;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using ScheduleModel;
using TagCommands;

namespace RevitTagging
{
    /// <summary>
    /// Tag queries of the empty-text tag search: the 2-D export of tags whose text cannot be read,
    /// type names, owner views and tags of unloaded links.
    /// </summary>
    public static partial class TagExtensions3
    {
        public static Dictionary<ElementId, TagRecord> ExportGeometry(this List<ElementId> ids, Document targetDoc, ExclusionRule exclusionRule)
        {
            TagExportContext exportContext = new TagExportContext(ids, targetDoc, exclusionRule);
            CustomExporter customExporter1 = new CustomExporter(targetDoc, exportContext);

            customExporter1.ShouldStopOnError = false;
            customExporter1.IncludeGeometricObjects = true;
            customExporter1.Export2DIncludingAnnotationObjects = true;

            customExporter1.Export(new List<ElementId>() { ActiveViewAccessor.GetActiveView(targetDoc).Id });

            var dic = exportContext.CollectTagRecords();
            return dic;
        }

        public static string GetTypeName(this Element element)
        {
            if (element == null)
                return null;
            if (element is Family)
                return null;

            ElementType elementType = element as ElementType;
            if (elementType == null)
            {
                ElementId typeId = element.GetTypeId();
                if (typeId == null || typeId == ElementId.InvalidElementId)
                    return null;
                elementType = element.Document.GetElement(typeId) as ElementType;
            }
            if (elementType == null)
                return null;
            return GetTypeName(elementType.FamilyName, elementType.Name);
        }

        public static string GetTypeName(this string familyName, string typeName)
        {
            if (string.IsNullOrWhiteSpace(familyName) || string.IsNullOrWhiteSpace(typeName))
                return null;
            return string.Format(StringTable.LazyString381(), familyName, typeName);
        }

        public static Element GetOwnerView(this Element element)
        {
            Document doc = element.Document;
            if (element is IndependentTag independentTag)
            {
                return doc.GetElement(independentTag.OwnerViewId);
            }
            else if (element is SpatialElementTag spatialTag)
            {
                return spatialTag.View;
            }
            return null;
        }

        public static bool IsLinkedTag(this Element element)
        {
            Document doc = element.Document;
            if (element is IndependentTag independentTag)
            {
                List<LinkElementId> taggedIds = independentTag.GetTaggedElementIds().ToList();
                foreach (LinkElementId taggedId in taggedIds)
                {
                    if (IsUnloadedLink(taggedId, doc))
                        return true;
                }
            }
            else if (element is SpatialElementTag spatialTag)
            {
                if (!spatialTag.IsTaggingLink)
                    return false;
                if (spatialTag is RoomTag roomTag)
                    return IsUnloadedLink(roomTag.TaggedRoomId, doc);
                if (spatialTag is SpaceTag || spatialTag is AreaTag)
                    return true;
            }
            return false;
        }

        private static bool IsUnloadedLink(this LinkElementId linkElementId, Document doc)
        {
            if (linkElementId == null)
                return false;
            if (linkElementId.LinkInstanceId == ElementId.InvalidElementId)
                return false;

            Element element = doc.GetElement(linkElementId.LinkInstanceId);
            if (element == null)
                return false;
            if (!(element is RevitLinkInstance linkInstance))
                return false;
            return linkInstance.GetLinkDocument() == null;
        }

        public static string ToSortedIdString(this IEnumerable<ElementId> elements) => string.Join(StringTable.LazyString376(), elements.OrderBy(q => CurveProvider.GetIdValue(q)).Select(q => CurveProvider.GetIdValue(q).ToString()));

        public static bool IsMultiLeaderTag(this ElementId TargetTagId, Document doc)
        {
            if (TargetTagId == null)
                return false;

            if (!(doc.GetElement(TargetTagId) is IndependentTag tagHost))
                return false;

            return tagHost.MultiLeader == true;
        }
    }
}
