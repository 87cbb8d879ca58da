using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;
using ScheduleModel;

namespace KeyHelpers
{
    /// <summary>
    /// The review's records of existing tags, as TagExtensions3.CollectTagResults,
    /// TagExtensions4.CreateTagModel and TagExtensions2.TagUpdates read them.
    /// </summary>
    public static partial class ActiveViewAccessor
    {
        public static bool IsValid(Element element) => element != null && element.IsValidObject;

        /// <summary>The tag type id of a tag type item.</summary>
        public static long GetTypeId(TagGroupItem item) => item.GetTagTypeId();

        /// <summary>The records of the room and space tags.</summary>
        public static List<TagRecord> CollectSpatialReferences(Document document, TagCollections collections, Dictionary<ElementId, TagRecord> records, ClashSettings settings, Dictionary<ElementKey, CenterBase> centers)
            => collections.GetRoomTags().Select(tag => tag.Id).Concat(collections.GetSpaceTags().Select(tag => tag.Id))
                .Where(records.ContainsKey).Select(id => records[id]).ToList();

        /// <summary>The records of the independent tags whose elements are among the centres, with their host keys.</summary>
        public static List<TagRecord> CollectIndependentReferences(Document document, TagCollections collections, Dictionary<ElementId, TagRecord> records, ClashSettings settings, Dictionary<ElementKey, CenterBase> centers)
        {
            List<TagRecord> references = new List<TagRecord>();
            foreach (IndependentTag tag in collections.GetTags())
            {
                if (!records.TryGetValue(tag.Id, out TagRecord record)) continue;
                List<ElementKey> hostKeys = GetHostKeys(tag);
                if (!hostKeys.Any(centers.ContainsKey)) continue;
                record.SetHostKeys(hostKeys);
                references.Add(record);
            }
            return references;
        }

        /// <summary>A record of each text note of the rule's view (its position as the head).</summary>
        public static List<TagRecord> CollectTextReferences(Document document, TagCollections collections, ExclusionRule context)
        {
            View view = context.GetView();
            if (view == null) return new List<TagRecord>();
            return new FilteredElementCollector(document, view.Id).OfClass(typeof(TextNote)).Cast<TextNote>().Select(note =>
            {
                TagRecord record = new TagRecord();
                record.SetElementIds(note.Id);
                record.SetHeadPosition(note.Coord);
                return record;
            }).ToList();
        }
    }
}
