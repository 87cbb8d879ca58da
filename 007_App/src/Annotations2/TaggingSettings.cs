using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Annotations2
{
    /// <summary>The settings of one taggable category: whether it is tagged, how, and with which tag type.</summary>
    public class FilterSettings
    {
        public virtual bool IsEnabled { get; set; }
        /// <summary>Whether the old unpinned tags of the category are deleted before tagging.</summary>
        public virtual bool RemoveExisting { get; set; } = true;
        /// <summary>Whether only tags of the configured tag types count as existing tags.</summary>
        public virtual bool UseTagTypes { get; set; }
        /// <summary>Whether the marked graph items of the category are selected for tagging.</summary>
        public virtual bool TagMarked { get; set; }
        public virtual int CategoryId { get; set; }
        /// <summary>The tag type placed for the category; -1 when none is set.</summary>
        public virtual int TagTypeId { get; set; } = -1;
    }

    /// <summary>Tagging settings of a category whose elements are tagged by group, with its tag bindings.</summary>
    public class ExportGroupHandler : ExportFilter
    {
        public virtual Contracts.FilterGroup Group { get; set; } = new Contracts.FilterGroup();
    }

    /// <summary>A category id that may be unset.</summary>
    public struct CategoryValue
    {
        public CategoryValue(int? value) { Value = value; }
        public int? Value { get; }
        public bool HasValue => Value.HasValue;
        public int IntegerValue => Value ?? -1;
    }

    /// <summary>One taggable category of the tagging settings.</summary>
    public class ExportFilter
    {
        public virtual FilterSettings Value { get; set; } = new FilterSettings();
        public virtual CategoryValue CategoryValue => new CategoryValue(Value?.CategoryId);
    }

    /// <summary>A category of the snapshot: primary (tagged) or secondary (obstacle).</summary>
    public class DisplayOption
    {
        public virtual int CategoryId { get; set; }
        public virtual bool IsPrimary { get; set; }
        public virtual bool IsSecondary { get; set; }
    }

    /// <summary>The tagging settings of a run (MEP or structure).</summary>
    public class ExportRequest
    {
        public virtual List<ExportFilter> Filters { get; set; } = new List<ExportFilter>();
        public virtual List<DisplayOption> Options { get; set; } = new List<DisplayOption>();
        public virtual bool UseTypeFilter { get; set; }
        public virtual bool ShowSummary { get; set; } = true;
        /// <summary>The smallest distance, in feet, kept between a tag and what it avoids.</summary>
        public virtual double Clearance { get; set; } = 0.5;
    }

    /// <summary>What a run knows of the document and the view it tags.</summary>
    public class DocumentContext
    {
        public virtual Document Document { get; set; }
        public virtual ViewSolidData ViewData { get; set; }
        public virtual ViewSolidData SolidData { get => ViewData; set => ViewData = value; }
        public virtual TagCollections Tags { get; set; } = new TagCollections();
        public virtual List<BuiltInCategory> Categories { get; set; } = new List<BuiltInCategory>();
        public virtual List<BuiltInCategory> ExtraCategories { get; set; } = new List<BuiltInCategory>();
        public virtual List<BuiltInCategory> EnabledCategories { get; set; } = new List<BuiltInCategory>();
        /// <summary>The link instances of the document by the path of their linked document.</summary>
        public virtual Dictionary<string, RevitLinkInstance> LinkInstances { get; set; } = new Dictionary<string, RevitLinkInstance>();
        public virtual Dictionary<string, Transform> LinkTransforms { get; set; } = new Dictionary<string, Transform>();
        public virtual Dictionary<ElementKey, double> LengthCache { get; set; } = new Dictionary<ElementKey, double>();
    }

    /// <summary>A document context that also keeps the grouped ids and connection states of a run.</summary>
    public class ElementCache : DocumentContext
    {
        public virtual Dictionary<string, List<List<ElementId>>> GroupedIds { get; set; } = new Dictionary<string, List<List<ElementId>>>();
        public virtual Dictionary<ElementKey, Model.ConnectionState> ConnectionStates { get; set; } = new Dictionary<ElementKey, Model.ConnectionState>();
    }

    /// <summary>The element bundles a view offers for tagging, by kind.</summary>
    public class ExportScope
    {
        public virtual List<ElementBundle> ModelBundles { get; set; } = new List<ElementBundle>();
        public virtual List<ElementBundle> TextBundles { get; set; } = new List<ElementBundle>();
        public virtual List<ElementBundle> DetailBundles { get; set; } = new List<ElementBundle>();
        public virtual List<ElementBundle> LineBundles { get; set; } = new List<ElementBundle>();
    }

    /// <summary>An element by its id and the link instance it comes through (-1 for the host document).</summary>
    public class ElementKey
    {
        public ElementKey() { }
        public ElementKey(ElementId id, int linkId) { HostId = id.IntegerValue; LinkId = linkId; }
        public virtual int HostId { get; set; }
        public virtual int LinkId { get; set; } = -1;
        /// <summary>The document the element is in, when known.</summary>
        public virtual Document Document { get; set; }
        public ElementId Id => new ElementId(HostId);

        public override bool Equals(object obj) => obj is ElementKey other && other.HostId == HostId && other.LinkId == LinkId;
        public override int GetHashCode() => HostId * 397 ^ LinkId;
    }

    /// <summary>A tag in the view with the elements it tags, the value it shows and its head box.</summary>
    public class TagBounds : Model.Scene
    {
        public virtual ElementId TagId { get; set; }
        public virtual HashSet<ElementKey> TaggedKeys { get; set; } = new HashSet<ElementKey>();
        public virtual TagHead HeadCenter { get; set; }
        /// <summary>The value written into the tagged elements' parameter.</summary>
        public virtual string Value { get; set; }
    }

    /// <summary>The box of a tag head in view coordinates.</summary>
    public class TagHead
    {
        public virtual ShapeModels.Caption HintSpotRefMin { get; set; }
        public virtual ShapeModels.Caption HintSpotRefMax { get; set; }
    }
}
