namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// Only placed rooms and spaces are tagged when set (ElementQueries IsValidSpatialElement;
		// written from that caller; guess: nothing sets it, so off).
		public		virtual	bool				PlacedOnly { get; set; }
	}
}
