// The node contracts' members stand in these records under other names: IOriginated.Origin11 =
// Record.Details (its curve), IEntryNode.Entries = Shipment.Items (its first record list),
// IBandedNode Groups/Bands = Order.Shipments/Lines; ITargeted.Target = Document2.Attributes and
// Annotation.Note (each one's only Curve2).
using System.Collections.Generic;
using Geometry;
using Model.Nodes;

namespace App.Models4
{
    public partial class Record
    {
        Curve2 IOriginated.Origin11 { get => Details; set => Details = value; }
    }

    public partial class Shipment
    {
        List<Record> IEntryNode<Record>.Entries { get => Items; set => Items = value; }

        /// <summary>The receiver, as MetadataExtensions.GetLinkedObject names it.</summary>

        /// <summary>
        /// Sender and receiver under the names Analysis reads (CollectSegments: Source/Target,
        /// ResolveEdgeGroups/AssignEdgeKind: Contact, as Order.Contact is the order's first value).
        /// </summary>
    }

    public partial class Order
    {
        List<Shipment> IBandedNode<Record, Shipment>.Groups { get => Shipments; set => Shipments = value; }
        List<Record> IBandedNode<Record, Shipment>.Bands { get => Lines; set => Lines = value; }

        /// <summary>The order's value (Contact) as Analysis CollectSegments reads it.</summary>
    }

    public partial class Document2
    {
        Curve2 ITargeted.Target { get => Attributes; set => Attributes = value; }
    }

    public partial class Annotation
    {
        Curve2 ITargeted.Target { get => Note; set => Note = value; }
    }
}
