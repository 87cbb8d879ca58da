/*
 * Declares mostly plain data records that hold their state in virtual properties backed by fields
 * with defaults. Most derive from Core.RecordBase and implement IFamilyInfo, ControlModel and
 * Core.IDescribable. ItemList gathers any of them as IFamilyInfo, NestedItem holds ValueBox
 * children, and MeasuredItem and SeriesItem may point at a ConfigSection, which lists ConfigEntry
 * records. List fields start as empty lists, while array and object fields and some strings start
 * null, so callers can add to lists at once but must check the rest. WindowLayout also computes
 * two of its defaults from the current screens.
 */
using System;
using System.Linq;

namespace Families {
	/// <summary>
	/// Wraps one untyped value; NestedItem keeps a list of these as Children. Value starts null and
	/// accepts any object, including boxed value types.
	/// </summary>
	public class ValueBox: Core.RecordBase {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Object storedValue;
		public virtual global::System.Object Value { get { return storedValue; } set { storedValue = value; } }
		public ValueBox() {
		}
	} // ValueBox

	/// <summary>
	/// A boolean flag with a label. IsEnabled starts false and Label starts null, since neither
	/// field has an initializer.
	/// </summary>
	public class ToggleItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Boolean isEnabled;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String label;
		public virtual global::System.Boolean IsEnabled { get { return isEnabled; } set { isEnabled = value; } }
		public virtual global::System.String Label { get { return label; } set { label = value; } }
		public ToggleItem() {
		}
	} // ToggleItem

	/// <summary>
	/// Holds a mixed list of family records typed as IFamilyInfo. Items starts as an empty list,
	/// but its setter accepts null, so code that replaces the list can leave it null.
	/// </summary>
	public class ItemList: Core.RecordBase {
		public virtual global::System.Collections.Generic.List<IFamilyInfo> Items { get { return items; } set { items = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<IFamilyInfo> items = new global::System.Collections.Generic.List<IFamilyInfo>();
		public ItemList() {
		}
	} // ItemList

	/// <summary>
	/// Numeric record with a name, a scale and an optional ConfigSection; the field defaults below
	/// matter to callers.
	/// </summary>
	public class MeasuredItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.Double Minimum { get { return minimum; } set { minimum = value; } }
		public virtual global::System.String Name { get { return name; } set { name = value; } }
		public virtual global::System.Double Scale { get { return scale; } set { scale = value; } }
		public virtual global::Configuration2.ConfigSection Settings { get { return settings; } set { settings = value; } }
		/// <summary>
		/// Minimum starts as NaN, not 0, so an unset value fails every &lt;, &gt; and ==
		/// comparison. Test it with double.IsNaN before using it as a bound.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Double minimum = (global::System.Double)global::System.Double.NaN;
		/// <summary>
		/// Name starts from StringTable.GetEmptyText() rather than null.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String name = global::App.Strings.StringTable.GetEmptyText();
		/// <summary>
		/// Scale starts at 1 rather than the type's default of 0.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Double scale = (global::System.Double)1;
		/// <summary>
		/// Settings starts null, so code reading Settings.Entries must check for null first.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::Configuration2.ConfigSection settings = (global::Configuration2.ConfigSection)null;
		public MeasuredItem() {
		}
	} // MeasuredItem

	/// <summary>
	/// Series of double values with a title, a weight and an optional ConfigSection, laid out like
	/// MeasuredItem. Weight starts at 1, Title starts from StringTable.GetEmptyText() and Config
	/// starts null.
	/// </summary>
	public class SeriesItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.Collections.Generic.List<global::System.Double> Values { get { return values; } set { values = value; } }
		public virtual global::System.String Title { get { return title; } set { title = value; } }
		public virtual global::System.Double Weight { get { return weight; } set { weight = value; } }
		public virtual global::Configuration2.ConfigSection Config { get { return config; } set { config = value; } }
		/// <summary>
		/// Values starts as an empty list, so Add works on a fresh instance without setup.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<global::System.Double> values = new global::System.Collections.Generic.List<global::System.Double>();
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String title = global::App.Strings.StringTable.GetEmptyText();
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Double weight = (global::System.Double)1;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::Configuration2.ConfigSection config = (global::Configuration2.ConfigSection)null;
		public SeriesItem() {
		}
	} // SeriesItem

	/// <summary>
	/// Pairs an untyped Payload and a Tag, both null initially, with a list of ValueBox children.
	/// </summary>
	public class NestedItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Object payload;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String tag;
		public virtual global::System.Object Payload { get { return payload; } set { payload = value; } }
		public virtual global::System.Collections.Generic.List<ValueBox> Children { get { return children; } set { children = value; } }
		public virtual global::System.String Tag { get { return tag; } set { tag = value; } }
		/// <summary>
		/// Children starts empty rather than null.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<ValueBox> children = new global::System.Collections.Generic.List<ValueBox>();
		public NestedItem() {
		}
	} // NestedItem

	/// <summary>
	/// Extends TextItem, inheriting Key and Text, and adds an array of paths.
	/// </summary>
	public class PathItem: TextItem, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.String[] Paths { get { return paths; } set { paths = value; } }
		/// <summary>
		/// Paths starts null, unlike the list fields elsewhere here, so a fresh PathItem has no
		/// array to index or enumerate.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String[] paths = (global::System.String[])null;
		public PathItem() {
		}
	} // PathItem

	/// <summary>
	/// Extends TextListItem, inheriting Header and Lines, and adds a Files array that also starts
	/// null.
	/// </summary>
	public class FileItem: TextListItem, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.String[] Files { get { return files; } set { files = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String[] files = (global::System.String[])null;
		public FileItem() {
		}
	} // FileItem

	/// <summary>
	/// Adds no members to TextItem; it differs only in being a distinct type.
	/// </summary>
	public class BasicItem: TextItem, IFamilyInfo, ControlModel, Core.IDescribable {
		public BasicItem() {
		}
	} // BasicItem

	/// <summary>
	/// Adds no members to TextListItem; it differs only in being a distinct type.
	/// </summary>
	public class BasicListItem: TextListItem, IFamilyInfo, ControlModel, Core.IDescribable {
		public BasicListItem() {
		}
	} // BasicListItem

	/// <summary>
	/// Pairs an integer Index, starting at 0, with a Caption initialized from
	/// StringTable.GetEmptyText().
	/// </summary>
	public class IndexedItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.Int32 Index { get { return index; } set { index = value; } }
		public virtual global::System.String Caption { get { return caption; } set { caption = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 index = 0;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String caption = global::App.Strings.StringTable.GetEmptyText();
		public IndexedItem() {
		}
	} // IndexedItem

	/// <summary>
	/// Holds a list of integers, starting empty, with a Description initialized from
	/// StringTable.GetEmptyText().
	/// </summary>
	public class IntListItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		public virtual global::System.Collections.Generic.List<global::System.Int32> Numbers { get { return numbers; } set { numbers = value; } }
		public virtual global::System.String Description { get { return description; } set { description = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<global::System.Int32> numbers = new global::System.Collections.Generic.List<global::System.Int32>();
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String description = global::App.Strings.StringTable.GetEmptyText();
		public IntListItem() {
		}
	} // IntListItem

	/// <summary>
	/// A Key and Text string pair, both null on a fresh instance. PathItem and BasicItem build on
	/// it.
	/// </summary>
	public class TextItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String text;
		public virtual global::System.String Key { get { return key; } set { key = value; } }
		public virtual global::System.String Text { get { return text; } set { text = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String key = (global::System.String)null;
		public TextItem() {
		}
	} // TextItem

	/// <summary>
	/// A header with a list of lines: Header starts null and Lines starts as an empty list.
	/// FileItem and BasicListItem build on it.
	/// </summary>
	public class TextListItem: Core.RecordBase, IFamilyInfo, ControlModel, Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String header;
		public virtual global::System.Collections.Generic.List<global::System.String> Lines { get { return lines; } set { lines = value; } }
		public virtual global::System.String Header { get { return header; } set { header = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<global::System.String> lines = new global::System.Collections.Generic.List<global::System.String>();
		public TextListItem() {
		}
	} // TextListItem

	/// <summary>
	/// Unlike the other family records, it derives from Analytics2.NamedNode&lt;T&gt; rather than
	/// Core.RecordBase, and it keeps a typed list of entries that starts empty.
	/// </summary>
	public class TypedItem<T>: global::Analytics2.NamedNode<T>, IFamilyInfo, ControlModel, Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String summary;
		public virtual global::System.Collections.Generic.List<T> Entries { get { return entries; } set { entries = value; } }
		public virtual global::System.String Summary { get { return summary; } set { summary = value; } }
		/// <summary>
		/// FamilyName has no field of its own; it reads and writes the inherited Name instead.
		/// </summary>
		public virtual global::System.String FamilyName { get { return Name; } set { Name = value; } }
		/// <summary>
		/// TypeName is an auto-property with no initializer, so it starts null.
		/// </summary>
		public virtual global::System.String TypeName { get; set; }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<T> entries = new global::System.Collections.Generic.List<T>();
		public TypedItem() {
		}
	} // TypedItem

	/// <summary>
	/// Window sizing settings. It does not derive from Core.RecordBase, and its defaults are
	/// assigned in the constructor instead of in field initializers.
	/// </summary>
	public class WindowLayout: Core.IDescribable {
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 borderWidth;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 borderHeight;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 buttonWidth;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 buttonHeight;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 itemLimit;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 itemSpacing;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 maxWidth;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 maxHeight;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 screenWidthLimit;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Int32 screenHeightLimit;
		public virtual global::System.Int32 BorderWidth { get { return borderWidth; } set { borderWidth = value; } }
		public virtual global::System.Int32 BorderHeight { get { return borderHeight; } set { borderHeight = value; } }
		public virtual global::System.Int32 ButtonWidth { get { return buttonWidth; } set { buttonWidth = value; } }
		public virtual global::System.Int32 ButtonHeight { get { return buttonHeight; } set { buttonHeight = value; } }
		public virtual global::System.Int32 ItemLimit { get { return itemLimit; } set { itemLimit = value; } }
		public virtual global::System.Int32 ItemSpacing { get { return itemSpacing; } set { itemSpacing = value; } }
		public virtual global::System.Int32 MaxWidth { get { return maxWidth; } set { maxWidth = value; } }
		public virtual global::System.Int32 MaxHeight { get { return maxHeight; } set { maxHeight = value; } }
		public virtual global::System.Int32 ScreenWidthLimit { get { return screenWidthLimit; } set { screenWidthLimit = value; } }
		public virtual global::System.Int32 ScreenHeightLimit { get { return screenHeightLimit; } set { screenHeightLimit = value; } }
		public WindowLayout() {
			// Fixed defaults: border 10 by 10, button 10 by 5, ItemLimit 100, ItemSpacing 23, and
			// a maximum of 250 by 250.
			borderWidth = 10;
			borderHeight = 10;
			buttonWidth = 10;
			buttonHeight = 5;
			itemLimit = 100;
			itemSpacing = 23;
			maxWidth = 250;
			maxHeight = 250;
			// Screen limits take the smallest working area across all screens, scaled and
			// truncated to int. Example: working widths of 1920 and 1280 give a minimum of 1280,
			// and 1280 × 0.8 is 1024. Heights of 1040 and 1024 give 1024, and 1024 × 0.9 is 921.6,
			// stored as 921. Each new instance reads the screens again, so the limits follow the
			// screen setup at construction time.
			screenWidthLimit = (global::System.Int32)(global::System.Windows.Forms.Screen.AllScreens.Select(screen => screen.WorkingArea.Width).Min() * 0.8);
			screenHeightLimit = (global::System.Int32)(global::System.Windows.Forms.Screen.AllScreens.Select(screen => screen.WorkingArea.Height).Min() * 0.9);
		}
	} // WindowLayout
} // Families
namespace Configuration2 {
	using System = global::System;

	/// <summary>
	/// A named group of ConfigEntry records with a list of string tags. Entries and Tags start
	/// empty, and Name starts from StringTable.GetEmptyText().
	/// </summary>
	public class ConfigSection: Core.IDescribable {
		public virtual global::System.Collections.Generic.List<global::Configuration2.ConfigEntry> Entries { get { return entries; } set { entries = value; } }
		public virtual global::System.String Name { get { return name; } set { name = value; } }
		public virtual global::System.Collections.Generic.List<global::System.String> Tags { get { return tags; } set { tags = value; } }
		public virtual global::System.Boolean IsVisible { get { return isVisible; } set { isVisible = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<global::Configuration2.ConfigEntry> entries = new global::System.Collections.Generic.List<global::Configuration2.ConfigEntry>();
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String name = global::App.Strings.StringTable.GetEmptyText();
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Collections.Generic.List<global::System.String> tags = new global::System.Collections.Generic.List<global::System.String>();
		/// <summary>
		/// IsVisible defaults to true, so a new section counts as visible until it is set
		/// otherwise.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Boolean isVisible = true;
		public ConfigSection() {
		}
	} // ConfigSection

	/// <summary>
	/// One entry in a ConfigSection: a scale starting at 1, a ConnectionKind starting at Value0,
	/// and a label initialized from StringTable.GetEmptyText().
	/// </summary>
	public class ConfigEntry: Core.RecordBase {
		public virtual global::System.Double Scale { get { return scale; } set { scale = value; } }
		public virtual global::Configuration2.ConnectionKind Kind { get { return kind; } set { kind = value; } }
		public virtual global::System.String Label { get { return label; } set { label = value; } }
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.Double scale = (global::System.Double)1;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::Configuration2.ConnectionKind kind = global::Configuration2.ConnectionKind.Value0;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private global::System.String label = global::App.Strings.StringTable.GetEmptyText();
		public ConfigEntry() {
		}
	} // ConfigEntry
} // Configuration2
