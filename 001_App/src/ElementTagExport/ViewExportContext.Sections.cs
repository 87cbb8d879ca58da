namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// Only placed rooms and spaces are tagged when set (ElementQueries IsValidSpatialElement);
		// nothing sets it, so it is off.
		public		virtual	bool				PlacedOnly { get; set; }
	}
}
