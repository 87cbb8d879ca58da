// Stand-in for the host's API: the ends of datum elements (grids) and their bubbles per view.
// A grid has a bubble at both ends; each view keeps its own shown/hidden state, shown at first.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum DatumEnds { End0 = 0, End1 = 1 }

    public enum DatumExtentType { Model = 0, ViewSpecific = 1 }

    public partial class Grid
    {
        private readonly HashSet<(ElementId View, DatumEnds End)> hiddenBubbles = new HashSet<(ElementId, DatumEnds)>();

        /// <summary>Grids show in plan, section and elevation views, not in 3D, drafting, sheet or schedule views.</summary>
        public bool CanBeVisibleInView(View view) =>
            view != null && !(view is View3D) && !(view is ViewDrafting) && !(view is ViewSheet) && view.ViewType != ViewType.Schedule;

        /// <summary>The grid's line as the view shows it; none where the grid cannot show.</summary>
        public IList<Curve> GetCurvesInView(DatumExtentType extentType, View view) =>
            CanBeVisibleInView(view) && Curve != null ? new List<Curve> { Curve } : new List<Curve>();

        public bool HasBubbleInView(DatumEnds end, View view) => CanBeVisibleInView(view);

        public bool IsBubbleVisibleInView(DatumEnds end, View view) =>
            HasBubbleInView(end, view) && !hiddenBubbles.Contains((view.Id, end));

        public void ShowBubbleInView(DatumEnds end, View view) => hiddenBubbles.Remove((view.Id, end));

        public void HideBubbleInView(DatumEnds end, View view) => hiddenBubbles.Add((view.Id, end));
    }
}
