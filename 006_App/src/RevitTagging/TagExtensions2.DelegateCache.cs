using Autodesk.Revit.DB;
using GeometryModel;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>The lambdas the grid dimension specs and the empty-text search pass to LINQ.</summary>
        private static class DelegateCache
        {
            internal static class DelegateTargets
            {
                internal static bool HasBounds(BoundingBoxXYZ box) => box != null;
                internal static BoundsInfo ToBoundsInfo(BoundingBoxXYZ box) => new BoundsInfo(box);
                // The empty-text search keeps the exported tags whose text is empty.
                internal static bool IsIncluded(ElementModel.TagRecord record) => string.IsNullOrEmpty(record.GetTagText());
                internal static ElementId GetElementId(ElementModel.TagRecord record) => record.GetElementId();
                // The lambdas of the tagging run over views (TagExtensions2.TagViews).
                internal static bool IsNotSheet(View view) => !(view is ViewSheet);
                internal static bool IsFilterEnabled(LayoutModel.FilterElement filter) => filter.IsEnabled();
                internal static bool HasCategory(Element element) => element?.Category != null;
                internal static int CountElements(ElementModel.ElementCollection collection) => collection.GetElements().Count;
                internal static double GetScale(ScheduleModel.ScaleSource scale) => scale.GetScale();
                internal static System.Collections.Generic.List<ScheduleModel.TagElement> CopyRow(System.Collections.Generic.List<ScheduleModel.TagElement> row) => new System.Collections.Generic.List<ScheduleModel.TagElement>(row);
                internal static ElementModel.TagRecord AsTagRecord(ScheduleModel.ReferenceBase reference) => reference as ElementModel.TagRecord;
                // The review's leader directions (BuildTagAssignments): group origins.
                internal static Candidate GetLocation(ScheduleModel.TagElement tag) => tag.GetGeometry().GetCenter();
                internal static double GetLength(ScheduleModel.TagElement tag) => tag.GetGeometry().GetLength();
                internal static Candidate GetCenter(ScheduleModel.CenterBase center) => new ScheduleModel.ElementGeometry(center).GetCenter();
            }
        }
    }
}
