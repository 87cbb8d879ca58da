/*
 * Holds plain data containers in which each class groups several public lists, or in one case
 * dictionaries and two single references, behind get/set properties. Apart from the null View and
 * ElementId in ViewContext, every backing field starts as an empty collection, so a new instance
 * can be read or appended to at once. The classes have no methods and share no state, so they
 * impose no order of calls, and nothing keeps one list's contents in step with another's.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using ElementNode = Diagram.Model.ElementNode;
using LineSegment = Geometry.LineSegment;

namespace App.RebarGeometry
{
    /// <summary>
    /// Four independent lists of geometry and network types; an entry at some index in one list is
    /// not tied to the entry at that index in another, so any pairing is up to the callers.
    /// </summary>
    public class ModelGroups
    {
        /// <summary>
        /// The setter replaces the whole list, so a reference taken earlier still points to the old
        /// list, and assigning null makes the getter return null.
        /// </summary>
        public List<Network2> Layers { get => layers; set => layers = value; }
        /// <summary>
        /// Never hides each backing field in the debugger's variable views, so each value shows
        /// once, under its property, rather than twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Network2> layers = new List<Network2>();
        public List<ExtendedNetwork> Frames { get => frames; set => frames = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ExtendedNetwork> frames = new List<ExtendedNetwork>();
        public List<Connection> Sections { get => sections; set => sections = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Connection> sections = new List<Connection>();
        public List<Segment3> Markers { get => markers; set => markers = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Segment3> markers = new List<Segment3>();
    }
    /// <summary>
    /// Two independent lists of different path types; adding to one does not change the other.
    /// </summary>
    public class ModelRegistry
    {
        public List<PathSet> Profiles { get => profiles; set => profiles = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PathSet> profiles = new List<PathSet>();
        public List<PathGroup> Summaries { get => summaries; set => summaries = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<PathGroup> summaries = new List<PathGroup>();
    }
    /// <summary>
    /// Six lists of the same ElementGroup type, told apart only by which property holds them;
    /// nothing here stops one group from sitting in several lists at once.
    /// </summary>
    public class ChangeSets
    {
        public List<ElementGroup> Inputs { get => inputs; set => inputs = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> inputs = new List<ElementGroup>();
        public List<ElementGroup> Outputs { get => outputs; set => outputs = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> outputs = new List<ElementGroup>();
        public List<ElementGroup> Warnings { get => warnings; set => warnings = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> warnings = new List<ElementGroup>();
        public List<ElementGroup> Errors { get => errors; set => errors = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> errors = new List<ElementGroup>();
        public List<ElementGroup> Notes { get => notes; set => notes = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> notes = new List<ElementGroup>();
        public List<ElementGroup> Tags { get => tags; set => tags = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> tags = new List<ElementGroup>();
    }
    /// <summary>
    /// Three lists of ElementGroup, shaped like those in ChangeSets but a separate type, so an
    /// instance of one cannot be passed where the other is expected.
    /// </summary>
    public class ChangeLog
    {
        public List<ElementGroup> Primaries { get => primaries; set => primaries = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> primaries = new List<ElementGroup>();
        public List<ElementGroup> Secondaries { get => secondaries; set => secondaries = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> secondaries = new List<ElementGroup>();
        public List<ElementGroup> Tertiaries { get => tertiaries; set => tertiaries = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementGroup> tertiaries = new List<ElementGroup>();
    }
    /// <summary>
    /// Holds elements both as nested lists and as a flat list; nothing here stops an element from
    /// appearing in both.
    /// </summary>
    public class ElementGroups
    {
        /// <summary>
        /// Only the outer list is created here; a caller must add an inner list before using index
        /// 0, since ElementGroupList[0] on the empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public List<List<Element>> ElementGroupList { get => elementGroupList; set => elementGroupList = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<List<Element>> elementGroupList = new List<List<Element>>();
        public List<List<Element>> ElementGroupBatches { get => elementGroupBatches; set => elementGroupBatches = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<List<Element>> elementGroupBatches = new List<List<Element>>();
        public List<Element> LooseElements { get => looseElements; set => looseElements = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Element> looseElements = new List<Element>();
    }
    /// <summary>
    /// Rules holds CellList items while Exclusions and Inclusions hold CellGrid, so a rule cannot
    /// be moved into either of the other two lists without conversion.
    /// </summary>
    public class ParameterSets
    {
        public List<CellList> Rules { get => rules; set => rules = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CellList> rules = new List<CellList>();
        public List<CellGrid> Exclusions { get => exclusions; set => exclusions = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CellGrid> exclusions = new List<CellGrid>();
        public List<CellGrid> Inclusions { get => inclusions; set => inclusions = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<CellGrid> inclusions = new List<CellGrid>();
    }
    /// <summary>
    /// Six independent lists of mixed geometry, network and node types, each starting empty.
    /// </summary>
    public class ViewBundle
    {
        public List<LineSegment> Tasks { get => tasks; set => tasks = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<LineSegment> tasks = new List<LineSegment>();
        public List<Vector3D> Jobs { get => jobs; set => jobs = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Vector3D> jobs = new List<Vector3D>();
        public List<Polyline> Steps { get => steps; set => steps = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Polyline> steps = new List<Polyline>();
        public List<Network2> Records { get => records; set => records = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Network2> records = new List<Network2>();
        public List<ElementNode> Nodes { get => nodes; set => nodes = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementNode> nodes = new List<ElementNode>();
        /// <summary>
        /// NodeGroups is separate from Nodes; adding a node to Nodes does not place it in any
        /// group, and an inner list must be added before it can be indexed.
        /// </summary>
        public List<List<ElementNode>> NodeGroups { get => nodeGroups; set => nodeGroups = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<List<ElementNode>> nodeGroups = new List<List<ElementNode>>();
    }
    /// <summary>
    /// ActiveView and LevelId start as null, so member access on either before assignment throws
    /// NullReferenceException; the two dictionaries start empty.
    /// </summary>
    public class ViewContext
    {
        public Autodesk.Revit.DB.View ActiveView { get => activeView; set => activeView = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.View activeView = null;
        public ElementId LevelId { get => levelId; set => levelId = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementId levelId = null;
        /// <summary>
        /// Reading CountsById[id] for an id never added throws KeyNotFoundException, so TryGetValue
        /// or ContainsKey is needed when an id may be absent.
        /// </summary>
        public Dictionary<ElementId, int> CountsById { get => countsById; set => countsById = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<ElementId, int> countsById = new Dictionary<ElementId, int>();
        /// <summary>
        /// IndexById is a separate dictionary with the same key type; adding an id to CountsById
        /// does not add it here, and the reverse holds too.
        /// </summary>
        public Dictionary<ElementId, int> IndexById { get => indexById; set => indexById = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<ElementId, int> indexById = new Dictionary<ElementId, int>();
    }
}
