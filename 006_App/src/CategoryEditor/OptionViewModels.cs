using System.Collections.Generic;
using App.ElementExport;
using Fentetor.Data;
using RevitTagging;

namespace CategoryEditor
{
    // The view models of the option windows (read by TagExtensions4.ToAnnotation*/ToLeader*/
    // ToDimension* and TagCommands.TagDialogHandler): the
    // values those conversions read and write, each with a change notice for the window's bindings.

    /// <summary>Which grid bubbles the grid bubble tool shows (the legend window).</summary>
    public class LegendViewModel : ViewModelBase
    {
        private bool annotateTop, annotateLeft, annotateRight, annotateBottom;

        public bool AnnotateTop { get => annotateTop; set => SetProperty(ref annotateTop, value, nameof(AnnotateTop)); }
        public bool AnnotateLeft { get => annotateLeft; set => SetProperty(ref annotateLeft, value, nameof(AnnotateLeft)); }
        public bool AnnotateRight { get => annotateRight; set => SetProperty(ref annotateRight, value, nameof(AnnotateRight)); }
        public bool AnnotateBottom { get => annotateBottom; set => SetProperty(ref annotateBottom, value, nameof(AnnotateBottom)); }
    }

    /// <summary>
    /// The base of the two dimension option windows: grid ends and a dimension type out of those of
    /// the document the tool runs on.
    /// </summary>
    public class DimensionTypeViewModel : LegendViewModel
    {
        private TagFilterSettings selectedDimensionType;

        public DimensionTypeViewModel()
        {
            var document = Fentetor.App.cFe?.Document;
            DimensionTypes = document == null ? new List<TagFilterSettings>() : document.GetDimensionTypeItems();
        }

        public List<TagFilterSettings> DimensionTypes { get; }

        public TagFilterSettings SelectedDimensionType { get => selectedDimensionType; set => SetProperty(ref selectedDimensionType, value, nameof(SelectedDimensionType)); }
    }

    /// <summary>How the grids of views are dimensioned (the selection window).</summary>
    public class SelectionViewModel : DimensionTypeViewModel
    {
        private GridDimensionAnchor anchorGrid;
        private double topOffset, leftOffset, rightOffset, bottomOffset;

        public GridDimensionAnchor AnchorGrid { get => anchorGrid; set => SetProperty(ref anchorGrid, value, nameof(AnchorGrid)); }
        public double TopOffset { get => topOffset; set => SetProperty(ref topOffset, value, nameof(TopOffset)); }
        public double LeftOffset { get => leftOffset; set => SetProperty(ref leftOffset, value, nameof(LeftOffset)); }
        public double RightOffset { get => rightOffset; set => SetProperty(ref rightOffset, value, nameof(RightOffset)); }
        public double BottomOffset { get => bottomOffset; set => SetProperty(ref bottomOffset, value, nameof(BottomOffset)); }
    }

    /// <summary>How columns are dimensioned to grids (the options window), the offset in millimetres.</summary>
    public class SettingsViewModel : DimensionTypeViewModel
    {
        private double offsetFromHost;
        private ColumnDimensionStyle dimStyle;

        public double OffsetFromHost { get => offsetFromHost; set => SetProperty(ref offsetFromHost, value, nameof(OffsetFromHost)); }
        public ColumnDimensionStyle DimStyle { get => dimStyle; set => SetProperty(ref dimStyle, value, nameof(DimStyle)); }
    }

    /// <summary>How the views of a sheet are grouped when they are tagged (the style window).</summary>
    public class StyleViewModel : ViewModelBase
    {
        private TagGroupStyle groupStyle;

        public TagGroupStyle GroupStyle { get => groupStyle; set => SetProperty(ref groupStyle, value, nameof(GroupStyle)); }
    }
}
