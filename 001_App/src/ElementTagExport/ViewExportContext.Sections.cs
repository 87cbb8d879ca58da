namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// Only placed rooms and spaces are tagged when set (ElementExtensions.Tags IsValidSpatialElement);
		// nothing sets it, so it is off.
		public		virtual	bool				PlacedOnly { get; set; }
	}
}
