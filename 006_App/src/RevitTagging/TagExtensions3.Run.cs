using ScheduleModel;

namespace RevitTagging
{
    /// <summary>Keys and counts of run items (issue 8, job 2; written from their callers, TagExtensions5.Tagging/TagExtensions4.Tagging).</summary>
    public static partial class TagExtensions3
    {
        public static ElementModel.ElementKey GetElementKey(this TagElement tagElement) => KeyHelpers.ActiveViewAccessor.GetKey(tagElement);
    }
}
