// The contracts' members stand in these records under other names: IOriginated.Origin11 =
// Node.Measure (its curve), IEntryNode.Entries = Edge.Sources; App.Records.IRecord's Code and
// Tags3 are the entity's Name and Tags (an edge holds no other text or tag set); IBandedNode
// Bands/Groups = Group2.Members/Links and NetworkModel.Nodes/Edges.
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

    public partial class Group2
    {
        string App.Records.IRecord.Code { get => Name; set => Name = value; }
        HashSet<string> App.Records.IRecord.Tags3 { get => Tags; set => Tags = value; }
        List<Edge> IBandedNode<Node, Edge>.Groups { get => Links; set => Links = value; }
        List<Node> IBandedNode<Node, Edge>.Bands { get => Members; set => Members = value; }
    }

    public partial class NetworkModel
    {
        string App.Records.IRecord.Code { get => Name; set => Name = value; }
        HashSet<string> App.Records.IRecord.Tags3 { get => Tags; set => Tags = value; }
        List<Edge> IBandedNode<Node, Edge>.Groups { get => Edges; set => Edges = value; }
        List<Node> IBandedNode<Node, Edge>.Bands { get => Nodes; set => Nodes = value; }
    }
}
