/*
 * Groups layout settings: a margin value holder, a monitored spacing, an alignment typed as
 * Options.ToolMode, and nested ScoreSet and RangeValues objects. The nested objects are created
 * with each record, so Statistics and Range are non-null until a caller assigns null.
 */
namespace Data.Measures
{
	using System;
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
	public class LayoutSpec : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public LayoutSpec()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder margin = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Margin
		{
			get
			{
				return margin;
			}
			set
			{
				margin = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double spacing = 0;
		
		[PropertyTags.Monitored]
		public virtual double Spacing
		{
			get
			{
				return spacing;
			}
			set
			{
				spacing = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Options.ToolMode alignment = Options.ToolMode.Value0;
		
		/// <summary>
		/// Alignment starts at ToolMode.Value0. The setter takes any ToolMode value, including an
		/// integer cast to the enum that matches none of its names.
		/// </summary>
		public virtual Options.ToolMode Alignment
		{
			get
			{
				return alignment;
			}
			set
			{
				alignment = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DataModels.Values.ScoreSet statistics = new DataModels.Values.ScoreSet();
		
		public virtual DataModels.Values.ScoreSet Statistics
		{
			get
			{
				return statistics;
			}
			set
			{
				statistics = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DataModels.Values.RangeValues range = new DataModels.Values.RangeValues();
		
		/// <summary>
		/// A fresh RangeValues has Start, Step and End all at 0, so the default range has zero
		/// width and a zero step.
		/// </summary>
		public virtual DataModels.Values.RangeValues Range
		{
			get
			{
				return range;
			}
			set
			{
				range = value;
			}
		}
	}
}
