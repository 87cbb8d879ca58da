/*
 * Holds a minimum, a maximum and an average as three Display-tagged doubles, all 0 by default;
 * LayoutSpec creates one for its Statistics.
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
	public class ScoreSet : IHasKey, IDescribable
	{
		//
		//  Constructors
		//
		public ScoreSet()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double minimum = 0;
		
		/// <summary>
		/// The three values are stored as set and are not computed from any data here, so nothing
		/// keeps Minimum at most Average or Average at most Maximum.
		/// </summary>
		[PropertyTags.Display]
		public virtual double Minimum
		{
			get
			{
				return minimum;
			}
			set
			{
				minimum = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double maximum = 0;
		
		[PropertyTags.Display]
		public virtual double Maximum
		{
			get
			{
				return maximum;
			}
			set
			{
				maximum = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double average = 0;
		
		[PropertyTags.Display]
		public virtual double Average
		{
			get
			{
				return average;
			}
			set
			{
				average = value;
			}
		}
	}
}
