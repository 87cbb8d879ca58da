/*
 * Gives each element category a fixed negative integer code and attaches two pieces of metadata
 * from App.Attributes: a CategoryType string (Annotation, Model, Analytical or Internal) and a
 * Disciplines string array drawn from Architecture, Structure, Mechanical, Electrical, Piping and
 * Infrastructure. Every member has both attributes and an explicit value. The enum holds no logic
 * of its own, so any grouping or filtering by type or discipline has to read these attributes
 * through reflection. A cast in either direction converts between member and code, e.g.
 * (int)ElementCategory.Doors is -2000023 and (ElementCategory)(-2000023) is Doors.
 */
using App.Attributes;

namespace App.Categories
{
    /// <summary>
    /// The explicit int base keeps every code a signed 32-bit value. The declared codes all lie
    /// between -2009665 (AnalyticalOpenings) and -2000011 (Walls), so 0, which is
    /// default(ElementCategory) and the value of any uninitialized field of this type, matches no
    /// member. ((ElementCategory)0).ToString() returns "0", not a name. The codes are sparse, so a
    /// cast from an arbitrary int always succeeds and may yield an unnamed value; Enum.IsDefined
    /// tells a listed code from an unlisted one. This is not a flags enum, so combining codes with
    /// | produces a number with no meaning.
    /// </summary>
    public enum ElementCategory : int
    {
        /// <summary>
        /// Every member is given its value explicitly, so reordering members or inserting one in
        /// the middle leaves every other code unchanged. A member added without a value would take
        /// the previous member's value plus one. After AbutmentFoundationTags (-2006208), that
        /// would be -2006207, which follows only from position and not from any code the rest of
        /// the list uses. New members therefore need an explicit value just like these.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentFoundationTags = -2006208,
        /// <summary>
        /// The two attributes appear in either order throughout the list, and C# gives that order
        /// no meaning. Reflection also does not promise to return attributes in source order. Code
        /// reading them must look each one up by its attribute type, never by position in the
        /// attribute list.
        /// </summary>
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        AbutmentPileTags = -2006209,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentTags = -2006170,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AbutmentWallTags = -2006210,
        /// <summary>
        /// Most element members sit beside a tag member with the same discipline list and
        /// CategoryType Annotation, as here: Abutments and AbutmentTags are both Infrastructure
        /// only. The pairing exists only in the names. No attribute or value links a tag to its
        /// element.
        /// </summary>
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Model")]
        Abutments = -2006130,
        /// <summary>
        /// This annotation member lists five disciplines and leaves out Infrastructure. Many shared
        /// annotation members follow the same pattern, including Dimensions, Grids, Levels,
        /// Sections and TextNotes. Others, such as DetailItemTags, GenericModelTags and PartTags,
        /// list all six. A query for Infrastructure therefore picks up only the members whose array
        /// names it explicitly; nothing is implied by the absence of a discipline.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        AdaptivePoints = -2000900,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        AirTerminalTags = -2008014,
        /// <summary>
        /// Single-discipline members such as AirTerminals carry a one-element array, not a bare
        /// string. Code reading Disciplines always gets an array, even when it holds one entry.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        AirTerminals = -2008013,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        AlignmentStationLabelSets = -2001016,
        /// <summary>
        /// The annotation family here has three related members: a label set, labels and tags
        /// (AlignmentStationLabelSets, AlignmentStationLabels, AlignmentTags), all Infrastructure
        /// and all Annotation, beside the Alignments member itself. Alignments is also typed
        /// Annotation, unlike most other non-tag members, which are Model. CategoryType must be
        /// read from the attribute, not inferred from whether a name ends in Tags.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AlignmentStationLabels = -2001017,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        AlignmentTags = -2001015,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        Alignments = -2001012,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalBeamTags = -2009649,
        /// <summary>
        /// This is the first member typed Analytical rather than Model. Analytical members keep
        /// their own tag members (AnalyticalBeamTags above), and those tags stay Annotation.
        /// Filtering on CategoryType "Analytical" returns the analytical elements without their
        /// tags, and filtering on "Annotation" returns the tags without the elements.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalBeams = -2009630,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalBraceTags = -2009650,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalBraces = -2009633,
        /// <summary>
        /// The code of a tag has no fixed arithmetic relation to the code of its element.
        /// AnalyticalBeamTags minus AnalyticalBeams is -2009649 - (-2009630) = -19.
        /// AnalyticalBraceTags minus AnalyticalBraces is -2009650 - (-2009633) = -17.
        /// AnalyticalColumnTags minus AnalyticalColumns is -2009651 - (-2009636) = -15. A tag's
        /// code cannot be computed from its element's code; it has to be looked up by member.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalColumnTags = -2009651,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalColumns = -2009636,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        AnalyticalDuctSegmentTags = -2001116,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Mechanical" })]
        AnalyticalDuctSegments = -2001115,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalFloorTags = -2009652,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalFloors = -2009639,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalFoundationSlabs = -2009643,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalIsolatedFoundationTags = -2009654,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalIsolatedFoundations = -2009641,
        /// <summary>
        /// The codes in a related pair can be far apart: AnalyticalLinkTags is -2000955 while
        /// AnalyticalLinks is -2009657. The same holds for AnalyticalNodeTags (-2000956) and
        /// AnalyticalNodes (-2009645). Any range check written as "analytical codes lie between X
        /// and Y" would misplace these tags, so membership in a group has to come from the
        /// attributes or an explicit list.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalLinkTags = -2000955,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalLinks = -2009657,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalMemberTags = -2009663,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalMembers = -2009662,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalNodeTags = -2000956,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalNodes = -2009645,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalOpeningTags = -2000958,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalOpenings = -2009665,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalPanelTags = -2000957,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalPanels = -2009664,
        /// <summary>
        /// Piping analytical members appear in two forms, connections and segments. Only the
        /// segments have a tag member in this list (AnalyticalPipeSegmentTags). Analytical entries
        /// elsewhere likewise are not guaranteed a tag counterpart.
        /// </summary>
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Analytical")]
        AnalyticalPipeConnections = -2000983,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        AnalyticalPipeSegmentTags = -2001114,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Piping" })]
        AnalyticalPipeSegments = -2001113,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AnalyticalSlabFoundationTags = -2009656,
        /// <summary>
        /// AnalyticalSpaces and AnalyticalSurfaces are the analytical members that name two
        /// disciplines, Architecture and Mechanical. The structural analytical members name
        /// Structure alone. The discipline set of an analytical member is not fixed by its
        /// CategoryType.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Mechanical" })]
        [CategoryType("Analytical")]
        AnalyticalSpaces = -2008185,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Architecture", "Mechanical" })]
        AnalyticalSurfaces = -2008186,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalWallFoundationTags = -2009655,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalWallFoundations = -2009642,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnalyticalWallTags = -2009653,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        AnalyticalWalls = -2009640,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        AnchorTags = -2009057,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        ApproachSlabTags = -2006211,
        /// <summary>
        /// Load tags are split by discipline. AreaBasedLoadTags is Electrical, while AreaLoadTags,
        /// LineLoadTags, PointLoadTags and the Internal*LoadTags members are Structure. Names that
        /// look alike do not imply the same Disciplines array.
        /// </summary>
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        AreaBasedLoadTags = -2001078,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        AreaLoadTags = -2005252,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        AreaTags = -2005020,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        Areas = -2003200,
        /// <summary>
        /// Assemblies is the first of the members typed Internal. The others are ModelGroups,
        /// Revisions, Schedules and Views, and all of them list all six disciplines. A query by
        /// CategoryType that only asks for Model, Annotation or Analytical will not return these
        /// members.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Internal")]
        Assemblies = -2000267,
        /// <summary>
        /// AssemblyTags lists five disciplines without Infrastructure, while Assemblies lists all
        /// six. An Infrastructure filter therefore returns Assemblies but not AssemblyTags. In
        /// contrast, ModelGroupTags and ModelGroups both list all six.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        AssemblyTags = -2000268,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        AudioVisualDeviceTags = -2001057,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        AudioVisualDevices = -2001055,
        /// <summary>
        /// In the Infrastructure members, a tag usually shares its element's single-discipline
        /// array, as BearingTags and Bearings do here. Some Infrastructure tag members, such as
        /// BridgeCrossBracingTags, BridgeDiaphragmTags and BridgeTrussTags, appear without a
        /// same-named element member. Pairing code should not expect every tag to have an element.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BearingTags = -2006178,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        Bearings = -2006138,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        BoltTags = -2009056,
        /// <summary>
        /// BoundaryConditions is typed Analytical and has no Tags member beside it. It shows that
        /// analytical members are not all named with the Analytical prefix. Grouping by the
        /// Analytical prefix would skip it, as well as SystemZones, StructuralLoads and
        /// ElectricalAnalyticalLoads.
        /// </summary>
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        BoundaryConditions = -2005301,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        BraceInPlanViewSymbols = -2006110,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        BridgeCableTags = -2006173,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Model")]
        BridgeCables = -2006133,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeCrossBracingTags = -2006278,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeDeckTags = -2006175,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeDecks = -2006135,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeDiaphragmTags = -2006279,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeGirderTags = -2006243,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        BridgeGirders = -2006241,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        BridgeTrussTags = -2006281,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        CableTrayFittingTags = -2008127,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        CableTrayFittings = -2008126,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        CableTrayTags = -2008131,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Electrical" })]
        CableTrays = -2008130,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        CalloutHeads = -2000537,
        /// <summary>
        /// The list is mostly ordered by name, but not strictly. Here CaseworkTags comes before
        /// Casework, and later RoofTags, RoofLines and Roofs appear in that order. The source order
        /// has no effect on behavior. Enum.GetValues and Enum.GetNames return members sorted by
        /// unsigned value, so for these negative codes the first is AnalyticalOpenings (-2009665)
        /// and the last is Walls (-2000011).
        /// </summary>
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        CaseworkTags = -2005001,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        Casework = -2001000,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        CeilingTags = -2005002,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        Ceilings = -2000038,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        ColorFillLegends = -2000550,
        /// <summary>
        /// Columns and StructuralColumns are separate members with separate codes (-2000100 and
        /// -2001330) and different discipline lists. StructuralColumns adds Infrastructure. Code
        /// that treats "columns" as one concept has to include both members explicitly.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        ColumnTags = -2001063,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Columns = -2000100,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        CommunicationDeviceTags = -2008082,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Electrical" })]
        CommunicationDevices = -2008081,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        ConduitFittingTags = -2008129,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        ConduitFittings = -2008128,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        ConduitTags = -2008133,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Electrical" })]
        Conduits = -2008132,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        ConnectionSymbols = -2006100,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        ContourLabels = -2000350,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        CurtainPanelTags = -2005012,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainPanels = -2000170,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainSystemTags = -2005025,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainSystems = -2000340,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        CurtainWallMullionTags = -2005032,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        CurtainWallMullions = -2000171,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        DataDeviceTags = -2008084,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        DataDevices = -2008083,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        DetailItemTags = -2005028,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        DetailItems = -2002000,
        /// <summary>
        /// Annotation members like Dimensions and DisplacementPath carry no Tags partner and list
        /// the five non-Infrastructure disciplines. Whether a member is a tag can only be judged
        /// from its name. The CategoryType attribute says Annotation for tags and non-tag
        /// annotations alike.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        Dimensions = -2000260,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        DisplacementPath = -2000223,
        /// <summary>
        /// Tag names are singular while element names are usually plural: DoorTags pairs by name
        /// with Doors, and WindowTags with Windows. Stripping "Tags" from the tag name gives
        /// "Door", which names no member. Name-based pairing has to handle plurals and exceptions
        /// such as CaseworkTags/Casework and EntourageTags/Entourage, where the element name has no
        /// extra s.
        /// </summary>
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        DoorTags = -2000460,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Doors = -2000023,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctAccessories = -2008016,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctAccessoryTags = -2008017,
        /// <summary>
        /// DuctColorFillLegends (-2007004) and DuctColorFills (-2008005) are both Annotation and
        /// Mechanical. The Piping counterparts PipeColorFillLegends and PipeColorFills are Piping
        /// only. ColorFillLegends itself is a separate member covering four disciplines.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        DuctColorFillLegends = -2007004,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        DuctColorFills = -2008005,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        DuctFittingTags = -2008061,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        DuctFittings = -2008010,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctInsulationTags = -2008153,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctInsulations = -2008123,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctLiningTags = -2008154,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        DuctLinings = -2008124,
        /// <summary>
        /// The placeholder members DuctPlaceholders and PipePlaceholders are typed Model and have
        /// no tag member. They are counted among model elements by any filter on CategoryType
        /// "Model".
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        DuctPlaceholders = -2008160,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        DuctTags = -2008003,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        Ducts = -2008000,
        /// <summary>
        /// ElectricalAnalyticalLoads is typed Analytical but uses the Electrical discipline alone.
        /// A filter combining "Analytical" with "Structure" does not return it, whereas a filter on
        /// "Analytical" alone does.
        /// </summary>
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Analytical")]
        ElectricalAnalyticalLoads = -2001020,
        /// <summary>
        /// Both the tag and element for electrical equipment name Architecture as well as
        /// Electrical. The same applies to ElectricalFixtures and its tags. Filtering on
        /// Architecture therefore includes these electrical members.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Electrical" })]
        ElectricalEquipmentTags = -2005003,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Electrical" })]
        ElectricalEquipment = -2001040,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Electrical" })]
        ElectricalFixtureTags = -2005004,
        [Disciplines(new string[] { "Architecture", "Electrical" })]
        [CategoryType("Model")]
        ElectricalFixtures = -2001060,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ElevationMarks = -2000535,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        EntourageTags = -2001064,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Entourage = -2001370,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        ExpansionJointTags = -2006273,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Infrastructure" })]
        ExpansionJoints = -2006271,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        FasciaTags = -2001062,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        FireAlarmDeviceTags = -2008086,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        FireAlarmDevices = -2008085,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        FireProtectionTags = -2001051,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        FireProtection = -2001049,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        FlexDuctTags = -2008004,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        FlexDucts = -2008020,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        FlexPipeTags = -2008048,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Model")]
        FlexPipes = -2008050,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        FloorTags = -2005026,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Model")]
        Floors = -2000032,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        FoodServiceEquipmentTags = -2001045,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        FoodServiceEquipment = -2001043,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        FoundationSpanDirectionSymbols = -2005111,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        FurnitureSystemTags = -2005007,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        FurnitureSystems = -2001100,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        FurnitureTags = -2005006,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Furniture = -2000080,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        GenericAnnotations = -2000150,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        GenericModelTags = -2005013,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        GenericModels = -2000151,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        Grids = -2000220,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        GuideGrids = -2000107,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        GutterTags = -2001065,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        HandrailTags = -2001066,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        HardscapeTags = -2001038,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Hardscape = -2001036,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        HoleTags = -2009063,
        /// <summary>
        /// HvacZones has no HvacZoneTags member. The member typed Annotation for this discipline is
        /// ZoneTags at the end of the list, code -2008115, while HvacZones is -2008107. Their names
        /// do not pair by the usual Tags suffix rule.
        /// </summary>
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        HvacZones = -2008107,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        InternalAreaLoadTags = -2005255,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        InternalLineLoadTags = -2005254,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        InternalPointLoadTags = -2005253,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        KeynoteTags = -2005029,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        Levels = -2000240,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        LightingDeviceTags = -2008088,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        LightingDevices = -2008087,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Electrical", "Infrastructure" })]
        LightingFixtureTags = -2005008,
        [Disciplines(new string[] { "Architecture", "Electrical", "Infrastructure" })]
        [CategoryType("Model")]
        LightingFixtures = -2001120,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        LineLoadTags = -2005251,
        /// <summary>
        /// Lines is typed Model and lists all six disciplines, even though it sits among
        /// annotation-like members. As everywhere in this list, the attribute value governs and not
        /// the meaning suggested by the name.
        /// </summary>
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Lines = -2000051,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        MassFloorTags = -2003410,
        /// <summary>
        /// MassTags lists Architecture, Structure and Infrastructure, while Mass lists all six
        /// disciplines and MassFloorTags only Architecture and Structure. Filtering Mechanical
        /// returns Mass but neither of its tag members. The element name is singular, so "MassTags"
        /// minus "Tags" is "Mass" directly, unlike DoorTags.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        MassTags = -2003405,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Mass = -2003400,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        Matchline = -2000193,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        MaterialTags = -2005027,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical" })]
        MechanicalControlDeviceTags = -2008233,
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical" })]
        [CategoryType("Model")]
        MechanicalControlDevices = -2008232,
        /// <summary>
        /// MechanicalEquipmentSetBoundaryLines and MechanicalEquipmentSetTags are Annotation
        /// members with no Model member named MechanicalEquipmentSet. The Model member for the
        /// equipment itself is MechanicalEquipment, which adds Architecture to its disciplines.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        MechanicalEquipmentSetBoundaryLines = -2000987,
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [CategoryType("Annotation")]
        MechanicalEquipmentSetTags = -2000986,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        MechanicalEquipmentTags = -2005009,
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [CategoryType("Model")]
        MechanicalEquipment = -2001140,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        MedicalEquipmentTags = -2001048,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        MedicalEquipment = -2001046,
        /// <summary>
        /// MEP fabrication members are not uniform in discipline. MepAncillaryFraming is
        /// Mechanical. MepFabricationContainment is Electrical. MepFabricationDuctwork is
        /// Mechanical and Piping. MepFabricationHangers covers three. MepFabricationPipework is
        /// Piping. Each tag member repeats its element's array, so a pair always matches the same
        /// discipline filters.
        /// </summary>
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Annotation")]
        MepAncillaryFramingTags = -2008236,
        [Disciplines(new string[] { "Mechanical" })]
        [CategoryType("Model")]
        MepAncillaryFraming = -2008231,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        MepFabricationContainmentTags = -2008213,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        MepFabricationContainment = -2008212,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        MepFabricationDuctworkStiffenerTags = -2008229,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical" })]
        MepFabricationDuctworkStiffeners = -2008228,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        MepFabricationDuctworkTags = -2008194,
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [CategoryType("Model")]
        MepFabricationDuctwork = -2008193,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        MepFabricationHangerTags = -2008204,
        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Model")]
        MepFabricationHangers = -2008203,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        MepFabricationPipeworkTags = -2008209,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Piping" })]
        MepFabricationPipework = -2008208,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        ModelGroupTags = -2001073,
        [CategoryType("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        ModelGroups = -2000095,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        ModelTextTags = -2005033,
        /// <summary>
        /// MultiCategoryTags is an Annotation member with no single element partner. Code that maps
        /// each Tags member to one element by name would find no match here and must handle that
        /// case rather than assume a partner exists.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        MultiCategoryTags = -2005022,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        NurseCallDeviceTags = -2008078,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        NurseCallDevices = -2008077,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        PadTags = -2001067,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        PanelScheduleGraphics = -2008151,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        ParkingTags = -2005017,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        Parking = -2001180,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        PartTags = -2000270,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Parts = -2000269,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        PathOfTravelLines = -2000834,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        PierCapTags = -2006220,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierColumnTags = -2006222,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        PierFoundationTags = -2006176,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        PierPileTags = -2006226,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierTags = -2006171,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierTowerTags = -2006172,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        PierWallTags = -2006230,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Model")]
        Piers = -2006131,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Model")]
        PipeAccessories = -2008055,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeAccessoryTags = -2008056,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        PipeColorFillLegends = -2008058,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        PipeColorFills = -2008059,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        PipeFittingTags = -2008060,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Model")]
        PipeFittings = -2008049,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        PipeInsulationTags = -2008155,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Model")]
        PipeInsulations = -2008122,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Model")]
        PipePlaceholders = -2008161,
        [Disciplines(new string[] { "Piping" })]
        [CategoryType("Annotation")]
        PipeTags = -2008047,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Piping" })]
        Pipes = -2008044,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        PlanRegions = -2000191,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        PlantingTags = -2005021,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        Planting = -2001360,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        PlateTags = -2009055,
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [CategoryType("Annotation")]
        PlumbingEquipmentTags = -2008235,
        [Disciplines(new string[] { "Architecture", "Mechanical", "Piping" })]
        [CategoryType("Model")]
        PlumbingEquipment = -2008234,
        [Disciplines(new string[] { "Architecture", "Piping" })]
        [CategoryType("Annotation")]
        PlumbingFixtureTags = -2005010,
        [Disciplines(new string[] { "Architecture", "Piping" })]
        [CategoryType("Model")]
        PlumbingFixtures = -2001160,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        PointLoadTags = -2005250,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        ProfileTags = -2009064,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        PropertyLineSegmentTags = -2001269,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        PropertyLines = -2001267,
        /// <summary>
        /// The tag and element discipline lists differ here. RailingTags names Architecture,
        /// Structure and Infrastructure, but Railings names only Architecture and Infrastructure. A
        /// Structure filter therefore returns the tags without the railings. SiteTags
        /// (Architecture) and Site (Architecture, Infrastructure) differ in the same way.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        RailingTags = -2000133,
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        [CategoryType("Model")]
        Railings = -2000126,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        RampTags = -2001068,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        Ramps = -2000180,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        RasterImages = -2000560,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ReferenceLines = -2000083,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ReferencePlanes = -2000530,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        ReferencePoints = -2000710,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        RevisionCloudTags = -2006080,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        RevisionClouds = -2006060,
        /// <summary>
        /// Revisions is Internal while RevisionClouds and RevisionCloudTags are Annotation, and the
        /// latter two omit Infrastructure. An Internal filter returns only Revisions, and an
        /// Infrastructure filter returns Revisions without the clouds.
        /// </summary>
        [CategoryType("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Revisions = -2006070,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        RoadTags = -2001221,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Roads = -2001220,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        RoofTags = -2001069,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        RoofLines = -2000266,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Model")]
        Roofs = -2000035,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        RoomTags = -2000480,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Mechanical", "Electrical", "Piping" })]
        Rooms = -2000160,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        RouteTags = -2001074,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        ScheduleGraphics = -2000570,
        /// <summary>
        /// Schedules is typed Internal, but ScheduleGraphics above it is Annotation with five
        /// disciplines. Code that needs everything schedule-related has to combine both
        /// CategoryType values.
        /// </summary>
        [CategoryType("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Schedules = -2000573,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        ScopeBoxes = -2006000,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        SectionBoxes = -2000301,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        Sections = -2000200,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Annotation")]
        SecurityDeviceTags = -2008080,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        SecurityDevices = -2008079,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Model")]
        ShaftOpenings = -2000996,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        ShearStudTags = -2009058,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        SignageTags = -2001061,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Signage = -2001058,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        SiteTags = -2005016,
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        [CategoryType("Model")]
        Site = -2001260,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        SlabEdgeTags = -2001070,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        SpaceTags = -2000485,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Mechanical", "Electrical", "Piping" })]
        Spaces = -2003600,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Annotation")]
        SpanDirectionSymbols = -2005110,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Annotation")]
        SpecialtyEquipmentTags = -2005014,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        SpecialtyEquipment = -2001350,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        SpotCoordinates = -2000264,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        SpotElevations = -2000263,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        SpotSlopes = -2000265,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Piping" })]
        SprinklerTags = -2008100,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Piping" })]
        Sprinklers = -2008099,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairLandingTags = -2000941,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        StairPaths = -2000938,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairRunTags = -2000940,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        StairSupportTags = -2000942,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        StairTags = -2005023,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure" })]
        StairTreadRiserNumbers = -2000944,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Model")]
        Stairs = -2000120,
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Annotation")]
        StairsCutMarks = -2006090,
        /// <summary>
        /// Each structural reinforcement family here has up to three members. There are Symbols and
        /// Tags, both Annotation, and the element itself, which is Model, with Structure and
        /// Infrastructure on all three. StructuralFabricAreas has its own Model member with no
        /// Symbols or Tags counterpart.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralAreaReinforcementSymbols = -2009005,
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralAreaReinforcementTags = -2009021,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralAreaReinforcement = -2009003,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        StructuralBeamSystemTags = -2005130,
        /// <summary>
        /// StructuralBeamSystemTags lists Structure alone while StructuralBeamSystems also lists
        /// Architecture. An Architecture filter therefore returns the beam systems but not their
        /// tags.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure" })]
        [CategoryType("Model")]
        StructuralBeamSystems = -2001327,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralColumnTags = -2005018,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralColumns = -2001330,
        /// <summary>
        /// StructuralConnectionTags names Structure and Infrastructure, while StructuralConnections
        /// also adds Architecture. StructuralRebar, StructuralRebarCouplers and
        /// StructuralStiffeners add Architecture on the element side in the same way, while their
        /// tags do not.
        /// </summary>
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralConnectionTags = -2009040,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralConnections = -2009030,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricAreas = -2009017,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricReinforcementSymbols = -2009028,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralFabricReinforcementTags = -2009022,
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralFabricReinforcement = -2009016,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralFoundationTags = -2005019,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralFoundations = -2001300,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralFramingTags = -2005015,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralFraming = -2001320,
        /// <summary>
        /// The structural load members StructuralInternalLoads, StructuralLoadCases and
        /// StructuralLoads are Analytical and Structure only. Their related tags use different
        /// names (PointLoadTags, LineLoadTags, AreaLoadTags, Internal*LoadTags), so name-based
        /// pairing does not connect them.
        /// </summary>
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        StructuralInternalLoads = -2005204,
        [CategoryType("Analytical")]
        [Disciplines(new string[] { "Structure" })]
        StructuralLoadCases = -2005210,
        [Disciplines(new string[] { "Structure" })]
        [CategoryType("Analytical")]
        StructuralLoads = -2005200,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralPathReinforcementSymbols = -2009010,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralPathReinforcementTags = -2009011,
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralPathReinforcement = -2009009,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        StructuralRebarBendingDetails = -2001104,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralRebarCouplerTags = -2009061,
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        StructuralRebarCouplers = -2009060,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        StructuralRebarTags = -2009020,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralRebar = -2009000,
        [Disciplines(new string[] { "Structure", "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralStiffenerTags = -2001355,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        StructuralStiffeners = -2001354,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Annotation")]
        StructuralTendonTags = -2006276,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Model")]
        StructuralTendons = -2006274,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        StructuralTrussTags = -2005030,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Structure" })]
        StructuralTrusses = -2001336,
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [CategoryType("Annotation")]
        SystemZoneTags = -2001007,
        /// <summary>
        /// SystemZones is Analytical with Mechanical and Piping, and SystemZoneTags has the same
        /// two disciplines. This is an analytical member whose name carries no Analytical prefix.
        /// </summary>
        [Disciplines(new string[] { "Mechanical", "Piping" })]
        [CategoryType("Analytical")]
        SystemZones = -2001001,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        TelephoneDeviceTags = -2008076,
        [Disciplines(new string[] { "Electrical" })]
        [CategoryType("Model")]
        TelephoneDevices = -2008075,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Annotation")]
        TemporaryStructureTags = -2001042,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        TemporaryStructures = -2001039,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        [CategoryType("Annotation")]
        TextNotes = -2000300,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        TitleBlocks = -2000280,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        TopographyTags = -2001071,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture" })]
        Topography = -2001340,
        /// <summary>
        /// ToposolidSplitLines is Annotation and shares the Architecture and Infrastructure array
        /// with ToposolidTags and Toposolids. Topography and TopographyTags are separate members
        /// limited to Architecture.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        ToposolidSplitLines = -2001103,
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        [CategoryType("Annotation")]
        ToposolidTags = -2001094,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Architecture", "Infrastructure" })]
        Toposolids = -2001079,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        VerticalCirculationTags = -2001054,
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        [CategoryType("Model")]
        VerticalCirculation = -2001052,
        /// <summary>
        /// The vibration members form one family: VibrationDamperTags, VibrationIsolatorTags and
        /// VibrationManagementTags are Annotation, and VibrationManagement is the only Model member
        /// among them, all Infrastructure only. Two of the three tag names do not match the element
        /// name, so they cannot be paired to it by stripping the suffix.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        VibrationDamperTags = -2006264,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        VibrationIsolatorTags = -2006266,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Infrastructure" })]
        VibrationManagementTags = -2006282,
        [Disciplines(new string[] { "Infrastructure" })]
        [CategoryType("Model")]
        VibrationManagement = -2006261,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        Viewers = -2000198,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping" })]
        Viewports = -2000515,
        /// <summary>
        /// Views is Internal with all six disciplines, while Viewers and Viewports just above are
        /// Annotation without Infrastructure. An Infrastructure filter returns Views but not the
        /// viewport or viewer members.
        /// </summary>
        [CategoryType("Internal")]
        [Disciplines(new string[] { "Architecture", "Structure", "Mechanical", "Electrical", "Piping", "Infrastructure" })]
        Views = -2000279,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        WallSweepTags = -2001072,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        WallTags = -2005011,
        /// <summary>
        /// Walls has the code closest to zero in the whole list, -2000011, so Enum.GetValues
        /// returns it last. Its tag members WallTags and WallSweepTags share its three-discipline
        /// array.
        /// </summary>
        [Disciplines(new string[] { "Architecture", "Structure", "Infrastructure" })]
        [CategoryType("Model")]
        Walls = -2000011,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Structure" })]
        WeldTags = -2009059,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Architecture" })]
        WindowTags = -2000450,
        [Disciplines(new string[] { "Architecture" })]
        [CategoryType("Model")]
        Windows = -2000014,
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Electrical" })]
        WireTags = -2008057,
        [CategoryType("Model")]
        [Disciplines(new string[] { "Electrical" })]
        Wires = -2008039,
        /// <summary>
        /// This is the last member and carries no trailing comma. A member appended after it needs
        /// a comma here, its own explicit value, and both a CategoryType and a Disciplines
        /// attribute spelled exactly as the existing strings. The compiler does not check those
        /// strings, so a typo such as "Mechnical" would compile and simply never match.
        /// </summary>
        [CategoryType("Annotation")]
        [Disciplines(new string[] { "Mechanical" })]
        ZoneTags = -2008115,
    }
}
