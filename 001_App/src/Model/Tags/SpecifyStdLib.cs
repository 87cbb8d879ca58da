/*
 * Plain data entities for tagged geometry, each deriving from EntityBase and exposing virtual
 * get/set properties over private fields with no logic between them. The types nest into a graph:
 * stages hold records and layouts, groups hold stages, and layouts, sections, frames and records
 * each own Link objects carrying a position and a direction. Every reference-typed field starts as
 * a fresh instance, so a newly built graph can be walked without null checks until some setter
 * stores null. Setters keep the reference they are given, so lists and links passed in stay shared
 * with the caller.
 */
using System.Collections.Generic;
using App.Contracts3;
using Geometry;
using Geometry2;

namespace Model.Tags
{
    /// <summary>
    /// A position and a direction, held in two different vector types: Vector3D for Origin22 and
    /// Vector3 for Facing.
    /// </summary>
    public class Link : EntityBase
    {
        /// <summary>
        /// Virtual with a plain backing field, so subclasses may override the accessors; the base
        /// setter does no checking and accepts null.
        /// </summary>
        public virtual Vector3D Origin22
        {
            get => _origin22;
            set => _origin22 = value;
        }

        public virtual Vector3 Facing
        {
            get => _facing;
            set => _facing = value;
        }

        /// <summary>
        /// Both vectors start default-constructed, so a new Link never reports null for either
        /// until a setter assigns it.
        /// </summary>
        private Vector3D _origin22 = new Vector3D();
        private Vector3 _facing = new Vector3();
    }

    /// <summary>
    /// Head, Tail and Pivot each get their own Link at construction, so moving one endpoint does
    /// not move the others unless a setter makes two of them share one object.
    /// </summary>
    public class Layout2 : EntityBase
    {
        public virtual Link Head
        {
            get => _head;
            set => _head = value;
        }

        public virtual Link Tail
        {
            get => _tail;
            set => _tail = value;
        }

        public virtual Link Pivot
        {
            get => _pivot;
            set => _pivot = value;
        }

        /// <summary>
        /// The getter hands out the list itself, so adding a Record through Segments changes this
        /// layout; assigning replaces the whole list.
        /// </summary>
        public virtual List<Record> Segments
        {
            get => _segments;
            set => _segments = value;
        }

        public virtual PointIndexSet Transformation
        {
            get => _transformation;
            set => _transformation = value;
        }

        public virtual NodeCollection Skin
        {
            get => _skin;
            set => _skin = value;
        }

        public virtual LineSegment Decoration
        {
            get => _decoration;
            set => _decoration = value;
        }

        /// <summary>
        /// Width and Height default to zero and take any double, negatives included, because the
        /// setters do no checking.
        /// </summary>
        public virtual double Width
        {
            get => _width;
            set => _width = value;
        }

        public virtual double Height
        {
            get => _height;
            set => _height = value;
        }

        public virtual TagStyle Alignment
        {
            get => _alignment;
            set => _alignment = value;
        }

        private Link _head = new Link();
        private Link _tail = new Link();
        private Link _pivot = new Link();
        private List<Record> _segments = new List<Record>();
        private PointIndexSet _transformation = new PointIndexSet();
        private NodeCollection _skin = new NodeCollection();
        private LineSegment _decoration = new LineSegment();
        private double _width = 0;
        private double _height = 0;
        /// <summary>
        /// A new layout aligns as TagStyle.UE, while a new Frame2 starts at TagStyle.UA.
        /// </summary>
        private TagStyle _alignment = TagStyle.UE;
    }

    /// <summary>
    /// Two independent record lists, a weight and a connector; Primary and Secondary start as
    /// separate empty lists, so a record added to one does not appear in the other.
    /// </summary>
    public class Section : EntityBase
    {
        public virtual List<Record> Primary
        {
            get => _primary;
            set => _primary = value;
        }

        public virtual List<Record> Secondary
        {
            get => _secondary;
            set => _secondary = value;
        }

        public virtual double Weight
        {
            get => _weight;
            set => _weight = value;
        }

        /// <summary>
        /// Each Section gets its own connector Link, so sections do not share one unless a setter
        /// assigns the same object to both.
        /// </summary>
        public virtual Link Connector
        {
            get => _connector;
            set => _connector = value;
        }

        private List<Record> _primary = new List<Record>();
        private List<Record> _secondary = new List<Record>();
        private double _weight = 0.0;
        private Link _connector = new Link();
    }

    /// <summary>
    /// Count is stored on its own and is not updated when Stages or Textures change, so it can
    /// differ from Stages.Count, for example 3 with an empty list.
    /// </summary>
    public class Group2 : EntityBase
    {
        public virtual int Count
        {
            get => _count;
            set => _count = value;
        }

        public virtual List<Stage> Stages
        {
            get => _stages;
            set => _stages = value;
        }

        public virtual List<NodeCollection> Textures
        {
            get => _textures;
            set => _textures = value;
        }

        private int _count = 0;
        private List<Stage> _stages = new List<Stage>();
        private List<NodeCollection> _textures = new List<NodeCollection>();
    }

    /// <summary>
    /// Links, Inputs and Outputs are three distinct lists; since they hold references and nothing
    /// checks membership, one Link can appear in several at once.
    /// </summary>
    public class Frame2 : EntityBase
    {
        public virtual List<Link> Links
        {
            get => _links;
            set => _links = value;
        }

        public virtual EndpointPair Pair
        {
            get => _pair;
            set => _pair = value;
        }

        public virtual Polyline Position
        {
            get => _position;
            set => _position = value;
        }

        public virtual List<Link> Inputs
        {
            get => _inputs;
            set => _inputs = value;
        }

        public virtual List<Link> Outputs
        {
            get => _outputs;
            set => _outputs = value;
        }

        public virtual List<TagKind> Annotations
        {
            get => _annotations;
            set => _annotations = value;
        }

        public virtual Link Root
        {
            get => _root;
            set => _root = value;
        }

        public virtual double Scale
        {
            get => _scale;
            set => _scale = value;
        }

        public virtual Vector3D Center
        {
            get => _center;
            set => _center = value;
        }

        /// <summary>
        /// Declared as Curve2 so any Curve2 can be assigned, but a new frame holds a
        /// default-constructed Polyline here.
        /// </summary>
        public virtual Curve2 Label
        {
            get => _label;
            set => _label = value;
        }

        public virtual TagStyle Alignment
        {
            get => _alignment;
            set => _alignment = value;
        }

        private List<Link> _links = new List<Link>();
        private EndpointPair _pair = new EndpointPair();
        private Polyline _position = new Polyline();
        private List<Link> _inputs = new List<Link>();
        private List<Link> _outputs = new List<Link>();
        private List<TagKind> _annotations = new List<TagKind>();
        private Link _root = new Link();
        private double _scale = 0;
        private Vector3D _center = new Vector3D();
        private Curve2 _label = new Polyline();
        private TagStyle _alignment = TagStyle.UA;
    }

    /// <summary>
    /// Index is a stored number, not tied to the stage's position in Group2.Stages; Layouts and
    /// Previews are separate lists, both starting empty.
    /// </summary>
    public class Stage : EntityBase
    {
        public virtual int Index
        {
            get => _index;
            set => _index = value;
        }

        public virtual List<Record> Records
        {
            get => _records;
            set => _records = value;
        }

        public virtual List<Layout2> Layouts
        {
            get => _layouts;
            set => _layouts = value;
        }

        public virtual List<Layout2> Previews
        {
            get => _previews;
            set => _previews = value;
        }

        private int _index = 0;
        private List<Record> _records = new List<Record>();
        private List<Layout2> _layouts = new List<Layout2>();
        private List<Layout2> _previews = new List<Layout2>();
    }

    public class Record : EntityBase
    {
        public virtual int Level
        {
            get => _level;
            set => _level = value;
        }

        /// <summary>
        /// Points and Controls are separate lists with no enforced relation between their lengths.
        /// </summary>
        public virtual List<Vector3D> Points
        {
            get => _points;
            set => _points = value;
        }

        public virtual List<Vector3D> Controls
        {
            get => _controls;
            set => _controls = value;
        }

        public virtual Vector3D Location
        {
            get => _location;
            set => _location = value;
        }

        public virtual List<LineSegment> Markers
        {
            get => _markers;
            set => _markers = value;
        }

        public virtual Polyline Offset
        {
            get => _offset;
            set => _offset = value;
        }

        /// <summary>
        /// The property shares its name with the Link type, which C# permits; its backing field
        /// still starts as a fresh Link.
        /// </summary>
        public virtual Link Link
        {
            get => _link;
            set => _link = value;
        }

        public virtual double Elevation
        {
            get => _elevation;
            set => _elevation = value;
        }

        private int _level = 0;
        private List<Vector3D> _points = new List<Vector3D>();
        private List<Vector3D> _controls = new List<Vector3D>();
        private Vector3D _location = new Vector3D();
        private List<LineSegment> _markers = new List<LineSegment>();
        private Polyline _offset = new Polyline();
        private Link _link = new Link();
        private double _elevation = 0;
    }

    /// <summary>
    /// Numeric settings all default to zero and the three option objects start as fresh instances;
    /// nothing here range-checks Latitude, Longitude or Heading.
    /// </summary>
    public class Profile : EntityBase
    {
        public virtual double Latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        public virtual double Longitude
        {
            get => _longitude;
            set => _longitude = value;
        }

        public virtual double Altitude
        {
            get => _altitude;
            set => _altitude = value;
        }

        public virtual double Heading
        {
            get => _heading;
            set => _heading = value;
        }

        public virtual int Precision
        {
            get => _precision;
            set => _precision = value;
        }

        public virtual double Tolerance
        {
            get => _tolerance;
            set => _tolerance = value;
        }

        public virtual double Radius
        {
            get => _radius;
            set => _radius = value;
        }

        public virtual double Depth
        {
            get => _depth;
            set => _depth = value;
        }

        public virtual DisplayOptions Dimensions
        {
            get => _dimensions;
            set => _dimensions = value;
        }

        public virtual RunOptions Finish
        {
            get => _finish;
            set => _finish = value;
        }

        public virtual Statistics Illumination
        {
            get => _illumination;
            set => _illumination = value;
        }

        private double _latitude = 0;
        private double _longitude = 0;
        private double _altitude = 0;
        private double _heading = 0;
        private int _precision = 0;
        private double _tolerance = 0;
        private double _radius = 0;
        private double _depth = 0;
        private DisplayOptions _dimensions = new DisplayOptions();
        private RunOptions _finish = new RunOptions();
        private Statistics _illumination = new Statistics();
    }
}
