// The node contracts' members stand in these records under other names, in declaration order:
// IRange Start/End = PrimaryKey/SecondaryKey, IOriginated.Origin11 = Anchor (the only curve),
// IFilled.Outline = Summary (the only edge reference), IGroupNode Parts/Children = Entries/Lines,
// ICursored.Cursor = Route.Source (its point), IIndexed.Indices = SampleBatch.Samples (its id list).
using System.Collections.Generic;
using Geometry;
using Model.Nodes;
using Pricing;

namespace App.Models3
{
    public partial class Route
    {
        Vector3D ICursored.Cursor { get => Source; set => Source = value; }

        /// <summary>The point, as the Geometry4/DynamicBinding callers name it.</summary>

        /// <summary>The point, as DynamicBindingHelpers.ToAngle names it.</summary>
    }

    public partial class SampleBatch
    {
        List<int> IIndexed.Indices { get => Samples; set => Samples = value; }
    }

    public partial class DataRecord
    {
        Route IRange<Route>.Start { get => PrimaryKey; set => PrimaryKey = value; }
        Route IRange<Route>.End { get => SecondaryKey; set => SecondaryKey = value; }
    }

    public partial class RecordLink
    {
        Curve2 IOriginated.Origin11 { get => Anchor; set => Anchor = value; }
    }

    public partial class RecordCollection
    {
        IEdgeReference IFilled.Outline { get => Summary; set => Summary = value; }
        List<Route> IGroupNode<Route, SampleBatch>.Parts { get => Entries; set => Entries = value; }
        List<SampleBatch> IGroupNode<Route, SampleBatch>.Children { get => Lines; set => Lines = value; }
    }
}
