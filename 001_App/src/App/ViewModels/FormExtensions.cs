/*
 * Reads and validates the values of the controls laid out on a ViewModelWindow. ToValueMap and
 * ValidateForm both walk the direct children of the window's Grid. Each child Control is sent by
 * its runtime type to GetControlValue or ValidateControl, and a nested ViewModelWindow recurses
 * into its own grid. A text box is read by its Tag: a Measurement2 tag means a number parsed by
 * WpfHelpers, an IntValueItem tag means an integer, and any other tag means raw text.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections;
using App.Controls;
using App.Features;
using App.Models;
using App.States;
using Diagnostics;
using Models2;
using Resources;

namespace App.ViewModels {

    /// <summary>
    /// Класс расширений контрольных элементов
    /// </summary>
    public static class FormExtensions {

        private static Style gridStyle;
        private static Style rowStyle;

        /// <summary>
        /// Поиск заголовка колонки в визуальном дереве
        /// </summary>
        public static DataGridColumnHeader FindColumnHeader(this DataGridColumn column, DependencyObject reference) {
            // Depth-first search that tests each child and then searches its subtree before the
            // next sibling. The first matching header in that order is returned, or null if none
            // matches.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(reference); i++) {
                DependencyObject child = VisualTreeHelper.GetChild(reference, i);
                DataGridColumnHeader returnValue = child as DataGridColumnHeader;
                if ((returnValue is not null) && returnValue.Column == column)
                    return returnValue;
                returnValue = FindColumnHeader(column, child);
                if (returnValue is not null)
                    return returnValue;
            }
            return null;
        }

        /// <summary>
        /// Получение словаря значений основного словаря со значениями control-элементов и их значений
        /// </summary>
        public static Dictionary<string, object> ToValueMap(this ViewModelWindow window) {
            // Only a Grid set directly as the window's Content is read; any other content yields
            // null, not an empty map.
            Grid mainGrid = window.Content as Grid;
            if (mainGrid == null) return null;

            Dictionary<string, object> resultValue = new Dictionary<string, object>();

            foreach (UIElement child in mainGrid.Children) {
                Control customParam = child as Control;
                // Only controls whose exact type is Button are skipped, so Button subclasses are
                // included. Entries are keyed by Name, and two controls with the same Name make
                // Add throw.
                if (customParam == null || customParam.GetType() == typeof(Button)) { }
                else resultValue.Add(customParam.Name, customParam.GetControlValue());
            }

            return resultValue;
        }

        public static object GetControlValue(this Control control) {
            // The checks run in order and the first match wins. A control that matches none of
            // them throws NotSupportedException carrying its full type name.
            if (control is ViewModelWindow) return (control as ViewModelWindow).ToValueMap();

            if (control is SearchBox) return (control as SearchBox).GetItemsList();

            if (control is TruncatedPathButton) return (control as TruncatedPathButton).GetBoundValue();

            if (control is IFetcher) return (control as IFetcher).GetHostValue();

            if(control is CheckBox) return (control as CheckBox).GetCheckedValue();

            if(control is TextBox) return (control as TextBox).GetTextValue();

            if (control is ComboBox) return (control as ComboBox).GetSelectedValue();

            throw new NotSupportedException(control.GetType().FullName);
        }

        public static bool GetCheckedValue(this CheckBox checkBox) {
            // If IsChecked is null (indeterminate), reading Value throws
            // InvalidOperationException.
            return checkBox.IsChecked.Value;
        }

        public static object GetTextValue(this TextBox textBox) {
            if (textBox.Tag is Measurement2) {
                Measurement2 customParamBounds = (Measurement2)textBox.Tag;
                return WpfHelpers.ParseNumber(textBox.Text, customParamBounds.Multiplier, customParamBounds.Section);
            }
            else if (textBox.Tag is IntValueItem) {
                int value;
                // A failed parse leaves value at 0, so text like "12a" returns 0; rejecting such
                // text is done by ValidateTextBox.
                int.TryParse(textBox.Text, out value);
                return value;
            }
            else return textBox.Text;
        }

        public static object GetHostValue(this IFetcher textBox) {
            return textBox.Fetch();
        }

        public static object GetSelectedValue(this ComboBox comboBox) {
            ObjectBox selectedItem = comboBox.SelectedItem as ObjectBox;

            return selectedItem?.Value;
        }

        public static IEnumerable GetItemsList(this SearchBox itemsControl) {

            // Tag must hold the element Type; without it the result is null. The list is built as
            // a List<T> of that type, so every collected item must be assignable to it, or
            // IList.Add throws.
            Type genericType = itemsControl.Tag as Type;

            if(genericType == null) return null;

            Type listType = typeof(List<>).MakeGenericType(new[] {genericType});
            IList list = Activator.CreateInstance(listType) as IList;

            MainViewModel viewModel = itemsControl.DataContext as MainViewModel;

            List<object> selectedItems = viewModel.CollectLeafItems();
            foreach (object element in selectedItems) list.Add(element);

            return list;
        }

        public static object GetBoundValue(this TruncatedPathButton pathButton) {
            return pathButton.SelectedPath;
        }

        public static bool ValidateForm(this ViewModelWindow window, bool reportMode = false) {
            Grid mainGrid = window.Content as Grid;
            // Content that is not a Grid shows a message box even in reportMode, and validation
            // fails.
            if(mainGrid == null) {
                MessageBox.Show(StringTable.GetCachedText639(), StringTable.GetCachedText640());
                return false;
            }

            foreach (UIElement child in mainGrid.Children) {
                Control customParam = child as Control;
                // Validation stops at the first failing child, so at most one message is shown;
                // children that are not Controls are skipped.
                if (customParam is not null && !customParam.ValidateControl(reportMode)) return false;
            }

            return true;
        }

        public static bool ValidateControl(this Control element, bool reportMode = false) {
            // Any type without its own check falls through to ValidateObject, which always accepts
            // it.
            if (element is ViewModelWindow) return (element as ViewModelWindow).ValidateForm(reportMode);
            if (element is IFetcher) return (element as IFetcher).ValidateHost(reportMode);
            if (element is TextBox) return (element as TextBox).ValidateTextBox(reportMode);
            return element.ValidateObject(reportMode);
        }
        public static bool ValidateTextBox(this TextBox textBox, bool reportMode = false) {
            bool isValid = true;
            // When reportMode is set, no message box is shown but the result is still returned. A
            // Tag of any other type leaves the text box valid.
            if (textBox.Tag is Measurement2) {

                isValid = IsValidText(textBox?.Text, ((Measurement2)textBox.Tag).Section);

                if (!isValid && !reportMode) MessageBox.Show(StringTable.GetCachedText641() + textBox.Name + StringTable.GetCachedText642(), StringTable.GetCachedText643());

            }
            else if (textBox.Tag is IntValueItem) {

                int value;
                isValid = int.TryParse(textBox.Text, out value);

                if (!isValid && !reportMode) MessageBox.Show(StringTable.GetCachedText641() + textBox.Name + StringTable.GetCachedText644(), StringTable.GetCachedText643());

            }

            return isValid;
        }
        public static bool ValidateHost(this IFetcher textBox, bool reportMode = false) {
            return textBox.Apply(reportMode);
        }
        public static bool IsValidText(this string value, ConfigSection section) {
            // The multiplier is fixed at 1 because only HasValue is checked; the parsed number
            // itself is discarded.
            return value != null && WpfHelpers.ParseNumber(value, 1d, section).HasValue;
        }
        public static bool ValidateObject(this object control, bool reportMode = false) {
            return true;
        }


        public static List<object> CollectLeafItems(this MainViewModel viewModel) {
            List<object> result = new List<object>();

            // Only the top-level dimItems are scanned, with no recursion. A node's Data is added
            // when IsChecked is true (null counts as false), the node is expanded and it has no
            // children.
            foreach (TreeNode elementWithStatus in viewModel.dimItems) {
                if (elementWithStatus.IsChecked.GetValueOrDefault() && elementWithStatus.IsExpanded) {
                    if (!elementWithStatus.Children.Any()) {
                        result.Add(elementWithStatus.Data);
                    }

                }
            }

            return result;

        }

        public static Style LoadGridStyle() {
            // Returns gridStyle if it is already set. Otherwise the dictionary is loaded from a
            // relative URI and the style is looked up by key; the result is null if the key is
            // missing or the entry is not a Style.
            if (gridStyle != null) return gridStyle;

            try {
                Uri sourceFile = new Uri(StringTable.GetCachedText645(), UriKind.Relative);
                ResourceDictionary resourceDictionary = new ResourceDictionary() { Source = sourceFile };
                Style editCheckboxStyle = resourceDictionary[StringTable.GetCachedText646()] as Style;

                return editCheckboxStyle;
            }
            catch (Exception e) {
                Logger.LogErrorAngGetBackToCurrentApplication(StringTable.GetCachedText647() + e.Message);
                return null;
            }
        }

        public static Style LoadRowStyle() {
            // Works the same way as LoadGridStyle, with a different dictionary and key and the
            // same log prefix on failure.
            if (rowStyle != null) return rowStyle;

            try {
                Uri sourceFile = new Uri(StringTable.GetCachedText648(), UriKind.Relative);
                ResourceDictionary resourceDictionary = new ResourceDictionary() { Source = sourceFile };
                Style element = resourceDictionary[StringTable.GetCachedText649()] as Style;

                return element;
            }
            catch (Exception e) {
                Logger.LogErrorAngGetBackToCurrentApplication(StringTable.GetCachedText647() + e.Message);
                return null;
            }
        }
    }
}
