using System.Collections.Generic;

namespace ElementTagExport
{
	public	partial	class	ViewExportContext
	{
		// The names the extraction gives members above: the visible element ids per link id
		// (ElementLinks, -1 for the host), and the section-view flag (IsVisible, set by
		// CreateViewState) that picks the section sets of host categories (GetElementCategories,
		// GetPrimaryCategories, GetAlternateCategories).
		public		virtual	Dictionary<long, List<long>>	ElementMap { get { return	ElementLinks;	} set { ElementLinks		=	value ; } }
		public		virtual	bool				IsPlumbing { get { return	IsVisible;	} set { IsVisible		=	value ; } }
		public		virtual	bool				IncludeFloors { get { return	IsVisible;	} set { IsVisible		=	value ; } }
	}
}
