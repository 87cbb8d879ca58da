using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    /// <summary>The tag queries of a tagging run.</summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The key of the element a run item stands for (value -1 when it has none).</summary>
        public static ElementKey GetKey(TagElement element) => GetElementKey(element?.GetCenter());

        /// <summary>Sets the run's settings up for the view: its context and the rules' setting rows.</summary>
        public static void Initialize(ClashSettings settings, SettingsModels.LayoutRules rules, Document document, View view)
        {
            settings.GetContext().SetView(view ?? document.ActiveView);
            settings.SetRules(rules);
        }

        /// <summary>The key of an element of the run.</summary>
        public static ElementKey GetElementKey(CenterBase center)
        {
            if (center?.GetElement() == null) return new ElementKey();
            return new ElementKey(center.GetElement().Id.Value, center.GetLink()?.Id.Value ?? -1L);
        }

        /// <summary>The first enabled setting row of the run's rules for the element's category (null without one).</summary>
        public static FilterElement FindFilter(ClashSettings settings, Element element)
        {
            if (element?.Category == null || settings.GetRules() == null) return null;
            return settings.GetRules().GetFilters().FirstOrDefault(f => f.IsEnabled() && f.GetCategoryId() == element.Category.Id.Value);
        }

        /// <summary>The review's name for <see cref="GetTagRecords"/> with widths only.</summary>
        public static Dictionary<ElementId, TagRecord> CreateTagRecords(List<ElementId> tagIds, ClashSettings settings, Dictionary<ElementId, double> widths) => GetTagRecords(tagIds, settings, widths, null, null);

        /// <summary>The request of a setting row.</summary>
        public static RequestModel.RequestSource GetRequest(FilterElement filter) => filter.GetRequest();

        /// <summary>For each element, the first enabled setting row of the run for its category.</summary>
        public static Dictionary<TagElement, FilterElement> GetFilters(List<TagElement> elements, TagPlacement placement, ClashSettings settings)
        {
            Dictionary<TagElement, FilterElement> filters = new Dictionary<TagElement, FilterElement>();
            foreach (TagElement element in elements)
            {
                Category category = element.GetCenter()?.GetElement()?.Category;
                if (category == null) continue;
                FilterElement filter = placement.GetFilters().FirstOrDefault(f => f.IsEnabled() && f.GetCategoryId() == category.Id.Value);
                if (filter != null) filters[element] = filter;
            }
            return filters;
        }

        /// <summary>
        /// A record of each tag: its head, free leader end and elbow, and its head box (widths and
        /// heights given win over the box read from the view).
        /// </summary>
        public static Dictionary<ElementId, TagRecord> GetTagRecords(List<ElementId> tagIds, ClashSettings settings, Dictionary<ElementId, double> widths, Dictionary<ElementId, double> heights, Dictionary<ElementId, List<CenterBase>> centersByTag)
        {
            View view = settings.GetContext().GetView();
            Document document = view.Document;
            Dictionary<ElementId, TagRecord> records = new Dictionary<ElementId, TagRecord>();
            foreach (ElementId tagId in tagIds)
            {
                Element tag = document.GetElement(tagId);
                if (tag == null) continue;
                TagRecord record = new TagRecord();
                record.SetElementIds(tagId);
                record.SetHeadPosition(ClashHelpers.HeadOf(tag));
                if (tag is IndependentTag independentTag && independentTag.HasLeader && independentTag.LeaderEndCondition == LeaderEndCondition.Free)
                {
                    Reference reference = independentTag.GetTaggedReference();
                    record.SetLeaderEnd(independentTag.GetLeaderEnd(reference));
                    if (independentTag.HasLeaderElbow(reference)) record.SetElbow(independentTag.GetLeaderElbow(reference));
                }
                BoundingBoxXYZ box = tag.get_BoundingBox(view);
                double width = widths != null && widths.TryGetValue(tagId, out double givenWidth) && givenWidth > 0 ? givenWidth : ClashHelpers.GetExtent(box, view.RightDirection);
                double height = heights != null && heights.TryGetValue(tagId, out double givenHeight) && givenHeight > 0 ? givenHeight : ClashHelpers.GetExtent(box, view.UpDirection);
                record.SetSize(width, height);
                if (centersByTag != null && centersByTag.TryGetValue(tagId, out List<CenterBase> centers)) record.SetCenters(centers);
                records[tagId] = record;
            }
            return records;
        }

        /// <summary>The tags of the run by row: the position of their head along the view's up direction.</summary>
        public static Dictionary<double, List<Element>> GroupByRow(Dictionary<ElementId, TagElement> tags, Document document, Dictionary<TagElement, FilterElement> filters)
        {
            View view = document.ActiveView;
            Dictionary<double, List<Element>> rows = new Dictionary<double, List<Element>>();
            foreach (ElementId tagId in tags.Keys)
            {
                Element tag = document.GetElement(tagId);
                if (tag == null) continue;
                View owner = document.GetElement(tag.OwnerViewId) as View ?? view;
                double row = Math.Round(ClashHelpers.Along(ClashHelpers.HeadOf(tag), owner?.UpDirection ?? XYZ.BasisY), 6);
                if (!rows.TryGetValue(row, out List<Element> list)) rows[row] = list = new List<Element>();
                list.Add(tag);
            }
            return rows;
        }
    }
}
