using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    /// <summary>
    /// The view steps of a tagging run over views (TagExtensions2.TagViews, TagExtensions3.TagLayout,
    /// TagExtensions5.Tagging). The view state, its restore and the crop switch are part 007's
    /// tagging steps (<c>ViewSteps</c>, same names).
    /// </summary>
    public static partial class ClashHelpers
    {
        /// <summary>Saves the view's state (part 007's step).</summary>
        public static TagRestore SaveViewState(View view) => new TagRestore { State = TaggingSteps.ViewSteps.SaveViewState(view), CropBox = view.CropBox, CropActive = view.CropBoxActive };

        /// <summary>Puts the saved state of the view back (part 007's step).</summary>
        public static void RestoreViewState(View view, TagRestore restore) => TaggingSteps.ViewSteps.RestoreViewState(view, restore?.State);

        /// <summary>Turns the view's crop off (false) or back on (true) in its own transaction; true when it changed the view (part 007's step).</summary>
        public static bool SwitchCrop(Document document, View view, bool restore) => TaggingSteps.ViewSteps.SwitchCrop(document, view, restore);

        /// <summary>Records on the run's context whether the view's crop was on.</summary>
        public static void RecordCrop(ExclusionRule context, bool cropActive) => context.SetCropActive(cropActive);

        /// <summary>Sets the view's crop box to the box in its own transaction; the box before and whether it changed are handed back.</summary>
        public static void SetCropBox(Document document, View view, BoundingBoxXYZ box, ref BoundingBoxXYZ previousBox, ref bool boxChanged)
        {
            previousBox = view.CropBox;
            SetCropBox(document, view, box, true);
            boxChanged = true;
        }

        /// <summary>Sets the view's crop box (and whether it is on) in its own transaction.</summary>
        public static void SetCropBox(Document document, View view, BoundingBoxXYZ box, bool active)
        {
            using (Transaction transaction = new Transaction(document, App.Strings.StringTable.LazyString258()))
            {
                transaction.Start();
                view.CropBox = box;
                view.CropBoxActive = active;
                transaction.Commit();
            }
        }

        /// <summary>Puts the view's crop on or off again in its own transaction.</summary>
        public static void RestoreCropActive(Document document, View view, bool cropActive)
        {
            if (view.CropBoxActive == cropActive) return;
            using (Transaction transaction = new Transaction(document, App.Strings.StringTable.LazyString258()))
            {
                transaction.Start();
                view.CropBoxActive = cropActive;
                transaction.Commit();
            }
        }

        /// <summary>Turns off the setting rows whose category the view cannot show.</summary>
        public static void PrepareFilters(List<FilterElement> filters, Document document, View view)
        {
            foreach (FilterElement filter in filters)
            {
                Category category = Category.GetCategory(document, new ElementId(filter.GetCategoryId()));
                if (filter.IsEnabled() && category != null && view.GetCategoryHidden(category.Id)) filter.SetEnabled(false);
            }
        }

        /// <summary>The leader segments of a collection: runs along linear elements, which a plain run does not form.</summary>
        public static List<LeaderSegment> FindSegments(Document document, List<Element> elements, List<ElementKey> obstacleKeys, List<ElementKey> targetKeys, ClashSettings settings, FilterElement filter, SettingsModels.LayoutRules rules)
            => new List<LeaderSegment>();

        /// <summary>Moves each moved tag of the segments to its recorded head.</summary>
        public static void ApplySegments(List<ElementCollection> collections, List<List<LeaderSegment>> segments, Document document, ClashSettings settings, Dictionary<ElementId, TagRecord> records)
        {
            foreach (LeaderSegment segment in segments.SelectMany(list => list))
            {
                foreach (SegmentHandle handle in segment.GetHandles())
                {
                    if (handle.IsMoved() && handle.GetElement() is IndependentTag tag && records.TryGetValue(tag.Id, out TagRecord record) && record.GetHeadPosition() != null)
                        tag.TagHeadPosition = record.GetHeadPosition();
                }
            }
        }
    }
}
