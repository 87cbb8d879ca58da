/*
 * Plain data holders for captioned drawing items: each class exposes virtual get/set properties
 * over private fields and adds no behaviour. LabelItem and LeafItem each carry a single curve,
 * GroupItem gathers LeafItems, and ContainerItem gathers bare curves. Text fields start from the
 * same StringTable string, points and vectors start as fresh instances, Origin starts null and
 * Tint starts as default(Color).
 */
using System.Drawing;
using System.Collections.Generic;
using System;

namespace App.Items2
{
	/// <summary>
	/// Differs from LeafItem only by the extra Anchor and Pivot points.
	/// </summary>
	public class LabelItem : BaseItem, App.Core.AttributeInfo, App.Core.IValued
	{
		private Geometry.Model.Curve3 origin;
		private Color tint ;
		public virtual Geometry.Model.Curve3 Origin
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
		public virtual String Caption
		{
			get
			{
				return caption;
			}

			set
			{
				caption = value;
			}
		}
		public virtual Geometry.Model.Point2 Offset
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
		public virtual Geometry.Model.Vector Padding
		{
			get
			{
				return padding;
			}

			set
			{
				padding = value;
			}
		}
		public virtual Geometry.Model.Point2 Anchor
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
		public virtual Geometry.Model.Point2 Pivot
		{
			get
			{
				return pivot;
			}

			set
			{
				pivot = value;
			}
		}
		public virtual Color Tint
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
		/// <summary>
		/// These initializers run for each new instance, so no two items share a point or vector
		/// object through these defaults.
		/// </summary>
		private String caption = Contouring.Text.StringTable.GetString1();

		private Geometry.Model.Point2 offset = new Geometry.Model.Point2();

		private Geometry.Model.Vector padding = new Geometry.Model.Vector();

		private Geometry.Model.Point2 anchor = new Geometry.Model.Point2();

		private Geometry.Model.Point2 pivot = new Geometry.Model.Point2();
	}

	/// <summary>
	/// Holds LeafItems rather than bare curves; its own Label, Offset and Padding sit beside the
	/// children's.
	/// </summary>
	public class GroupItem : BaseItem, App.Core.AttributeInfo, App.Core.IValued
	{
		private Color tint;
		public virtual List<LeafItem> Children
		{
			get
			{
				return children;
			}

			// The setter stores the reference exactly as given, including null. Code that
			// enumerates Children must allow for a replaced or null list.
			set
			{
				children = value;
			}
		}
		public virtual String Label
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
		public virtual Geometry.Model.Point2 Offset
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
		public virtual Geometry.Model.Vector Padding
		{
			get
			{
				return padding;
			}

			set
			{
				padding = value;
			}
		}
		public virtual Color Tint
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
		/// <summary>
		/// Each GroupItem starts with its own empty list, so adding to one group's Children leaves
		/// other groups unchanged.
		/// </summary>
		private List<LeafItem> children = new List<LeafItem>();

		private String label = Contouring.Text.StringTable.GetString1();

		private Geometry.Model.Point2 offset = new Geometry.Model.Point2();

		private Geometry.Model.Vector padding = new Geometry.Model.Vector();
	}

	/// <summary>
	/// The child type held by GroupItem: one Origin curve with its own caption, offset, padding and
	/// tint.
	/// </summary>
	public class LeafItem : BaseItem, App.Core.AttributeInfo, App.Core.IValued
	{
		private Geometry.Model.Curve3 origin;
		private Color tint ;
		public virtual Geometry.Model.Curve3 Origin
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
		public virtual String Caption
		{
			get
			{
				return caption;
			}

			set
			{
				caption = value;
			}
		}
		public virtual Geometry.Model.Point2 Offset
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
		public virtual Geometry.Model.Vector Padding
		{
			get
			{
				return padding;
			}

			set
			{
				padding = value;
			}
		}
		public virtual Color Tint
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
		private String caption = Contouring.Text.StringTable.GetString1();

		private Geometry.Model.Point2 offset = new Geometry.Model.Point2();

		private Geometry.Model.Vector padding = new Geometry.Model.Vector();
	}

	/// <summary>
	/// Groups raw Curve3 values under a single Title instead of wrapping each in a LeafItem, so
	/// there is no per-curve caption or tint.
	/// </summary>
	public class ContainerItem : BaseItem, App.Core.AttributeInfo, App.Core.IValued
	{
		private Color tint;
		public virtual List<Geometry.Model.Curve3> Items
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
		public virtual String Title
		{
			get
			{
				return title;
			}

			set
			{
				title = value;
			}
		}
		public virtual Geometry.Model.Point2 Offset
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
		public virtual Geometry.Model.Vector Padding
		{
			get
			{
				return padding;
			}

			set
			{
				padding = value;
			}
		}
		public virtual Color Tint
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
		/// <summary>
		/// Each instance gets its own empty list, but the Items setter can replace it with a shared
		/// or null list.
		/// </summary>
		private List<Geometry.Model.Curve3> items = new List<Geometry.Model.Curve3>();

		private String title = Contouring.Text.StringTable.GetString1();

		private Geometry.Model.Point2 offset = new Geometry.Model.Point2();

		private Geometry.Model.Vector padding = new Geometry.Model.Vector();
	}
}
