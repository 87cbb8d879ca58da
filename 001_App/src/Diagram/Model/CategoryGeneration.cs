/*
 * Defines plain data holders for diagram geometry: each property except Route.Outline reads and
 * writes one private field, and the classes add no logic beyond storing and returning values. The
 * types connect by reference. A Bundle lists Routes, Metrics3.Components accepts the three
 * ElementNode subclasses at the end, and ShapeGroup, Metrics3, Layer and Cell2 each collect
 * ISharedSettings items. Getters and setters pass references straight through, so a list or
 * geometry object read from a holder is the very instance stored in it, and changes to it are seen
 * wherever it is shared. Every collection starts empty except Bundle.Routes, which starts null,
 * and most single geometry references start null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Analytics;
using App.Contracts3;
using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// Derives from EntityBase, as Route does, while the other holders here implement IRecord; it
    /// keeps a shape list beside lists of edges, connections and polylines and a few single
    /// geometry references.
    /// </summary>
    public class ShapeGroup : EntityBase
    {
        /// <summary>
        /// The setter replaces the whole list and accepts null, so code reading Shapes after an
        /// outside assignment cannot rely on the empty list the field starts with.
        /// </summary>
        public virtual List<ISharedSettings> Shapes { get => _shapes; set => _shapes = value; }


        /// <summary>
        /// Starts as a constructed Vector3 rather than null, unlike Pivot, Target and Bounds, so it
        /// can be read before any assignment.
        /// </summary>
        public virtual Vector3 Origin5 { get => _origin; set => _origin = value; }
        public virtual BoundingBox Pivot { get => _pivot; set => _pivot = value; }
        /// <summary>
        /// Parent is a single Polyline reference, separate from the Children and Neighbors lists;
        /// setting it does not add or remove anything in those lists.
        /// </summary>
        public virtual Polyline Parent { get => _parent; set => _parent = value; }
        public virtual List<LineSegment> Edges { get => _edges; set => _edges = value; }




        public virtual List<Polyline> Children { get => _children; set => _children = value; }
        public virtual List<Polyline> Neighbors { get => _neighbors; set => _neighbors = value; }





        public virtual BoundingBox Target { get => _target; set => _target = value; }
        public virtual List<LineSegment> Connections { get => _connections; set => _connections = value; }
        public virtual Vector3D Bounds { get => _bounds; set => _bounds = value; }





        /// <summary>
        /// Never hides the backing field from debugger variable windows, so only the property
        /// appears there; every field in this document carries the same attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISharedSettings> _shapes = new List<ISharedSettings>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3 _origin = new Vector3();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _pivot = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Polyline _parent = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<LineSegment> _edges = new List<LineSegment>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> _children = new List<Polyline>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> _neighbors = new List<Polyline>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _target = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<LineSegment> _connections = new List<LineSegment>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _bounds = null;

    }
    public partial class Frame2 : IRecord
    {

        /// <summary>
        /// Start, End, Extent and Region are independent references, all null until set; changing
        /// one leaves the others untouched, because nothing here derives one from another.
        /// </summary>
        public virtual Vector3D Start { get => _start; set => _start = value; }

        public virtual IntervalVector Texture { get => _texture; set => _texture = value; }
        public virtual BoundingBox Focus { get => _focus; set => _focus = value; }
        public virtual BoundingBox Cursor { get => _cursor; set => _cursor = value; }
        public virtual Polyline Root { get => _root; set => _root = value; }
        public virtual List<LineSegment> Links { get => _links; set => _links = value; }
        public virtual Vector3D End { get => _end; set => _end = value; }
        public virtual LineSegment Edge { get => _edge; set => _edge = value; }
        public virtual BoundingBox Label { get => _label; set => _label = value; }
        public virtual Vector3D Extent { get => _extent; set => _extent = value; }
        public virtual LineSegment Connector { get => _connector; set => _connector = value; }
        public virtual BoundingBox Marker { get => _marker; set => _marker = value; }
        public virtual Vector3D Region { get => _region; set => _region = value; }
        /// <summary>
        /// Defaults to 0.0, so a frame whose Scale was never set reports zero rather than a neutral
        /// factor of one.
        /// </summary>
        public virtual double Scale { get => _scale; set => _scale = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _start = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IntervalVector _texture = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _focus = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _cursor = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Polyline _root = null;

        /// <summary>
        /// The only reference field of Frame2 that starts non-null, which lets callers add links
        /// right away; every other reference field here starts null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<LineSegment> _links = new List<LineSegment>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _end = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineSegment _edge = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _label = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _extent = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LineSegment _connector = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BoundingBox _marker = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _region = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _scale = 0.0;
    }

    public partial class Metrics3 : IRecord
    {


        /// <summary>
        /// The five measures start at zero and are stored separately; Density is not computed from
        /// Weight and the dimensions, so setting Width, Height, Depth or Weight leaves Density
        /// unchanged.
        /// </summary>
        public virtual double Width { get => _width; set => _width = value; }
        public virtual double Height { get => _height; set => _height = value; }
        public virtual double Depth { get => _depth; set => _depth = value; }
        public virtual double Weight { get => _weight; set => _weight = value; }
        public virtual double Density { get => _density; set => _density = value; }
        /// <summary>
        /// Markers, Flags and Labels are distinct sets of the same element type, so one Network2
        /// can sit in several of them at once. Within one set, the default equality comparer drops
        /// duplicates, and HashSet.Add returns false for an item already present.
        /// </summary>
        public virtual HashSet<Network2> Markers { get => _markers; set => _markers = value; }
        public virtual HashSet<Network2> Flags { get => _flags; set => _flags = value; }
        public virtual HashSet<Network2> Labels { get => _labels; set => _labels = value; }
        public virtual HashSet<ISharedSettings> Items { get => _items; set => _items = value; }
        /// <summary>
        /// Accepts any ElementNode, including the Transform2, Layer and Cell2 types declared below.
        /// </summary>
        public virtual HashSet<ElementNode> Components { get => _components; set => _components = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _width = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _height = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _depth = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _weight = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _density = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Network2> _markers = new HashSet<Network2>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Network2> _flags = new HashSet<Network2>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<Network2> _labels = new HashSet<Network2>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<ISharedSettings> _items = new HashSet<ISharedSettings>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HashSet<ElementNode> _components = new HashSet<ElementNode>();
    }
    /// <summary>
    /// Holds four point references that all start null; Upper and Lower are stored as given, not
    /// computed from Source and Destination.
    /// </summary>
    public class Endpoints : IRecord
    {

        public virtual Vector3D Source { get => _source; set => _source = value; }
        public virtual Vector3D Destination { get => _destination; set => _destination = value; }
        public virtual Vector3D Upper { get => _upper; set => _upper = value; }
        public virtual Vector3D Lower { get => _lower; set => _lower = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _source = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _destination = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _upper = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _lower = null;
    }
    /// <summary>
    /// Columns and Rows start at 0 because their int fields have no initializer, and the setters
    /// store any int, negative values included.
    /// </summary>
    public class Dimensions : IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _columns;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _rows;



        public virtual int Columns { get => _columns; set => _columns = value; }
        public virtual int Rows { get => _rows; set => _rows = value; }
    }
    public class Bundle : IRecord
    {

        public virtual List<Route> Routes { get => _routes; set => _routes = value; }

        /// <summary>
        /// Unlike every other collection in this document, this starts null, so calling Add on
        /// Routes before a list is assigned throws NullReferenceException.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Route> _routes = null;
    }
    public class Segment : IRecord
    {

        /// <summary>
        /// Length is stored as given; this class does not derive it from Begin and Finish, so
        /// updating the points leaves Length as it was.
        /// </summary>
        public virtual double Length { get => _length; set => _length = value; }
        public virtual Vector3D Begin { get => _begin; set => _begin = value; }
        public virtual Vector3D Finish { get => _finish; set => _finish = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _length = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _begin = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _finish = null;
    }
    public class Anchor : IRecord
    {

        /// <summary>
        /// Offset starts at 0, and Primary and Secondary start null; none of the three is computed
        /// from the others.
        /// </summary>
        public virtual double Offset { get => _offset; set => _offset = value; }
        public virtual Vector3D Primary { get => _primary; set => _primary = value; }
        public virtual Vector3D Secondary { get => _secondary; set => _secondary = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _offset = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _primary = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Vector3D _secondary = null;
    }
    public class Route : EntityBase
    {
        /// <summary>
        /// Reads -1 until a value is set, which separates an unset route from one numbered 0 or
        /// above, as long as callers never store a negative value themselves.
        /// </summary>
        public virtual long Sequence { get => _sequence; set => _sequence = value; }


        /// <summary>
        /// Outline forwards to this virtual property, so a subclass that overrides Head also
        /// changes what Outline returns and stores.
        /// </summary>
        public virtual Polyline Head { get => _head; set => _head = value; }
        // Head under the name GroupByHost reads it by: the outline of a room's region (BuildRoomPlacements).
        public virtual Polyline Outline { get => Head; set => Head = value; }





        public virtual Polyline Tail { get => _tail; set => _tail = value; }
        /// <summary>
        /// Stops and Waypoints are separate lists, both empty at construction; a polyline added to
        /// one does not appear in the other.
        /// </summary>
        public virtual List<Polyline> Stops { get => _stops; set => _stops = value; }
        public virtual List<Polyline> Waypoints { get => _waypoints; set => _waypoints = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _sequence = -1L;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Polyline _head = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Polyline _tail = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> _stops = new List<Polyline>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> _waypoints = new List<Polyline>();


    }
    /// <summary>
    /// Adds a placement value and two angles to ElementNode; Rotation and Pitch start at 0.0 and
    /// are stored as given, with no unit conversion or wrapping into a range.
    /// </summary>
    public class Transform2 : ElementNode
    {
        /// <summary>
        /// Has no initializer, so it holds its type's default value until Placement is set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SharedKindK _placement;

        public virtual SharedKindK Placement { get => _placement; set => _placement = value; }




        public virtual double Rotation { get => _rotation; set => _rotation = value; }
        public virtual double Pitch { get => _pitch; set => _pitch = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _rotation = 0.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _pitch = 0.0;
    }
    /// <summary>
    /// Pairs a list of ISharedSettings members with a rule value and two doubles; Opacity and
    /// Thickness start at 0.0, and the setters do not clamp them.
    /// </summary>
    public class Layer : ElementNode
    {
        /// <summary>
        /// Has no initializer, so Rule reads its type's default value until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SharedKindL _rule;

        public virtual List<ISharedSettings> Members { get => _members; set => _members = value; }
        public virtual SharedKindL Rule { get => _rule; set => _rule = value; }

        public virtual double Opacity { get => _opacity; set => _opacity = value; }
        public virtual double Thickness { get => _thickness; set => _thickness = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISharedSettings> _members = new List<ISharedSettings>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _opacity = 0.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _thickness = 0.0;
    }
    /// <summary>
    /// Built like Layer, with Contents, Profile, Heat and Energy; Heat and Energy are separate
    /// fields, and neither is computed from the other.
    /// </summary>
    public class Cell2 : ElementNode
    {
        /// <summary>
        /// Has no initializer, so Profile reads its type's default value until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SharedKindO _profile;

        public virtual List<ISharedSettings> Contents { get => _contents; set => _contents = value; }
        public virtual SharedKindO Profile { get => _profile; set => _profile = value; }

        public virtual double Heat { get => _heat; set => _heat = value; }
        public virtual double Energy { get => _energy; set => _energy = value; }





        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ISharedSettings> _contents = new List<ISharedSettings>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _heat = 0.0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _energy = 0.0;
    }

}
