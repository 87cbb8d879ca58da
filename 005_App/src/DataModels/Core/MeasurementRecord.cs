/*
 * Stores one measurement: an origin value holder, a monitored weight, a kind typed as
 * Options.StatusFilter, and an Input-tagged ratio. It sits in DataModels.Core but has the same
 * base type and interfaces as the records in Data.Measures.
 */
namespace DataModels.Core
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
	public class MeasurementRecord : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public MeasurementRecord()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder origin = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Origin
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double weight = 0;
		
		[PropertyTags.Monitored]
		public virtual double Weight
		{
			get
			{
				return weight;
			}
			set
			{
				weight = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Options.StatusFilter kind = Options.StatusFilter.Value0;
		
		public virtual Options.StatusFilter Kind
		{
			get
			{
				return kind;
			}
			set
			{
				kind = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double ratio = 0;
		
		/// <summary>
		/// Ratio defaults to 0 and is stored unchecked, so dividing by it before it is set gives
		/// infinity or NaN.
		/// </summary>
		[PropertyTags.Input]
		public virtual double Ratio
		{
			get
			{
				return ratio;
			}
			set
			{
				ratio = value;
			}
		}
	}
}
