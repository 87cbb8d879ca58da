/*
 * Declares a menu component whose icon, id, name, category and description come from shared
 * resources. It binds the component to the plugin descriptors registered for this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Dependencies;
using App.Models2;
using Contouring.Text;
using Resources2;
using SettingsCore;

namespace MenuPlugins
{
	public class SecondaryProvider : ComponentBase
	{
		public override System.Drawing.Bitmap Icon
		{
			get { return bitmap_Icon; }
			protected set { bitmap_Icon = value; }
		}
		private System.Drawing.Bitmap bitmap_Icon;

		public override Guid Id
		{
			get { return id; }
			protected set { id = value; }
		}
		private Guid id;

		public override string Name
		{
			get { return name; }
			protected set { name = value; }
		}
		private string name;

		public override string Category
		{
			get { return category; }
			protected set { category = value; }
		}
		private string category;

		public override string Description
		{
			get { return description; }
			protected set { description = value; }
		}
		private string description;

		public override int Order
		{
			get { return order; }
			protected set { order = value; }
		}
		private int order;

		public SecondaryProvider()
		{
			bitmap_Icon = Icons.SecondaryProviderIcon;
			// The id is parsed from a resource string, and new Guid throws FormatException if that
			// string is not a valid GUID.
			id = new Guid(StringTable.SecondaryProviderGuid());
			name = StringTable.SecondaryProviderName();
			category = StringTable.ProviderCategory();
			description = StringTable.SecondaryProviderDescription();
			order = 2;

			// Only descriptors whose ElementType is SecondaryProvider are bound, so entries of
			// other types do not appear under this component.
			IEnumerable<IconStyle> families = PluginManager.Descriptors.Where(i => i.ElementType == typeof(SecondaryProvider));
			BindSource(families);
		}
	}
}
