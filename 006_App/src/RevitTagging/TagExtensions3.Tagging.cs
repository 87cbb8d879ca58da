using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Modes;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;
using static Fentetor.App;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    /// <summary>
    /// The leader end a placed tag gets and the element of a key.
    /// </summary>
    public static partial class TagExtensions3
    {
        public static LeaderEndCondition GetLeaderEndCondition(this IndependentTag tag, LeaderEndCondition currentCondition, ClashSettings settings, Dictionary<ElementId, TagElement> tagElements, Dictionary<TagElement, FilterElement> filters)
        {
            LeaderEndCondition result = currentCondition;
            if (!tagElements.TryGetValue(tag.Id, out TagElement tagElement))
                return result;

            FilterElement filter = TagPlanner.FindFilter(tag, tagElements, filters);
            if (tagElement is ItemRecord itemRecord)
            {
                if (tag.MultiLeader)
                    return LeaderEndCondition.Attached;
                if (itemRecord.GetCenters().Count > 1 || Geometry.IsEdgeSide(itemRecord.GetSide()))
                {
                    double angle = ActiveViewAccessor.GetRequest(filter).GetTagRequest().GetAngle();
                    if (angle != 90d)
                        return LeaderEndCondition.Attached;
                }
            }
            else if (filter is DimensionLayoutBase dimensionLayout)
            {
                double angle = dimensionLayout.GetRequest().GetTagRequest().GetAngle();
                if (angle == 90d)
                {
                    if (tagElement.GetHost() is GroupedElement)
                        return LeaderEndCondition.Attached;

                    if (tagElement.GetHost() is ConnectedElement connectedElement && connectedElement.GetPath().GetPoints().Count == 2)
                    {
                        DirectionInfo direction = CurveMeasures.GetDirection(CurveMeasures.GetLines(connectedElement.GetPath()).First(), 1e-6);
                        ExportTransformContext transformContext = (ExportTransformContext)settings.GetContext();
                        if (Geometry.IsSameDirection(direction, transformContext.GetViewDirection(), 1e-6)
                            || Geometry.IsSameDirection(direction, transformContext.GetUpDirection(), 1e-6))
                        {
                            return LeaderEndCondition.Attached;
                        }
                    }
                }
                else
                {
                    if (angle == 0d)
                    {
                        BuiltInCategory category = (BuiltInCategory)dimensionLayout.GetCategoryInfo().GetCategoryId();
                        if (CategoryMap.AttachedLeaderCategories.Contains(category))
                            return LeaderEndCondition.Attached;
                        return LeaderEndCondition.Free;
                    }
                    if (Geometry.HasAttachment(tagElement, AttachmentPoint.Bottom))
                        return LeaderEndCondition.Attached;
                    return LeaderEndCondition.Free;
                }
            }
            return result;
        }

        public static Element ResolveElement(this ElementKey elementKey)
        {
            Element element = null;
            Document doc = cFe.Document;
            ElementId elementId = VectorConverter.ToElementId(elementKey.GetElementIdValue());
            if (elementKey.GetLinkIdValue() == -1)
            {
                element = doc.GetElement(elementId);
            }
            else
            {
                var linkIns = doc.GetElement(VectorConverter.ToElementId(elementKey.GetLinkIdValue()));
                if (linkIns != null)
                {
                    var revitLink = linkIns as RevitLinkInstance;
                    element = revitLink?.GetLinkDocument()?.GetElement(elementId);
                }
            }

            return element;
        }
    }
}
