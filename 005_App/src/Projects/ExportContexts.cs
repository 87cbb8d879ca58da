/*
 * Holds the state that export code passes around as plain mutable objects: element id and category
 * filters, per-document maps keyed by element reference, per-view settings, level entries and
 * export flags. None of these types runs logic of its own. Each public property reads or writes
 * one backing field, and constructors only seed defaults. DocumentContext is the hub: it
 * implements IProjectContext by forwarding to its own virtual properties, ElementDataMap and
 * ExtendedDocumentContext derive from it, and its ViewSettings holds a ViewContext. Collections
 * created in constructors start empty, while fields left unset start null, so callers must assign
 * those before reading through them.
 */
namespace Projects
{
    /// <summary>
    /// Groups the inputs that pick which elements take part: a project context, two long id lists,
    /// a numeric Tolerance, a category list and a string-keyed map of ElementIds. Only Categories
    /// is created up front. Context, IncludedIds, ExcludedIds and CategoryElementIds stay null
    /// until a caller assigns them, and Tolerance starts at 0.0.
    /// </summary>
    public class ExportFilter
    {
        IProjectContext _CmnData;
        /// <summary>
        /// Typed as the interface, so a DocumentContext or any of its subclasses can be held here.
        /// </summary>
        public virtual IProjectContext Context
        {
            get { return _CmnData; }
            set { _CmnData = value; }
        }
        /// <summary>
        /// Null by default, so calling IncludedIds.Add on a fresh instance throws
        /// NullReferenceException until a list is assigned.
        /// </summary>
        System.Collections.Generic.List<long> _ElemUIDs;
        public virtual System.Collections.Generic.List<long> IncludedIds
        {
            get { return _ElemUIDs; }
            set { _ElemUIDs = value; }
        }
        /// <summary>
        /// Like IncludedIds, this is null until assigned and is a separate list with no link to it.
        /// </summary>
        System.Collections.Generic.List<long> _TargetUIDs;
        public virtual System.Collections.Generic.List<long> ExcludedIds
        {
            get { return _TargetUIDs; }
            set { _TargetUIDs = value; }
        }

        /// <summary>
        /// No initializer sets this field, so Tolerance reads 0.0, the C# default for double, until
        /// it is assigned.
        /// </summary>
        double _RangeInFt;
        public virtual double Tolerance
        {
            get { return _RangeInFt; }
            set { _RangeInFt = value; }
        }


        /// <summary>
        /// This is the only collection in the class created at construction, so Categories.Add
        /// works on a fresh instance. Assigning null through the setter undoes that.
        /// </summary>
        System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> _LnkCategories = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
        public virtual System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> Categories
        {
            get { return _LnkCategories; }
            set { _LnkCategories = value; }
        }
        /// <summary>
        /// String keys use the dictionary's default ordinal, case-sensitive comparer, so keys
        /// differing only in case are separate entries. The map is null until assigned.
        /// </summary>
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> _LnkDocElems;
        public virtual System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>> CategoryElementIds
        {
            get { return _LnkDocElems; }
            set { _LnkDocElems = value; }
        }
    }

    /// <summary>
    /// Carries a flat list of ElementRef, a list of Materials.Hint, a list of ElementRef groups and
    /// a list of Materials.Level2. The constructor creates all four empty, so a fresh instance can
    /// be filled with Add straight away. Only replacing a list through its setter can make it null.
    /// </summary>
    public class ElementBuckets
    {
        System.Collections.Generic.List<ElementRef> _LocatableElems;
        public virtual System.Collections.Generic.List<ElementRef> Elements
        {
            get { return _LocatableElems; }
            set { _LocatableElems = value; }
        }
        System.Collections.Generic.List<Materials.Hint> _TargetElemData;
        public virtual System.Collections.Generic.List<Materials.Hint> Hints
        {
            get { return _TargetElemData; }
            set { _TargetElemData = value; }
        }
        /// <summary>
        /// Each inner list is one group. The constructor creates only the outer list, so whoever
        /// adds a group must create its inner list.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> _TargetElems;
        public virtual System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> ElementGroups
        {
            get { return _TargetElems; }
            set { _TargetElems = value; }
        }
        System.Collections.Generic.List<Materials.Level2> _TargetLocations;
        public virtual System.Collections.Generic.List<Materials.Level2> Notes
        {
            get { return _TargetLocations; }
            set { _TargetLocations = value; }
        }
        public ElementBuckets()
        {
            _LocatableElems = new System.Collections.Generic.List<ElementRef>();
            _TargetElemData = new System.Collections.Generic.List<Materials.Hint>();
            _TargetElems = new System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>>();
            _TargetLocations = new System.Collections.Generic.List<Materials.Level2>();
        }
    }

    /// <summary>
    /// A pair of doubles, both starting at 0.0. The class keeps no relation between them: setting
    /// MinOffset to 5.0 and MaxOffset to 2.0 stores both as given, so code that needs MinOffset
    /// &lt;= MaxOffset must check it itself.
    /// </summary>
    public class OffsetRange
    {
        double _X = 0.0d;
        public virtual double MinOffset
        {
            get { return _X; }
            set { _X = value; }
        }
        double _Y = 0.0d;
        public virtual double MaxOffset
        {
            get { return _Y; }
            set { _Y = value; }
        }

    }

    /// <summary>
    /// Extends DocumentContext with one more map from ElementRef to Materials.ElementData. The base
    /// constructor runs before this one, so every collection DocumentContext creates is already in
    /// place when ElementData is created.
    /// </summary>
    public class ElementDataMap : DocumentContext
    {
        /// <summary>
        /// Lookups use ElementRef's default equality comparer. Whether two references to the same
        /// element share one entry therefore depends on how ElementRef defines Equals and
        /// GetHashCode.
        /// </summary>
        System.Collections.Generic.Dictionary<ElementRef, Materials.ElementData> _CameraInfoDict;
        public virtual
        System.Collections.Generic.Dictionary<ElementRef, Materials.ElementData> ElementData
        {
            get { return _CameraInfoDict; }
            set { _CameraInfoDict = value; }
        }
        public ElementDataMap()
        {
            _CameraInfoDict = new System.Collections.Generic.Dictionary<ElementRef, Materials.ElementData>();
        }
    }

    /// <summary>
    /// Shared per-document state: the Revit document, view settings, tag lists and many maps from
    /// ElementRef, strings or longs to per-element data. Implementing IProjectContext lets code
    /// that only knows the interface reach the same objects. The constructor creates Options and
    /// every list and dictionary, but leaves RevitDocument and ViewSettings null.
    /// </summary>
    public class DocumentContext : Core.RecordBase, IProjectContext
    {
        Autodesk.Revit.DB.Document _Doc;
        /// <summary>
        /// Null after construction. Set it before any code reads IProjectContext.Document, which
        /// returns this property.
        /// </summary>
        public virtual Autodesk.Revit.DB.Document RevitDocument
        {
            get { return _Doc; }
            set { _Doc = value; }
        }

        // IProjectContext names the document, view settings and tag lists Document, Settings and Selection.
        Autodesk.Revit.DB.Document IProjectContext.Document { get => RevitDocument; set => RevitDocument = value; }
        /// <summary>
        /// These explicit implementations forward to the virtual public properties rather than to
        /// the fields. A subclass that overrides ViewSettings or Options therefore changes what
        /// callers see through the interface too.
        /// </summary>
        ViewContext IProjectContext.Settings { get => ViewSettings; set => ViewSettings = value; }
        TagLists IProjectContext.Selection { get => Options; set => Options = value; }

        /// <summary>
        /// Besides RevitDocument, this is the only reference the constructor leaves unset, so
        /// IProjectContext.Settings returns null until a ViewContext is assigned.
        /// </summary>
        ViewContext _ViewData;
        public virtual ViewContext ViewSettings
        {
            get { return _ViewData; }
            set { _ViewData = value; }
        }
        /// <summary>
        /// Created in the constructor, so Options and IProjectContext.Selection return the same
        /// non-null TagLists from the start.
        /// </summary>
        TagLists _GenOptDataRevit;
        public virtual TagLists Options
        {
            get { return _GenOptDataRevit; }
            set { _GenOptDataRevit = value; }
        }
        System.Collections.Generic.List<Geometry.Line2> _ClassifInfo;
        public virtual System.Collections.Generic.List<Geometry.Line2> Jobs
        {
            get { return _ClassifInfo; }
            set { _ClassifInfo = value; }
        }
        System.Collections.Generic.List<Geometry.Constraint> _StyleInfo;
        public virtual System.Collections.Generic.List<Geometry.Constraint> Markers
        {
            get { return _StyleInfo; }
            set { _StyleInfo = value; }
        }
        System.Collections.Generic.List<ElementRef> _ViewElemIntersectingSection;
        public virtual System.Collections.Generic.List<ElementRef> Elements
        {
            get { return _ViewElemIntersectingSection; }
            set { _ViewElemIntersectingSection = value; }
        }
        /// <summary>
        /// HiddenElements is a separate list from Elements. Nothing here relates the two, so one
        /// ElementRef can sit in both.
        /// </summary>
        System.Collections.Generic.List<ElementRef> _ViewElemIntersectingPlan;
        public virtual System.Collections.Generic.List<ElementRef> HiddenElements
        {
            get { return _ViewElemIntersectingPlan; }
            set { _ViewElemIntersectingPlan = value; }
        }
        /// <summary>
        /// Transforms, ParameterFilters and LinkInstances use ordinal, case-sensitive string keys.
        /// Their indexers throw KeyNotFoundException for a missing key, so use TryGetValue or
        /// ContainsKey when a key may be absent.
        /// </summary>
        System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.Transform> _LnkDocsToTrfs;
        public virtual System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.Transform> Transforms
        {
            get { return _LnkDocsToTrfs; }
            set { _LnkDocsToTrfs = value; }
        }
        System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.ParameterFilterElement> _ParamElems;
        public virtual System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.ParameterFilterElement> ParameterFilters
        {
            get { return _ParamElems; }
            set { _ParamElems = value; }
        }
        System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.RevitLinkInstance> _DocKeyToLnks;
        public virtual System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.RevitLinkInstance> LinkInstances
        {
            get { return _DocKeyToLnks; }
            set { _DocKeyToLnks = value; }
        }
        /// <summary>
        /// ElementSpecs has the same key and value types as PendingSpecs but is a separate
        /// dictionary, so writing to one never changes the other.
        /// </summary>
        System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier> _ElemOriginViews;
        public virtual System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier> ElementSpecs
        {
            get { return _ElemOriginViews; }
            set { _ElemOriginViews = value; }
        }
        /// <summary>
        /// Reading a missing key through the indexer throws. TryGetValue instead returns false and
        /// yields 0.0, the default double, which a caller cannot tell apart from a stored 0.0 by
        /// the value alone.
        /// </summary>
        System.Collections.Generic.Dictionary<ElementRef, double> _LnkElemBoundingBoxSizes;
        public virtual System.Collections.Generic.Dictionary<ElementRef, double> ElementWeights
        {
            get { return _LnkElemBoundingBoxSizes; }
            set { _LnkElemBoundingBoxSizes = value; }
        }
        System.Collections.Generic.Dictionary<ElementRef, Materials.ElementState> _LnkElemViewData;
        public virtual System.Collections.Generic.Dictionary<ElementRef, Materials.ElementState> ElementStates
        {
            get { return _LnkElemViewData; }
            set { _LnkElemViewData = value; }
        }
        System.Collections.Generic.Dictionary<ElementRef, Materials.ElementFlag> _LocatableElemInfoUtilClient;
        public virtual System.Collections.Generic.Dictionary<ElementRef, Materials.ElementFlag> ElementFlags
        {
            get { return _LocatableElemInfoUtilClient; }
            set { _LocatableElemInfoUtilClient = value; }
        }
        System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier> _LocatableElemToTargetViewElements;
        public virtual System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier> PendingSpecs
        {
            get { return _LocatableElemToTargetViewElements; }
            set { _LocatableElemToTargetViewElements = value; }
        }
        System.Collections.Generic.Dictionary<ElementRef, App.Phases.SampleList> _LocatableElemRangeInfo;
        public virtual System.Collections.Generic.Dictionary<ElementRef, App.Phases.SampleList> ElementRules
        {
            get { return _LocatableElemRangeInfo; }
            set { _LocatableElemRangeInfo = value; }
        }
        /// <summary>
        /// OffsetRange is a class, so each value here is a reference. Changing MinOffset on a value
        /// read from this map changes the stored entry without reassigning it.
        /// </summary>
        System.Collections.Generic.Dictionary<ElementRef, OffsetRange> _ReferencedElemToViewPoint;
        public virtual System.Collections.Generic.Dictionary<ElementRef, OffsetRange> ElementOffsets
        {
            get { return _ReferencedElemToViewPoint; }
            set { _ReferencedElemToViewPoint = value; }
        }
        /// <summary>
        /// Each value is a list of ElementId lists, and the constructor creates only the outer
        /// dictionary. Both the outer list for a key and each inner list must be created before ids
        /// are added.
        /// </summary>
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>> _LnkDocTargetElems;
        public virtual System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>> ElementGroupMap
        {
            get { return _LnkDocTargetElems; }
            set { _LnkDocTargetElems = value; }
        }
        /// <summary>
        /// PendingGroupMap has the same shape as ElementGroupMap and is likewise empty at start,
        /// but it is a separate instance.
        /// </summary>
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>> _DocTargetElems;
        public virtual System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>> PendingGroupMap
        {
            get { return _DocTargetElems; }
            set { _DocTargetElems = value; }
        }
        System.Collections.Generic.Dictionary<ElementRef, Materials.ElementResult> _TargetElemData;
        public virtual System.Collections.Generic.Dictionary<ElementRef, Materials.ElementResult> ElementResults
        {
            get { return _TargetElemData; }
            set { _TargetElemData = value; }
        }
        /// <summary>
        /// Keyed by a long rather than an ElementRef, so lookups compare numbers directly. Each
        /// value list must be created by the caller before records are added.
        /// </summary>
        System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<Data.Record>> _TargetPtInfo;
        public virtual System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<Data.Record>> ElementRecords
        {
            get { return _TargetPtInfo; }
            set { _TargetPtInfo = value; }
        }


        /// <summary>
        /// Categories and ExcludedCategories both start as empty lists. List allows duplicates, so
        /// adding the same BuiltInCategory twice stores it twice, and Contains is needed where a
        /// single entry matters.
        /// </summary>
        System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> _CategoriesOfClassifyingBy;
        public virtual System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> Categories
        {
            get { return _CategoriesOfClassifyingBy; }
            set { _CategoriesOfClassifyingBy = value; }
        }
        System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> _CategoriesOfStylingBy;
        public virtual System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory> ExcludedCategories
        {
            get { return _CategoriesOfStylingBy; }
            set { _CategoriesOfStylingBy = value; }
        }

        /// <summary>
        /// Creates every list and dictionary plus Options, so callers and subclasses can Add to
        /// them at once. RevitDocument and ViewSettings keep their null defaults.
        /// </summary>
        public DocumentContext()
        {
            _GenOptDataRevit = new TagLists();
            _ClassifInfo = new System.Collections.Generic.List<Geometry.Line2>();
            _StyleInfo = new System.Collections.Generic.List<Geometry.Constraint>();
            _ViewElemIntersectingSection = new System.Collections.Generic.List<ElementRef>();
            _ViewElemIntersectingPlan = new System.Collections.Generic.List<ElementRef>();
            _LnkDocsToTrfs = new System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.Transform>();
            _ParamElems = new System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.ParameterFilterElement>();
            _DocKeyToLnks = new System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.RevitLinkInstance>();
            _ElemOriginViews = new System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier>();
            _LnkElemBoundingBoxSizes = new System.Collections.Generic.Dictionary<ElementRef, double>();
            _LnkElemViewData = new System.Collections.Generic.Dictionary<ElementRef, Materials.ElementState>();
            _LocatableElemInfoUtilClient = new System.Collections.Generic.Dictionary<ElementRef, Materials.ElementFlag>();
            _LocatableElemToTargetViewElements = new System.Collections.Generic.Dictionary<ElementRef, Geometry.Barrier>();
            _LocatableElemRangeInfo = new System.Collections.Generic.Dictionary<ElementRef, App.Phases.SampleList>();
            _ReferencedElemToViewPoint = new System.Collections.Generic.Dictionary<ElementRef, OffsetRange>();
            _LnkDocTargetElems = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>>();
            _DocTargetElems = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<System.Collections.Generic.List<Autodesk.Revit.DB.ElementId>>>();
            _TargetElemData = new System.Collections.Generic.Dictionary<ElementRef, Materials.ElementResult>();
            _TargetPtInfo = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<Data.Record>>();
            _CategoriesOfClassifyingBy = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
            _CategoriesOfStylingBy = new System.Collections.Generic.List<Autodesk.Revit.DB.BuiltInCategory>();
        }
    }

    /// <summary>
    /// Six lists, all created empty by the constructor: flat ElementRef items, Materials.Entry
    /// entries, two lists of ElementRef groups and two lists of Materials.Schedule. As in
    /// ElementBuckets, the inner group lists are not created here.
    /// </summary>
    public class ElementLists
    {
        System.Collections.Generic.List<ElementRef> _GeomIntersectionElems;
        public virtual System.Collections.Generic.List<ElementRef> Items
        {
            get { return _GeomIntersectionElems; }
            set { _GeomIntersectionElems = value; }
        }
        System.Collections.Generic.List<Materials.Entry> _FuzzyIntersectTargets;
        public virtual System.Collections.Generic.List<Materials.Entry> Entries
        {
            get { return _FuzzyIntersectTargets; }
            set { _FuzzyIntersectTargets = value; }
        }
        /// <summary>
        /// ItemGroups and RecordGroups share the same nested type, but they are separate outer
        /// lists.
        /// </summary>
        System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> _BndBoxIntersectionElems;
        public virtual System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> ItemGroups
        {
            get { return _BndBoxIntersectionElems; }
            set { _BndBoxIntersectionElems = value; }
        }
        System.Collections.Generic.List<Materials.Schedule> _BndBoxIntersectTargets;
        public virtual System.Collections.Generic.List<Materials.Schedule> Records
        {
            get { return _BndBoxIntersectTargets; }
            set { _BndBoxIntersectTargets = value; }
        }
        System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> _NearbyElems;
        public virtual System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>> RecordGroups
        {
            get { return _NearbyElems; }
            set { _NearbyElems = value; }
        }
        System.Collections.Generic.List<Materials.Schedule> _NearbyTargets;
        public virtual System.Collections.Generic.List<Materials.Schedule> Extras
        {
            get { return _NearbyTargets; }
            set { _NearbyTargets = value; }
        }
        public ElementLists()
        {
            _GeomIntersectionElems = new System.Collections.Generic.List<ElementRef>();
            _FuzzyIntersectTargets = new System.Collections.Generic.List<Materials.Entry>();
            _BndBoxIntersectionElems = new System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>>();
            _BndBoxIntersectTargets = new System.Collections.Generic.List<Materials.Schedule>();
            _NearbyElems = new System.Collections.Generic.List<System.Collections.Generic.List<ElementRef>>();
            _NearbyTargets = new System.Collections.Generic.List<Materials.Schedule>();
        }
    }

    /// <summary>
    /// Adds no members. Its empty constructor still runs DocumentContext's constructor first, so an
    /// instance starts with the same empty collections and with null RevitDocument and
    /// ViewSettings.
    /// </summary>
    public class ExtendedDocumentContext : DocumentContext
    {
        public ExtendedDocumentContext()
        {
        }
    }

    /// <summary>
    /// Extends Materials.Boundary with an owner ElementId, a label, two numeric bounds, one Point2
    /// plus two Point2 lists, an integer Level and a set of ElementRef. The constructor fixes every
    /// starting value explicitly.
    /// </summary>
    public class LevelEntry : Materials.Boundary
    {
        Autodesk.Revit.DB.ElementId _TargetElemId;
        public virtual Autodesk.Revit.DB.ElementId OwnerId
        {
            get { return _TargetElemId; }
            set { _TargetElemId = value; }
        }

        string _TargetElemGuid;
        public virtual string Label
        {
            get { return _TargetElemGuid; }
            set { _TargetElemGuid = value; }
        }
        double _TargetViewHeight;
        public virtual double MinValue
        {
            get { return _TargetViewHeight; }
            set { _TargetViewHeight = value; }
        }
        double _TargetViewWidth;
        public virtual double MaxValue
        {
            get { return _TargetViewWidth; }
            set { _TargetViewWidth = value; }
        }
        Geometry.Point2 _LocatableElemContainingRange;
        public virtual Geometry.Point2 Range
        {
            get { return _LocatableElemContainingRange; }
            set { _LocatableElemContainingRange = value; }
        }
        System.Collections.Generic.List<Geometry.Point2> _LocatableElemContainingRanges;
        public virtual System.Collections.Generic.List<Geometry.Point2> Ranges
        {
            get { return _LocatableElemContainingRanges; }
            set { _LocatableElemContainingRanges = value; }
        }
        System.Collections.Generic.List<Geometry.Point2> _LocatableElemContainedRanges;
        public virtual System.Collections.Generic.List<Geometry.Point2> Extents
        {
            get { return _LocatableElemContainedRanges; }
            set { _LocatableElemContainedRanges = value; }
        }
        int _Gsdata;
        public virtual int Level
        {
            get { return _Gsdata; }
            set { _Gsdata = value; }
        }
        /// <summary>
        /// A HashSet, so adding an ElementRef equal to one already present is ignored and Add
        /// returns false. Equality comes from ElementRef's own Equals and GetHashCode.
        /// </summary>
        System.Collections.Generic.HashSet<ElementRef> _RelevantLocatableElems;
        public virtual System.Collections.Generic.HashSet<ElementRef> SelectedElements
        {
            get { return _RelevantLocatableElems; }
            set { _RelevantLocatableElems = value; }
        }

        /// <summary>
        /// MinValue and MaxValue start at -1.0 rather than 0.0, OwnerId and Range start null, Level
        /// starts at 0, and both lists and the set start empty. Code reading a value before it is
        /// set gets these starting values.
        /// </summary>
        public LevelEntry()
        {
            _TargetElemId = null;
            _TargetElemGuid = "";
            _TargetViewHeight = -1.0d;
            _TargetViewWidth = -1.0d;
            _LocatableElemContainingRange = null;
            _LocatableElemContainingRanges = new System.Collections.Generic.List<Geometry.Point2>();
            _LocatableElemContainedRanges = new System.Collections.Generic.List<Geometry.Point2>();
            _Gsdata = 0;
            _RelevantLocatableElems = new System.Collections.Generic.HashSet<ElementRef>();
        }
    }

    /// <summary>
    /// Identifier starts at -1 and Name at an empty string through field initializers. Those run
    /// before the base constructor, so the empty constructor adds nothing.
    /// </summary>
    public class SheetRef : Materials.Identifiable
    {
        long _ViewUniqueId = -1L;
        public virtual long Identifier
        {
            get { return _ViewUniqueId; }
            set { _ViewUniqueId = value; }
        }
        string _TargetElemGuid = "";
        public virtual string Name
        {
            get { return _TargetElemGuid; }
            set { _TargetElemGuid = value; }
        }

        public SheetRef()
        {
        }
    }

    /// <summary>
    /// Per-view state built on Materials.GridSettings: an id, a Revit View, an Index, a map from
    /// long ids to lists of long ids, an origin point, two lists of bounding volumes, three
    /// doubles, a Solid and one more bounding volume.
    /// </summary>
    public class ViewContext : Materials.GridSettings
    {
        /// <summary>
        /// Field initializers already give several of these fields null or NaN, and this body
        /// assigns the same values again after them. Changing one of those defaults means editing
        /// both the initializer and this body, or the body's value wins.
        /// </summary>
        public ViewContext()
        {
            // ViewId starts at -1 and Index at 1. View is never set here and stays null.
            _LnkDocUniqueId = -1;
            _ViewPortV = 1;
            // ChildIds is the only collection created here. Each new key still needs its own List
            // of long created before ids are added, and the two BoundingVolume lists start null,
            // not empty.
            _LnkDocUIDToElemUIDs = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>>();
            _ViewOrigin = null;
            _IntersectingLevels = null;
            _PlanViewIntersectingLevels = null;
            // NaN compares false with everything, itself included. For an unset Width, both Width
            // > 0 and Width == double.NaN are false, so use double.IsNaN(Width) to detect it.
            _ViewDepth = double.NaN;
            _BoundingBoxDiag = double.NaN;
            _FarClipOffset = double.NaN;
            _GeomAlongViewDirection = null;
            _GeomIntersectionMethodByMainData = null;
        }

        long _LnkDocUniqueId;
        public virtual long ViewId
        {
            get { return _LnkDocUniqueId; }
            set { _LnkDocUniqueId = value; }
        }
        Autodesk.Revit.DB.View _LnkView;
        public virtual Autodesk.Revit.DB.View View
        {
            get { return _LnkView; }
            set { _LnkView = value; }
        }
        int _ViewPortV;
        public virtual int Index
        {
            get { return _ViewPortV; }
            set { _ViewPortV = value; }
        }
        System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> _LnkDocUIDToElemUIDs;
        public virtual System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<long>> ChildIds
        {
            get { return _LnkDocUIDToElemUIDs; }
            set { _LnkDocUIDToElemUIDs = value; }
        }
        Autodesk.Revit.DB.XYZ _ViewOrigin;
        public virtual Autodesk.Revit.DB.XYZ Origin
        {
            get { return _ViewOrigin; }
            set { _ViewOrigin = value; }
        }
        /// <summary>
        /// Sections is null until assigned, so a foreach over Sections or PendingSections before a
        /// list is set throws NullReferenceException.
        /// </summary>
        System.Collections.Generic.List<Geometry.BoundingVolume> _IntersectingLevels = null;
        public virtual System.Collections.Generic.List<Geometry.BoundingVolume> Sections
        {
            get
            {
                return _IntersectingLevels;
            }
            set { _IntersectingLevels = value; }
        }
        System.Collections.Generic.List<Geometry.BoundingVolume> _PlanViewIntersectingLevels = null;
        public virtual System.Collections.Generic.List<Geometry.BoundingVolume> PendingSections
        {
            get
            {
                return _PlanViewIntersectingLevels;
            }
            set { _PlanViewIntersectingLevels = value; }
        }
        double _ViewDepth = double.NaN;
        public virtual double Width
        {
            get
            {
                return _ViewDepth;
            }
            set { _ViewDepth = value; }
        }
        double _BoundingBoxDiag = double.NaN;
        public virtual double Height
        {
            get
            {
                return _BoundingBoxDiag;
            }
            set { _BoundingBoxDiag = value; }
        }
        double _FarClipOffset = double.NaN;
        public virtual double Depth
        {
            get
            {
                return _FarClipOffset;
            }
            set { _FarClipOffset = value; }
        }
        /// <summary>
        /// Volume, like Origin and Section, is null until assigned, so readers must check for null
        /// before using it.
        /// </summary>
        Autodesk.Revit.DB.Solid _GeomAlongViewDirection;
        public virtual Autodesk.Revit.DB.Solid Volume
        {
            get
            {
                return _GeomAlongViewDirection;
            }
            set { _GeomAlongViewDirection = value; }
        }
        Geometry.BoundingVolume _GeomIntersectionMethodByMainData;
        public virtual Geometry.BoundingVolume Section
        {
            get { return _GeomIntersectionMethodByMainData; }
            set { _GeomIntersectionMethodByMainData = value; }
        }
    }

    /// <summary>
    /// Three settings on top of Core.RecordBase. The class declares no constructor, so field
    /// initializers supply every default: Mode starts at 0, and IsEnabled and ShowHidden start
    /// true.
    /// </summary>
    public class ExportSettings : Core.RecordBase
    {
        int _SearchRadius = 0;

        public virtual int Mode
        {
            get { return _SearchRadius; }
            set { _SearchRadius = value; }
        }

        bool _OptimizeGeomIntersection = true;

        public virtual bool IsEnabled
        {
            get { return _OptimizeGeomIntersection; }
            set { _OptimizeGeomIntersection = value; }
        }

        bool _OptimizeLocationBasedSearch = true;

        public virtual bool ShowHidden
        {
            get { return _OptimizeLocationBasedSearch; }
            set { _OptimizeLocationBasedSearch = value; }
        }
    }
}
