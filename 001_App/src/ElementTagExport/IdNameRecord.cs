/*
 * Pairs a numeric identifier, which is -1 until assigned, with a label on top of Group2.
 */
using System.Windows;
using System.Diagnostics;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

using UnitsNet;
using UnitsNet.Units;

using Geometry;
using Diagram.Model;
using ElementTagExport;

namespace ElementTagExport
{
	public	class	IdNameRecord : Group2
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		long						identifier		=	-1 ;
		public		virtual	long				Identifier { get { return	identifier;	} set { identifier		=	value ; } }
		
		/// <summary>
		/// Text010() runs once for each new instance, so every record begins with that string until
		/// Label is set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		string						label		=	Resources.StringTable.Text010 ( ) ;
		public		virtual	string				Label { get { return	label;	} set { label		=	value ; } }
	}
}
