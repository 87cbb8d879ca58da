using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using Mono.Reflection;
using Newtonsoft.Json;
using Geometry;
using Configuration2;
using App.Contracts3;
using F = System.IO.File;

namespace Diagram.Model
{
    /// <summary>
    /// A tree node. Children holds nested nodes of the same type. The constructor only calls the
    /// base one, so a new node has no owner, is disabled, and has a fresh transform, a fresh style
    /// and an empty child list.
    /// </summary>
    public class ElementNode : EntityBase
    {
        /// <summary>
        /// As in the rest of this file, each backing field is hidden from the debugger, so the
        /// watch window shows only the virtual property. Subclasses that override a property can
        /// still reach the stored value through base.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private ISharedSettings owner = null;
        public virtual ISharedSettings Owner { get => owner; set => owner = value; }
        /// <summary>
        /// Nodes start disabled. This is the opposite of Element2, where Visible starts true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private bool enabled = false;
        public virtual bool Enabled { get => enabled; set => enabled = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Metrics3 transform = new Metrics3();
        public virtual Metrics3 Transform { get => transform; set => transform = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Frame2 style = new Frame2();
        public virtual Frame2 Style { get => style; set => style = value; }
        /// <summary>
        /// The setter stores the list that is passed in, so a caller that keeps its own reference
        /// to that list can change the children later. Assigning null here removes the empty
        /// default list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<ElementNode> children = new List<ElementNode>();
        public virtual List<ElementNode> Children { get => children; set => children = value; }
        public ElementNode() : base() { }
    }

    public class ValueBuckets : IRecord
    {

        /// <summary>
        /// Values and Buckets start as null arrays, not empty ones, so readers must check for null
        /// before indexing or taking Length. Nothing in this class keeps the two arrays the same
        /// length.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double[] values = null;

        public virtual double[] Values { get => values; set => values = value; }

        /// <summary>
        /// Each bucket is a HashSet, so adding the same settings object to one bucket twice keeps
        /// only one entry. Equality follows whatever Equals and GetHashCode the stored type
        /// provides.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.HashSet<ISharedSettings>[] buckets = null;

        public virtual HashSet<ISharedSettings>[] Buckets { get => buckets; set => buckets = value; }

    }


    /// <summary>
    /// All four edges start at 0, so a new Metrics4 describes an empty rectangle at the origin.
    /// </summary>
    public class Metrics4 : IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double left = 0;

        public virtual double Left { get => left; set => left = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double top = 0;

        public virtual double Top { get => top; set => top = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double right = 0;

        public virtual double Right { get => right; set => right = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double bottom = 0;

        public virtual double Bottom { get => bottom; set => bottom = value; }

        /// <summary>
        /// Scale starts at 0, not 1, so a Metrics4 that is only constructed scales every length it
        /// is multiplied by to 0. Callers need to assign a real scale before using it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double scale = 0;

        public virtual double Scale { get => scale; set => scale = value; }
    }
    /// <summary>
    /// Holds every collection of one drawing. Each list starts empty and can be replaced whole
    /// through its setter.
    /// </summary>
    public partial class Document2 : EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Table root = null;
        public virtual Table Root { get => root; set => root = value; }

        /// <summary>
        /// Unlike the other fields, this one carries only the attribute, with no trailing remark.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private System.Collections.Generic.List<ShapeGroup> sheets = new System.Collections.Generic.List<ShapeGroup>();
        public virtual List<ShapeGroup> Sheets { get => sheets; set => sheets = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Segment3> rules = new System.Collections.Generic.List<Segment3>();
        public virtual List<Segment3> Rules { get => rules; set => rules = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Connection> frames = new System.Collections.Generic.List<Connection>();
        public virtual List<Connection> Frames { get => frames; set => frames = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<ExtendedNetwork> stripes = new System.Collections.Generic.List<ExtendedNetwork>();
        public virtual List<ExtendedNetwork> Stripes { get => stripes; set => stripes = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<CellList> cellLists = new System.Collections.Generic.List<CellList>();
        public virtual List<CellList> CellLists { get => cellLists; set => cellLists = value; }


        /// <summary>
        /// Grids and Overlays have the same element type but are two separate lists. A grid placed
        /// in one does not show up in the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<CellGrid> grids = new System.Collections.Generic.List<CellGrid>();
        public virtual List<CellGrid> Grids { get => grids; set => grids = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<CellGrid> overlays = new System.Collections.Generic.List<CellGrid>();
        public virtual List<CellGrid> Overlays { get => overlays; set => overlays = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<PathSet> paths = new System.Collections.Generic.List<PathSet>();
        public virtual List<PathSet> Paths { get => paths; set => paths = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<PathGroup> pathGroups = new System.Collections.Generic.List<PathGroup>();
        public virtual List<PathGroup> PathGroups { get => pathGroups; set => pathGroups = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Segment2> segments = new System.Collections.Generic.List<Segment2>();
        public virtual List<Segment2> Segments { get => segments; set => segments = value; }
    }

    /// <summary>
    /// Segments is a list of lists, so each inner list is one run of segments, and an empty inner
    /// list is allowed. Source starts as null.
    /// </summary>
    public class SegmentGroup : EntityBase 
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<System.Collections.Generic.List<PathSegment>> segments = new System.Collections.Generic.List<System.Collections.Generic.List<PathSegment>>();
        public virtual List<List<PathSegment>> Segments { get => segments; set => segments = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.DefaultOptions source = null;
        public virtual DefaultOptions Source { get => source; set => source = value; }
    }
    /// <summary>
    /// The items are exposed as Items2, not Items, so code that finds the segments by property name
    /// must use Items2.
    /// </summary>
    public class Segment2 : EntityBase, ICollectionHolder<PathSegment, DefaultOptions>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<PathSegment> items = new System.Collections.Generic.List<PathSegment>();
        public virtual List<PathSegment> Items2 { get => items; set => items = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.DefaultOptions source = null;
        public virtual DefaultOptions Source { get => source; set => source = value; }
        List<PathSegment> ICollectionHolder<PathSegment, DefaultOptions>.Items { get => Items2; set => Items2 = value; }
        DefaultOptions ICollectionHolder<PathSegment, DefaultOptions>.Owner { get => Source; set => Source = value; }
    }

    /// <summary>
    /// Kind starts at Kind0. Anchor and Joint start as null. Handles and Markers start as empty
    /// lists.
    /// </summary>
    public class PathSegment : Element2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private SharedKindF kind = SharedKindF.Kind0;
        public virtual SharedKindF Kind { get => kind; set => kind = value; }
        /// <summary>
        /// A new segment counts as closed until a caller sets this to false, so code that builds
        /// open paths has to clear it explicitly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private bool isClosed = true;
        public virtual bool IsClosed { get => isClosed; set => isClosed = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3D anchor = null;
        public virtual Geometry.Vector3D Anchor { get => anchor; set => anchor = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Pose joint = null;
        public virtual Geometry.Pose Joint { get => joint; set => joint = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Geometry.ConstraintGroup> handles = new List<ConstraintGroup>();
        public virtual List<Geometry.ConstraintGroup> Handles { get => handles; set => handles = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Geometry.ConstraintGroup> markers = new List<ConstraintGroup>();
        public virtual List<Geometry.ConstraintGroup> Markers { get => markers; set => markers = value; }
    }




    /// <summary>
    /// One LineOptions target applies to every curve in every inner list of Paths. Target is null
    /// until it is assigned.
    /// </summary>
    public class PathGroup : EntityBase, IGroupedCollection<Curve2, LineOptions>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<System.Collections.Generic.List<Curve2>> paths = new System.Collections.Generic.List<System.Collections.Generic.List<Curve2>>();
        public virtual List<List<Curve2>> Paths { get => paths; set => paths = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.LineOptions target = null;
        public virtual LineOptions Target { get => target; set => target = value; }
        List<List<Curve2>> IGroupedCollection<Curve2, LineOptions>.Groups { get => Paths; set => Paths = value; }
        LineOptions IGroupedCollection<Curve2, LineOptions>.Owner { get => Target; set => Target = value; }
    }
    /// <summary>
    /// Same as PathGroup, but with a flat list of curves, all sharing the one Target.
    /// </summary>
    public class PathSet : EntityBase, ICollectionHolder<Curve2, LineOptions>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Curve2> curves = new System.Collections.Generic.List<Curve2>();
        public virtual List<Curve2> Curves { get => curves; set => curves = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.LineOptions target = null;
        public virtual LineOptions Target { get => target; set => target = value; }
        List<Curve2> ICollectionHolder<Curve2, LineOptions>.Items { get => Curves; set => Curves = value; }
        LineOptions ICollectionHolder<Curve2, LineOptions>.Owner { get => Target; set => Target = value; }
    }

    /// <summary>
    /// Axis starts at Kind0. Curvature and Weight start as null, so geometry readers must allow for
    /// them being missing.
    /// </summary>
    public partial class Curve2 : Element2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private SharedKindA axis = SharedKindA.Kind0;
        public virtual SharedKindA Axis { get => axis; set => axis = value; }

        /// <summary>
        /// Start, End and Tension all begin as NaN rather than 0, so a curve that was never filled
        /// in can be told apart from one that really starts at 0. Any comparison with NaN is false
        /// (NaN == NaN is false, NaN &lt; 1 is false), so code that reads these must test with
        /// double.IsNaN instead of == or &lt;.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double start = double.NaN;
        public virtual double Start { get => start; set => start = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double end = double.NaN;
        public virtual double End { get => end; set => end = value; }
        /// <summary>
        /// Tension shares the NaN default with Start and End. Arithmetic on an unset value gives
        /// NaN again (for example NaN * 2 is NaN), so an unset tension carries through a
        /// calculation without raising an error.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private double tension = double.NaN;
        public virtual double Tension { get => tension; set => tension = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Polyline curvature = null;
        public virtual Geometry.Polyline Curvature { get => curvature; set => curvature = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3 weight = null;
        public virtual Geometry.Vector3 Weight { get => weight; set => weight = value; }
    }
    public class Selection2 : EntityBase
    {
        /// <summary>
        /// Items starts as null, unlike the list properties elsewhere in this file, which start as
        /// empty lists. Callers have to assign a list before adding to it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    

        private List<ISharedSettings> items = null;

        public virtual List<ISharedSettings> Items { get => items; set => items = value; }

        /// <summary>
        /// Region starts as null until a caller assigns it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    

        private IMeasurable region = null;

        public virtual IMeasurable Region { get => region; set => region = value; }
    }

    /// <summary>
    /// Rows is a list of lists. Nothing here keeps the rows the same length, so a ragged grid can
    /// be stored. One FlagOptions target applies to every cell in the grid.
    /// </summary>
    public class CellGrid : EntityBase, IGroupedCollection<Cell, FlagOptions>
    {


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<System.Collections.Generic.List<Cell>> rows = new System.Collections.Generic.List<System.Collections.Generic.List<Cell>>();
        public virtual List<List<Cell>> Rows { get => rows; set => rows = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.FlagOptions target = null;
        public virtual FlagOptions Target { get => target; set => target = value; }
        List<List<Cell>> IGroupedCollection<Cell, FlagOptions>.Groups { get => Rows; set => Rows = value; }
        FlagOptions IGroupedCollection<Cell, FlagOptions>.Owner { get => Target; set => Target = value; }
        public CellGrid() { }
        // The grid of one source key, one row per group (BuildTagGroups).
        public CellGrid(FlagOptions target, List<List<Cell>> rows) { Target = target; Rows = rows; }
    }
    /// <summary>
    /// A flat form of CellGrid. All cells share one FlagOptions target, which is null until it is
    /// set.
    /// </summary>
    public class CellList : EntityBase, ICollectionHolder<Cell, FlagOptions>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Cell> cells = new System.Collections.Generic.List<Cell>();
        public virtual List<Cell> Cells { get => cells; set => cells = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Configuration2.FlagOptions target = null;
        public virtual FlagOptions Target { get => target; set => target = value; }
        List<Cell> ICollectionHolder<Cell, FlagOptions>.Items { get => Cells; set => Cells = value; }
        FlagOptions ICollectionHolder<Cell, FlagOptions>.Owner { get => Target; set => Target = value; }
    }

    /// <summary>
    /// Anchor, Label, Origin7, Extent and Padding all start as null. Only Tags6 starts as an empty
    /// list.
    /// </summary>
    public partial class Cell : Element2
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3D anchor = null;
        public virtual Geometry.Vector3D Anchor { get => anchor; set => anchor = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.BoundingBox label = null;
        public virtual Geometry.BoundingBox Label { get => label; set => label = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<Geometry.LineSegment> tags = new List<LineSegment>();
        /// <summary>
        /// The property names Tags6 and Origin7 differ from their field names, so serialized output
        /// and any lookup by name use the property names.
        /// </summary>
        public virtual List<Geometry.LineSegment> Tags6 { get => tags; set => tags = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3 origin = null;
        public virtual Geometry.Vector3 Origin7 { get => origin; set => origin = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3 extent = null;
        public virtual Geometry.Vector3 Extent { get => extent; set => extent = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Geometry.Vector3 padding = null;
        public virtual Geometry.Vector3 Padding { get => padding; set => padding = value; }
    }
    /// <summary>
    /// Common base for cells, curves and path segments. It carries visibility, a brush and a block,
    /// and Brush and Block start as null.
    /// </summary>
    public class Element2 : EntityBase, ISharedSettings
    {

        /// <summary>
        /// Elements start visible, so a freshly built cell, curve or segment shows unless something
        /// turns it off.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    

        private bool visible = true;

        public virtual bool Visible { get => visible; set => visible = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    

        private Network2 brush = null;

        public virtual Network2 Brush { get => brush; set => brush = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private Block2 block = null;

        public virtual Block2 Block { get => block; set => block = value; }
        Network2 ISharedSettings.Primary { get => Brush; set => Brush = value; }
        Block2 ISharedSettings.Secondary { get => Block; set => Block = value; }
        bool ISharedSettings.IsEnabled { get => Visible; set => Visible = value; }
    }

    /// <summary>
    /// Items holds the range settings of one block and starts as an empty list.
    /// </summary>
    public partial class Block2 : EntityBase
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<RangeSettings> items = new System.Collections.Generic.List<RangeSettings>();
        public virtual List<RangeSettings> Items { get => items; set => items = value; }



    }


    /// <summary>
    /// Nodes holds the top-level nodes of a group and starts as an empty list. Each node can hold
    /// its own children.
    /// </summary>
    public class Group2 : EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] //if I use virtual fields than all this properties will only be there to permit calling base. members from other classes.    
        private System.Collections.Generic.List<ElementNode> nodes = new System.Collections.Generic.List<ElementNode>();
        public virtual List<ElementNode> Nodes { get => nodes; set => nodes = value; }







    }







}
