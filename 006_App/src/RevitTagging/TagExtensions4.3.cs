using System;
using System.Linq;
using Autodesk.Revit.DB;
using App.ElementExport;
using CategoryEditor;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        public static DisplayFlags ToAnnotationSettings(this LegendViewModel view)
        {
            return new DisplayFlags
            {
                ShowHeaders = view.AnnotateTop,
                ShowFooters = view.AnnotateLeft,
                AllowResize = view.AnnotateRight,
                AllowMove = view.AnnotateBottom
            };
        }

        public static LegendViewModel ToAnnotationModel(this DisplayFlags flags)
        {
            return new LegendViewModel
            {
                AnnotateTop = flags.ShowHeaders,
                AnnotateLeft = flags.ShowFooters,
                AnnotateRight = flags.AllowResize,
                AnnotateBottom = flags.AllowMove
            };
        }

        public static GridOptions ToLeaderSettings(this SelectionViewModel view)
        {
            return new GridOptions
            {
                Anchor = view.AnchorGrid,
                ShowLabels = view.AnnotateTop,
                ShowTicks = view.AnnotateLeft,
                SnapToGrid = view.AnnotateRight,
                LockGrid = view.AnnotateBottom,
                LeftOffset = view.TopOffset,
                TopOffset = view.LeftOffset,
                RightOffset = view.RightOffset,
                BottomOffset = view.BottomOffset,
                GridLabel = view.SelectedDimensionType?.Name
            };
        }

        public static SelectionViewModel ToLeaderModel(this GridOptions options)
        {
            var view = new SelectionViewModel
            {
                AnchorGrid = options.Anchor,
                AnnotateTop = options.ShowLabels,
                AnnotateLeft = options.ShowTicks,
                AnnotateRight = options.SnapToGrid,
                AnnotateBottom = options.LockGrid,
                TopOffset = options.LeftOffset,
                LeftOffset = options.TopOffset,
                RightOffset = options.RightOffset,
                BottomOffset = options.BottomOffset
            };
            if (options.GridLabel != null)
            {
                view.SelectedDimensionType = view.DimensionTypes
                    .FirstOrDefault(q => q.Name == options.GridLabel);
            }
            return view;
        }

        public static TagFilterSettings ToTagTypeModel(this FamilySymbol symbol, BuiltInCategory category, bool showLeader)
        {
            string name = TagExtensions3.GetTypeName(symbol);
            string[] parts = name.Split(':');
            return new TagFilterSettings
            {
                Name = name,
                TypeName = parts.Last(),
                FamilyName = parts.First(),
                SortOrder = CurveProvider.GetIdValue(symbol.Id),
                ShowLeader = showLeader,
                ShowEndpoint = ActiveViewAccessor.HasEndpoint(symbol),
                ShowLabel = CategoryMap.LabelCategories.Contains(category)
            };
        }

        public static HostOptions ToGroupingSettings(this ViewSetEditorViewModel view)
        {
            return new HostOptions
            {
                ShowHost = view.GroupHosts,
                AutoSize = view.CloseLastTaggedView,
                ContainerType = view.GroupType,
                HostIds = view.Views
                    .Where(v => v.IsChecked)
                    .Select(v => CurveProvider.GetIdValue(v.SheetElementId))
                    .ToList()
            };
        }

        public static ViewSetEditorViewModel ToGroupingModel(this HostOptions options)
        {
            return new ViewSetEditorViewModel(options);
        }
    }
}
