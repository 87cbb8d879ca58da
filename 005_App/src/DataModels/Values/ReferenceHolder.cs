/*
 * Wraps one Geometry.LevelSource reference in a keyed, describable type that has no other state.
 */
namespace DataModels.Values
{
	using global::Core;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System.Runtime.CompilerServices;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI.Selection;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.DB.Structure;
	using RecordContracts;
	
	// visibility: public
	public class ReferenceHolder : IHasKey, IDescribable
	{
		//
		//  Constructors
		//
		public ReferenceHolder()
		{
		}
	
		/// <summary>
		/// Target starts as null and the setter accepts null, so readers must check it before use.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.LevelSource target = null;
		
		public virtual Geometry.LevelSource Target
		{
			get
			{
				return target;
			}
			set
			{
				target = value;
			}
		}
	}
}
