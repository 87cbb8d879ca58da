using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// ElementLinks (the visible element ids per link id, -1 for the host, whose list holds the
		// link instances seen in the view) under the name GetLinkedDocumentsInView reads it by; that
		// caller tests link instances' ids against it, so the values come as element ids.
		public		virtual	Dictionary<long, List<ElementId>>	dbO => ElementLinks.ToDictionary(entry => entry.Key, entry => entry.Value.Select(value => new ElementId(value)).ToList());
	}
}
