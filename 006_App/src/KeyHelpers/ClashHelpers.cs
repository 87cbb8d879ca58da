using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;
using RevitExtensions;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>
    /// Finds clashing tags and moves tags to their planned places (written from its callers,
    /// plainest working form): two tags clash when their head boxes overlap in the view.
    /// </summary>
    public static class ClashHelpers
    {
        /// <summary>The ids of the tags whose box overlaps the box of a tag before them.</summary>
        public static List<ElementId> FindClashes(List<TagElement> elements, List<Element> tags, Dictionary<ElementId, TagRecord> records, ClashSettings settings)
        {
            View view = settings.GetContext().GetView();
            List<TagRecord> checkedRecords = new List<TagRecord>();
            List<ElementId> clashIds = new List<ElementId>();
            foreach (Element tag in tags)
            {
                if (tag == null || !records.TryGetValue(tag.Id, out TagRecord record)) continue;
                if (OverlapsAny(record, checkedRecords, view)) clashIds.Add(tag.Id);
                checkedRecords.Add(record);
            }
            return clashIds;
        }

        /// <summary>
        /// Moves the tags of each row, in order along the view's right direction, to the heads their
        /// records plan; a moved tag gets a leader to its element.
        /// </summary>
        public static void ArrangeRows(Dictionary<double, List<Element>> rows, Dictionary<ElementId, TagRecord> records, ClashSettings settings, Dictionary<ElementKey, TagElement> keys)
        {
            View view = settings.GetContext().GetView();
            foreach (List<Element> row in rows.OrderBy(pair => pair.Key).Select(pair => pair.Value))
            {
                foreach (Element tag in row.OrderBy(tag => Along(HeadOf(tag), view.RightDirection)))
                {
                    if (!records.TryGetValue(tag.Id, out TagRecord record) || record.GetHeadPosition() == null) continue;
                    XYZ head = HeadOf(tag);
                    if (head != null && head.IsAlmostEqualTo(record.GetHeadPosition())) continue;
                    if (tag is IndependentTag independentTag)
                    {
                        independentTag.TagHeadPosition = record.GetHeadPosition();
                        independentTag.HasLeader = true;
                    }
                    else if (tag is SpatialElementTag spatialTag)
                    {
                        spatialTag.TagHeadPosition = record.GetHeadPosition();
                        spatialTag.HasLeader = true;
                    }
                }
            }
        }

        /// <summary>Lets the transaction commit without showing the host's warnings (part 001's remover).</summary>
        public static void SuppressWarnings(Transaction transaction)
        {
            FailureHandlingOptions options = transaction.GetFailureHandlingOptions();
            options.SetFailuresPreprocessor(new FailureWarningRemover());
            options.SetClearAfterRollback(true);
            transaction.SetFailureHandlingOptions(options);
        }

        internal static bool OverlapsAny(TagRecord record, IEnumerable<TagRecord> others, View view)
        {
            return others.Any(other => other != record && Overlaps(record, other, view));
        }

        internal static bool Overlaps(TagRecord first, TagRecord second, View view)
        {
            if (first.GetHeadPosition() == null || second.GetHeadPosition() == null) return false;
            XYZ offset = second.GetHeadPosition() - first.GetHeadPosition();
            return Math.Abs(Along(offset, view.RightDirection)) < (first.GetWidth() + second.GetWidth()) / 2 - 1e-9
                && Math.Abs(Along(offset, view.UpDirection)) < (first.GetHeight() + second.GetHeight()) / 2 - 1e-9;
        }

        /// <summary>The extent of a box along a direction (0 without a box).</summary>
        internal static double GetExtent(BoundingBoxXYZ box, XYZ direction)
        {
            if (box == null) return 0;
            double[] values =
            {
                Along(box.Min, direction), Along(box.Max, direction),
                Along(new XYZ(box.Min.X, box.Max.Y, box.Min.Z), direction), Along(new XYZ(box.Max.X, box.Min.Y, box.Max.Z), direction)
            };
            return values.Max() - values.Min();
        }

        internal static double Along(XYZ point, XYZ direction) => point == null ? 0 : point.DotProduct(direction);

        internal static XYZ HeadOf(Element tag)
        {
            if (tag is IndependentTag independentTag) return independentTag.TagHeadPosition;
            if (tag is SpatialElementTag spatialTag) return spatialTag.TagHeadPosition;
            return null;
        }
    }
}
