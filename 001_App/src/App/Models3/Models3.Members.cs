// The contract members stand in these records under other names. Each is joined to the
// record's own property of the member's type: the one of the same name (or name with a number),
// else the first unused one in declaration order whose setting attribute matches (a member with
// no attribute prefers a property with none). Every member here has such a property.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;
using App.Quoting;
using App.Settings2;
using App.Styling;
using Geometry;
using Model.Nodes;
using Pricing;
using Records4;
using Storage;
using Transforms;

namespace App.Models3
{
    public partial class Catalog2
    {
        IEdgeReference global::App.Models3.IFilled.Outline { get => Info; set => Info = value; }
        List<Group2> global::Model.Nodes.IBandedNode<RecordLink, Group2>.Groups { get => Children; set => Children = value; }
        List<RecordLink> global::Model.Nodes.IBandedNode<RecordLink, Group2>.Bands { get => Entries; set => Entries = value; }
    }

    public partial class Group2
    {
        List<RecordLink> global::Model.Nodes.IEntryNode<RecordLink>.Entries { get => Items; set => Items = value; }
    }

    public partial class Link
    {
        IEdgeReference global::App.Models3.IFilled.Outline { get => Probe; set => Probe = value; }
        Element2 global::Model.Nodes.IAnchored.Anchor { get => Gauge; set => Gauge = value; }
    }

    public partial class Sensor
    {
        Curve2 global::Model.Nodes.ITargeted.Target { get => Anchor; set => Anchor = value; }
    }

    public partial class Track
    {
        IEdgeReference global::App.Models3.IFilled.Outline { get => Details; set => Details = value; }
        Curve2 global::Model.Nodes.ITargeted.Target { get => Origin20; set => Origin20 = value; }
    }
}
