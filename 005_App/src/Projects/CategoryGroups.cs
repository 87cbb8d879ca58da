/*
 * Builds a fixed set of static BuiltInCategory groups that other code can test elements against.
 * Every group is filled in the static constructor, so all of them are ready before any static
 * member is first read. Most groups are plain lists and one is a category-to-category dictionary.
 * Several groups overlap or nest inside one another, so changing the categories in one group may
 * call for matching changes in its neighbours.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Projects
{
    public partial class CategoryGroups
    {
        /// <summary>
        /// The runtime runs this exactly once, before the first access to any static member, so no
        /// caller can see a half-filled group; if any initializer here throws, the type becomes
        /// unusable for the rest of the process.
        /// </summary>
        static CategoryGroups()
        {
            // kX and kx share no entry, and kY below is exactly kx plus the duct, pipe, cable tray
            // and conduit entries of kX, so editing one of these three lists may call for editing
            // the others.
            kX = new List<BuiltInCategory> { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_FlexDuctCurves, BuiltInCategory.OST_FlexPipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_Conduit, BuiltInCategory.OST_Wire, BuiltInCategory.OST_Rebar, BuiltInCategory.OST_StructuralFraming };
            // An integer cast yields a BuiltInCategory value whether or not the enum names it, so
            // a mistyped number still compiles and simply never matches any element.
            kx = new List<BuiltInCategory> { BuiltInCategory.OST_Walls, (BuiltInCategory)(-2000175) };
            kY = new List<BuiltInCategory> { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_Conduit, BuiltInCategory.OST_Walls, (BuiltInCategory)(-2000175) };
            ky = new List<BuiltInCategory> { BuiltInCategory.OST_MEPSpaces, BuiltInCategory.OST_Rooms, BuiltInCategory.OST_Areas, BuiltInCategory.OST_Roofs, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Ceilings };
            // Every entry of kZ also appears in ky.
            kZ = new List<BuiltInCategory> { BuiltInCategory.OST_MEPSpaces, BuiltInCategory.OST_Rooms, BuiltInCategory.OST_Areas };
            // kz and Li each hold only OST_Walls.
            kz = new List<BuiltInCategory> { BuiltInCategory.OST_Walls };
            LA = new List<BuiltInCategory> { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Roofs, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Ceilings, (BuiltInCategory)(-2000996), (BuiltInCategory)(-2000190) };
            La = new List<BuiltInCategory> { BuiltInCategory.OST_Walls, (BuiltInCategory)(-2000190), BuiltInCategory.OST_CurtainWallPanels };
            LB = new List<BuiltInCategory> { BuiltInCategory.OST_Roofs, BuiltInCategory.OST_Floors, BuiltInCategory.OST_Ceilings, (BuiltInCategory)(-2000190), (BuiltInCategory)(-2002000) };
            // Lb is contained in LC.
            Lb = new List<BuiltInCategory> { BuiltInCategory.OST_DuctTerminal };
            LC = new List<BuiltInCategory> { BuiltInCategory.OST_DuctTerminal, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralFoundation };
            // Lc is contained in Ld, which is LD without OST_DuctCurves.
            Lc = new List<BuiltInCategory> { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray };
            LD = new List<BuiltInCategory> { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_Rebar, BuiltInCategory.OST_StructuralFraming };
            Ld = new List<BuiltInCategory> { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_Rebar, BuiltInCategory.OST_StructuralFraming };
            LE = new List<BuiltInCategory> { BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_CableTrayFitting };
            Le = new List<BuiltInCategory> { BuiltInCategory.OST_ElectricalFixtures, BuiltInCategory.OST_LightingFixtures, BuiltInCategory.OST_PlumbingFixtures };
            LF = new List<BuiltInCategory> { BuiltInCategory.OST_Rebar, (BuiltInCategory)(-2009600), (BuiltInCategory)(-2009060), (BuiltInCategory)(-2009030), BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns, (BuiltInCategory)(-2001354), BuiltInCategory.OST_StructuralFoundation };
            // Lf holds only the text note category, which LG also lists first.
            Lf = new List<BuiltInCategory> { BuiltInCategory.OST_TextNotes };
            LG = new List<BuiltInCategory> { BuiltInCategory.OST_TextNotes, BuiltInCategory.OST_GenericAnnotation, BuiltInCategory.OST_Walls, BuiltInCategory.OST_Columns, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_CurtainWallMullions, BuiltInCategory.OST_CurtainWallPanels, BuiltInCategory.OST_Stairs, BuiltInCategory.OST_StairsRailing, BuiltInCategory.OST_Doors, (BuiltInCategory)(-2000480), BuiltInCategory.OST_SpecialityEquipment, (BuiltInCategory)(-2001052), BuiltInCategory.OST_DuctTerminal, BuiltInCategory.OST_MechanicalEquipment, BuiltInCategory.OST_ElectricalEquipment, BuiltInCategory.OST_ElectricalFixtures, BuiltInCategory.OST_LightingFixtures, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_CableTrayFitting, BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_CableTray, BuiltInCategory.OST_FlexDuctCurves, BuiltInCategory.OST_FlexPipeCurves, (BuiltInCategory)(-2000485) };
            // Lg repeats eleven of the model categories in LG and adds OST_GenericModel, which LG
            // lacks.
            Lg = new List<BuiltInCategory> { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Columns, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_CurtainWallMullions, BuiltInCategory.OST_CurtainWallPanels, BuiltInCategory.OST_Stairs, BuiltInCategory.OST_StairsRailing, BuiltInCategory.OST_Doors, (BuiltInCategory)(-2000480), BuiltInCategory.OST_SpecialityEquipment, BuiltInCategory.OST_GenericModel, (BuiltInCategory)(-2001052) };
            // LH includes BuiltInCategory.INVALID, so an INVALID value checked against LH counts
            // as a member.
            LH = new List<BuiltInCategory> { BuiltInCategory.INVALID, (BuiltInCategory)(-2008107), (BuiltInCategory)(-2006000) };
            Lh = new List<BuiltInCategory> { (BuiltInCategory)(-2000072), (BuiltInCategory)(-2000267) };
            // LI is contained in LB.
            LI = new List<BuiltInCategory> { (BuiltInCategory)(-2000190), (BuiltInCategory)(-2002000) };
            Li = new List<BuiltInCategory> { BuiltInCategory.OST_Walls };
            LJ = new List<BuiltInCategory> { BuiltInCategory.OST_DuctTerminal, BuiltInCategory.OST_LightingFixtures, BuiltInCategory.OST_PlumbingFixtures, BuiltInCategory.OST_ElectricalFixtures, BuiltInCategory.OST_MechanicalEquipment, BuiltInCategory.OST_ElectricalEquipment };
            Lj = new List<BuiltInCategory> { (BuiltInCategory)(-2008136), (BuiltInCategory)(-2008140), (BuiltInCategory)(-2000288), (BuiltInCategory)(-2008139), (BuiltInCategory)(-2008141), (BuiltInCategory)(-2008001), (BuiltInCategory)(-2008066), (BuiltInCategory)(-2008214), (BuiltInCategory)(-2008196), (BuiltInCategory)(-2008210), (BuiltInCategory)(-2008021), (BuiltInCategory)(-2008051), (BuiltInCategory)(-2008045), (BuiltInCategory)(-2008072), (BuiltInCategory)(-2000070) };
            LK = new List<BuiltInCategory> { BuiltInCategory.OST_CableTrayFitting, BuiltInCategory.OST_ConduitFitting, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_PipeFitting };
            // Lk is built with indexer assignments, so a repeated key would silently keep the last
            // value instead of throwing; a plain index lookup with a key not listed here throws
            // KeyNotFoundException unless TryGetValue is used.
            Lk = new Dictionary<BuiltInCategory, BuiltInCategory> { [BuiltInCategory.OST_DuctLinings] = (BuiltInCategory)(-2008154), [BuiltInCategory.OST_PipeInsulations] = (BuiltInCategory)(-2008155), [BuiltInCategory.OST_DuctInsulations] = (BuiltInCategory)(-2008153), [BuiltInCategory.OST_Stairs] = (BuiltInCategory)(-2005023), [(BuiltInCategory)(-2000921)] = (BuiltInCategory)(-2000943), [(BuiltInCategory)(-2000952)] = (BuiltInCategory)(-2000942) };
        }
    }
}
