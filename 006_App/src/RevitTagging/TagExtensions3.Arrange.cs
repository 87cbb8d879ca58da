using Autodesk.Revit.DB;
using ScheduleModel;

namespace RevitTagging
{
    public static partial class TagExtensions3
    {
        /// <summary>The id of the element a tag model is built for (shown as the review's arranging goes on; null without one).</summary>
        public static ElementId GetPrimaryElementId(TagElement tag) => tag?.GetPrimaryItem()?.GetElement()?.Id;
    }
}
