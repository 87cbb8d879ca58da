/*
 * A concrete row editor whose rows are select-all text boxes, each with its Text bound to its
 * row's item. The editor's own Tag decides both the name shown in validation messages and the Tag
 * object set on each new text box. IntListItem and SeriesItem each get their own form, and any
 * other Tag gets the base one.
 */
namespace App.FormHelpers
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.CSharp.RuntimeBinder;
    using App.Strings;
    using Families;
    using binding = System.Windows.Data.Binding;
    using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

    public class TextRowEditor : ItemEditorBase
    {

        /// <summary>
        /// BindControlToRow appends this suffix to the row-indexed binding path only when it is not
        /// blank.
        /// </summary>
        private Dictionary<DependencyProperty, string> propertyBindings = new Dictionary<DependencyProperty, string>() { { TextBox.TextProperty, StringTable.GetEmptyText() } };
        

        public override string GetName()
        {
            if (this.Tag is IntListItem)
                return $"{StringTable.aWN()}{base.Name}{StringTable.CachedString658()}";
            return this.Tag is SeriesItem ? $"{StringTable.aWN()}{base.Name}{StringTable.CachedString656()}" : $"{StringTable.aWN()}{base.Name}{StringTable.aWn()}";
        }

        protected override Control CreateEditorControl(object item)
        {
            SelectAllTextBox editor = new SelectAllTextBox();        
            if (this.Tag is IntListItem)
                editor.Tag = new IndexedItem();
            else if (this.Tag is SeriesItem tag)
            {
                // The row's MeasuredItem carries the parent SeriesItem's Weight and Config, so
                // every text box in a series editor holds them.
                editor.Tag = new MeasuredItem()
                {
                    Scale = tag.Weight,
                    Settings = tag.Config
                };
            }
            Control control = editor;
            return control;
        }

        protected override Dictionary<DependencyProperty, string> PropertyBindings => this.propertyBindings;
    }
}
