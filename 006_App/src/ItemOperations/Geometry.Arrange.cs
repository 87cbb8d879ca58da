using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementHelpers;
using GeometryModel;
using ScheduleModel;

namespace ItemOperations
{
    public static partial class Geometry
    {
        /// <summary>
        /// The tag model's clashes with the other tag models of its group (read by
        /// TagExtensions2.ArrangeTagGroup; the review reads them as its clash counts): each other tag
        /// whose head box overlaps the tag's own in the plan is a tag clash. With reset the clashes are
        /// found afresh, else added. The request mode does not change the test.
        /// </summary>
        public static void FindTagClashes(TagElement tag, List<TagElement> others, ItemMode mode, bool reset)
        {
            List<ClashItem> clashes = tag.GetClashes().GetTagClashes();
            if (reset) clashes.Clear();
            foreach (TagElement other in others)
            {
                if (ReferenceEquals(other, tag) || !HeadBoxesOverlap(tag.GetSession(), other.GetSession())) continue;
                clashes.Add(new ClashItem(RevitTagging.TagExtensions3.GetLinkedElementId(other)));
            }
        }

        /// <summary>Whether two heads' boxes overlap in the plan (heads in engine lengths, box sizes in host lengths).</summary>
        private static bool HeadBoxesOverlap(TagSession first, TagSession second)
        {
            Candidate a = first.GetHeadPoint();
            Candidate b = second.GetHeadPoint();
            if (a == null || b == null) return false;
            double width = VectorConverter.FromInternalUnits((first.GetWidth() + second.GetWidth()) / 2, SpecTypeId.Length);
            double height = VectorConverter.FromInternalUnits((first.GetHeight() + second.GetHeight()) / 2, SpecTypeId.Length);
            return Math.Abs(a.GetX() - b.GetX()) < width - 1e-9 && Math.Abs(a.GetY() - b.GetY()) < height - 1e-9;
        }
    }
}
