/*
 * Static lookup tables of Revit built-in categories: one flat list of seven linear MEP categories,
 * a list of disciplines, and a dictionary that maps each of six disciplines to its own category
 * list. All three are public static mutable fields, created once when their class is first used,
 * so every caller reads and can change the same instances. Entries written as casts of negative
 * integers give a category by its numeric id instead of a named enum member. The cast is not
 * checked, so any integer becomes a BuiltInCategory value.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ElementModel;
using SettingsModels;

namespace App.Codes
{
    /// <summary>
    /// Holds one shared category list. The class has no instance state and is only used through its
    /// static field.
    /// </summary>
    public class CategoryCatalog
    {
        /// <summary>
        /// Seven categories: ducts, pipes, flexible ducts, flexible pipes, cable trays, conduits
        /// and wires. Each one also appears in the Mechanical, Piping or Electrical list of
        /// DisciplineCategories.CategoriesByDiscipline, so a change to one set may need the
        /// matching change in the other. The field is not readonly and List is mutable, so an Add
        /// or a reassignment anywhere is seen by every later reader.
        /// </summary>
        public static List<BuiltInCategory> ViewCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_FlexDuctCurves,
            BuiltInCategory.OST_FlexPipeCurves,
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_Conduit,
            BuiltInCategory.OST_Wire
        };
    }

    /// <summary>
    /// Pairs a set of selected disciplines with the categories that belong to each discipline.
    /// </summary>
    public class DisciplineCategories
    {
        /// <summary>
        /// Holds only Structure, although CategoriesByDiscipline has entries for six disciplines. A
        /// caller that walks this list and looks each entry up in the dictionary therefore reaches
        /// only the Structure categories.
        /// </summary>
        public static List<Fentetor.Data.UnderlayDiscipline> Disciplines = new List<Fentetor.Data.UnderlayDiscipline>()
        {
            Fentetor.Data.UnderlayDiscipline.Structure
        };
        /// <summary>
        /// Built with index initializers, so each [key] = value assignment sets its entry through
        /// the indexer, and a repeated key would silently replace the earlier list instead of
        /// throwing as Add does. The keys are Common, Architecture, Mechanical, Electrical, Piping
        /// and Structure. Reading any other discipline with the indexer throws
        /// KeyNotFoundException, so use TryGetValue where a discipline may be absent. Each list
        /// keeps its declaration order, and the trailing commas in the Electrical and Structure
        /// lists are legal C#.
        /// </summary>
        public static Dictionary<Fentetor.Data.UnderlayDiscipline, List<BuiltInCategory>> CategoriesByDiscipline = new Dictionary<Fentetor.Data.UnderlayDiscipline, List<BuiltInCategory>>()
        {
            [Fentetor.Data.UnderlayDiscipline.Common] = new List<BuiltInCategory>()
            {
                (BuiltInCategory)(-2000539),
                (BuiltInCategory)(-2000538),
                (BuiltInCategory)(-2000537),
                BuiltInCategory.OST_DetailComponents,
                BuiltInCategory.OST_Dimensions,
                (BuiltInCategory)(-2000535),
                (BuiltInCategory)(-2006045),
                BuiltInCategory.OST_GenericAnnotation,
                (BuiltInCategory)(-2006040),
                BuiltInCategory.OST_Grids,
                (BuiltInCategory)(-2006020),
                BuiltInCategory.OST_Levels,
                (BuiltInCategory)(-2000197),
                (BuiltInCategory)(-2000400),
                (BuiltInCategory)(-2000201),
                (BuiltInCategory)(-2000200),
                BuiltInCategory.OST_SpotCoordinates,
                BuiltInCategory.OST_SpotElevations,
                (BuiltInCategory)(-2005100),
                BuiltInCategory.OST_SpotSlopes,
                BuiltInCategory.OST_TextNotes
            },
            [Fentetor.Data.UnderlayDiscipline.Architecture] = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_Columns,
                (BuiltInCategory)(-2000350),
                BuiltInCategory.OST_CurtainWallMullions,
                BuiltInCategory.OST_CurtainWallPanels,
                BuiltInCategory.OST_Doors,
                BuiltInCategory.OST_Furniture,
                BuiltInCategory.OST_FurnitureSystems,
                BuiltInCategory.OST_GenericModel,
                BuiltInCategory.OST_Parking,
                BuiltInCategory.OST_Planting,
                BuiltInCategory.OST_Ramps,
                BuiltInCategory.OST_ShaftOpening,
                BuiltInCategory.OST_SpecialityEquipment,
                BuiltInCategory.OST_Stairs,
                (BuiltInCategory)(-2000938),
                BuiltInCategory.OST_StairsRailing,
                (BuiltInCategory)(-2000944),
                BuiltInCategory.OST_Walls,
                BuiltInCategory.OST_Windows,
                (BuiltInCategory)(-2001043),
                (BuiltInCategory)(-2001058),
                (BuiltInCategory)(-2001052)
            },
            [Fentetor.Data.UnderlayDiscipline.Mechanical] = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_DuctAccessory,
                BuiltInCategory.OST_DuctCurves,
                BuiltInCategory.OST_DuctFitting,
                BuiltInCategory.OST_DuctInsulations,
                BuiltInCategory.OST_DuctLinings,
                BuiltInCategory.OST_DuctTerminal,
                BuiltInCategory.OST_FabricationDuctwork,
                BuiltInCategory.OST_FlexDuctCurves,
                BuiltInCategory.OST_MechanicalEquipment,
                (BuiltInCategory)(-2008160),
                (BuiltInCategory)(-2001010),
                (BuiltInCategory)(-2001046)
             },
            [Fentetor.Data.UnderlayDiscipline.Electrical] = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_CableTray,
                BuiltInCategory.OST_CableTrayFitting,
                BuiltInCategory.OST_CommunicationDevices,
                BuiltInCategory.OST_Conduit,
                BuiltInCategory.OST_ConduitFitting,
                BuiltInCategory.OST_DataDevices,
                BuiltInCategory.OST_ElectricalEquipment,
                BuiltInCategory.OST_ElectricalFixtures,
                (BuiltInCategory)(-2008203),
                BuiltInCategory.OST_FireAlarmDevices,
                BuiltInCategory.OST_LightingDevices,
                BuiltInCategory.OST_LightingFixtures,
                BuiltInCategory.OST_NurseCallDevices,
                BuiltInCategory.OST_SecurityDevices,
                BuiltInCategory.OST_TelephoneDevices,
                BuiltInCategory.OST_Wire,
                (BuiltInCategory)(-2001055),
            },
            [Fentetor.Data.UnderlayDiscipline.Piping] = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_FabricationPipework,
                BuiltInCategory.OST_FlexPipeCurves,
                BuiltInCategory.OST_PipeAccessory,
                BuiltInCategory.OST_PipeCurves,
                BuiltInCategory.OST_PipeFitting,
                BuiltInCategory.OST_PipeInsulations,
                (BuiltInCategory)(-2008161),
                BuiltInCategory.OST_PlumbingFixtures,
                BuiltInCategory.OST_Sprinklers,
                (BuiltInCategory)(-2008234)
            },
            [Fentetor.Data.UnderlayDiscipline.Structure] = new List<BuiltInCategory>()
            {
                BuiltInCategory.OST_AreaRein,
                (BuiltInCategory)(-2009005),
                (BuiltInCategory)(-2006130),
                (BuiltInCategory)(-2006138),
                (BuiltInCategory)(-2006133),
                (BuiltInCategory)(-2006135),
                (BuiltInCategory)(-2006131),
                (BuiltInCategory)(-2009060),
                (BuiltInCategory)(-2009017),
                (BuiltInCategory)(-2008212),
                (BuiltInCategory)(-2009016),
                (BuiltInCategory)(-2009028),
                (BuiltInCategory)(-2005111),
                BuiltInCategory.OST_PathRein,
                (BuiltInCategory)(-2009010),
                BuiltInCategory.OST_Rebar,
                (BuiltInCategory)(-2009015),
                (BuiltInCategory)(-2009025),
                (BuiltInCategory)(-2009013),
                (BuiltInCategory)(-2005110),
                BuiltInCategory.OST_StructConnections,
                (BuiltInCategory)(-2006100),
                (BuiltInCategory)(-2006090),
                (BuiltInCategory)(-2006110),
                BuiltInCategory.OST_StructuralColumns,
                BuiltInCategory.OST_StructuralFoundation,
                BuiltInCategory.OST_StructuralFraming,
                BuiltInCategory.OST_StructuralStiffener,
                BuiltInCategory.OST_StructuralTruss,
                (BuiltInCategory)(-2006241),
                (BuiltInCategory)(-2006271),
                (BuiltInCategory)(-2006274),
            }
        };
    }
}
