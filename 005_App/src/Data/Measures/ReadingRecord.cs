/*
 * Describes a reading through an anchor value holder, three doubles tagged Monitored, Display and
 * Input, and an optional CubicCurve source. The numbers start at 0, and every setter stores its
 * value unchanged.
 */
namespace Data.Measures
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
	public class ReadingRecord : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public ReadingRecord()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder anchor = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Anchor
		{
			get
			{
				return anchor;
			}
			set
			{
				anchor = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double amplitude = 0;
		
		/// <summary>
		/// Amplitude, Offset and Frequency each carry a different PropertyTags attribute. The
		/// attributes only mark the properties and do not alter what their accessors do.
		/// </summary>
		[PropertyTags.Monitored]
		public virtual double Amplitude
		{
			get
			{
				return amplitude;
			}
			set
			{
				amplitude = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double offset = 0;
		
		[PropertyTags.Display]
		public virtual double Offset
		{
			get
			{
				return offset;
			}
			set
			{
				offset = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double frequency = 0;
		
		[PropertyTags.Input]
		public virtual double Frequency
		{
			get
			{
				return frequency;
			}
			set
			{
				frequency = value;
			}
		}
	
		/// <summary>
		/// Source is the only reference member here that starts as null, so code that reads Source
		/// must check for null before using the curve.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry4.CubicCurve source = null;
		
		public virtual Geometry4.CubicCurve Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}
	}
}
