/*
 * Holds view state: a center value holder, a monitored tolerance, a ZoomLevel mode, lock and
 * visibility flags, and a scale. Each is a plain stored field with a default of a new object, 0,
 * Value0 or false, and the setters do no checking.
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
	public class ViewSettings : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public ViewSettings()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder center = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Center
		{
			get
			{
				return center;
			}
			set
			{
				center = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double tolerance = 0;
		
		[PropertyTags.Monitored]
		public virtual double Tolerance
		{
			get
			{
				return tolerance;
			}
			set
			{
				tolerance = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Options.ZoomLevel mode = Options.ZoomLevel.Value0;
		
		public virtual Options.ZoomLevel Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isLocked = false;
		
		public virtual bool IsLocked
		{
			get
			{
				return isLocked;
			}
			set
			{
				isLocked = value;
			}
		}
	
		/// <summary>
		/// IsVisible starts false, so a new ViewSettings reads as hidden until a caller sets it to
		/// true.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isVisible = false;
		
		public virtual bool IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				isVisible = value;
			}
		}
	
		/// <summary>
		/// Scale starts at 0 rather than 1, so anything multiplied by it is 0 until it is set.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double scale = 0;
		
		public virtual double Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}
	}
}
