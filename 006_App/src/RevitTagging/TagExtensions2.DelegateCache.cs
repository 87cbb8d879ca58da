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
                internal static bool xce05547457f64137(View view) => !(view is ViewSheet);
                internal static bool x9f096a60769ab497(LayoutModel.FilterElement filter) => filter.IsEnabled();
                internal static bool xf808d1335212a4b1(Element element) => element?.Category != null;
                internal static int xf591c348c79f233c(ElementModel.ElementCollection collection) => collection.GetElements().Count;
                internal static double x82ec901b11689658(ScheduleModel.ScaleSource scale) => scale.GetScale();
                internal static System.Collections.Generic.List<ScheduleModel.TagElement> xa0cb79955cc749b1(System.Collections.Generic.List<ScheduleModel.TagElement> row) => new System.Collections.Generic.List<ScheduleModel.TagElement>(row);
                internal static ElementModel.TagRecord x6d16da645374aa98(ScheduleModel.ReferenceBase reference) => reference as ElementModel.TagRecord;
                // The review's leader directions (BuildTagAssignments): group origins.
                internal static Candidate GetLocation(ScheduleModel.TagElement tag) => tag.GetGeometry().GetCenter();
                internal static double GetLength(ScheduleModel.TagElement tag) => tag.GetGeometry().GetLength();
                internal static Candidate GetCenter(ScheduleModel.CenterBase center) => new ScheduleModel.ElementGeometry(center).GetCenter();
            }
        }
    }
}
