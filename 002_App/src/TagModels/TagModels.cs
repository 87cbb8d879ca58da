/*
 * Plain data models with no logic of their own. Every class here keeps its values in private
 * fields and exposes them through virtual get/set properties. TagCategories holds process-wide
 * static lists of Revit BuiltInCategory values and one category-to-category map. No call order is
 * needed: each value holds its field-initializer default (-1, NaN, null, 1, true or an empty
 * collection) until a setter replaces it. Collections are handed out and stored by reference, so
 * whoever fills a list through a getter fills the object's own list. The static lists are built
 * once, when TagCategories is first touched, and are shared by every reader in the process.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace TagModels {
    /// <summary>
    /// Bundles six independent lists: flat lists of HE, mL and mk values, plus two pairs of a
    /// list-of-lists of HE with a list of mk. Nothing here ties the number of groups to the number
    /// of records, so any pairing by index is left to the code that fills them.
    /// </summary>
    public class TagCollectionResult {
        /// <summary>
        /// DebuggerBrowsableState.Never hides the field from debugger variable windows, so a watch
        /// on the object shows each value once, through its property, rather than twice.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<HE> elements = new global::System.Collections.Generic.List<HE>();
        /// <summary>
        /// Starts empty, not null, so a new result can be enumerated or appended to at once.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<TagBases.mL> entries = new global::System.Collections.Generic.List<TagBases.mL>();
        /// <summary>
        /// Only the outer list is created here. Each inner List&lt;HE&gt; must be created and added
        /// by the caller, and an inner list may be empty or may repeat an HE that another group
        /// also holds.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>> elementGroups = new global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>>();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<TagBases.mk> records = new global::System.Collections.Generic.List<TagBases.mk>();
        /// <summary>
        /// Kept apart from elementGroups, so adding a group to one never changes the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>> secondaryElementGroups = new global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>>();
        /// <summary>
        /// Like records, starts as an empty list owned by this instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<TagBases.mk> secondaryRecords = new global::System.Collections.Generic.List<TagBases.mk>();

        /// <summary>
        /// Each getter returns the stored list itself, not a copy, so Add or Clear through it
        /// changes this object. Each setter swaps in the given reference, null included; after a
        /// null is set, the getter returns null and enumeration throws NullReferenceException.
        /// Because the properties are virtual, a subclass can override any of them and bypass the
        /// backing field.
        /// </summary>
        public virtual global::System.Collections.Generic.List<HE> Elements { get { return this.elements; } set { this.elements = value; } }
        public virtual global::System.Collections.Generic.List<TagBases.mL> Entries { get { return this.entries; } set { this.entries = value; } }
        public virtual global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>> ElementGroups { get { return this.elementGroups; } set { this.elementGroups = value; } }
        public virtual global::System.Collections.Generic.List<TagBases.mk> Records { get { return this.records; } set { this.records = value; } }
        public virtual global::System.Collections.Generic.List<global::System.Collections.Generic.List<HE>> SecondaryElementGroups { get { return this.secondaryElementGroups; } set { this.secondaryElementGroups = value; } }
        public virtual global::System.Collections.Generic.List<TagBases.mk> SecondaryRecords { get { return this.secondaryRecords; } set { this.secondaryRecords = value; } }
    }
    /// <summary>
    /// Declares no members, so an instance carries exactly what ME provides and differs from a
    /// plain ME only by its runtime type.
    /// </summary>
    public class BasicTagItem: ME {

    }
    /// <summary>
    /// Pairs a numeric id with a name, on top of what mm carries.
    /// </summary>
    public class TagTypeItem: TagBases.mm {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private long id = -1L;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = global::cca.Messages.F();

        public virtual long Id { get { return this.id; } set { this.id = value; } }
        public virtual string Name { get { return this.name; } set { this.name = value; } }
    }
    /// <summary>
    /// Describes one placed item: the Revit element it belongs to, its size, a center point, two
    /// point lists, a count and a set of HE values. Callers set each of these independently.
    /// </summary>
    public class TagPlacementItem: TagBases.mG {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Autodesk.Revit.DB.ElementId elementId = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = global::cca.Messages.F();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double width = -1d;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double height = -1d;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Shapes.Point2D center = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D> outline = new global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D>();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D> boundary = new global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D>();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int count = 0;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.HashSet<HE> elements = new global::System.Collections.Generic.HashSet<HE>();

        public virtual global::Autodesk.Revit.DB.ElementId ElementId { get { return this.elementId; } set { this.elementId = value; } }
        public virtual string Name { get { return this.name; } set { this.name = value; } }
        public virtual double Width { get { return this.width; } set { this.width = value; } }
        public virtual double Height { get { return this.height; } set { this.height = value; } }
        public virtual global::Geometry.Shapes.Point2D Center { get { return this.center; } set { this.center = value; } }
        public virtual global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D> Outline { get { return this.outline; } set { this.outline = value; } }
        public virtual global::System.Collections.Generic.List<global::Geometry.Shapes.Point2D> Boundary { get { return this.boundary; } set { this.boundary = value; } }
        public virtual int Count { get { return this.count; } set { this.count = value; } }
        public virtual global::System.Collections.Generic.HashSet<HE> Elements { get { return this.elements; } set { this.elements = value; } }
    }
    /// <summary>
    /// Carries per-view state: a Revit View and its scale, an origin, two optional spline lists, a
    /// numeric range with an elevation, a Solid, a single spline path and an id-to-ids dictionary.
    /// </summary>
    public class ViewTagContext: TagBases.mn {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private long id = -1L;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Autodesk.Revit.DB.View view;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int scale = 1;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<long>> relatedIds = new global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<long>>();
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Autodesk.Revit.DB.XYZ origin = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Shapes.Spline> curves = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<global::Geometry.Shapes.Spline> offsetCurves = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double minimum = double.NaN;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double maximum = double.NaN;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private double elevation = double.NaN;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Autodesk.Revit.DB.Solid solid = null;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::Geometry.Shapes.Spline path = null;

        public virtual long Id { get { return this.id; } set { this.id = value; } }
        public virtual global::Autodesk.Revit.DB.View View { get { return this.view; } set { this.view = value; } }
        public virtual int Scale { get { return this.scale; } set { this.scale = value; } }
        public virtual global::System.Collections.Generic.Dictionary<long, global::System.Collections.Generic.List<long>> RelatedIds { get { return this.relatedIds; } set { this.relatedIds = value; } }
        public virtual global::Autodesk.Revit.DB.XYZ Origin { get { return this.origin; } set { this.origin = value; } }
        public virtual global::System.Collections.Generic.List<global::Geometry.Shapes.Spline> Curves { get { return this.curves; } set { this.curves = value; } }
        public virtual global::System.Collections.Generic.List<global::Geometry.Shapes.Spline> OffsetCurves { get { return this.offsetCurves; } set { this.offsetCurves = value; } }
        public virtual double Minimum { get { return this.minimum; } set { this.minimum = value; } }
        public virtual double Maximum { get { return this.maximum; } set { this.maximum = value; } }
        public virtual double Elevation { get { return this.elevation; } set { this.elevation = value; } }
        public virtual global::Autodesk.Revit.DB.Solid Solid { get { return this.solid; } set { this.solid = value; } }
        public virtual global::Geometry.Shapes.Spline Path { get { return this.path; } set { this.path = value; } }
    }
    /// <summary>
    /// Adds an order and two flags to whatever DataEntityBase supplies.
    /// </summary>
    public class TagOptionEntity: ModelBases.DataEntityBase {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private int order = 0;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isVisible = true;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled = true;

        public virtual int Order { get { return this.order; } set { this.order = value; } }
        public virtual bool IsVisible { get { return this.isVisible; } set { this.isVisible = value; } }
        public virtual bool IsEnabled { get { return this.isEnabled; } set { this.isEnabled = value; } }
    }
    /// <summary>
    /// Holds only public static fields, each built once by its initializer when the class is first
    /// accessed; if any initializer threw, every later access would throw
    /// TypeInitializationException. The fields are not readonly, so an Add, Remove or reassignment
    /// made anywhere changes what every other reader sees for the rest of the process. Some entries
    /// are written as negative integers cast to BuiltInCategory rather than as named members.
    /// Contains on these lists is a linear scan.
    /// </summary>
    public class TagCategories {
        /// <summary>
        /// Nine members. Unlike RunCategories, it includes the flex duct and flex pipe categories,
        /// OST_Wire, OST_Rebar and OST_StructuralFraming, and it has no wall entries.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> LinearCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_FlexDuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_FlexPipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray, global::Autodesk.Revit.DB.BuiltInCategory.OST_Conduit, global::Autodesk.Revit.DB.BuiltInCategory.OST_Wire, global::Autodesk.Revit.DB.BuiltInCategory.OST_Rebar, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming };
        /// <summary>
        /// OST_Walls plus one cast value; these same two entries close RunCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> WallLikeCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000175)) };
        /// <summary>
        /// Six members: the duct, pipe, cable tray and conduit entries it shares with
        /// LinearCategories, followed by both WallLikeCategories entries. A wall therefore matches
        /// here but not in LinearCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> RunCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray, global::Autodesk.Revit.DB.BuiltInCategory.OST_Conduit, global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000175)) };
        /// <summary>
        /// The first three members are exactly SpatialCategories, in the same order. The last three
        /// (roofs, floors and ceilings) also appear in HostCategories and SlabCategories, so one
        /// category can match several of these lists at once.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> RegionCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces, global::Autodesk.Revit.DB.BuiltInCategory.OST_Rooms, global::Autodesk.Revit.DB.BuiltInCategory.OST_Areas, global::Autodesk.Revit.DB.BuiltInCategory.OST_Roofs, global::Autodesk.Revit.DB.BuiltInCategory.OST_Floors, global::Autodesk.Revit.DB.BuiltInCategory.OST_Ceilings };
        /// <summary>
        /// A subset of RegionCategories, but a separate instance, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> SpatialCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces, global::Autodesk.Revit.DB.BuiltInCategory.OST_Rooms, global::Autodesk.Revit.DB.BuiltInCategory.OST_Areas };
        /// <summary>
        /// Holds only OST_Walls, the same contents as WallOnlyCategories, but as a separate list
        /// instance.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> WallCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls };
        /// <summary>
        /// Six members. The cast value -2000190 here also appears in FaceCategories, SlabCategories
        /// and DetailCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> HostCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, global::Autodesk.Revit.DB.BuiltInCategory.OST_Roofs, global::Autodesk.Revit.DB.BuiltInCategory.OST_Floors, global::Autodesk.Revit.DB.BuiltInCategory.OST_Ceilings, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000996)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000190)) };
        /// <summary>
        /// Three members: walls, that same -2000190 cast value, and curtain wall panels.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> FaceCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000190)), global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels };
        /// <summary>
        /// Five members. Both entries of DetailCategories are included, so anything in
        /// DetailCategories also matches here.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> SlabCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Roofs, global::Autodesk.Revit.DB.BuiltInCategory.OST_Floors, global::Autodesk.Revit.DB.BuiltInCategory.OST_Ceilings, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000190)), global::Autodesk.Revit.DB.BuiltInCategory.OST_DetailComponents };
        /// <summary>
        /// Only OST_DuctTerminal, which is also the first member of PointHostCategories and of
        /// EquipmentCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> TerminalCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal };
        /// <summary>
        /// Four members. OST_StructuralFraming also sits in LinearCategories and SegmentCategories,
        /// and OST_StructuralColumns and OST_StructuralFoundation also sit in StructuralCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> PointHostCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFoundation };
        /// <summary>
        /// Pipes and cable trays only; both are also in SegmentCategories and
        /// NonDuctSegmentCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> PipeAndTrayCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray };
        /// <summary>
        /// Five members, in the order duct, pipe, cable tray, rebar, structural framing.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> SegmentCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray, global::Autodesk.Revit.DB.BuiltInCategory.OST_Rebar, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming };
        /// <summary>
        /// The same as SegmentCategories minus OST_DuctCurves, in the same order. The two are
        /// written out separately, so a change to one is not carried into the other.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> NonDuctSegmentCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray, global::Autodesk.Revit.DB.BuiltInCategory.OST_Rebar, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming };
        /// <summary>
        /// Duct, pipe and cable tray fittings. Conduit fittings are not included here, though
        /// FittingAndAccessoryCategories has them.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> FittingCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTrayFitting };
        /// <summary>
        /// Electrical, lighting and plumbing fixtures; all three are also members of
        /// EquipmentCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> FixtureCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_LightingFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_PlumbingFixtures };
        /// <summary>
        /// Eight members, four of them given as cast integers. Rebar and structural framing also
        /// appear in SegmentCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> StructuralCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Rebar, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2009600)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2009060)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2009030)), global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2001354)), global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFoundation };
        /// <summary>
        /// Only OST_TextNotes, which is also the first member of TaggableCategories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> TextCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_TextNotes };
        /// <summary>
        /// Twenty-nine members, the longest list here. Its third through thirteenth entries match
        /// ModelCategories in the same order, except that ModelCategories adds OST_GenericModel. It
        /// contains neither OST_PlumbingFixtures nor OST_Conduit, so a membership test here is
        /// false for those even though other lists hold them.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> TaggableCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_TextNotes, global::Autodesk.Revit.DB.BuiltInCategory.OST_GenericAnnotation, global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, global::Autodesk.Revit.DB.BuiltInCategory.OST_Columns, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns, global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallMullions, global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels, global::Autodesk.Revit.DB.BuiltInCategory.OST_Stairs, global::Autodesk.Revit.DB.BuiltInCategory.OST_StairsRailing, global::Autodesk.Revit.DB.BuiltInCategory.OST_Doors, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000480)), global::Autodesk.Revit.DB.BuiltInCategory.OST_SpecialityEquipment, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2001052)), global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal, global::Autodesk.Revit.DB.BuiltInCategory.OST_MechanicalEquipment, global::Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment, global::Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_LightingFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctAccessory, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeAccessory, global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTrayFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTray, global::Autodesk.Revit.DB.BuiltInCategory.OST_FlexDuctCurves, global::Autodesk.Revit.DB.BuiltInCategory.OST_FlexPipeCurves, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000485)) };
        /// <summary>
        /// Twelve members: the eleven shared with TaggableCategories, plus OST_GenericModel placed
        /// just before the last cast value.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> ModelCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls, global::Autodesk.Revit.DB.BuiltInCategory.OST_Columns, global::Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns, global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallMullions, global::Autodesk.Revit.DB.BuiltInCategory.OST_CurtainWallPanels, global::Autodesk.Revit.DB.BuiltInCategory.OST_Stairs, global::Autodesk.Revit.DB.BuiltInCategory.OST_StairsRailing, global::Autodesk.Revit.DB.BuiltInCategory.OST_Doors, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000480)), global::Autodesk.Revit.DB.BuiltInCategory.OST_SpecialityEquipment, global::Autodesk.Revit.DB.BuiltInCategory.OST_GenericModel, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2001052)) };
        /// <summary>
        /// The named member INVALID plus two cast values.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> ExcludedCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.INVALID, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008107)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2006000)) };
        /// <summary>
        /// Two cast values and no named members.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> AssemblyCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000072)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000267)) };
        /// <summary>
        /// The -2000190 cast value also found in HostCategories, FaceCategories and SlabCategories,
        /// plus OST_DetailComponents.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> DetailCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000190)), global::Autodesk.Revit.DB.BuiltInCategory.OST_DetailComponents };
        /// <summary>
        /// The same single entry as WallCategories, in a separate instance.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> WallOnlyCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_Walls };
        /// <summary>
        /// Six members: the three categories of FixtureCategories, duct terminals, and mechanical
        /// and electrical equipment.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> EquipmentCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctTerminal, global::Autodesk.Revit.DB.BuiltInCategory.OST_LightingFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_PlumbingFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalFixtures, global::Autodesk.Revit.DB.BuiltInCategory.OST_MechanicalEquipment, global::Autodesk.Revit.DB.BuiltInCategory.OST_ElectricalEquipment };
        /// <summary>
        /// Six members, a superset of FittingCategories that adds conduit fittings and the duct and
        /// pipe accessories.
        /// </summary>
        public static global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> FittingAndAccessoryCategories = new global::System.Collections.Generic.List<global::Autodesk.Revit.DB.BuiltInCategory> { global::Autodesk.Revit.DB.BuiltInCategory.OST_CableTrayFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_ConduitFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctAccessory, global::Autodesk.Revit.DB.BuiltInCategory.OST_DuctFitting, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeAccessory, global::Autodesk.Revit.DB.BuiltInCategory.OST_PipeFitting };
        /// <summary>
        /// Maps six source categories to six target categories; only OST_Stairs is a named key.
        /// Keys must be unique, since the collection initializer calls Add and a repeated key would
        /// throw during type initialization. The indexer throws KeyNotFoundException for any
        /// category not listed, so TryGetValue is the lookup that tolerates unmapped input. There
        /// is no reverse lookup from target to source.
        /// </summary>
        public static global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.BuiltInCategory, global::Autodesk.Revit.DB.BuiltInCategory> TagCategoryMap = new global::System.Collections.Generic.Dictionary<global::Autodesk.Revit.DB.BuiltInCategory, global::Autodesk.Revit.DB.BuiltInCategory> { { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008124)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008154)) }, { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008122)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008155)) }, { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008123)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2008153)) }, { global::Autodesk.Revit.DB.BuiltInCategory.OST_Stairs, ((global::Autodesk.Revit.DB.BuiltInCategory)(-2005023)) }, { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000921)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000943)) }, { ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000952)), ((global::Autodesk.Revit.DB.BuiltInCategory)(-2000942)) } };
    }
}
