using System.Collections.Generic;
using System.Linq;
using Geometry;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// Names the element collection (.9) reads: the visible element ids per link id
		// (ElementLinks), the active view's id (SourceId, set from the view by CreateViewState),
		// and whether a point lies in one of the view's crop polygons (Cells), the test the tag
		// placer makes of a tag point (guess).
		public		virtual	Dictionary<long, List<long>>	ElementIdsByLink { get { return	ElementLinks;	} set { ElementLinks		=	value ; } }
		public		virtual	long				ActiveViewId { get { return	SourceId;	} set { SourceId		=	value ; } }
		public		bool	IsInRegion(Vector3D point) => Cells.Any(region => App.Geometry.GeometryExtensions3.IsWithinRegion(region, new List<Vector3D> { point }, true, 0.000001));
	}
}
