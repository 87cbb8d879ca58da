using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Geometry;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// ElementLinks (the visible element ids per link id, -1 for the host, whose list holds the
		// link instances seen in the view) under the name GetLinkedDocumentsInView reads it by; that
		// caller tests link instances' ids against it, so the values come as element ids.
		public		virtual	Dictionary<long, List<ElementId>>	LinkElementIds => ElementLinks.ToDictionary(entry => entry.Key, entry => entry.Value.Select(value => new ElementId(value)).ToList());

		// Names the element collection (.9) reads: the visible element ids per link id
		// (ElementLinks), the active view's id (SourceId, set from the view by CreateViewState),
		// and whether a point lies in one of the view's crop polygons (Cells), the test the tag
		// placer makes of a tag point.
		public		virtual	Dictionary<long, List<long>>	ElementIdsByLink { get { return	ElementLinks;	} set { ElementLinks		=	value ; } }
		public		virtual	long				ActiveViewId { get { return	SourceId;	} set { SourceId		=	value ; } }
		public		bool	IsInRegion(Vector3D point) => Cells.Any(region => App.Geometry.GeometryExtensions3.IsWithinRegion(region, new List<Vector3D> { point }, true, 0.000001));

		// ElementLinks under the name GroupByHost reads it by: under -1, the ids visible in the host
		// view, link instances among them.
		public		virtual	Dictionary<long, List<long>>	VisibleLinkIds { get { return	ElementLinks;	} set { ElementLinks		=	value ; } }
	}
}
