using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Autodesk.Revit.DB;
using App.ElementExport;
using App.Strings;
using ElementHelpers;

namespace RevitTagging
{
    /// <summary>
    /// The settings windows' list queries (view sets, views and sheets, dimension types, the sorted
    /// and filtered list views).
    /// </summary>
    public static partial class TagExtensions3
    {
        public static List<TagFilterSettings> GetDimensionTypeItems(this Document doc)
        {
            List<TagFilterSettings> list1 = new List<TagFilterSettings>();
            foreach (DimensionType dimensionType in doc.GetDimensionTypes())
            {
                list1.Add(new TagFilterSettings()
                {
                    SortOrder = CurveProvider.GetIdValue(dimensionType.Id),
                    Name = GetTypeName(dimensionType),
                });
            }
            return list1.OrderBy(q => q.Name).ToList();
        }

        public static List<TagElementItem> GetViewSheetSets(this Document doc)
        {
            List<TagElementItem> items = new List<TagElementItem>();
            foreach (ViewSheetSet viewSheetSet in new FilteredElementCollector(doc).OfClass(typeof(ViewSheetSet)))
            {
                items.Add(new TagElementItem() { ElementId = viewSheetSet.Id, Name = viewSheetSet.Name });
            }
            if (items.Any())
                items = items.OrderBy(item => item.Name).ToList();
            else
                items.Add(new TagElementItem() { Name = StringTable.LazyString388(), IsActive = true });
            return items;
        }

        public static string GetViewNumber(this View view)
        {
            BuiltInParameter parameter = view is ViewSheet ? BuiltInParameter.SHEET_NUMBER : BuiltInParameter.VIEWPORT_SHEET_NUMBER;
            return view.get_Parameter(parameter)?.AsString();
        }

        public static string GetViewName(this View view)
        {
            BuiltInParameter parameter = view is ViewSheet ? BuiltInParameter.SHEET_NAME : BuiltInParameter.VIEWPORT_SHEET_NAME;
            return view.get_Parameter(parameter)?.AsString();
        }

        public static LogicalOrFilter CreateViewFilter()
        {
            List<ElementFilter> filters = new List<ElementFilter>();
            filters.Add(new ElementClassFilter(typeof(ViewPlan)));
            filters.Add(new ElementClassFilter(typeof(ViewSheet)));
            filters.Add(new ElementClassFilter(typeof(ViewSection)));
            return new LogicalOrFilter(filters);
        }

        public static ICollectionView CreateFilteredView(this List<CategoryEntry> entries)
        {
            if (entries == null)
                return null;

            CollectionViewSource viewSource = new CollectionViewSource() { Source = entries };
            if (entries.Count > 0)
            {
                viewSource.LiveFilteringProperties.Add(StringTable.LazyString182());
                viewSource.IsLiveFilteringRequested = true;
            }
            ICollectionView collectionView = viewSource.View;
            return collectionView;
        }

        public static ICollectionView CreateSortedView(this List<ViewSheetItem> items)
        {
            if (items == null)
                return null;

            CollectionViewSource viewSource = new CollectionViewSource() { Source = items };
            if (items.Count > 0)
            {
                viewSource.LiveFilteringProperties.Add(StringTable.LazyString182());
                viewSource.IsLiveFilteringRequested = true;
            }
            ICollectionView collectionView = viewSource.View;
            if (collectionView != null)
            {
                collectionView.SortDescriptions.Add(new SortDescription(StringTable.LazyString399(), ListSortDirection.Ascending));
                collectionView.SortDescriptions.Add(new SortDescription(StringTable.LazyString214(), ListSortDirection.Ascending));
            }
            return collectionView;
        }
    }
}
