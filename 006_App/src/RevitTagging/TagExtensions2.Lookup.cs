using System;
using System.Collections.Generic;
using System.Linq;
using App.Slots;
using Autodesk.Revit.DB;
using ElementModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;

namespace RevitTagging
{
    /// <summary>
    /// The element and tag lookups of the review of a view's tags.
    /// </summary>
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Maps each tagged element's key to the id of its tag. A multi-leader tag is keyed once
        /// for each element it tags. If keys are duplicated, the later tag wins.
        /// </summary>
        private static Dictionary<ElementKey, ElementId> BuildTagLookup(
            this List<Element> w)
        {
            var dictionary = new Dictionary<ElementKey, ElementId>();
            var elementData = ActiveViewAccessor.CollectElementData(Fentetor.App.cFe.Document);
            var value = new KeyBuilder();
            value.SetLinks(elementData);
            foreach (var item in w)
                if (item is IndependentTag independentTag && independentTag.MultiLeader)
                {
                    foreach (var item2 in ActiveViewAccessor.GetHostKeys(independentTag))
                        dictionary[item2] = item.Id;
                }
                else
                {
                    var element = TagExtensions4.GetTaggedElement(item);
                    var elementKey = element == null ? null : ActiveViewAccessor.GetElementKey(element, value);
                    if (elementKey != null) dictionary[elementKey] = item.Id;
                }

            return dictionary;
        }

        private static List<Element> CollectTaggableElements(Document w,
            List<ElementId> x)
        {
            var list = ModelRegistry.Instance.Primary.Catalog.Layout.GetFilters()
                .Where(f => f.IsEnabled())
                .Select(f => new ElementCategoryFilter((BuiltInCategory)f.CategoryId.Value))
                .Cast<ElementFilter>().ToList();

            // With no enabled filters, an empty LogicalOrFilter could not be built, so an empty
            // list is returned instead.
            if (list.Count == 0) return new List<Element>();

            var filter = new LogicalOrFilter(list);
            var list2 = new List<Element>();
            list2 = x != null
                ? new FilteredElementCollector(w, x).WherePasses(filter).ToList()
                : new FilteredElementCollector(w, ActiveViewAccessor.GetActiveView(w).Id).WherePasses(filter).ToList();
            return list2;
        }
    }
}
