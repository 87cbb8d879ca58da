using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ScheduleModel;

namespace ElementModel
{
    // The element side of a tagging run over views, as TagExtensions2.TagViews,
    // TagExtensions3.TagLayout and TagExtensions5.Tagging read it.

    /// <summary>The elements of one setting row in a run, with one scale source per element (paired by index).</summary>
    public class ElementCollection
    {
        private readonly LayoutModel.FilterElement filter;
        private List<Element> elements;
        private readonly List<ScaleSource> scaleSources = new List<ScaleSource>();

        public ElementCollection(LayoutModel.FilterElement filter, List<Element> elements)
        {
            this.filter = filter;
            this.elements = elements;
        }

        public LayoutModel.FilterElement GetFilter() => filter;

        public List<Element> GetElements() => elements;

        public void SetElements(List<Element> value) => elements = value;

        public List<ScaleSource> GetScaleSources() => scaleSources;

        /// <summary>The callers' other names for the two paired lists.</summary>
        public List<Element> xf38dbfa589c43d73() => elements;

        public List<ScaleSource> xca72329b4b1ac992() => scaleSources;
    }

    /// <summary>A leader segment of a run: the tags it moves (handles) and its start and end along the view's right direction.</summary>
    public partial class LeaderSegment
    {
        private readonly List<SegmentHandle> handles;
        private double start;
        private double end;

        public LeaderSegment(List<SegmentHandle> handles, double start, double end)
        {
            this.handles = handles;
            this.start = start;
            this.end = end;
        }

        public List<SegmentHandle> GetHandles() => handles;

        public double GetStart() => start;

        public double GetEnd() => end;
    }

    /// <summary>A tag on a leader segment, and whether the segment moves it.</summary>
    public partial class SegmentHandle
    {
        private Element element;
        private bool moved;

        public SegmentHandle(Element element, bool moved)
        {
            this.element = element;
            this.moved = moved;
        }

        public Element GetElement() => element;

        public bool IsMoved() => moved;
    }

    /// <summary>The settings of a run over a view (the tag context's concrete settings).</summary>
    public class TagSettings : KeyBuilder
    {
    }

    public partial class ClashSettings
    {
        private TagCollections tagCollections = new TagCollections();
        private readonly List<BuiltInCategory> extraCategories = new List<BuiltInCategory>();

        /// <summary>The categories of the run's enabled setting rows.</summary>
        public List<BuiltInCategory> GetCategories()
        {
            if (GetRules() == null) return new List<BuiltInCategory>();
            return GetRules().GetFilters().Where(f => f.IsEnabled()).Select(f => (BuiltInCategory)f.GetCategoryId()).Distinct().ToList();
        }

        /// <summary>Categories added to the run beside its setting rows (none unless added).</summary>
        public List<BuiltInCategory> GetExtraCategories() => extraCategories;

        /// <summary>The view's existing tags, as the run collected them.</summary>
        public TagCollections GetTagCollections() => tagCollections;

        public void SetTagCollections(TagCollections value) => tagCollections = value;

    }

    /// <summary>The view's existing tags a run collects: independent tags and the records of their hosts.</summary>
    public partial class TagCollections
    {
        private List<IndependentTag> tags = new List<IndependentTag>();
        private List<TagRecord> records = new List<TagRecord>();

        public List<IndependentTag> GetTags() => tags;

        public void SetTags(List<IndependentTag> value) => tags = value;

        public List<TagRecord> GetRecords() => records;

        public void SetRecords(List<TagRecord> value) => records = value;
    }

    /// <summary>A record is also a reference a run finds for an existing tag; its host keys are the keys of the tag's elements.</summary>
    public partial class TagRecord : ReferenceBase
    {
        private List<ElementKey> hostKeys = new List<ElementKey>();

        public List<ElementKey> GetHostKeys() => hostKeys;

        public void SetHostKeys(List<ElementKey> value) => hostKeys = value;

        public List<ElementKey> GetKeys() => hostKeys;

        // A view's state before a tagging run (its crop box and crop) and what the run changed of it.
        private BoundingBoxXYZ viewCropBox;
        private bool viewCropActive;
        private bool viewBoxChanged;
        private bool viewCropChanged;

        public static TagRecord ForView(View view) => new TagRecord { viewCropBox = view.CropBox, viewCropActive = view.CropBoxActive };

        public void SetBoxChanged(bool value) => viewBoxChanged = value;

        public void SetCropChanged(bool value) => viewCropChanged = value;

        /// <summary>Whether the run changed the view's crop box (it is put back then).</summary>
        public bool GetBoxChanged() => viewBoxChanged;

        public BoundingBoxXYZ GetViewCropBox() => viewCropBox;

        public bool GetCropActive() => viewCropActive;

        /// <summary>Whether the run changed the view's crop (it is put back then).</summary>
        public bool GetCropChanged() => viewCropChanged;

        public bool xd67dc340408ca326() => viewCropActive;
    }
}
