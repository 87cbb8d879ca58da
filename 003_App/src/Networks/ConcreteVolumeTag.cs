/*
 * Defines the entity types of a network. PlanGroup and Network each hold a list of Waypoint
 * entries and a list of Segment entries. Segment keeps its own Waypoint list along with an extent,
 * a kind and a mode, and Waypoint carries a position curve and a PathCollection. Every list field
 * starts as an empty list rather than null, and every property has a public setter, so callers can
 * replace a whole list or value.
 */
using System.Collections.Generic;
using App.Core;
using Charting.Filters;
using Contouring.Sampling;
using Conversion;
using Geometry.Contracts;
using Routing;
using Tracking;

namespace Networks
{
    public class PlanGroup : EntityBase, ITrackable, IResettable, IValued, CompositeElement<Waypoint, Segment>,
        IConvertible, Shape, IGeometryItem, DataSource
    {
        #region Auto Getter Backing Lists

        public virtual List<Waypoint> Waypoints
        {
            get => _waypoints;
            set => _waypoints = value;
        }

        public virtual List<Segment> Segments
        {
            get => _segments;
            set => _segments = value;
        }

        /// <summary>
        /// Both lists start empty so that a new group can be iterated or appended to without a null
        /// check. Assigning null through a setter removes that guarantee.
        /// </summary>
        private List<Waypoint> _waypoints = new List<Waypoint>();
        private List<Segment> _segments = new List<Segment>();
        #endregion

        public PlanGroup() { }
    }

    public class Waypoint : EntityBase, ICollectionOwner, IResettable, IValued, IConvertible,
        Coordinate, IGeometryItem, DataSource
    {
        #region Auto Getter Backing Variables

        /// <summary>
        /// Position and Path have no initializer and stay null until they are assigned.
        /// </summary>
        private Geometry.Model.Curve3 _position;
        private PathCollection _path;

        public virtual Geometry.Model.Curve3 Position
        {
            get => _position;
            set => _position = value;
        }

        public virtual PathCollection Path
        {
            get => _path;
            set => _path = value;
        }
        #endregion

        public Waypoint() { }
    }

    public class Segment : EntityBase, ITrackable, IResettable, IValued, ElementGroup<Waypoint>,
        IConvertible, Shape, IGeometryItem, DataSource
    {
        #region Auto Getter Backing Variables

        private Label2 _extent;
        private SegmentMode _mode;

        public virtual List<Waypoint> Nodes
        {
            get => _nodes;
            set => _nodes = value;
        }

        public virtual Label2 Extent
        {
            get => _extent;
            set => _extent = value;
        }

        public virtual SegmentKind Kind
        {
            get => _kind;
            set => _kind = value;
        }

        public virtual SegmentMode Mode
        {
            get => _mode;
            set => _mode = value;
        }

        private List<Waypoint> _nodes = new List<Waypoint>();
        /// <summary>
        /// Kind defaults to SegmentKind.Default, while Mode and Extent keep their type defaults
        /// until they are set.
        /// </summary>
        private SegmentKind _kind = SegmentKind.Default;
        #endregion

        public Segment() { }
    }

    public class Network : EntityBase, ITrackable, IResettable, IValued, CompositeElement<Waypoint, Segment>,
        IConvertible, Shape, IGeometryItem, DataSource
    {
        #region Auto Getter Backing Variables

        private Label2 _extent;
        private BuildMode _topology;

        public virtual List<Waypoint> Junctions
        {
            get => _junctions;
            set => _junctions = value;
        }

        public virtual List<Segment> Links
        {
            get => _links;
            set => _links = value;
        }

        public virtual Label2 Extent
        {
            get => _extent;
            set => _extent = value;
        }

        public virtual BuildMode Topology
        {
            get => _topology;
            set => _topology = value;
        }

        /// <summary>
        /// Junctions and Links start as empty lists, but Extent and Topology keep their type
        /// defaults until assigned.
        /// </summary>
        private List<Waypoint> _junctions = new List<Waypoint>();
        private List<Segment> _links = new List<Segment>();
        #endregion

        public Network() { }
    }
}
