using System.Linq;
using CategoryEditor;
using SettingsModels;

namespace RevitTagging
{
    /// <summary>
    /// The conversions between the option windows' view models and the tool's options (grid bubbles,
    /// grid dimensions, column dimensions).
    /// </summary>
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

        public static DimensionOptions ToDimensionSettings(this SettingsViewModel view)
        {
            double spacing = MillimetersToProjectUnits(view.OffsetFromHost);
            return new DimensionOptions
            {
                Spacing = spacing,
                Style = view.DimStyle,
                ShowPrimary = view.AnnotateTop,
                ShowSecondary = view.AnnotateLeft,
                IsTagged = view.AnnotateRight,
                IsHidden = view.AnnotateBottom,
                Prefix = view.SelectedDimensionType?.Name
            };
        }

        public static SettingsViewModel ToDimensionModel(this DimensionOptions options)
        {
            double off = ProjectUnitsToMillimeters(options.Spacing);
            var y = new SettingsViewModel
            {
                OffsetFromHost = off,
                DimStyle = options.Style,
                AnnotateTop = options.ShowPrimary,
                AnnotateLeft = options.ShowSecondary,
                AnnotateRight = options.IsTagged,
                AnnotateBottom = options.IsHidden
            };
            if (options.Prefix != null)
            {
                y.SelectedDimensionType = y.DimensionTypes
                    .FirstOrDefault(q => q.Name == options.Prefix);
            }
            return y;
        }
    }
}
