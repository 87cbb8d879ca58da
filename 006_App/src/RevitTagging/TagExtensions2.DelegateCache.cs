using Autodesk.Revit.DB;
using GeometryModel;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>The lambdas the grid dimension specs and the empty-text search pass to LINQ (the holder class is in no file): written from the calls.</summary>
        private static class DelegateCache
        {
            internal static class DelegateTargets
            {
                internal static bool HasBounds(BoundingBoxXYZ box) => box != null;
                internal static BoundsInfo ToBoundsInfo(BoundingBoxXYZ box) => new BoundsInfo(box);
                // The empty-text search keeps the exported tags whose text is empty.
                internal static bool IsIncluded(ElementModel.TagRecord record) => string.IsNullOrEmpty(record.GetTagText());
                internal static ElementId GetElementId(ElementModel.TagRecord record) => record.GetElementId();
            }
        }
    }
}
