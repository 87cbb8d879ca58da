/*
 * Keeps styling values: a tint value holder, a monitored opacity, and a blend mode typed as
 * Options.DisplayUnit. All three are plain stored fields, and a new instance has opacity 0 and
 * blend mode DisplayUnit.Value0.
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
	public class Styling : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public Styling()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder tint = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Tint
		{
			get
			{
				return tint;
			}
			set
			{
				tint = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double opacity = 0;
		
		/// <summary>
		/// Opacity is neither clamped nor checked, so negative values, or values above any upper
		/// limit a caller assumes, are stored as given.
		/// </summary>
		[PropertyTags.Monitored]
		public virtual double Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				opacity = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Options.DisplayUnit blendMode = Options.DisplayUnit.Value0;
		
		public virtual Options.DisplayUnit BlendMode
		{
			get
			{
				return blendMode;
			}
			set
			{
				blendMode = value;
			}
		}
	}
}
