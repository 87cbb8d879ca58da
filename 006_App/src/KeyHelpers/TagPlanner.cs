using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Strings;
using ElementModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    /// <summary>
    /// Creates the tags of a run and plans where clashing tags go: a tag of the setting row's tag category at each element's point; a tag whose
    /// head box overlaps another tag's box is planned further along its row, to the first place where
    /// it overlaps none.
    /// </summary>
    public static partial class TagPlanner
    {
        /// <summary>
        /// Creates one tag for each element that has a setting row, at the element's point, in one
        /// transaction; a tag with no box in the view is deleted again. Returns the tags by id.
        /// </summary>
        public static Dictionary<ElementId, TagElement> CreateTags(List<TagElement> elements, ClashSettings settings, Dictionary<TagElement, FilterElement> filters)
        {
            View view = settings.GetContext().GetView();
            Document document = view.Document;
            Dictionary<ElementId, TagElement> placed = new Dictionary<ElementId, TagElement>();
            List<ElementId> hidden = new List<ElementId>();
            using (Transaction transaction = new Transaction(document, StringTable.LazyString258()))
            {
                transaction.Start();
                ClashHelpers.SuppressWarnings(transaction);
                foreach (TagElement element in elements)
                {
                    CenterBase center = element.GetCenter();
                    if (center?.GetElement() == null || !filters.TryGetValue(element, out FilterElement filter)) continue;
                    ElementId tagTypeId = document.GetDefaultFamilyTypeId(new ElementId((long)filter.GetTagCategoryId()));
                    if (tagTypeId == ElementId.InvalidElementId) continue;
                    Reference reference = new Reference(center.GetElement());
                    if (center.GetLink() != null) reference = reference.CreateLinkReference(center.GetLink());
                    IndependentTag tag = IndependentTag.Create(document, tagTypeId, view.Id, reference, false, TagOrientation.Horizontal, center.GetPoint());
                    if (tag.get_BoundingBox(view) == null) hidden.Add(tag.Id);
                    else placed[tag.Id] = element;
                }
                if (hidden.Any()) document.Delete(hidden);
                transaction.Commit();
            }
            return placed;
        }

        /// <summary>The setting row of the element a tag was placed for (null when it has none).</summary>
        public static FilterElement FindFilter(IndependentTag tag, Dictionary<ElementId, TagElement> tags, Dictionary<TagElement, FilterElement> filters)
        {
            if (!tags.TryGetValue(tag.Id, out TagElement element)) return null;
            return filters.TryGetValue(element, out FilterElement filter) ? filter : null;
        }

        /// <summary>The width of each tag's box along the view's right direction (tags without one are left out).</summary>
        public static Dictionary<ElementId, double> GetTagWidths(Dictionary<ElementId, TagElement> tags, ClashSettings settings)
        {
            View view = settings.GetContext().GetView();
            Dictionary<ElementId, double> widths = new Dictionary<ElementId, double>();
            foreach (ElementId tagId in tags.Keys)
            {
                double width = ClashHelpers.GetExtent(view.Document.GetElement(tagId)?.get_BoundingBox(view), view.RightDirection);
                if (width != 0) widths[tagId] = width;
            }
            return widths;
        }

        /// <summary>
        /// Plans a new head for each clashing tag: it moves along the view's right direction, one box
        /// width at a time, until its box overlaps no other tag's box. Only the records change.
        /// </summary>
        public static void ResolveClashes(Dictionary<ElementId, TagRecord> records, List<ElementId> clashIds, ClashSettings settings, Dictionary<ElementId, double> widths)
        {
            View view = settings.GetContext().GetView();
            foreach (ElementId tagId in clashIds)
            {
                if (!records.TryGetValue(tagId, out TagRecord record) || record.GetHeadPosition() == null) continue;
                double step = widths != null && widths.TryGetValue(tagId, out double width) && width > 0 ? width : record.GetWidth();
                if (step <= 0) continue;
                // Each record can block the tag at most once, so this many steps always find a free place.
                for (int attempt = 0; attempt <= records.Count && ClashHelpers.OverlapsAny(record, records.Values, view); attempt++)
                {
                    record.SetHeadPosition(record.GetHeadPosition() + view.RightDirection * step);
                }
            }
        }
    }
}

namespace KeyHelpers
{
    public static partial class TagPlanner
    {
        /// <summary>
        /// The context of a run over a view: its settings and
        /// item sources; the run's offset, bounds and obstacles are on the settings and placement.
        /// </summary>
        public static ScheduleModel.ItemContext Plan(Autodesk.Revit.DB.Document document, ElementModel.ClashSettings settings, ScheduleModel.TagOffsets offsets, ScheduleModel.TagBounds bounds, List<ScheduleModel.ElementSource> sources, ScheduleModel.TagBuckets buckets)
            => new ScheduleModel.ItemContext(settings, sources);
    }
}
