/*
 * Declares the layer data model: Layer gathers one material and typed lists of meshes, lights,
 * cameras, sprites, frames, tracks, clips, rows, banks and batches. Items sit in two container
 * shapes, each paired with a settings object: a flat list (Batch, Row and Frame, declared as
 * ITagRecordList) or a jagged list of lists (Bank and Track, declared as ITagRecordGrid, and
 * Group3). The leaf items Segment, Sample and Marker derive from Entity. No class here has logic
 * beyond getters and setters, so none checks or links its values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics;
using Configuration2;
using ShapeModels;
using ModelBases;



namespace Model
{
    /// <summary>
    /// Every list starts empty, so callers can add without a null check, while Material starts
    /// null; each setter stores the given list reference, so the caller and the Layer then share
    /// one list.
    /// </summary>
    public class Layer : ModelBase
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private AnnotationBase material;
        public virtual AnnotationBase Material { get => material; set => material = value; }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Scene> meshes = new List<Scene>();
        public virtual List<Scene> Meshes { get => meshes; set => meshes = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<PlainGraphItem> lights = new List<PlainGraphItem>();
        public virtual List<PlainGraphItem> Lights { get => lights; set => lights = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<RangedItem> cameras = new List<RangedItem>();
        public virtual List<RangedItem> Cameras { get => cameras; set => cameras = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<DefaultGraphItem> sprites = new List<DefaultGraphItem>();
        public virtual List<DefaultGraphItem> Sprites { get => sprites; set => sprites = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Frame> frames = new List<Frame>();
        public virtual List<Frame> Frames { get => frames; set => frames = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Track> tracks = new List<Track>();
        public virtual List<Track> Tracks { get => tracks; set => tracks = value; }

        /// <summary>
        /// Clips has the same element type as Tracks, so a Track fits either list; nothing here
        /// keeps the two apart.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Track> clips = new List<Track>();
        public virtual List<Track> Clips { get => clips; set => clips = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Row> rows = new List<Row>();
        public virtual List<Row> Rows { get => rows; set => rows = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Bank> banks = new List<Bank>();
        public virtual List<Bank> Banks { get => banks; set => banks = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Batch> batches = new List<Batch>();
        public virtual List<Batch> Batches { get => batches; set => batches = value; }

    }


    /// <summary>
    /// Has the grid-plus-settings shape of Bank and Track, with Segment items and a
    /// RegionTagSettings, but does not declare ITagRecordGrid, so code that works through that
    /// interface cannot take a Group3.
    /// </summary>
    public class Group3 : ModelBase
    {

        /// <summary>
        /// Jagged grid: each inner list is one row, rows may differ in length, and an empty outer
        /// list means no rows at all.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<List<Segment>> segmentGrid = new List<List<Segment>>();
        public virtual List<List<Segment>> SegmentGrid { get => segmentGrid; set => segmentGrid = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private RegionTagSettings lookup = null;
        public virtual RegionTagSettings Lookup { get => lookup; set => lookup = value; }

    }


    /// <summary>
    /// Flat form of the Segment grid: one Segment list with one RegionTagSettings, declared as
    /// ITagRecordList.
    /// </summary>
    public class Batch : ModelBase, ITagRecordList<Segment, RegionTagSettings>
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Segment> segments = new List<Segment>();
        public virtual List<Segment> Segments { get => segments; set => segments = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private RegionTagSettings source = null;
        public virtual RegionTagSettings Source { get => source; set => source = value; }

    }


    /// <summary>
    /// Gets IsEnabled, Parent and Profile from Entity and adds IsVisible; the two flags are
    /// independent, and nothing here ties one to the other.
    /// </summary>
    public class Segment : Entity
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private SpaceKind kind = SpaceKind.ol;
        public virtual SpaceKind Kind { get => kind; set => kind = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isVisible = true;
        public virtual bool IsVisible { get => isVisible; set => isVisible = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Caption anchor = null;
        public virtual ShapeModels.Caption Anchor { get => anchor; set => anchor = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private BoundingBox pivot = null;
        public virtual ShapeModels.BoundingBox Pivot { get => pivot; set => pivot = value; }

        /// <summary>
        /// Inputs and Outputs are separate CurveChain lists that start empty; nothing here links
        /// one Segment's outputs to another's inputs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<CurveChain> inputs = new List<CurveChain>();
        public virtual List<CurveChain> Inputs { get => inputs; set => inputs = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<CurveChain> outputs = new List<CurveChain>();
        public virtual List<CurveChain> Outputs { get => outputs; set => outputs = value; }

    }


    /// <summary>
    /// Grid form of Row: rows of Sample items with one CurveTagSettings, declared as
    /// ITagRecordGrid.
    /// </summary>
    public class Bank : ModelBase, ITagRecordGrid<Sample, CurveTagSettings>
    {

        /// <summary>
        /// Inner lists may differ in length, as in Group3.SegmentGrid.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<List<Sample>> rows = new List<List<Sample>>();
        public virtual List<List<Sample>> Rows { get => rows; set => rows = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private CurveTagSettings source = null;
        public virtual CurveTagSettings Source { get => source; set => source = value; }

    }


    /// <summary>
    /// Flat form of Bank, with the same Sample and CurveTagSettings types.
    /// </summary>
    public class Row : ModelBase, ITagRecordList<Sample, CurveTagSettings>
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Sample> samples = new List<Sample>();
        public virtual List<Sample> Samples { get => samples; set => samples = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private CurveTagSettings source = null;
        public virtual CurveTagSettings Source { get => source; set => source = value; }

    }


    /// <summary>
    /// Inherits IsEnabled, Parent and Profile from Entity; Mode starts as CurveMeasureMode.on.
    /// </summary>
    public class Sample : Entity
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private CurveMeasureMode mode = CurveMeasureMode.on;
        public virtual CurveMeasureMode Mode { get => mode; set => mode = value; }

        /// <summary>
        /// Starting at NaN rather than zero lets a fresh Sample be told apart from one set to 0,
        /// but any comparison with NaN is false: Start == double.NaN is false even when unset, so
        /// test with double.IsNaN.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double start = double.NaN;
        public virtual double Start { get => start; set => start = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double end = double.NaN;
        public virtual double End { get => end; set => end = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private double step = double.NaN;
        public virtual double Step { get => step; set => step = value; }

        /// <summary>
        /// Curve is typed as the Node from ShapeModels, not Model.Node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShapeModels.Node curve = null;
        public virtual ShapeModels.Node Curve { get => curve; set => curve = value; }

        /// <summary>
        /// Offset starts null, like Curve.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DirectionVector offset = null;
        public virtual ShapeModels.DirectionVector Offset { get => offset; set => offset = value; }

    }


    /// <summary>
    /// Neither member has an initializer, so Owners is null until a list is assigned and must be
    /// set before anything is added to it.
    /// </summary>
    public class Link : ModelBase
    {

        /// <summary>
        /// Entity implements TagRecordCache, so Segment, Sample and Marker items can all appear
        /// here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<TagRecordCache> owners;
        public virtual List<TagRecordCache> Owners { get => owners; set => owners = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OtherTagSettings origin;
        public virtual OtherTagSettings Origin { get => origin; set => origin = value; }

    }


    /// <summary>
    /// Grid form of Frame: rows of Marker items with one PointTagSettings, held in the property
    /// named Index and declared as ITagRecordGrid.
    /// </summary>
    public class Track : ModelBase, ITagRecordGrid<Marker, PointTagSettings>
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<List<Marker>> cells = new List<List<Marker>>();
        public virtual List<List<Marker>> Cells { get => cells; set => cells = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PointTagSettings index = null;
        public virtual PointTagSettings Index { get => index; set => index = value; }

    }


    /// <summary>
    /// Flat form of Track with the same Marker and PointTagSettings types; Lookup starts null.
    /// </summary>
    public class Frame : ModelBase, ITagRecordList<Marker, PointTagSettings>
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Marker> items = new List<Marker>();
        public virtual List<Marker> Items { get => items; set => items = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PointTagSettings lookup = null;
        public virtual PointTagSettings Lookup { get => lookup; set => lookup = value; }

    }


    /// <summary>
    /// Anchor is a Caption while Shape is a ShapeModels.Anchor, so the property named Anchor does
    /// not hold an Anchor.
    /// </summary>
    public class Marker : Entity
    {
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Caption anchor = null;
        public virtual ShapeModels.Caption Anchor { get => anchor; set => anchor = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ShapeModels.Anchor shape = null;
        public virtual ShapeModels.Anchor Shape { get => shape; set => shape = value; }

        /// <summary>
        /// Points holds ShapeModels.Segment, not Model.Segment, even though both names are in
        /// scope here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ShapeModels.Segment> points = new List<ShapeModels.Segment>();
        public virtual List<ShapeModels.Segment> Points { get => points; set => points = value; }

        /// <summary>
        /// Start, End and Center are separate DirectionVector references, all null until set;
        /// nothing here derives Center from the other two.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DirectionVector start = null;
        public virtual ShapeModels.DirectionVector Start { get => start; set => start = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DirectionVector end = null;
        public virtual ShapeModels.DirectionVector End { get => end; set => end = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private DirectionVector center = null;
        public virtual ShapeModels.DirectionVector Center { get => center; set => center = value; }

    }
}
