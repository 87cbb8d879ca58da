/*
 * Maps element categories to fixed negative integer codes and tags each one with two
 * attribute-borne facts. The first is a Label string that puts it into one of the four kinds used
 * here: Annotation, Model, Analytical or Internal. The second is a Disciplines string array drawn
 * from six discipline names. The enum holds no logic of its own. Code that filters or groups
 * categories must read both attributes by reflection, while the integer value is what identifies a
 * category when it is converted to or from a number. A member's name never decides its label or
 * its disciplines; only the attributes do.
 */
namespace Categorization
{
    using Annotations2;

    /// <summary>
    /// Every value is written out explicitly, so adding, removing or reordering members never
    /// shifts another member's number. No underlying type is declared, so it stays int, and these
    /// codes, all near minus two million, fit with ample room. Casting an int that matches no
    /// member yields an unnamed value that Enum.IsDefined rejects, so numbers read from outside
    /// should be checked before use. Because every value is negative, Enum.GetValues, which orders
    /// by unsigned magnitude, lists them in plain ascending order: AnalyticalPanels at -2009665
    /// comes first and Walls at -2000011 comes last.
    /// </summary>
    public enum ElementCategory
    {
        /// <summary>
        /// Attribute order varies from member to member: Label comes first here and second on
        /// AbutmentTags. C# gives that order no meaning, so reading code must look attributes up by
        /// type, never by position. The discipline names are plain strings, so the compiler cannot
        /// catch a misspelling, and a member whose spelling differs from the rest would silently
        /// drop out of any string match on that discipline.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentFoundationTags = -2006208,

        /// <summary>
        /// The abutment tag codes sit in two bands: AbutmentTags is -2006170, while the foundation,
        /// pile and wall tags run from -2006208 to -2006210. Abutments itself is -2006130, so the
        /// numbers alone do not show which tag belongs with which element.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentPileTags = -2006209,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        AbutmentTags = -2006170,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentWallTags = -2006210,

        /// <summary>
        /// Abutments lists Infrastructure alone, as do its four tag members above. A filter for any
        /// other discipline therefore skips this whole group of five.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        Abutments = -2006130,

        /// <summary>
        /// This five-name array, with Infrastructure left out, recurs on many annotation members
        /// such as Dimensions, Grids, Levels and Sections. An Infrastructure filter returns none of
        /// them, although members carrying all six names do pass it.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        AdaptivePoints = -2000900,

        /// <summary>
        /// The tag and element codes here differ by one: AirTerminals is -2008013 and
        /// AirTerminalTags is -2008014. Other pairs use other gaps, for example Doors at -2000023
        /// against DoorTags at -2000460. A tag value therefore cannot be derived from an element
        /// value by arithmetic.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        AirTerminalTags = -2008014,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Model")]
        AirTerminals = -2008013,

        /// <summary>
        /// All four Alignment members, Alignments included, carry the Annotation label even though
        /// Alignments does not end in Tags. Grouping by label has to read the attribute rather than
        /// infer it from the name.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AlignmentStationLabelSets = -2001016,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AlignmentStationLabels = -2001017,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        AlignmentTags = -2001015,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        Alignments = -2001012,

        /// <summary>
        /// The Analytical members split by label. The ones ending in Tags are Annotation, while the
        /// ones they tag are Analytical. A query for the Analytical label returns AnalyticalBraces
        /// (-2009630) but not AnalyticalBraceTags (-2009649).
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalBraceTags = -2009649,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalBraces = -2009630,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalColumnTags = -2009650,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalColumns = -2009633,

        /// <summary>
        /// Declaration order is only roughly alphabetical; for example, the duct segment pair
        /// follows the floor pair. Because each value is explicit, moving a member to tidy the
        /// order changes no stored number.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalFloorTags = -2009651,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalFloors = -2009636,

        /// <summary>
        /// These two Mechanical members use -2001116 and -2001115, far from the -20096xx band that
        /// holds most structural analytical members. Value ranges therefore cannot stand in for the
        /// Disciplines attribute.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        AnalyticalDuctSegmentTags = -2001116,

        [Label("Analytical")]
        [Disciplines(new string[] { "Mechanical" })]
        AnalyticalDuctSegments = -2001115,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalFoundationSlabTags = -2009652,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalFoundationSlabs = -2009639,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalIsolatedFoundations = -2009643,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalIsolatedFoundationTags = -2009654,

        /// <summary>
        /// AnalyticalLinks is -2009641, but its tag AnalyticalLinkTags is -2000955, which puts them
        /// 8,686 apart. The node, panel and opening tags below follow the same split, sitting in
        /// the -20009xx band, away from their elements.
        /// </summary>
        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalLinks = -2009641,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalLinkTags = -2000955,

        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        AnalyticalMembers = -2009657,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalMemberTags = -2009663,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalNodes = -2009662,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalNodeTags = -2000956,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalOpenings = -2009645,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalOpeningTags = -2000958,

        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        AnalyticalPanels = -2009665,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalPanelTags = -2000957,

        /// <summary>
        /// AnalyticalPanelEdges (-2009664) and AnalyticalPanels (-2009665) hold the two most
        /// negative codes in the enum. They come first in any ascending sort by value.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        AnalyticalPanelEdges = -2009664,

        /// <summary>
        /// AnalyticalPipeConnections has no tag member in this enum. It is one of the few
        /// Analytical members that lists Piping.
        /// </summary>
        [Disciplines(new string[] { "Piping" })]
        [Label("Analytical")]
        AnalyticalPipeConnections = -2000983,

        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        AnalyticalPipeSegmentTags = -2001114,

        [Disciplines(new string[] { "Piping" })]
        [Label("Analytical")]
        AnalyticalPipeSegments = -2001113,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalSlabTags = -2009656,

        /// <summary>
        /// Unlike the structural analytical members, these two list Architecture and Mechanical. A
        /// filter that keeps both the Architecture discipline and the Analytical label returns
        /// AnalyticalSpaces and AnalyticalSurfaces and no other member.
        /// </summary>
        [Label("Analytical")]
        [Disciplines(new string[] { "Architecture", "Mechanical" })]
        AnalyticalSpaces = -2008185,

        [Label("Analytical")]
        [Disciplines(new string[] { "Architecture", "Mechanical" })]
        AnalyticalSurfaces = -2008186,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalWallFoundationTags = -2009655,

        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalWallFoundations = -2009642,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalWallTags = -2009653,

        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        AnalyticalWalls = -2009640,

        /// <summary>
        /// AnalyticalLoadTags is declared among the analytical members, but its value, -2009057,
        /// lies between PlateTags (-2009055) and WeldTags (-2009059). Neighbouring values do not
        /// mean neighbouring declarations.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        AnalyticalLoadTags = -2009057,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        ApproachSlabTags = -2006211,

        /// <summary>
        /// The word Load in a name says nothing about discipline. AreaBasedLoadTags lists only
        /// Electrical, while AreaLoadTags (-2005252) beside it lists only Structure.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        AreaBasedLoadTags = -2001078,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AreaLoadTags = -2005252,

        /// <summary>
        /// AreaTags and Areas list four disciplines, leaving out Structure and Infrastructure.
        /// Rooms, RoomTags and ColorFillLegends use the same set, so a Structure filter returns
        /// none of them.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        AreaTags = -2005020,

        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        [Label("Model")]
        Areas = -2003200,

        /// <summary>
        /// The Internal label appears on Assemblies, ModelGroups, Revisions, Schedules and Views,
        /// and each of them lists all six disciplines. AssemblyTags, just below, lists only five.
        /// An Infrastructure filter therefore returns Assemblies but not its tag.
        /// </summary>
        [Label("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Assemblies = -2000267,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        AssemblyTags = -2000268,

        /// <summary>
        /// AudioVisualDevices (-2001055) and its tag (-2001057) both list all six disciplines. The
        /// same holds for the fire protection, food service, medical, signage, temporary structure
        /// and vertical circulation pairs, so any single-discipline filter keeps these pairs
        /// together.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        AudioVisualDeviceTags = -2001057,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        AudioVisualDevices = -2001055,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        BearingTags = -2006178,

        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        Bearings = -2006138,

        /// <summary>
        /// BoundaryConditions carries the Annotation label without a Tags suffix in its name.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        BoundaryConditions = -2009056,

        /// <summary>
        /// BraceSymbols is labelled Analytical even though its name does not start with Analytical.
        /// The same is true of StructuralLoads, StructuralLoadCases, StructuralInternalLoads,
        /// ElectricalAnalyticalLoads and SystemZones.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        BraceSymbols = -2005301,

        /// <summary>
        /// BreakLines lists only Architecture and Structure, fewer disciplines than most annotation
        /// members here.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        BreakLines = -2006110,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        BridgeArchTags = -2006173,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Model")]
        BridgeArches = -2006133,

        /// <summary>
        /// BridgeCableTags (-2006278) has no matching BridgeCables member in this enum. The same is
        /// true of the cross-bracing and truss framing tags, which share the single BridgeFraming
        /// element at -2006241.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeCableTags = -2006278,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        BridgeDeckTags = -2006175,

        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeDecks = -2006135,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        BridgeFramingCrossBracingTags = -2006279,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeFramingTags = -2006243,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Model")]
        BridgeFraming = -2006241,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeFramingTrussTags = -2006281,

        /// <summary>
        /// The cable tray and conduit members follow a one-step pattern in which each tag is one
        /// below its element in magnitude: -2008127 against -2008126 and -2008131 against -2008130,
        /// then -2008129 against -2008128 and -2008133 against -2008132.
        /// </summary>
        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        CableTrayFittingTags = -2008127,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        CableTrayFittings = -2008126,

        [Label("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        CableTrayTags = -2008131,

        [Label("Model")]
        [Disciplines(new string[] { "Electrical" })]
        CableTrays = -2008130,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        CalloutHeads = -2000537,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        CaseworkTags = -2005001,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Casework = -2001000,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        CeilingTags = -2005002,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Ceilings = -2000038,

        /// <summary>
        /// ColorFillLegends lists four disciplines, while DuctColorFillLegends (-2007004) lists
        /// only Mechanical and PipeColorFillLegends (-2008058) lists only Piping. A Mechanical
        /// filter returns the first two but not the piping one.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        ColorFillLegends = -2000550,

        /// <summary>
        /// Columns and ColumnTags list Architecture and Structure. StructuralColumns and its tag
        /// add Infrastructure. An Infrastructure filter returns StructuralColumns (-2001330) but
        /// not Columns (-2000100).
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        ColumnTags = -2001063,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Columns = -2000100,

        [Label("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        CommunicationDeviceTags = -2008082,

        [Label("Model")]
        [Disciplines(new string[] { "Electrical" })]
        CommunicationDevices = -2008081,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        ConduitFittingTags = -2008129,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        ConduitFittings = -2008128,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        ConduitTags = -2008133,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        Conduits = -2008132,

        /// <summary>
        /// CropBoundaries lists only Architecture and Structure, while Sections and ScopeBoxes list
        /// five disciplines.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        CropBoundaries = -2006100,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        CurtainGrids = -2000350,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainPanelTags = -2005012,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainPanels = -2000170,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        CurtainSystemTags = -2005025,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        CurtainSystems = -2000340,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        CurtainWallMullionTags = -2005032,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainWallMullions = -2000171,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        DataDeviceTags = -2008084,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        DataDevices = -2008083,

        /// <summary>
        /// DetailComponents is labelled Model even though its tag is Annotation, and both list all
        /// six disciplines.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        DetailComponentTags = -2005028,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        DetailComponents = -2002000,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        Dimensions = -2000260,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        DisplacementPaths = -2000223,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        DoorTags = -2000460,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Doors = -2000023,

        /// <summary>
        /// Here the element is declared before its tag, the reverse of most pairs. Its value
        /// -2008016 sits next to the tag's -2008017, so declaration order within a pair carries no
        /// meaning.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctAccessories = -2008016,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctAccessoryTags = -2008017,

        /// <summary>
        /// DuctColorFills and DuctColorFillLegends have no Model partner in this enum. Both are
        /// Annotation and list only Mechanical.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctColorFillLegends = -2007004,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctColorFills = -2008005,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctFittingTags = -2008061,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Model")]
        DuctFittings = -2008010,

        /// <summary>
        /// The gaps between insulation and lining tags and their elements are not uniform. Duct
        /// insulation goes from -2008123 to -2008153, a gap of 30, and duct lining from -2008124 to
        /// -2008154, also 30, but pipe insulation goes from -2008122 to -2008155, a gap of 33.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctInsulationTags = -2008153,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Model")]
        DuctInsulations = -2008123,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctLiningTags = -2008154,

        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctLinings = -2008124,

        /// <summary>
        /// DuctPlaceholders, like PipePlaceholders, is a Model member with no tag member in this
        /// enum.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctPlaceholders = -2008160,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        DuctTags = -2008003,

        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        Ducts = -2008000,

        [Label("Analytical")]
        [Disciplines(new string[] { "Electrical" })]
        ElectricalAnalyticalLoads = -2001020,

        /// <summary>
        /// ElectricalEquipment and ElectricalFixtures, together with their tags, list Architecture
        /// as well as Electrical. An Architecture filter therefore returns them, whereas the
        /// Electrical-only device members such as DataDevices do not pass it.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Electrical" })]
        [Label("Annotation")]
        ElectricalEquipmentTags = -2005003,

        [Disciplines(new string[] { "Architecture", "Electrical" })]
        [Label("Model")]
        ElectricalEquipment = -2001040,

        [Disciplines(new string[] { "Architecture", "Electrical" })]
        [Label("Annotation")]
        ElectricalFixtureTags = -2005004,

        [Disciplines(new string[] { "Architecture", "Electrical" })]
        [Label("Model")]
        ElectricalFixtures = -2001060,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        ElevationMarks = -2000535,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        EntourageTags = -2001064,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Entourage = -2001370,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        ExpansionJointTags = -2006273,

        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        ExpansionJoints = -2006271,

        /// <summary>
        /// FasciaTags has no Fascia member to pair with. The same goes for GutterTags,
        /// HandrailTags, PadTags and TopRailTags.
        /// </summary>
        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        FasciaTags = -2001062,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        FireAlarmDeviceTags = -2008086,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        FireAlarmDevices = -2008085,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        FireProtectionTags = -2001051,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        FireProtection = -2001049,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        FlexDuctTags = -2008004,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Model")]
        FlexDucts = -2008020,

        /// <summary>
        /// The sign of the gap between tag and element varies. FlexPipes is -2008050 and its tag is
        /// -2008048, so the tag is nearer zero, whereas AirTerminalTags is further from zero than
        /// AirTerminals.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        FlexPipeTags = -2008048,

        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        FlexPipes = -2008050,

        /// <summary>
        /// Floors and FloorTags list Architecture and Structure, not Infrastructure.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        FloorTags = -2005026,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Model")]
        Floors = -2000032,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        FoodServiceEquipmentTags = -2001045,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        FoodServiceEquipment = -2001043,

        /// <summary>
        /// FoundationSpanDirectionSymbols (-2005111) sits one step from SpanDirectionSymbols
        /// (-2005110), and both list only Structure.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        FoundationSpanDirectionSymbols = -2005111,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        FurnitureSystemTags = -2005007,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        FurnitureSystems = -2001100,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        FurnitureTags = -2005006,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Furniture = -2000080,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        GenericAnnotations = -2000150,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        GenericModelTags = -2005013,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        GenericModels = -2000151,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        Grids = -2000220,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        GuideGrids = -2000107,

        /// <summary>
        /// GutterTags, HandrailTags and HardscapeTags are adjacent by name but not by value:
        /// -2001065, -2001066 and -2001038.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        GutterTags = -2001065,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        HandrailTags = -2001066,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        HardscapeTags = -2001038,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Hardscape = -2001036,

        /// <summary>
        /// HiddenLines is an Annotation member listing only Structure, unlike most line-type
        /// annotations here, which list five disciplines.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        HiddenLines = -2009063,

        /// <summary>
        /// HvacZones is labelled Model. Its tag is declared at the end of the enum as ZoneTags
        /// (-2008115), so the names alone do not reveal this pairing.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        HvacZones = -2008107,

        /// <summary>
        /// The three internal load tags run from -2005253 to -2005255, next to the area, line and
        /// point load tags at -2005250 to -2005252. All six list only Structure.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        InternalAreaLoadTags = -2005255,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        InternalLineLoadTags = -2005254,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        InternalPointLoadTags = -2005253,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        KeynoteTags = -2005029,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        Levels = -2000240,

        [Label("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        LightingDeviceTags = -2008088,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        LightingDevices = -2008087,

        /// <summary>
        /// LightingFixtures and its tag list Architecture, Electrical and Infrastructure, while
        /// LightingDevices lists only Electrical. An Infrastructure filter returns the fixtures but
        /// not the devices.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Electrical", "Infrastructure" })]
        [Label("Annotation")]
        LightingFixtureTags = -2005008,

        [Disciplines(new string[] { "Architecture", "Electrical", "Infrastructure" })]
        [Label("Model")]
        LightingFixtures = -2001120,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        LineLoadTags = -2005251,

        /// <summary>
        /// Lines carries the Model label and all six disciplines, even though similar-sounding
        /// members such as MatchLines are Annotation.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        Lines = -2000051,

        /// <summary>
        /// MassFloorTags lists Architecture and Structure, MassTags adds Infrastructure, and Masses
        /// lists all six. A Mechanical filter therefore returns Masses without either of its tag
        /// members.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        MassFloorTags = -2003410,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Annotation")]
        MassTags = -2003405,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        Masses = -2003400,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        MatchLines = -2000193,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        MaterialTags = -2005027,

        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical" })]
        [Label("Annotation")]
        MechanicalControlDeviceTags = -2008233,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical" })]
        MechanicalControlDevices = -2008232,

        /// <summary>
        /// Both mechanical equipment set members are Annotation and list Mechanical and Piping.
        /// Neither has a Model partner.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        MechanicalEquipmentSetBoundaryLines = -2000987,

        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [Label("Annotation")]
        MechanicalEquipmentSetTags = -2000986,

        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [Label("Annotation")]
        MechanicalEquipmentTags = -2005009,

        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [Label("Model")]
        MechanicalEquipment = -2001140,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        MedicalEquipmentTags = -2001048,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        MedicalEquipment = -2001046,

        /// <summary>
        /// MepAncillaryFramingTags (-2008236) is five away from MepAncillaryFraming (-2008231).
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        MepAncillaryFramingTags = -2008236,

        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        MepAncillaryFraming = -2008231,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        MepFabricationContainmentTags = -2008213,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        MepFabricationContainment = -2008212,

        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        MepFabricationDuctworkStiffenerTags = -2008229,

        [Label("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        MepFabricationDuctworkStiffeners = -2008228,

        /// <summary>
        /// The fabrication members use their own discipline sets. Ductwork lists Mechanical and
        /// Piping, hangers list Mechanical, Electrical and Piping, containment lists only
        /// Electrical, and pipework lists only Piping.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        MepFabricationDuctworkTags = -2008194,

        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [Label("Model")]
        MepFabricationDuctwork = -2008193,

        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        MepFabricationHangerTags = -2008204,

        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        [Label("Model")]
        MepFabricationHangers = -2008203,

        [Disciplines(new string[] { "Piping" })]
        [Label("Annotation")]
        MepFabricationPipeworkTags = -2008209,

        [Disciplines(new string[] { "Piping" })]
        [Label("Model")]
        MepFabricationPipework = -2008208,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        MiscellaneousTags = -2001073,

        /// <summary>
        /// ModelGroups carries the Internal label despite the word Model in its name.
        /// </summary>
        [Label("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        ModelGroups = -2000095,

        /// <summary>
        /// MultiReferenceAnnotations lists Architecture, Structure and Infrastructure, while
        /// MultiCategoryTags lists five disciplines without Infrastructure.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Annotation")]
        MultiReferenceAnnotations = -2005033,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        MultiCategoryTags = -2005022,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        NurseCallDeviceTags = -2008078,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        NurseCallDevices = -2008077,

        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        [Label("Annotation")]
        PadTags = -2001067,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        PanelScheduleGraphics = -2008151,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        ParkingTags = -2005017,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Parking = -2001180,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        PartTags = -2000270,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        Parts = -2000269,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        PathOfTravelTags = -2000834,

        /// <summary>
        /// Seven pier tag members, from PierCapTags through PierWallTags, all share the single
        /// Model member Piers (-2006131). All eight list only Infrastructure.
        /// </summary>
        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        PierCapTags = -2006220,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        PierColumnTags = -2006222,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierFoundationTags = -2006176,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        PierPileTags = -2006226,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        PierTags = -2006171,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierTowerTags = -2006172,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        PierWallTags = -2006230,

        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        Piers = -2006131,

        /// <summary>
        /// PipeAccessories (-2008055) and PipeAccessoryTags (-2008056) are one apart, declared
        /// element first.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        PipeAccessories = -2008055,

        [Disciplines(new string[] { "Piping" })]
        [Label("Annotation")]
        PipeAccessoryTags = -2008056,

        [Disciplines(new string[] { "Piping" })]
        [Label("Annotation")]
        PipeColorFillLegends = -2008058,

        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeColorFills = -2008059,

        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeFittingTags = -2008060,

        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        PipeFittings = -2008049,

        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeInsulationTags = -2008155,

        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        PipeInsulations = -2008122,

        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        PipePlaceholders = -2008161,

        [Label("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeTags = -2008047,

        [Label("Model")]
        [Disciplines(new string[] { "Piping" })]
        Pipes = -2008044,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        PlanRegions = -2000191,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        PlantingTags = -2005021,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Planting = -2001360,

        /// <summary>
        /// PlateTags lists only Structure and has no Plate member.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        PlateTags = -2009055,

        /// <summary>
        /// PlumbingEquipment lists Architecture, Mechanical and Piping, while PlumbingFixtures
        /// lists Architecture and Piping. A Mechanical filter therefore returns the equipment but
        /// not the fixtures.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [Label("Annotation")]
        PlumbingEquipmentTags = -2008235,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        PlumbingEquipment = -2008234,

        [Disciplines(new string[] { "Architecture", "Piping" })]
        [Label("Annotation")]
        PlumbingFixtureTags = -2005010,

        [Disciplines(new string[] { "Architecture", "Piping" })]
        [Label("Model")]
        PlumbingFixtures = -2001160,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        PointLoadTags = -2005250,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        ProfileTags = -2009064,

        /// <summary>
        /// The railing tags do not share one discipline set. RailingTags lists Architecture,
        /// Structure and Infrastructure, while Railings lists only Architecture and Infrastructure.
        /// A Structure filter therefore returns RailingTags without Railings.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        RailingHandrailTags = -2001269,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        RailingSupportTags = -2001267,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        RailingTags = -2000133,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        Railings = -2000126,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        RampTags = -2001068,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Ramps = -2000180,

        /// <summary>
        /// RasterImages is labelled Model and lists all six disciplines.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        RasterImages = -2000560,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        ReferencePlanes = -2000083,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ReferenceViewerSymbols = -2000530,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        RepeatingDetails = -2000710,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        RevisionCloudTags = -2006080,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        RevisionClouds = -2006060,

        /// <summary>
        /// Revisions is Internal, while RevisionClouds and RevisionCloudTags above are Annotation
        /// and list five disciplines.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Internal")]
        Revisions = -2006070,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        RoadTags = -2001221,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Roads = -2001220,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        RoofTags = -2001069,

        /// <summary>
        /// RoomSeparationLines is declared between RoofTags and Roofs. Its explicit value,
        /// -2000266, is unaffected by where it stands.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        RoomSeparationLines = -2000266,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Roofs = -2000035,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        RoomTags = -2000480,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        Rooms = -2000160,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        RvtLinkTags = -2001074,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        ScheduleGraphics = -2000570,

        /// <summary>
        /// Schedules is Internal, while ScheduleGraphics (-2000570), three away in value, is
        /// Annotation with five disciplines.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Internal")]
        Schedules = -2000573,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ScopeBoxes = -2006000,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        SectionBoxes = -2000301,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        Sections = -2000200,

        [Label("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        SecurityDeviceTags = -2008080,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        SecurityDevices = -2008079,

        /// <summary>
        /// ShaftOpenings is a Model member with no tag member in this enum.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Model")]
        ShaftOpenings = -2000996,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        ShearStudTags = -2009058,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        SignageTags = -2001061,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        Signage = -2001058,

        [Disciplines(new string[] { "Architecture" })]
        [Label("Annotation")]
        SiteTags = -2005016,

        /// <summary>
        /// Site lists Architecture and Infrastructure, but SiteTags lists only Architecture. An
        /// Infrastructure filter returns Site alone.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        [Label("Model")]
        Site = -2001260,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        SlabEdgeTags = -2001070,

        /// <summary>
        /// Spaces and SpaceTags list Mechanical, Electrical and Piping but not Architecture, the
        /// reverse of Rooms. An Architecture filter gives Rooms without Spaces.
        /// </summary>
        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        [Label("Annotation")]
        SpaceTags = -2000485,

        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        [Label("Model")]
        Spaces = -2003600,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        SpanDirectionSymbols = -2005110,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        SpecialtyEquipmentTags = -2005014,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        SpecialtyEquipment = -2001350,

        /// <summary>
        /// The three spot annotation members, at -2000263 to -2000265, list Architecture and
        /// Structure.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        SpotCoordinates = -2000264,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        SpotElevations = -2000263,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        SpotSlopes = -2000265,

        [Disciplines(new string[] { "Piping" })]
        [Label("Annotation")]
        SprinklerTags = -2008100,

        [Disciplines(new string[] { "Piping" })]
        [Label("Model")]
        Sprinklers = -2008099,

        /// <summary>
        /// The stair annotation members fall in two bands: -2000938 to -2000944, and then StairTags
        /// at -2005023. All list Architecture and Structure, matching Stairs (-2000120).
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairLandingTags = -2000941,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        StairCutMarks = -2000938,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairPaths = -2000940,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairRunTags = -2000942,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairTags = -2005023,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        StairSupportTags = -2000944,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Stairs = -2000120,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Annotation")]
        StairTreadRiserNumbers = -2006090,

        /// <summary>
        /// The area reinforcement members list Structure and Infrastructure. The symbol and tag
        /// members are Annotation and the reinforcement itself is Model.
        /// </summary>
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [Label("Annotation")]
        StructuralAreaReinforcementSymbols = -2009005,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralAreaReinforcementTags = -2009021,

        [Label("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralAreaReinforcement = -2009003,

        /// <summary>
        /// StructuralBeamSystemTags lists only Structure, while StructuralBeamSystems adds
        /// Architecture. An Architecture filter returns the systems without their tags.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        StructuralBeamSystemTags = -2005130,

        [Disciplines(new string[] { "Architecture", "Structure" })]
        [Label("Model")]
        StructuralBeamSystems = -2001327,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralColumnTags = -2005018,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralColumns = -2001330,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralConnectionTags = -2009040,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Model")]
        StructuralConnections = -2009030,

        [Label("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricAreas = -2009017,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricReinforcementSymbols = -2009028,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricReinforcementTags = -2009022,

        [Label("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricReinforcement = -2009016,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralFoundationTags = -2005019,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralFoundations = -2001300,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Annotation")]
        StructuralFramingTags = -2005015,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Model")]
        StructuralFraming = -2001320,

        /// <summary>
        /// StructuralLoadCases, StructuralInternalLoads and StructuralLoads are Analytical and list
        /// only Structure, while their tag-like members above are Annotation.
        /// </summary>
        [Label("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        StructuralLoadCases = -2005204,

        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        StructuralInternalLoads = -2005210,

        [Disciplines(new string[] { "Structure" })]
        [Label("Analytical")]
        StructuralLoads = -2005200,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralPathReinforcementSymbols = -2009010,

        [Label("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralPathReinforcementTags = -2009011,

        [Label("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralPathReinforcement = -2009009,

        /// <summary>
        /// StructuralRebarShapes is labelled Annotation and lists only Structure, although it sits
        /// among Model rebar members.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        StructuralRebarShapes = -2001104,

        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [Label("Annotation")]
        StructuralRebarCouplerTags = -2009061,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Model")]
        StructuralRebarCouplers = -2009060,

        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [Label("Annotation")]
        StructuralRebarTags = -2009020,

        /// <summary>
        /// StructuralRebar lists Architecture, Structure and Infrastructure, while
        /// StructuralRebarTags lists only Structure and Infrastructure. The couplers and stiffeners
        /// follow the same split.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralRebar = -2009000,

        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [Label("Annotation")]
        StructuralStiffenerTags = -2001355,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Model")]
        StructuralStiffeners = -2001354,

        /// <summary>
        /// The tendon members list only Infrastructure, unlike the rest of the structural group.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        StructuralTendonTags = -2006276,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Model")]
        StructuralTendons = -2006274,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        StructuralTrussTags = -2005030,

        [Label("Model")]
        [Disciplines(new string[] { "Structure" })]
        StructuralTrusses = -2001336,

        [Label("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        SystemZoneTags = -2001007,

        /// <summary>
        /// SystemZones is labelled Analytical, while its tag SystemZoneTags is Annotation. Both
        /// list Mechanical and Piping.
        /// </summary>
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [Label("Analytical")]
        SystemZones = -2001001,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        TelephoneDeviceTags = -2008076,

        [Label("Model")]
        [Disciplines(new string[] { "Electrical" })]
        TelephoneDevices = -2008075,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        TemporaryStructureTags = -2001042,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Model")]
        TemporaryStructures = -2001039,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        TextNotes = -2000300,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        TitleBlocks = -2000280,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        TopRailTags = -2001071,

        /// <summary>
        /// Topography lists only Architecture, while TopographyLinks and both topography label and
        /// link tag members add Infrastructure. Topography has no tag member here.
        /// </summary>
        [Disciplines(new string[] { "Architecture" })]
        [Label("Model")]
        Topography = -2001340,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        TopographyContourLabels = -2001103,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        TopographyLinkTags = -2001094,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        TopographyLinks = -2001079,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Annotation")]
        VerticalCirculationTags = -2001054,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        VerticalCirculation = -2001052,

        [Label("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        VibrationDamperTags = -2006264,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        VibrationIsolatorTags = -2006266,

        [Disciplines(new string[] { "Infrastructure" })]
        [Label("Annotation")]
        VibrationManagementTags = -2006282,

        /// <summary>
        /// VibrationManagement (-2006261) is the single Model member for three Infrastructure-only
        /// tags, at -2006264, -2006266 and -2006282.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        VibrationManagement = -2006261,

        /// <summary>
        /// ViewTitles and ViewportLabels are Annotation with five disciplines, while Views is
        /// Internal with all six.
        /// </summary>
        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ViewTitles = -2000198,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ViewportLabels = -2000515,

        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [Label("Internal")]
        Views = -2000279,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Annotation")]
        WallSweepTags = -2001072,

        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [Label("Annotation")]
        WallTags = -2005011,

        /// <summary>
        /// Walls (-2000011) is the value closest to zero, so it comes last in an ascending sort by
        /// value. Walls, WallTags and WallSweepTags all list Architecture, Structure and
        /// Infrastructure.
        /// </summary>
        [Label("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        Walls = -2000011,

        [Disciplines(new string[] { "Structure" })]
        [Label("Annotation")]
        WeldTags = -2009059,

        [Label("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        WindowTags = -2000450,

        [Label("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Windows = -2000014,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Annotation")]
        WireTags = -2008057,

        [Disciplines(new string[] { "Electrical" })]
        [Label("Model")]
        Wires = -2008039,

        /// <summary>
        /// ZoneTags is the final member. A member appended after it without an initializer would
        /// take ZoneTags plus one, which is -2008114, so every new member needs its own explicit
        /// value and both attributes.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [Label("Annotation")]
        ZoneTags = -2008115,
    }
}
