using System;
using System.Windows.Forms;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Contouring.Text;
using Resources2;
using App.Models2;
using App.Dependencies;
using App.Core;
using App.FileLookup;
using App.Menus;
using App.Reflection;
using Diagnostics2;
using Ui.Binding;




namespace MenuPlugins
{
    /// <summary>
    /// A block to select a value from a file-based lookup
    /// </summary>
    public partial class FileSetting
      : FileSettingBase
    {
        public FileSetting()
          : base()
        {
            image = Icons.FileSettingIcon;
            id = new System.Guid(StringTable.FileSettingId());
            category = StringTable.SettingsCategory();
            name = StringTable.FileSettingName();
            description = StringTable.FileSettingDescription();
            // The block binds only to the descriptors registered for its own element type.
            BindSource(PluginManager.Descriptors.Where(i => i.ElementType == typeof(FileSetting)));
            Parameters = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(int), Mode = DescriptorKind.Input, Name = StringTable.IndexInputName(), Label = StringTable.FileSettingIndexLabel() } };
            Outputs = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(IValued), Mode = DescriptorKind.Output, Name = StringTable.FileSettingOutputName(), Label = StringTable.FileSettingOutputLabel() } };
        }
        /// <summary>
        /// Update the available items after loading
        /// </summary>
        protected override void LoadItems()
        {
            // With no path there is nothing to load, so Items, Name and Description keep their
            // previous values.
            if (FilePath != null)
            {
                Items = PathIndex.GetItemsFor(FilePath).ToList();
                // The display name is the last backslash-separated segment of the path. For
                // example, "C:\data\walls.csv" becomes "walls.csv".
                Name = FilePath.Split('\\').Last();
                Description = PathIndex.BuildReport(FilePath);
                // Overload resolution happens at run time, so a Windows Forms drop-down or a WPF
                // context menu gets the link, and any other menu object falls to the empty object
                // overload.
                if (menu != null) AddLinkItem((dynamic)menu);
            }
        }
        /// <summary>
        /// Lists the display values of the available items.
        /// </summary>
        public override List<string> GetDisplayValues() =>
            Items.Cast<IResettable>().Select(i => i.DisplayName).ToList();
        /// <summary>
        /// Add the navigation link to the menu on change of input
        /// </summary>
        public override void ForwardValue(object i)
        {
            base.ForwardValue(i);
            menu = i;
            // The menu is kept so that LoadItems can add the link later, once FilePath is known.
            // The base call runs first so its handling of the input is not skipped.
            AddLinkItem((dynamic)i);
        }
        /// <summary>
        /// Conform variables to intended model
        /// </summary>
        protected override void SplitSerializedLists(EntityRecord i, out object j, out List<FieldDescriptor> k, out List<FieldDescriptor> l)
        {
            base.SplitSerializedLists(i, out j, out k, out l);
            // A stored string is resolved through PathIndex.ResolveName before use, so FilePath is
            // read from the resolved value. Other kinds of stored value pass through unchanged.
            if (j is string) j = PathIndex.ResolveName(j as string, StringTable.GetString1());
        }
        /// <summary>
        /// Add navigation link to the menu of this block
        /// </summary>
        /// <param name="i">The menu to extend</param>
        private void AddLinkItem(System.Windows.Forms.ToolStripDropDown i)
        {
            // The check by item name keeps the link from being added twice when both LoadItems and
            // ForwardValue reach the same menu.
            if (FilePath != null && !i.Items.ContainsKey(StringTable.LinkItemName()))
            {
                // Only the Url of the first candidate is used. A null or empty candidate list or a
                // null first entry gives a null Url, and then no link is added.
                var j = PathIndex.GetCandidates(FilePath)?.FirstOrDefault()?.Url;
                if (!string.IsNullOrWhiteSpace(j))
                {
                    var k = new ToolStripLabel(StringTable.LinkLabelText());
                    k.Name = StringTable.LinkItemName();
                    k.IsLink = true;
                    // The lambda captures this Url, so the link keeps opening the address found
                    // here even if FilePath changes later.
                    k.Click += (l, m) => System.Diagnostics.Process.Start(j);
                    i.Items.Add(k);
                }
            }
        }
        /// <summary>
        /// Add navigation link to the menu of this block
        /// </summary>
        /// <param name="i">The menu to extend</param>
        private void AddLinkItem(System.Windows.Controls.ContextMenu i)
        {
            // The same rules apply as in the ToolStripDropDown overload. Duplicates are found by
            // scanning the existing MenuItem names.
            if (FilePath != null)
                if (!i.Items.SourceCollection.OfType<System.Windows.Controls.MenuItem>().Any(j => j.Name == StringTable.LinkItemName()))
                {
                    var j = PathIndex.GetCandidates(FilePath)?.FirstOrDefault()?.Url;
                    if (!string.IsNullOrWhiteSpace(j))
                    {
                        var k = new System.Windows.Controls.MenuItem();
                        k.Header = StringTable.LinkMenuHeader();
                        k.Name = StringTable.LinkItemName();
                        k.Click += (l, m) => System.Diagnostics.Process.Start(j);
                        i.Items.Add(k);
                    }
                }
        }
        /// <summary>
        /// This is the fallback for the dynamic calls above when the menu is neither a
        /// ToolStripDropDown nor a ContextMenu. It does nothing.
        /// </summary>
        private void AddLinkItem(object i) { }
        // overridden property values
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return this.image; }
            protected set { this.image = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        /// <summary>
        /// Descriptive name used to be identify the node type.
        /// </summary>
        public override string Name
        {
            get { return name; }
            protected set { name = value; }
        }
        /// <summary>
        /// Details about this node to be displayed in library browsers.
        /// </summary>
        public override string Description
        {
            get { return description; }
            protected set { description = value; }
        }
        /// <summary>
        /// Gets or sets the path of the lookup file.
        /// </summary>
        public string FilePath
        {
            // FilePath is a typed view of Target. It reads as null whenever Target holds something
            // other than a string.
            get { return Target as string; }
            protected set { Target = value; }
        }
        // variables
        private Guid id;
        private string category;
        private string name;
        private string description;
        private object menu;
    }
    /// <summary>
    /// A block to compile multiple objects into a dictionary
    /// </summary>
    public partial class DictionarySetting
      : ComponentBase
    {
        /// <summary>
        /// Get a dictionary
        /// </summary>
        public static System.Collections.IDictionary CreateDictionary(List<object> i, List<object> j, Type k = null, Type l = null)
        {
            // A dictionary is built only when there is at least one key and the value list has the
            // same length. Otherwise an empty Dictionary<string, object> is returned, with no
            // error for the mismatch.
            if (i.Count > 0 && j.Count == i.Count)
            {
                // When no types are given, the key and value types come from the first element of
                // each list. A later element of another type makes Add throw.
                if (k == null) k = i.First().GetType();
                if (l == null) l = j.First().GetType();
                // For example, keys [1, 2] and values ["a", "b"] with no types given produce a
                // Dictionary<int, string> with 1→"a" and 2→"b".
                System.Collections.IDictionary m = (System.Collections.IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(k, l));
                // Pairs are matched by index. A repeated key makes Add throw an ArgumentException.
                for(int n = 0; n < i.Count; n++)
                    m.Add(i[n], j[n]);
                return m;
            }
            else return new Dictionary<string, object>();
        }
        // overridden property values
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return this.image; }
            protected set { this.image = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        // variables
        private Guid id;
        private string category;
    }
    /// <summary>
    /// A block to select a value of a System.Enum type
    /// </summary>
    public partial class EnumTypeSetting
      : FileSettingBase
    {
        /// <summary>
        /// Create a new enum type block.
        /// </summary>
        public EnumTypeSetting()
          : base()
        {
            settingImage = Icons.EnumSettingIcon;
            id = new System.Guid(StringTable.EnumSettingId());
            category = StringTable.SettingsCategory();
            name = StringTable.EnumSettingName();
            description = StringTable.EnumSettingDescription();
            BindSource(PluginManager.Descriptors.Where(i => i.ElementType == typeof(EnumTypeSetting)));
            Parameters = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(int), Mode = DescriptorKind.Input, Name = StringTable.IndexInputName(), Label = StringTable.EnumSettingIndexLabel() } };
            Outputs = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(System.Enum), Mode = DescriptorKind.Output, Name = StringTable.EnumSettingOutputName(), Label = StringTable.EnumSettingOutputLabel() } };
        }
        /// <summary>
        /// Update the associated System.Type after loading
        /// </summary>
        protected override void LoadItems()
        {
            // The type test also fails for null, so nothing loads until an enum type is set.
            if (EnumType is System.Type)
            {
                // Items hold the boxed enum values in the order Enum.GetValues returns them, so an
                // index input selects by that position.
                Items = Enum.GetValues(EnumType).Cast<object>().ToList();
                Name = (EnumType).Name;
                Description = ObjectConverter.GetDescription(EnumType);
            }
        }
        /// <summary>
        /// Provide the list of valid values for this type
        /// </summary>
        /// <returns>List of possible values of this enum type</returns>
        public override List<string> GetDisplayValues()
        {
            // Returns an empty list when no type is set, so callers never get null.
            if (EnumType is Type)
                return Enum.GetValues(EnumType).OfType<Enum>().Select(i => EnumFormatter.Format(i, false)).ToList();
            else return new List<string>();
        }
        // overridden property values
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return settingImage; }
            protected set { settingImage = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        /// <summary>
        /// Descriptive name used to be identify the node type.
        /// </summary>
        public override string Name
        {
            get { return name; }
            protected set { name = value;}
        }
        /// <summary>
        /// Details about this node to be displayed in library browsers.
        /// </summary>
        public override string Description
        {
            get { return description; }
            protected set { description = value; }
        }
        /// <summary>
        /// Gets or sets the enum type whose values are offered.
        /// </summary>
        public System.Type EnumType
        {
            // EnumType is a typed view of Target. It is null when Target is not a Type.
            get { return Target as Type; }
            protected set { Target = value; }
        }
        // variables
        private System.Guid id;
        private string category;
        private string name;
        private string description;
    }
    /// <summary>
    /// A block bound to the item descriptors of its type
    /// </summary>
    public partial class ItemSetting
      : ComponentBase
    {
        /// <summary>
        /// Set construction flags.
        /// </summary>
        public ItemSetting()
        {
            image = Icons.ItemSettingIcon;
            id = new System.Guid(StringTable.ItemSettingId());
            name = StringTable.GetString103();
            category = StringTable.SettingsCategory();
            description = StringTable.ItemSettingDescription();
            // ItemSetting sets no Parameters or Outputs here. It only fills its metadata and binds
            // to its descriptors.
            BindSource(PluginManager.Descriptors.Where(i => i.ElementType == typeof(ItemSetting)));
        }
        // overridden property values
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return image; }
            protected set { image = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// Descriptive name used to identify the node type.
        /// </summary>
        public override string Name
        {
            get { return name; }
            protected set { name = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        /// <summary>
        /// Details about this node to be displayed in library browsers.
        /// </summary>
        public override string Description
        {
            get { return description; }
            protected set { description = value; }
        }
        /// <summary>
        /// Specify if the block is enabled
        /// </summary>
        public override bool IsEnabled
        {
            // IsEnabled is read from a field that this class never assigns, so it stays false
            // unless the protected setter is used.
            get { return enabled; }
            protected set { enabled = value; }
        }
        // variables
        private Guid id;
        private string name;
        private string category;
        private string description;
        private bool enabled;
    }
    /// <summary>
    /// A block to return a C# type
    /// </summary>
    public partial class TypeSetting
      : ComponentBase
    {
        public TypeSetting()
          : base()
        {
            image = Icons.TypeSettingIcon;
            id = new System.Guid(StringTable.TypeSettingId());
            category = StringTable.SettingsCategory();
            name = StringTable.TypeSettingName();
            description = StringTable.TypeSettingDescription();
            BindSource(PluginManager.Descriptors.Where(i => i.ElementType == typeof(TypeSetting)));
            Parameters = new List<FieldDescriptor>();
            Outputs = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(System.Type), Mode = DescriptorKind.Output, Name = StringTable.TypeOutputName(), Label = StringTable.TypeOutputLabel(), IsRequired = true } };
        }
        /// <summary>
        /// Returns the stored type
        /// </summary>
        /// <returns>the stored type, otherwise null</returns>
        public override object InvokeTarget(List<object> i) =>
            TargetType;
        /// <summary>
        /// Transmit state changes down the line
        /// </summary>
        public override void ForwardValue(object i)
        {
            // The call is dispatched dynamically on the run-time type of the value. Nothing is
            // forwarded while inputSource is null.
            if(inputSource != null)
                inputSource.Attach((dynamic)i);
        }
        public override void SetTarget(object i, bool j = true, bool k = true)
        {
            // k controls whether method is also replaced. j controls whether listeners are told of
            // the change.
            if(k) method = i;
            // The value must be a Type or null. The as cast gives null for anything else, but the
            // direct cast on the next line throws InvalidCastException for a non-Type value.
            Target = i as Type;
            Description = ObjectConverter.GetDescription((Type)i);
            // The report carries the Name and the freshly updated Description, so the description
            // must be set before raising.
            if (j) RaiseResultChanged(new ReportDefinition
            { Root = ChangeKind.Updated, Header = new ReportHeader { Name = Name, Subtitle = Description } });
        }
        /// <summary>
        /// Type to register
        /// </summary>
        public Type TargetType
        {
            // TargetType is a typed view of Target. It is null when Target is not a Type.
            get { return Target as Type; }
            protected set { Target = value; }
        }
        // overridden property values
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return image; }
            protected set { image = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        /// <summary>
        /// Descriptive name used to be identify the node type.
        /// </summary>
        public override string Name
        {
            get { return name; }
            protected set { name = value; }
        }
        /// <summary>
        /// Details about this node to be displayed in library browsers.
        /// </summary>
        public override string Description
        {
            get { return description; }
            protected set { description = value; }
        }
        // variables
        private System.Guid id;
        private string category;
        private string name;
        private string description;
    }
    /// <summary>
    /// A block holding a boolean value
    /// </summary>
    public partial class BoolSetting
      : ComponentBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BoolSetting()
          : base()
        {
            image = Icons.BoolSettingIcon;
            id = new System.Guid(StringTable.BoolSettingId());
            category = StringTable.BoolSettingCategory();
            name = StringTable.GetString1();
            description = StringTable.GetString1();
            // IsChecked unboxes Target, so Target must always hold a bool. Setting false here
            // keeps the getter from failing on a null Target before any value is assigned.
            IsChecked = false;
            // The output descriptor copies Name and Description as they are at this point, so they
            // must be set above first. Later changes to them are not reflected in it.
            Outputs = new List<FieldDescriptor>
            { new FieldDescriptor { TargetType = typeof(bool), Mode = DescriptorKind.Output, Name = Name, Label = Description, IsRequired = true } };
        }
        /// <summary>
        /// Returns the boolean value
        /// </summary>
        /// <returns>the boolean value of this block</returns>
        public override object InvokeTarget(List<object> i) =>
            IsChecked;
        /// <summary>
        /// The image to use for this node type.
        /// </summary>
        public override System.Drawing.Bitmap Icon
        {
            get { return image; }
            protected set { image = value; }
        }
        /// <summary>
        /// The unique identifier for this node type.
        /// </summary>
        public override Guid Id
        {
            get { return id; }
            protected set { id = value; }
        }
        /// <summary>
        /// How this node should be categorized in library browsers.
        /// </summary>
        public override string Category
        {
            get { return category; }
            protected set { category = value; }
        }
        /// <summary>
        /// Descriptive name used to identify the node type.
        /// </summary>
        public override string Name
        {
            get { return name; }
            protected set { name = value; }
        }
        /// <summary>
        /// Details about this node to be displayed in library browsers.
        /// </summary>
        public override string Description
        {
            get { return description; }
            protected set { description = value; }
        }
        /// <summary>
        /// The boolean value of this block
        /// </summary>
        public bool IsChecked
        {
            // The unbox throws if Target is null or holds anything other than a bool.
            get { return (System.Boolean)Target; }
            protected set { Target = value; }
        }
        // variables
        private System.Guid id;
        private string category;
        private string name;
        private string description;
    }
}
