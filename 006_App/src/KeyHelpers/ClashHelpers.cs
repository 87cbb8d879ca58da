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
    /// Finds clashing tags and moves tags to their planned places: two tags clash when their head boxes overlap in the view.
    /// </summary>
    public static partial class ClashHelpers
    {
        /// <summary>
        /// The ids of the tags whose box overlaps the box of a tag before them. The elements and the
        /// tags are paired by index; each element's planned head is taken first, and its tag clashes
        /// are set to the tags its tag overlaps.
        /// </summary>
        public static List<ElementId> FindClashes(List<TagElement> elements, List<Element> tags, Dictionary<ElementId, TagRecord> records, ClashSettings settings)
        {
            View view = settings.GetContext().GetView();
            List<TagRecord> checkedRecords = new List<TagRecord>();
            List<ElementId> clashIds = new List<ElementId>();
            for (int i = 0; i < tags.Count; i++)
            {
                Element tag = tags[i];
                if (tag == null || !records.TryGetValue(tag.Id, out TagRecord record)) continue;
                if (i < elements.Count) AdoptPlannedHead(elements[i], record);
                if (i < elements.Count) SetTagClashes(elements[i], record, records.Values, view);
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
            ResolveClashes(rows, records, settings, keys);
        }

        /// <summary>
        /// Moves the tags of each row to the heads their records plan (see <see cref="ArrangeRows"/>)
        /// and returns the moved tags; the moved tags' elements get their tag clashes again.
        /// </summary>
        public static List<ElementId> ResolveClashes(Dictionary<double, List<Element>> rows, Dictionary<ElementId, TagRecord> records, ClashSettings settings, Dictionary<ElementKey, TagElement> keys)
        {
            View view = settings.GetContext().GetView();
            List<ElementId> moved = new List<ElementId>();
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
                    moved.Add(tag.Id);
                }
            }
            foreach (Element tag in rows.Values.SelectMany(row => row))
            {
                if (!records.TryGetValue(tag.Id, out TagRecord record)) continue;
                if (keys != null && keys.TryGetValue(KeyOfTagged(tag), out TagElement element)) SetTagClashes(element, record, records.Values, view);
            }
            return moved;
        }

        /// <summary>
        /// Switches a yes/no override of the view on or off in its own transaction (as part 001's
        /// sibling does); true only when the value changed and was committed.
        /// </summary>
        public static bool SetViewOverride(Document document, View view, bool enable)
        {
            Parameter parameter = view.get_Parameter((BuiltInParameter)(-1005094));
            if (parameter == null || parameter.IsReadOnly) return false;
            int value = -1;
            if (enable && parameter.AsInteger() == 0) value = 1;
            else if (!enable && parameter.AsInteger() == 1) value = 0;
            if (value == -1) return false;
            using (Transaction transaction = new Transaction(document, App.Strings.StringTable.LazyString258()))
            {
                transaction.Start();
                SuppressWarnings(transaction);
                parameter.Set(value);
                return transaction.Commit() == TransactionStatus.Committed;
            }
        }

        /// <summary>Reads a tag's head, leader end and elbow into its record.</summary>
        public static void UpdateRecord(TagRecord record, IndependentTag tag, ClashSettings settings, Document document)
        {
            record.SetHeadPosition(tag.TagHeadPosition);
            if (!tag.HasLeader) return;
            Reference reference = tag.GetTaggedReference();
            if (reference == null) return;
            if (tag.LeaderEndCondition == LeaderEndCondition.Free) record.SetLeaderEnd(tag.GetLeaderEnd(reference));
            else if (tag.GetTaggedLocalElement()?.Location is LocationPoint location) record.SetLeaderEnd(location.Point);
            if (tag.HasLeaderElbow(reference)) record.SetElbow(tag.GetLeaderElbow(reference));
        }

        /// <summary>
        /// A tag model whose geometry plans a head (the review's arrangements and leader directions,
        /// TagSession in engine units) hands it to its tag's record, so the tag is moved there; the
        /// run's own models plan none and keep the record's head.
        /// </summary>
        private static void AdoptPlannedHead(TagElement element, TagRecord record)
        {
            GeometryModel.Candidate head = element.GetSession().GetHeadPoint();
            if (head != null) record.SetHeadPosition(ElementHelpers.VectorConverter.ToXyz(head));
        }

        private static void SetTagClashes(TagElement element, TagRecord record, IEnumerable<TagRecord> records, View view)
        {
            List<ClashItem> clashes = element.GetClashes().GetTagClashes();
            clashes.Clear();
            clashes.AddRange(records.Where(other => other != record && Overlaps(record, other, view)).Select(other => new ClashItem(other.GetElementId())));
        }

        private static ElementKey KeyOfTagged(Element tag)
        {
            Element tagged = (tag as IndependentTag)?.GetTaggedLocalElement();
            return tagged == null ? new ElementKey() : new ElementKey(tagged.Id.Value);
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
