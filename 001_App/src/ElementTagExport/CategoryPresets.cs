/*
 * Holds fixed tables of Revit built-in categories as public static fields: twenty-six lists and
 * one dictionary that pairs one category with another. Each list is its own object, built when the
 * type is first used, so lists that share entries do not share storage. Any code that calls Add or
 * Remove on a list changes it for every reader in the process. Entries written as a cast from a
 * negative number name a category by its raw enum value, and C# accepts such a cast without
 * checking that a named member exists.
 */
using System.Windows;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using UnitsNet;
using UnitsNet.Units;

using Diagram.Model;
using Geometry;
using App.Contracts3;
using ElementTagExport;


namespace ElementTagExport
{
	/// <summary>
	/// The class is not marked static but declares only static fields, so an instance carries no
	/// data of its own.
	/// </summary>
	public	class	CategoryPresets
	{
		/// <summary>
		/// Holds nine entries; four of them (duct, pipe, cable tray and conduit curves) are also in
		/// HostCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	ArchitecturalCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctCurves , BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_FlexDuctCurves , BuiltInCategory . OST_FlexPipeCurves , BuiltInCategory . OST_CableTray , BuiltInCategory . OST_Conduit , BuiltInCategory . OST_Wire , BuiltInCategory . OST_Rebar , BuiltInCategory . OST_StructuralFraming } ;
		/// <summary>
		/// These two entries, walls and one raw value, also end HostCategories in the same order.
		/// </summary>
		public	static		List<BuiltInCategory>	SpaceCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls , ( BuiltInCategory ) ( -2000175 ) } ;
		/// <summary>
		/// Four curve categories that are also in ArchitecturalCategories, followed by the two
		/// entries of SpaceCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	HostCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctCurves , BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_CableTray , BuiltInCategory . OST_Conduit , BuiltInCategory . OST_Walls , ( BuiltInCategory ) ( -2000175 ) } ;
		public	static		List<BuiltInCategory>	StructuralCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_MEPSpaces , BuiltInCategory . OST_Rooms , BuiltInCategory . OST_Areas , BuiltInCategory . OST_Roofs , BuiltInCategory . OST_Floors , BuiltInCategory . OST_Ceilings } ;
		/// <summary>
		/// Its three entries are the first three of StructuralCategories, in the same order.
		/// </summary>
		public	static		List<BuiltInCategory>	FramingCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_MEPSpaces , BuiltInCategory . OST_Rooms , BuiltInCategory . OST_Areas } ;
		/// <summary>
		/// Holds only walls, like DuctCategories; the two are separate list objects, so changing
		/// one leaves the other as it was.
		/// </summary>
		public	static		List<BuiltInCategory>	FloorCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls } ;
		public	static		List<BuiltInCategory>	MechanicalCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls , BuiltInCategory . OST_Roofs , BuiltInCategory . OST_Floors , BuiltInCategory . OST_Ceilings , BuiltInCategory . OST_ShaftOpening , ( BuiltInCategory ) ( -2000190 ) } ;
		/// <summary>
		/// Shares walls and the raw value -2000190 with MechanicalCategories and adds curtain wall
		/// panels.
		/// </summary>
		public	static		List<BuiltInCategory>	PlumbingCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls , ( BuiltInCategory ) ( -2000190 ) , BuiltInCategory . OST_CurtainWallPanels } ;
		/// <summary>
		/// Its last two entries are the whole of PipeCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	ElectricalCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Roofs , BuiltInCategory . OST_Floors , BuiltInCategory . OST_Ceilings , ( BuiltInCategory ) ( -2000190 ) , BuiltInCategory . OST_DetailComponents } ;
		/// <summary>
		/// Its single entry is also the first entry of RailingCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	CurtainCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctTerminal } ;
		public	static		List<BuiltInCategory>	RailingCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctTerminal , BuiltInCategory . OST_StructuralColumns , BuiltInCategory . OST_StructuralFraming , BuiltInCategory . OST_StructuralFoundation } ;
		/// <summary>
		/// Both entries are also in OpeningCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	WindowCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_CableTray } ;
		public	static		List<BuiltInCategory>	OpeningCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctCurves , BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_CableTray , BuiltInCategory . OST_Rebar , BuiltInCategory . OST_StructuralFraming } ;
		/// <summary>
		/// Holds the same entries as OpeningCategories without duct curves.
		/// </summary>
		public	static		List<BuiltInCategory>	DoorOpeningCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_CableTray , BuiltInCategory . OST_Rebar , BuiltInCategory . OST_StructuralFraming } ;
		/// <summary>
		/// All three fitting categories are also in RebarCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	StairCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctFitting , BuiltInCategory . OST_PipeFitting , BuiltInCategory . OST_CableTrayFitting } ;
		/// <summary>
		/// All three fixture categories are also in CableTrayCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	RoofCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_ElectricalFixtures , BuiltInCategory . OST_LightingFixtures , BuiltInCategory . OST_PlumbingFixtures } ;
		public	static		List<BuiltInCategory>	ViewCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Rebar , ( BuiltInCategory ) ( -2009600 ) , ( BuiltInCategory ) ( -2009060 ) , ( BuiltInCategory ) ( -2009030 ) , BuiltInCategory . OST_StructuralFraming , BuiltInCategory . OST_StructuralColumns , ( BuiltInCategory ) ( -2001354 ) , BuiltInCategory . OST_StructuralFoundation } ;
		/// <summary>
		/// Its single entry is also the first entry of ExportCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	GridCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_TextNotes } ;
		/// <summary>
		/// Twenty-nine entries with no repeats. Read in order, its entries from walls through the
		/// raw value -2001052 match TopographyCategories, except that TopographyCategories also
		/// holds generic models.
		/// </summary>
		public	static		List<BuiltInCategory>	ExportCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_TextNotes , BuiltInCategory . OST_GenericAnnotation , BuiltInCategory . OST_Walls , BuiltInCategory . OST_Columns , BuiltInCategory . OST_StructuralColumns , BuiltInCategory . OST_CurtainWallMullions , BuiltInCategory . OST_CurtainWallPanels , BuiltInCategory . OST_Stairs , BuiltInCategory . OST_StairsRailing , BuiltInCategory . OST_Doors , ( BuiltInCategory ) ( -2000480 ) , BuiltInCategory . OST_SpecialityEquipment , ( BuiltInCategory ) ( -2001052 ) , BuiltInCategory . OST_DuctTerminal , BuiltInCategory . OST_MechanicalEquipment , BuiltInCategory . OST_ElectricalEquipment , BuiltInCategory . OST_ElectricalFixtures , BuiltInCategory . OST_LightingFixtures , BuiltInCategory . OST_DuctAccessory , BuiltInCategory . OST_PipeAccessory , BuiltInCategory . OST_DuctFitting , BuiltInCategory . OST_PipeFitting , BuiltInCategory . OST_CableTrayFitting , BuiltInCategory . OST_DuctCurves , BuiltInCategory . OST_PipeCurves , BuiltInCategory . OST_CableTray , BuiltInCategory . OST_FlexDuctCurves , BuiltInCategory . OST_FlexPipeCurves , ( BuiltInCategory ) ( -2000485 ) } ;
		public	static		List<BuiltInCategory>	TopographyCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls , BuiltInCategory . OST_Columns , BuiltInCategory . OST_StructuralColumns , BuiltInCategory . OST_CurtainWallMullions , BuiltInCategory . OST_CurtainWallPanels , BuiltInCategory . OST_Stairs , BuiltInCategory . OST_StairsRailing , BuiltInCategory . OST_Doors , ( BuiltInCategory ) ( -2000480 ) , BuiltInCategory . OST_SpecialityEquipment , BuiltInCategory . OST_GenericModel , ( BuiltInCategory ) ( -2001052 ) } ;
		/// <summary>
		/// Holds BuiltInCategory.INVALID as an ordinary entry, next to one named category and one
		/// raw value.
		/// </summary>
		public	static		List<BuiltInCategory>	LinkCategories  = new List<BuiltInCategory> { BuiltInCategory . INVALID , BuiltInCategory . OST_HVAC_Zones , ( BuiltInCategory ) ( -2006000 ) } ;
		public	static		List<BuiltInCategory>	LevelCategories  = new List<BuiltInCategory> { ( BuiltInCategory ) ( -2000072 ) , BuiltInCategory . OST_Assemblies } ;
		public	static		List<BuiltInCategory>	PipeCategories  = new List<BuiltInCategory> { ( BuiltInCategory ) ( -2000190 ) , BuiltInCategory . OST_DetailComponents } ;
		public	static		List<BuiltInCategory>	DuctCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_Walls } ;
		public	static		List<BuiltInCategory>	CableTrayCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_DuctTerminal , BuiltInCategory . OST_LightingFixtures , BuiltInCategory . OST_PlumbingFixtures , BuiltInCategory . OST_ElectricalFixtures , BuiltInCategory . OST_MechanicalEquipment , BuiltInCategory . OST_ElectricalEquipment } ;

		/// <summary>
		/// Six fitting and accessory categories, which include every entry of StairCategories.
		/// </summary>
		public	static		List<BuiltInCategory>	RebarCategories  = new List<BuiltInCategory> { BuiltInCategory . OST_CableTrayFitting , BuiltInCategory . OST_ConduitFitting , BuiltInCategory . OST_DuctAccessory , BuiltInCategory . OST_DuctFitting , BuiltInCategory . OST_PipeAccessory , BuiltInCategory . OST_PipeFitting } ;

		/// <summary>
		/// Maps each key category to one partner category, in one direction only. The first three
		/// pairs map a category to its named Tags counterpart, and the last three use raw values on
		/// both sides. Keys must be distinct: a repeated key in this initializer throws
		/// ArgumentException during type initialization, which surfaces as
		/// TypeInitializationException on first use of any field of the class. Reading a key that
		/// is not listed through the indexer throws KeyNotFoundException, while TryGetValue returns
		/// false.
		/// </summary>
		public	static		Dictionary<BuiltInCategory, BuiltInCategory>	CategoryPairMap = new Dictionary<BuiltInCategory, BuiltInCategory> {
			{ BuiltInCategory . OST_DuctLinings , BuiltInCategory . OST_DuctLiningsTags }
			,{ BuiltInCategory . OST_PipeInsulations , BuiltInCategory . OST_PipeInsulationsTags }
			,{ BuiltInCategory . OST_DuctInsulations , BuiltInCategory . OST_DuctInsulationsTags }
			,{ BuiltInCategory . OST_Stairs , ( BuiltInCategory ) ( -2005023 ) }
			,{ ( BuiltInCategory ) ( -2000921 ) , ( BuiltInCategory ) ( -2000943 ) }
			,{ ( BuiltInCategory ) ( -2000952 ) , ( BuiltInCategory ) ( -2000942 ) }
		} ;
	}
}
