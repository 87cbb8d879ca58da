using System.Collections.Generic;
using Annotations2;
using Autodesk.Revit.DB;

namespace Requests
{
    /// <summary>What the snapshot of a view collects: the document, the filtered ids and the categories.</summary>
    public class SnapshotContext
    {
        public virtual DocumentContext Context { get; set; }
        public virtual Dictionary<string, List<ElementId>> FilteredIds { get; set; } = new Dictionary<string, List<ElementId>>();
        public virtual List<int> SecondaryCategoryIds { get; set; } = new List<int>();
        public virtual List<int> PrimaryCategoryIds { get; set; } = new List<int>();
        public virtual List<BuiltInCategory> Categories { get; set; } = new List<BuiltInCategory>();
        public virtual double Tolerance { get; set; }
    }

    /// <summary>The snapshot of a view: the view-plane box of each exported element.</summary>
    public class ExportResult
    {
        public virtual Dictionary<ElementKey, ShapeModels.Anchor> Boxes { get; set; } = new Dictionary<ElementKey, ShapeModels.Anchor>();
        /// <summary>The boxes of the elements that tags avoid.</summary>
        public virtual List<ShapeModels.Anchor> Obstacles { get; set; } = new List<ShapeModels.Anchor>();
    }
}
