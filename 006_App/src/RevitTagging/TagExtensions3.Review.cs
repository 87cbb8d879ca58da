using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using ScheduleModel;

namespace RevitTagging
{
    /// <summary>
    /// The records of existing tags the review's leader directions start from.
    /// </summary>
    public static partial class TagExtensions3
    {
        public static List<TagRecord> CollectTagResults(this TagCollections collections, ClashSettings settings, Dictionary<ElementKey, CenterBase> centers, Dictionary<ElementId, List<CenterBase>> centersByTag)
        {
            List<ElementId> tagIds = collections.GetTags().Select(tag => tag.Id)
                .Concat(collections.GetRoomTags().Select(tag => tag.Id))
                .Concat(collections.GetSpaceTags().Select(tag => tag.Id))
                .ToList();
            Dictionary<ElementId, TagRecord> records = ActiveViewAccessor.GetTagRecords(tagIds, settings, null, null, centersByTag);
            Document doc = settings.GetDocument();

            List<TagRecord> results = new List<TagRecord>();
            results.AddRange(ActiveViewAccessor.CollectSpatialReferences(doc, collections, records, settings, centers));
            results.AddRange(ActiveViewAccessor.CollectIndependentReferences(doc, collections, records, settings, centers));

            BuiltInCategory textCategory = (BuiltInCategory)CurveProvider.GetIdValue(Category.GetCategory(doc, BuiltInCategory.OST_TextNotes).Id);
            if (settings.GetCategories().Contains(textCategory))
            {
                results.AddRange(ActiveViewAccessor.CollectTextReferences(doc, collections, settings.GetContext()));
            }
            return results;
        }

        public static LeaderSide FlipLeaderSide(this CategoryKey key) => key switch
        {
            CategoryKey.Above => LeaderSide.Below,
            CategoryKey.Start => LeaderSide.Above,
            CategoryKey.End => LeaderSide.Opposite,
            _ => LeaderSide.Below,
        };

        public static AttachmentPoint ToLeaderAttachment(this CategoryKey key) => key switch
        {
            CategoryKey.Above => AttachmentPoint.Top,
            CategoryKey.Start => AttachmentPoint.Side,
            CategoryKey.Below => AttachmentPoint.Bottom,
            CategoryKey.End => AttachmentPoint.Side,
            CategoryKey.Center => AttachmentPoint.Middle,
            _ => AttachmentPoint.None,
        };

        public static TagKind ToTagOrientation(this CategoryKey key) => key switch
        {
            CategoryKey.Start => TagKind.Start,
            CategoryKey.Above => TagKind.Above,
            CategoryKey.Below => TagKind.Below,
            CategoryKey.End => TagKind.End,
            CategoryKey.Both => TagKind.Both,
            CategoryKey.BothStart => TagKind.BothStart,
            CategoryKey.BothEnd => TagKind.BothEnd,
            CategoryKey.Inline => TagKind.Inline,
            _ => TagKind.Start,
        };
    }
}
