using System.Collections.Generic;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// ElementLinks under the name GroupByHost reads it by: under -1, the ids visible in the host
		// view, link instances among them.
		public		virtual	Dictionary<long, List<long>>	VisibleLinkIds { get { return	ElementLinks;	} set { ElementLinks		=	value ; } }
	}
}
