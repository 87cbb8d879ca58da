/*
 * Groups four display strings (title, subtitle, label and description) with a list of tags. Each
 * string field starts from StringTable.Text9, called once per field for every instance, and the
 * tags list starts empty.
 */
namespace DataModels.Values
{
	using global::Core;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Autodesk.Revit.DB;
	using Autodesk.Revit.UI.Selection;
	using Autodesk.Revit.UI;
	using Autodesk.Revit.DB.Structure;
	using RecordContracts;
	
	// visibility: public
	public class TextBundle : IHasKey, IDescribable
	{
		//
		//  Constructors
		//
		public TextBundle()
		{
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string title = App.Strings.StringTable.Text9();
		
		public virtual string Title
		{
			get
			{
				return title;
			}
			// The setters in this class accept null, so any of the four strings can read back as
			// null after a caller assigns it.
			set
			{
				title = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string subtitle = App.Strings.StringTable.Text9();
		
		public virtual string Subtitle
		{
			get
			{
				return subtitle;
			}
			set
			{
				subtitle = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string label = App.Strings.StringTable.Text9();
		
		public virtual string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string description = App.Strings.StringTable.Text9();
		
		public virtual string Description
		{
			get
			{
				return description;
			}
			set
			{
				description = value;
			}
		}
	
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<string> tags = new List<string>();
		
		/// <summary>
		/// The getter returns the live list, so callers change the tags in place; assigning null
		/// through the setter leaves Tags null.
		/// </summary>
		public virtual List<string> Tags
		{
			get
			{
				return tags;
			}
			set
			{
				tags = value;
			}
		}
	}
}
