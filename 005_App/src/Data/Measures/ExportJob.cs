/*
 * Carries the settings of one export: a header value holder, a monitored timeout, a name, width,
 * height and size, and a list of export items. Each field gets a default for every new instance:
 * new objects for the header and the list, a string-table text for the name, and 0 for the
 * numbers. Each setter stores its value unchanged.
 */
namespace Data.Measures
{
	using global::Core;
	using System.Diagnostics;
	using System.Drawing;
	using System.Collections.Generic;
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
	public class ExportJob : RecordBase, INotifyChanged, IDescribable, IConfigurable
	{
		//
		//  Constructors
		//
		public ExportJob()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Sheets.ValueHolder header = new Sheets.ValueHolder();
		
		public virtual Sheets.ValueHolder Header
		{
			get
			{
				return header;
			}
			set
			{
				header = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double timeout = 0;
		
		/// <summary>
		/// Timeout is the only property in this class tagged Monitored. It defaults to 0, and
		/// negative values are stored as given.
		/// </summary>
		[PropertyTags.Monitored]
		public virtual double Timeout
		{
			get
			{
				return timeout;
			}
			set
			{
				timeout = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double height = 0;
		
		public virtual double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}
	
		/// <summary>
		/// The initializer calls StringTable.Text9 once for each new instance, so the name is
		/// filled before the constructor body runs.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string name = App.Strings.StringTable.Text9();
		
		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double width = 0;
		
		public virtual double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<Data.Items.ExportItem> items = new List<Data.Items.ExportItem>();
		
		/// <summary>
		/// The getter returns the live list, so adding or removing items changes this job directly.
		/// The setter swaps the reference and accepts null.
		/// </summary>
		public virtual List<Data.Items.ExportItem> Items
		{
			get
			{
				return items;
			}
			set
			{
				items = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double size = 0;
		
		public virtual double Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
	}
}
