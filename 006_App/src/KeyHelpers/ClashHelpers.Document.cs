using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>
    /// The leader steps of the document-wide review run (TagExtensions3 AssignTagLeaders,
    /// CollectTagReferences). The run only reads the tags: nothing here changes the document.
    /// </summary>
    public static partial class ClashHelpers
    {
        /// <summary>
        /// Gives each element of the groups its scale source: the scale of the view its tag (the first
        /// tag of its segment) stands in, else the run's view scale. The segments pair with the
        /// elements by index.
        /// </summary>
        public static void ApplyLeaders(List<ElementCollection> groups, List<List<LeaderSegment>> segments, Document document, ClashSettings settings, Dictionary<ElementId, TagRecord> records)
        {
            int viewScale = settings.GetContext().GetView()?.Scale ?? 1;
            for (int g = 0; g < groups.Count; g++)
            {
                ElementCollection group = groups[g];
                group.GetScaleSources().Clear();
                for (int i = 0; i < group.GetElements().Count; i++)
                {
                    Element tag = g < segments.Count && i < segments[g].Count ? segments[g][i].GetHandles().FirstOrDefault()?.GetTag() : null;
                    View owner = tag == null ? null : document.GetElement(tag.OwnerViewId) as View;
                    group.GetScaleSources().Add(new ScaleSource(owner?.Scale ?? viewScale));
                }
            }
        }

        /// <summary>
        /// Reads a tag's leader into its record: the leader end (for an attached end, the tagged
        /// element's point) and the elbow, and the leader's outline from the head through the elbow
        /// to the end.
        /// </summary>
        public static void UpdateLeader(TagRecord record, IndependentTag tag, ClashSettings settings, Document document)
        {
            if (!tag.HasLeader) return;
            Reference reference = tag.GetTaggedReference();
            XYZ end = tag.LeaderEndCondition == LeaderEndCondition.Free && reference != null ? tag.GetLeaderEnd(reference) : null;
            if (end == null)
            {
                Element host = tag.GetTaggedLocalElement();
                end = host == null ? null : ActiveViewAccessor.GetPoint(host, settings.GetContext().GetView());
            }
            record.SetLeaderEnd(end);
            if (reference != null && tag.HasLeaderElbow(reference)) record.SetElbow(tag.GetLeaderElbow(reference));
            List<XYZ> points = new List<XYZ> { record.GetHeadPosition(), record.GetElbow(), record.GetLeaderEnd() };
            record.SetPathList(points.Where(point => point != null).Select(VectorConverter.ToCandidate).ToList());
        }
    }
}
