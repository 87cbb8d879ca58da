/*
 * Defines fixed sets of Revit built-in categories for other code to use in membership tests or as
 * filters. Each set is a public static list, except for one dictionary of category pairs. Every
 * field is built by its initializer the first time the class is touched. The same instances are
 * then shared by every reader, so adding to or removing from a list changes it for every caller in
 * the process. Several lists overlap, and two hold the same single entry, but each is still a
 * separate instance.
 */
namespace Annotations2
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;

    /// <summary>
    /// All members are static fields, so an instance of this class carries no data of its own.
    /// </summary>
    public class CategoryLists
    {
        /// <summary>
        /// Holds linear MEP runs (duct, pipe, flex duct, flex pipe, cable tray, conduit, wire) plus
        /// rebar and structural framing, and no fittings. For example,
        /// Contains(BuiltInCategory.OST_Conduit) is true, while
        /// Contains(BuiltInCategory.OST_ConduitFitting) is false.
        /// </summary>
        public static List<BuiltInCategory> PrimaryCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_FlexDuctCurves,
            BuiltInCategory.OST_FlexPipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Conduit,
            BuiltInCategory.OST_Wire,
            BuiltInCategory.OST_Rebar,
            BuiltInCategory.OST_StructuralFraming
        };

        /// <summary>
        /// Holds walls plus one category given as a raw integer cast. C# does not check enum casts,
        /// so the value is stored as written whether or not it matches a named member, and
        /// comparisons against it are plain integer equality.
        /// </summary>
        public static List<BuiltInCategory> LinkedModelCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls,
            (BuiltInCategory)(-2000175)
        };

        /// <summary>
        /// Holds duct, pipe, cable tray and conduit runs together with the same two entries as
        /// LinkedModelCategories. It leaves out the flex runs, wire, rebar and framing found in
        /// PrimaryCategories.
        /// </summary>
        public static List<BuiltInCategory> StructuralCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Conduit,
            BuiltInCategory.OST_Walls,
            (BuiltInCategory)(-2000175)
        };

        /// <summary>
        /// Holds spatial elements (MEP spaces, rooms, areas) followed by roof, floor and ceiling
        /// hosts, with no MEP run categories.
        /// </summary>
        public static List<BuiltInCategory> MechanicalCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_MEPSpaces,
            BuiltInCategory.OST_Rooms,
            BuiltInCategory.OST_Areas,
            BuiltInCategory.OST_Roofs,
            BuiltInCategory.OST_Floors,
            BuiltInCategory.OST_Ceilings
        };

        /// <summary>
        /// A one-entry list. WallOnlyCategories has the same content but is a distinct instance, so
        /// changing one leaves the other as it is.
        /// </summary>
        public static List<BuiltInCategory> WallCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls
        };

        /// <summary>
        /// Holds wall, roof, floor and ceiling hosts plus two raw-cast entries. The second cast
        /// value also appears in HostCategories, DetailCategories and StairCategories, so changing
        /// what it should match means editing each of those lists.
        /// </summary>
        public static List<BuiltInCategory> ElectricalCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls,
            BuiltInCategory.OST_Roofs,
            BuiltInCategory.OST_Floors,
            BuiltInCategory.OST_Ceilings,
            (BuiltInCategory)(-2000996),
            (BuiltInCategory)(-2000190)
        };

        /// <summary>
        /// Holds walls, curtain wall panels and the raw-cast value shared with
        /// ElectricalCategories.
        /// </summary>
        public static List<BuiltInCategory> HostCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls,
            (BuiltInCategory)(-2000190),
            BuiltInCategory.OST_CurtainWallPanels
        };

        /// <summary>
        /// Holds the same roof, floor and ceiling entries as ElectricalCategories, their shared
        /// raw-cast value and detail components, but not walls.
        /// </summary>
        public static List<BuiltInCategory> DetailCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Roofs,
            BuiltInCategory.OST_Floors,
            BuiltInCategory.OST_Ceilings,
            (BuiltInCategory)(-2000190),
            BuiltInCategory.OST_DetailComponents
        };

        /// <summary>
        /// Holds a single entry, duct terminals.
        /// </summary>
        public static List<BuiltInCategory> CeilingCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctTerminal
        };

        /// <summary>
        /// Holds duct terminals together with structural columns, framing and foundations.
        /// </summary>
        public static List<BuiltInCategory> RoofCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_StructuralFraming,
            BuiltInCategory.OST_StructuralFoundation
        };

        /// <summary>
        /// Holds pipe and cable tray runs only, so duct and conduit runs do not match.
        /// </summary>
        public static List<BuiltInCategory> DoorCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_CableTray
        };

        /// <summary>
        /// Holds five entries: PrimaryCategories without the flex runs, conduit or wire.
        /// </summary>
        public static List<BuiltInCategory> FurnitureCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Rebar,
            BuiltInCategory.OST_StructuralFraming
        };

        /// <summary>
        /// Holds the entries of FurnitureCategories minus duct runs.
        /// </summary>
        public static List<BuiltInCategory> LightingCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Rebar,
            BuiltInCategory.OST_StructuralFraming
        };

        /// <summary>
        /// Holds three fitting categories. Conduit fittings are not here, although
        /// DimensionCategories has them.
        /// </summary>
        public static List<BuiltInCategory> TagCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_PipeFitting,
            BuiltInCategory.OST_CableTrayFitting
        };

        /// <summary>
        /// Holds electrical, lighting and plumbing fixtures.
        /// </summary>
        public static List<BuiltInCategory> ViewportCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_ElectricalFixtures,
            BuiltInCategory.OST_LightingFixtures,
            BuiltInCategory.OST_PlumbingFixtures
        };

        /// <summary>
        /// Mixes rebar, structural framing, columns and foundations with four raw-cast values.
        /// Entry order has no effect on Contains, but it does change iteration and index-based
        /// access.
        /// </summary>
        public static List<BuiltInCategory> AreaCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Rebar,
            (BuiltInCategory)(-2009600),
            (BuiltInCategory)(-2009060),
            (BuiltInCategory)(-2009030),
            BuiltInCategory.OST_StructuralFraming,
            BuiltInCategory.OST_StructuralColumns,
            (BuiltInCategory)(-2001354),
            BuiltInCategory.OST_StructuralFoundation
        };

        /// <summary>
        /// Holds text notes only.
        /// </summary>
        public static List<BuiltInCategory> SketchCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_TextNotes
        };

        /// <summary>
        /// The largest list, with 28 entries. It mixes annotation categories (text notes, generic
        /// annotation, room tags) with walls, structure, doors, equipment, fixtures, fittings,
        /// accessories and duct, pipe and tray runs, and ends with one raw-cast value. Conduit runs
        /// and conduit fittings are not included.
        /// </summary>
        public static List<BuiltInCategory> ModelCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_TextNotes,
            BuiltInCategory.OST_GenericAnnotation,
            BuiltInCategory.OST_Walls,
            BuiltInCategory.OST_Columns,
            BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_CurtainWallMullions,
            BuiltInCategory.OST_CurtainWallPanels,
            BuiltInCategory.OST_Stairs,
            BuiltInCategory.OST_StairsRailing,
            BuiltInCategory.OST_Doors,
            BuiltInCategory.OST_RoomTags,
            BuiltInCategory.OST_SpecialityEquipment,
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_MechanicalEquipment,
            BuiltInCategory.OST_ElectricalEquipment,
            BuiltInCategory.OST_ElectricalFixtures,
            BuiltInCategory.OST_LightingFixtures,
            BuiltInCategory.OST_DuctAccessory,
            BuiltInCategory.OST_PipeAccessory,
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_PipeFitting,
            BuiltInCategory.OST_CableTrayFitting,
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_FlexDuctCurves,
            BuiltInCategory.OST_FlexPipeCurves,
            (BuiltInCategory)(-2000485)
        };

        /// <summary>
        /// Holds the third through twelfth entries of ModelCategories (walls to specialty
        /// equipment) in the same order. It adds generic model, which ModelCategories does not
        /// hold.
        /// </summary>
        public static List<BuiltInCategory> SectionCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls,
            BuiltInCategory.OST_Columns,
            BuiltInCategory.OST_StructuralColumns,
            BuiltInCategory.OST_CurtainWallMullions,
            BuiltInCategory.OST_CurtainWallPanels,
            BuiltInCategory.OST_Stairs,
            BuiltInCategory.OST_StairsRailing,
            BuiltInCategory.OST_Doors,
            BuiltInCategory.OST_RoomTags,
            BuiltInCategory.OST_SpecialityEquipment,
            BuiltInCategory.OST_GenericModel
        };

        /// <summary>
        /// Holds the named INVALID member plus two raw-cast values. Because INVALID is listed, a
        /// membership test with that value returns true.
        /// </summary>
        public static List<BuiltInCategory> ImportCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.INVALID,
            (BuiltInCategory)(-2008107),
            (BuiltInCategory)(-2006000)
        };

        /// <summary>
        /// Holds two raw-cast values and no named members.
        /// </summary>
        public static List<BuiltInCategory> LevelCategories = new List<BuiltInCategory>()
        {
            (BuiltInCategory)(-2000072),
            (BuiltInCategory)(-2000267)
        };

        /// <summary>
        /// Holds the raw-cast value shared with ElectricalCategories, HostCategories and
        /// DetailCategories, plus detail components.
        /// </summary>
        public static List<BuiltInCategory> StairCategories = new List<BuiltInCategory>()
        {
            (BuiltInCategory)(-2000190),
            BuiltInCategory.OST_DetailComponents
        };

        public static List<BuiltInCategory> WallOnlyCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_Walls
        };

        /// <summary>
        /// Holds six fixture and equipment categories: duct terminals, lighting, plumbing and
        /// electrical fixtures, and mechanical and electrical equipment.
        /// </summary>
        public static List<BuiltInCategory> RailingCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_LightingFixtures,
            BuiltInCategory.OST_PlumbingFixtures,
            BuiltInCategory.OST_ElectricalFixtures,
            BuiltInCategory.OST_MechanicalEquipment,
            BuiltInCategory.OST_ElectricalEquipment
        };

        /// <summary>
        /// Holds every fitting and accessory category for duct, pipe, cable tray and conduit, six
        /// in all. TagCategories is a three-item subset of this list.
        /// </summary>
        public static List<BuiltInCategory> DimensionCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_CableTrayFitting,
            BuiltInCategory.OST_ConduitFitting,
            BuiltInCategory.OST_DuctAccessory,
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_PipeAccessory,
            BuiltInCategory.OST_PipeFitting
        };

        /// <summary>
        /// Maps one category to a partner, and lookups run only from key to value, so finding the
        /// key for a value needs a scan. The initializer calls Add for each entry, so a repeated
        /// key would throw when the class is first used and make every field unavailable. Indexing
        /// with an unlisted key throws KeyNotFoundException, so callers that may pass other
        /// categories should use TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<BuiltInCategory, BuiltInCategory> CategoryPairs = new Dictionary<BuiltInCategory, BuiltInCategory>()
        {
            { (BuiltInCategory)(-2008124), (BuiltInCategory)(-2008154) },
            { (BuiltInCategory)(-2008122), (BuiltInCategory)(-2008155) },
            { (BuiltInCategory)(-2008123), (BuiltInCategory)(-2008153) },
            { BuiltInCategory.OST_Stairs, (BuiltInCategory)(-2005023) },
            { (BuiltInCategory)(-2000921), (BuiltInCategory)(-2000943) },
            { (BuiltInCategory)(-2000952), (BuiltInCategory)(-2000942) }
        };
    }
}
