// Members the routing code reads under other names (issue 5 job 3; Routing/GeometryExtensions*).
namespace Diagram.Model
{
    public partial class Table
    {
        // The clustering frame of PartitionIntoClusters is the table's plane (Left, whose Location
        // is the origin the routing code measures from) and its two in-plane axes (Header, Footer),
        // as ToLocalCoordinates reads them.
        public virtual Geometry.Vector3 ClusterBasisX { get => Header; set => Header = value; }
        public virtual Geometry.Vector3 ClusterBasisY { get => Footer; set => Footer = value; }
        public virtual Geometry.Pose ClusterFrame { get => Left; set => Left = value; }
        // Overlap allowed = IsEnabled, the one flag of the table no other routing code reads (guess).
        public virtual bool AllowOverlap { get => IsEnabled; set => IsEnabled = value; }
    }

    public partial class Frame2
    {
        // The second box of a node, paired with its second segment (Connector) as Marker is in
        // TouchesRemovedEdge; null when the node has none.
        public virtual Geometry.BoundingBox AltBounds { get => Marker; set => Marker = value; }
        // A node's point, tested in a network node's box and on its label (HasConflict), as
        // OverlapsRegion tests the Extent point (guess).
        public virtual Geometry.Vector3D Point { get => Extent; set => Extent = value; }
    }

    public partial class Block2
    {
        // A block's only list of range settings.
        public virtual System.Collections.Generic.List<RangeSettings> Ranges { get => Items; set => Items = value; }
    }

    public partial class RangeSettings
    {
        // A range setting's state is its reading.
        public virtual Reading State { get => Context; set => Context = value; }
    }

    public partial class Reading
    {
        // A reading's only flag, read as visible too (IsFlagged: a hidden block).
        public virtual bool IsVisible { get => IsValid; set => IsValid = value; }
    }
}
