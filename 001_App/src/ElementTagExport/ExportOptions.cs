/*
 * Adds three settable options to EntityBase: a depth that starts at 0, and enabled and visible
 * flags that both start true.
 */
using System.Windows;
using System.Diagnostics;

using App.Contracts3;

namespace ElementTagExport
{
	public	partial	class	ExportOptions  : App.Contracts3.EntityBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		int							depth		=	0 ;
		public		virtual	int						Depth { get { return	depth;	} set { depth		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		bool						isEnabled		=	true ;
		public		virtual	bool					IsEnabled { get { return	isEnabled;	} set { isEnabled		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		bool						isVisible		=	true ;
		public		virtual	bool					IsVisible { get { return	isVisible;	} set { isVisible		=	value ; } }
	}
}
