namespace ElementTagExport
{
	public	partial	class	ExportOptions
	{
		/// <summary>The filter's category, held in Depth (as the tag export reads it).</summary>
		public		virtual	Autodesk.Revit.DB.BuiltInCategory	Category { get { return	(Autodesk.Revit.DB.BuiltInCategory)Depth;	} set { Depth		=	(int)value ; } }
	}
}
