/*
 * Holds a start, a step and an end as plain doubles, all 0 by default. It does not derive from
 * RecordBase, and LayoutSpec.Range holds one as a nested value.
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
	public class RangeValues : IHasKey, IDescribable
	{
		//
		//  Constructors
		//
		public RangeValues()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double start = 0;
		
		public virtual double Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double step = 0;
		
		/// <summary>
		/// The setters accept any value, including a Step of 0 or a Start greater than End; nothing
		/// here derives a count of steps from them.
		/// </summary>
		public virtual double Step
		{
			get
			{
				return step;
			}
			set
			{
				step = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double end = 0;
		
		public virtual double End
		{
			get
			{
				return end;
			}
			set
			{
				end = value;
			}
		}
	}
}
