/*
 * Declares the settings data model as classes with virtual auto-properties and empty constructors,
 * most of them marked FormItem, ItemModel and IValued. Each class holds one kind of value: a
 * toggle, a single or multiple measurement with unit and scale, an option choice, path or string
 * lists, an index, an integer list, or a generic choice tree. Several reuse TextPair or
 * StringListSetting as a base. Lists are created empty at construction, while arrays and object
 * values start null. WindowLayoutDefaults carries spacing and size limits, two of which are read
 * from the connected screens on construction.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using App.Core;
using Contouring.Text;
using Indexing;
using PageLayouts;

namespace SettingsModels
{
    public class OptionValue : EntityBase
    {
        public virtual object Value { get; set; }

        public OptionValue()
        {
        }
    }

    public class ToggleSetting : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual bool Enabled { get; set; }

        public virtual string Label { get; set; }

        public ToggleSetting()
        {
        }
    }

    public class SettingGroup : EntityBase
    {
        public virtual List<FormItem> Items { get; set; } = new List<FormItem>();

        public SettingGroup()
        {
        }
    }

    public class MeasurementSetting : EntityBase, FormItem, ItemModel, IValued
    {
        /// <summary>
        /// Starts as NaN rather than 0, so any comparison with it is false until a value is
        /// assigned.
        /// </summary>
        public virtual double Value { get; set; } = double.NaN;

        public virtual string Unit { get; set; } = StringTable.GetString1();

        public virtual double Scale { get; set; } = 1d;

        /// <summary>
        /// Starts null; no PageSettings instance is created here.
        /// </summary>
        public virtual PageSettings Layout { get; set; }

        public MeasurementSetting()
        {
        }
    }

    public class MultiMeasurementSetting : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual List<double> Values { get; set; } = new List<double>();

        public virtual string Unit { get; set; } = StringTable.GetString1();

        public virtual double Scale { get; set; } = 1d;

        public virtual PageSettings Layout { get; set; }

        public MultiMeasurementSetting()
        {
        }
    }

    public class OptionSetting : EntityBase, FormItem, ItemModel, IValued
    {
        /// <summary>
        /// Typed as object, like OptionValue.Value, and not tied to the Options list by any code
        /// here.
        /// </summary>
        public virtual object Selected { get; set; }

        public virtual List<OptionValue> Options { get; set; } = new List<OptionValue>();

        public virtual string Name5 { get; set; }

        public OptionSetting()
        {
        }
    }

    /// <summary>
    /// Inherits First and Second from TextPair and adds a Paths array that starts null.
    /// </summary>
    public class PathListSetting : TextPair, FormItem, ItemModel, IValued
    {
        public virtual string[] Paths { get; set; }

        public PathListSetting()
        {
        }
    }

    /// <summary>
    /// Keeps both the inherited Entries list and its own Values array, which starts null; nothing
    /// here keeps the two in step.
    /// </summary>
    public class ArrayStringSetting : StringListSetting, FormItem, ItemModel, IValued
    {
        public virtual string[] Values { get; set; }

        public ArrayStringSetting()
        {
        }
    }

    /// <summary>
    /// Adds no members and differs from TextPair only in type.
    /// </summary>
    public class LabelledPair : TextPair, FormItem, ItemModel, IValued
    {
        public LabelledPair()
        {
        }
    }

    /// <summary>
    /// Adds no members and differs from StringListSetting only in type.
    /// </summary>
    public class ExtendedStringList : StringListSetting, FormItem, ItemModel, IValued
    {
        public ExtendedStringList()
        {
        }
    }

    public class NamedIndex : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual int Index { get; set; }

        public virtual string Title { get; set; } = StringTable.GetString1();

        public NamedIndex()
        {
        }
    }

    public class IntListSetting : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual List<int> Numbers { get; set; } = new List<int>();

        public virtual string Caption { get; set; } = StringTable.GetString1();

        public IntListSetting()
        {
        }
    }

    public class TextPair : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual string First { get; set; }

        public virtual string Second { get; set; }

        public TextPair()
        {
        }
    }

    public class StringListSetting : EntityBase, FormItem, ItemModel, IValued
    {
        public virtual List<string> Entries { get; set; } = new List<string>();

        public virtual string Heading { get; set; }

        public StringListSetting()
        {
        }
    }

    /// <summary>
    /// Generic over the choice type and built on TreeNode&lt;T&gt;; Choices starts as an empty
    /// list.
    /// </summary>
    public class ChoiceList<T> : TreeNode<T>, FormItem, ItemModel, IValued
    {
        public virtual List<T> Choices { get; set; } = new List<T>();

        public virtual string Description { get; set; }

        public ChoiceList()
        {
        }
    }

    public class WindowLayoutDefaults : IValued
    {
        public virtual int RowSpacing { get; set; } = 10;

        public virtual int ColumnSpacing { get; set; } = 10;

        public virtual int LabelSpacing { get; set; } = 10;

        public virtual int IndentWidth { get; set; } = 5;

        public virtual int MinimumWidth { get; set; } = 100;

        public virtual int MinimumHeight { get; set; } = 23;

        public virtual int MaximumWidth { get; set; } = 250;

        public virtual int MaximumHeight { get; set; } = 250;

        /// <summary>
        /// Computed once per instance from the narrowest working area across all screens, then
        /// truncated by the int cast; for example, a smallest width of 1920 pixels gives 1536.
        /// </summary>
        public virtual int ScreenWidthLimit { get; set; } =
            (int)(Screen.AllScreens.Select(screen => screen.WorkingArea.Width).Min() * 0.8);

        /// <summary>
        /// Uses the lowest working-area height at 90 percent; for example, a height of 1040 pixels
        /// gives 936.
        /// </summary>
        public virtual int ScreenHeightLimit { get; set; } =
            (int)(Screen.AllScreens.Select(screen => screen.WorkingArea.Height).Min() * 0.9);

        public WindowLayoutDefaults()
        {
        }
    }
}
