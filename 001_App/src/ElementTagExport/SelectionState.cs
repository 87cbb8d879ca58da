/*
 * Declares no members of its own; its constructor only calls the SelectionBase constructor, so all
 * state comes from the base.
 */
using Autodesk.Revit.DB;

using Diagram.Model;
using Geometry;

using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Structure;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Data.Common;

namespace ElementTagExport
{
	public class SelectionState : SelectionBase
	{
		public SelectionState ( ) : base ( )
		{
		}
	}
}
