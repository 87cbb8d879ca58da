/*
 * Extension methods read and check the inputs of a DialogWindow whose Content is a Grid.
 * ReadFormValues and ValidateForm walk the Grid's direct children and hand each Control to
 * ReadControlValue or ValidateControl, which pick a per-type method through a type switch. For a
 * TextBox, the object in Tag decides both how the text is converted and how it is checked, so
 * validating first keeps reads from silently turning bad text into defaults. Other helpers find a
 * column header in the visual tree, collect checked leaf items and load styles from resource
 * dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using App.Controls;
using App.Strings;
using AssemblyHooks;
using Configuration2;
using Families;
using Helpers;

namespace App.FormHelpers
{
    public static class FormValueHelpers
    {
        /// <summary>
        /// Find column header for given datagrid column 
        /// </summary>
        /// <param name="dataGridColumn"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static DataGridColumnHeader FindColumnHeader(this DataGridColumn dataGridColumn, DependencyObject parent)
        {
            // Depth-first search that descends into each child before trying its next sibling, so
            // the first match in that order is returned; null means no header for this column
            // exists under parent.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (child is DataGridColumnHeader header && header.Column == dataGridColumn)
                    return header;
                else
                {
                    header = FindColumnHeader(dataGridColumn, child);
                    if (header != null)
                        return header;
                }
            }
            return null;
        }

        #region Extract value
        /// <summary>
        /// Extract value from WidgetBase
        /// </summary>
        /// <param name="view"></param>
        /// <returns>Return a dictionay list.

        /// Key = Wiget name
        /// Value = Value in control</returns>
        public static Dictionary<string, object> ReadFormValues(this DialogWindow view)
        {
            // Returns null rather than an empty dictionary when Content is not a Grid. Only direct
            // children are read, so controls inside nested panels are not included.
            if (view.Content is not Grid grid) return null;

            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (var item in grid.Children)
            {

                Control ctrl = item as Control;
                // The exact-type check skips plain Buttons only; controls derived from Button
                // still get an entry.
                if (ctrl == null || ctrl.GetType() == typeof(Button)) continue;
              

                // Dictionary.Add throws ArgumentException if two controls share the same Name.
                // Controls of unmatched types are still added, with a null value.
                dict.Add(ctrl.Name, ctrl.ReadControlValue());
            }
            return dict;
        }

        /// <summary>
        /// Extract value from Cotroll type
        /// </summary>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static object ReadControlValue(this Control ctrl)
        {
            // The first matching arm wins, so a TextBox that also implements ICommandHandler is
            // read as a TextBox.
            return ctrl switch
            {
                CheckBox cb => cb.ReadCheckBoxValue(),
                TextBox tb => tb.ReadTextBoxValue(),
                ICommandHandler Wb => Wb.ReadWrapperValue(),
                ComboBox cbo => cbo.ReadComboBoxValue(),
                PathButtonBase wfc => wfc.ReadPropertyValue(),
                SearchView wce => wce.ReadListItems(),
                _ => null,
            };
        }


        public static bool ReadCheckBoxValue(this CheckBox cb)
        {
            // A three-state box left indeterminate has IsChecked null, and .Value then throws
            // InvalidOperationException.
            return cb.IsChecked.Value;
        }

        public static object ReadTextBoxValue(this TextBox tb)
        {
            // A MeasuredItem Tag converts the text with its Scale and Settings. An IndexedItem Tag
            // parses it as an int. Any other Tag returns the raw text.
            if (tb.Tag is MeasuredItem)
            {
                var converter = (MeasuredItem)tb.Tag;
                return VisualTreeHelper2.ToNumeric(tb.Text, converter.Scale, converter.Settings);
            }
            else if (tb.Tag is IndexedItem)
            {
                // TryParse leaves result at 0 on failure, so text such as "abc" reads as 0.
                int.TryParse(tb.Text, out int result);
                return result;
            }
            return tb.Text;
        }
        public static object ReadWrapperValue(this ICommandHandler tb)
        {
            return tb.Execute();
        }
        public static object ReadComboBoxValue(this ComboBox tb)
        {
            // Null when nothing is selected or the selected item is not a ValueBox.
            return (tb.SelectedItem as ValueBox)?.Value;
        }
        /// <summary>
        /// Extract collection from DataGrid UI
        /// </summary>
        /// <param name="tb">Search view (its Tag property must hold the item type)</param>
        public static IEnumerable ReadListItems(this SearchView tb)
        {
            // Check Tag is specify Type
            Type cls = tb.Tag as Type;
            if (cls == null) return null;

            // Builds a List<T> of the Tag type at run time, so Tag typeof(int) gives List<int>.
            // IList.Add throws ArgumentException for an item of another type.
            Type listtype = typeof(List<>).MakeGenericType(cls);
            IList obj = Activator.CreateInstance(listtype) as IList;

            //Extract Datacontext
            ItemSource vm = tb.DataContext as ItemSource;
            // DataContext must be an ItemSource; the list receives its leaf values in Items order.
            foreach (var item in vm.CollectLeafValues())
                obj.Add(item);

            return obj;
        }

        public static object ReadPropertyValue(this PathButtonBase tb)
        {
            return tb.PathText;
        }


        #endregion

        #region Validate

        /// <summary>
        /// Validate all controll
        /// </summary>
        /// <param name="view"></param>
        /// <param name="nonMessage"></param>
        /// <returns>True: all controll is Good
        /// False: the controll is not validated</returns>
        public static bool ValidateForm(this DialogWindow view, bool nonMessage = false)
        {

            // This message is shown whatever nonMessage is.
            if (view.Content is not Grid grid)
            {
                MessageBox.Show(StringTable.CachedString653(), StringTable.CachedString654());
                return false;
            }

            // Stops at the first control that fails, so at most one message box appears per call.
            foreach (var item in grid.Children)
            {
                Control ctrl = item as Control;

                if (ctrl != null && !ctrl.ValidateControl(nonMessage))
                    return false;
            }

            return true;
        }


        public static bool ValidateControl(this Control ctrl, bool nonMessage = false)
        {
            // Control types without an arm always pass.
            return ctrl switch
            {
                TextBox tb => tb.ValidateTextBox(nonMessage),
                ICommandHandler Wb => Wb.ValidateWrapper(nonMessage),
                _ => true,
            };
        }



        public static bool ValidateTextBox(this TextBox tb, bool nonMessage = false)
        {
            bool flag = true;

            if (tb.Tag is MeasuredItem)
            {
                var convertType = ((MeasuredItem)tb.Tag).Settings;
                // Uses the same Tag rules as ReadTextBoxValue, so text that passes here reads as a
                // number there.
                flag = tb.Text.IsValidValue(convertType);
                if (flag == false && nonMessage == false)
                    MessageBox.Show(StringTable.CachedString655() + tb.Name + StringTable.CachedString656(), StringTable.CachedString657());
            }
            else if (tb.Tag is IndexedItem)
            {
                int result;
                flag = int.TryParse(tb.Text, out result);
                if (flag == false && nonMessage == false)
                    MessageBox.Show(StringTable.CachedString655() + tb.Name + StringTable.CachedString658(), StringTable.CachedString657());
            }
            return flag;
        }

        public static bool ValidateWrapper(this ICommandHandler tb, bool nonMessage = false)
        {
            // nonMessage is passed through as the CanExecute parameter.
            return tb.CanExecute(nonMessage);
        }

        public static bool IsValidValue(this string text, ConfigSection settings)
        {
            // Null text fails before any parsing. Otherwise the text counts as valid when
            // ToNumeric at scale 1 yields a value.
            return text != null && VisualTreeHelper2.ToNumeric(text, 1d, settings).HasValue;
        }

        public static bool ValidateObject(this object obj, bool nonMessage = false)
        {
            // Returns true for any object, including null.
            return true;
        }
        #endregion

        public static List<object> CollectLeafValues(this ItemSource tb)
        {
            //Get checked, visible items without children
            List<object> returnValue = new List<object>();
            // Only entries listed directly in Items are checked, with no recursion into Children.
            foreach (var item in tb.Items)
            {
                // An item needs IsChecked true, ItemVisible true and no children. A checked,
                // visible parent with children is left out, while checked leaves listed in Items
                // are kept.
                if (item.IsChecked == true && item.ItemVisible == true && !item.Children.Any())
                    returnValue.Add(item.Item);
            }

            return returnValue;
        }
        public static Style LoadPrimaryStyle()
        {
            // A non-null static Style is returned as is. Otherwise the dictionary is loaded from a
            // relative URI, and the keyed entry becomes null if it is not a Style. Any exception
            // is logged and null is returned.
            if (Style != null) return Style;
            try
            {
                var uri = new Uri(StringTable.CachedString659(), UriKind.Relative);
                ResourceDictionary dic = new ResourceDictionary() { Source = uri };
                return dic[StringTable.CachedString660()] as Style;
            }
            catch (Exception error)
            {
                Logger.Write(StringTable.CachedString661() + $"{error.Message}");
                return null;
            }
        }
        static Style Style = null;
        public static Style LoadSecondaryStyle()
        {
            // Same steps as LoadPrimaryStyle, with its own URI, key and static field.
            if (Style02Value != null) return Style02Value;
            try
            {
                var uri = new Uri(StringTable.CachedString662(), UriKind.Relative);
                ResourceDictionary dic = new ResourceDictionary() { Source = uri };
                return dic[StringTable.CachedString663()] as Style;
            }
            catch (Exception error)
            {
                Logger.Write(StringTable.CachedString661() + $"{error.Message}");
                return null;
            }
        }
        static Style Style02Value = null;
    }
}
