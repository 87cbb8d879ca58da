using System.Collections.Generic;
using System.Linq;
using Analytics;
using Autodesk.Revit.DB;

namespace ScheduleModel
{
    // The run model of the document-wide review run (TagExtensions3.TagDocumentElements and its
    // steps): a plain run has
    // no connection groups, connection sets or element groups (none unless added).

    /// <summary>The kinds of clash entries a run groups (each entry list holds one kind).</summary>
    public class RuleItem : ClashItem
    {
    }

    public class ExclusionItem : ClashItem
    {
    }

    public class ConditionItem : ClashItem
    {
    }

    public partial class ClashItem
    {
        /// <summary>The box of the clashed element in the active document (x, y, z intervals; null without one).</summary>
        public IntervalVector GetBounds()
        {
            Element element = GetElementId() == null ? null : Fentetor.App.cFe.Document?.GetElement(GetElementId());
            BoundingBoxXYZ box = element?.get_BoundingBox(null);
            if (box == null) return null;
            return new IntervalVector { Intervals = new[] { new Interval(box.Min.X, box.Max.X), new Interval(box.Min.Y, box.Max.Y), new Interval(box.Min.Z, box.Max.Z) } };
        }
    }

    public partial class TagBuckets
    {
        public void SetRules(List<RuleItem> value) => SetRuleEntries(value.Cast<RuleEntry>().ToList());

        public void SetExclusions(List<ExclusionItem> value) => SetExclusionEntries(value.Cast<ExclusionEntry>().ToList());

        public void SetConditions(List<ConditionItem> value) => SetConditionEntries(value.Cast<ConditionEntry>().ToList());

    }

    /// <summary>Elements along paths that one dimension request tags together.</summary>
    public class ConnectionGroup
    {
        private readonly List<ConnectedElement> connected = new List<ConnectedElement>();
        private readonly RequestModel.RequestSource request;

        public ConnectionGroup(RequestModel.RequestSource request)
        {
            this.request = request;
        }

        public List<ConnectedElement> GetConnected() => connected;

        public RequestModel.RequestSource GetRequest() => request;
    }

    public partial class TagBounds
    {
        private readonly List<ConnectionGroup> connectionGroups = new List<ConnectionGroup>();
        private readonly List<ConnectionSet> connectionSets = new List<ConnectionSet>();

        public List<ConnectionGroup> GetConnectionGroups() => connectionGroups;

        public List<ConnectionSet> GetConnectionSets() => connectionSets;
    }

    public partial class TagOffsets
    {
        private readonly List<App.Codes.ElementGroup> elementGroups = new List<App.Codes.ElementGroup>();

        /// <summary>The groups of grouped elements.</summary>
        public List<App.Codes.ElementGroup> GetElementGroups() => elementGroups;
    }

    /// <summary>Something with a name (a tag type item's is its tag type's name).</summary>
    public interface INamedItem
    {
        string GetName();
    }

    public partial class TagGroupItem : INamedItem
    {
    }
}
