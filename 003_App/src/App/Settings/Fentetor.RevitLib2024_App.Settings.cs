/*
 * Settings records for scaling, table columns and four-part text. Each is a set of virtual
 * properties over private fields, with defaults and no validation. TextFields links back through
 * Parent to an IItemRef, and ScaleOptions is one type that implements it.
 */
using System.Collections.Generic;
using System;

namespace App.Settings
{
	public class ScaleOptions : App.Core.EntityBase, IItemRef, App.Core.IResettable, App.Core.IValued
	{
		/// <summary>
		/// Both scale factors start at 1.0, and Enabled starts false.
		/// </summary>
		private double scaleX = 1.0000000000000000;

		private double scaleY = 1.0000000000000000;

		private Boolean enabled;
		public virtual System.Double ScaleX
		{
			get
			{
				return scaleX;
			}

			set
			{
				scaleX = value;
			}
		}
		public virtual System.Double ScaleY
		{
			get
			{
				return scaleY;
			}

			set
			{
				scaleY = value;
			}
		}
		public virtual System.Boolean Enabled
		{
			get
			{
				return enabled;
			}

			set
			{
				enabled = value;
			}
		}
	}

	/// <summary>
	/// Describes one column. Header, footer, key and format start from StringTable text, Width
	/// starts at 0 and Sortable starts false.
	/// </summary>
	public class ColumnInfo : App.Core.EntityBase, IColumnSet, App.Core.IResettable, App.Core.IValued
	{
		private String header = Contouring.Text.StringTable.GetString1();

		private String footer = Contouring.Text.StringTable.GetString1();

		private String key = Contouring.Text.StringTable.GetString1();

		private String format = Contouring.Text.StringTable.GetString1();

		private double width;

		private Boolean sortable;

		/// <summary>
		/// Each ColumnInfo gets its own alias list. Setting Aliases replaces the reference, so two
		/// columns given the same list see each other's later edits.
		/// </summary>
		private List<String> aliases = new List<String>();
		public virtual System.String Header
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
		public virtual System.String Footer
		{
			get
			{
				return footer;
			}

			set
			{
				footer = value;
			}
		}
		public virtual System.String Key
		{
			get
			{
				return key;
			}

			set
			{
				key = value;
			}
		}
		public virtual System.String Format
		{
			get
			{
				return format;
			}

			set
			{
				format = value;
			}
		}
		public virtual System.Double Width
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
		public virtual System.Boolean Sortable
		{
			get
			{
				return sortable;
			}

			set
			{
				sortable = value;
			}
		}
		public virtual List<String> Aliases
		{
			get
			{
				return aliases;
			}

			set
			{
				aliases = value;
			}
		}
	}

	/// <summary>
	/// Four text slots plus a Parent reference, which stays null until it is assigned.
	/// </summary>
	public class TextFields : App.Core.EntityBase, IColumnSet, App.Core.IResettable, App.Core.IValued
	{
		private String first = Contouring.Text.StringTable.GetString1();

		private String second = Contouring.Text.StringTable.GetString1();

		private String third = Contouring.Text.StringTable.GetString1();

		private String fourth = Contouring.Text.StringTable.GetString1();

		private IItemRef parent ;
		public virtual System.String First
		{
			get
			{
				return first;
			}

			set
			{
				first = value;
			}
		}
		public virtual System.String Second
		{
			get
			{
				return second;
			}

			set
			{
				second = value;
			}
		}
		public virtual System.String Third
		{
			get
			{
				return third;
			}

			set
			{
				third = value;
			}
		}
		public virtual System.String Fourth
		{
			get
			{
				return fourth;
			}

			set
			{
				fourth = value;
			}
		}
		public virtual IItemRef Parent
		{
			get
			{
				return parent;
			}

			set
			{
				parent = value;
			}
		}
	}
}
