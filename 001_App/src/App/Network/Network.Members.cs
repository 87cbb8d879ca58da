// The contracts' members stand in these records under other names: IOriginated.Origin11 =
// Node.Measure (its curve), IEntryNode.Entries = Edge.Sources; App.Records.IRecord's Code and
// Tags3 are the entity's Name and Tags (an edge holds no other text or tag set).
using System.Collections.Generic;
using Geometry;
using Model.Nodes;

namespace App.Network
{
    public partial class Node
    {
        Curve2 IOriginated.Origin11 { get => Measure; set => Measure = value; }
    }

    public partial class Edge
    {
        List<Node> IEntryNode<Node>.Entries { get => Sources; set => Sources = value; }
        string App.Records.IRecord.Code { get => Name; set => Name = value; }
        HashSet<string> App.Records.IRecord.Tags3 { get => Tags; set => Tags = value; }
    }
}
