/*
 * Extension helpers for reading and validating the controls laid out in a DialogWindow, along with
 * DPI lookup, column-header search, node filtering and style loading. The DialogWindow helpers
 * expect Content to be a ScrollViewer that wraps a Grid, and they walk only the grid's direct
 * children. ReadControlValue and ValidateControl cast to dynamic, so the overload that matches
 * each control's runtime type is chosen when the call runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using App.Controls;
using App.Models;
using Contouring.Text;
using Diagnostics2;
using PageLayouts;
using SettingsModels;
using UiExtensions;
using Hyperlink = System.Windows.Documents.Hyperlink;
using Label = System.Windows.Controls.Label;
using TextBox = System.Windows.Controls.TextBox;
using Window = System.Windows.Window;
using System.Windows.Media;
using TabControl = System.Windows.Controls.TabControl;

namespace App.Ui
{
    public static class ViewHelpers
    {
        /// <summary>
        /// M11 of the device transform is the horizontal scale, for example 1.5 at 144 DPI. The
        /// window must already have a presentation source.
        /// </summary>
        public static double GetDpiScale(this Window w)
        {
            return PresentationSource.FromVisual(w).CompositionTarget.TransformToDevice.M11;
        }

        /// <summary>
        /// This is a depth-first search. Each child is tested, then its subtree is searched before
        /// the next sibling. The first matching header is returned, or null if none matches.
        /// </summary>
        public static DataGridColumnHeader FindColumnHeader(this DataGridColumn column,
            DependencyObject visual )
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                var item = VisualTreeHelper.GetChild(visual, i);

                if (item is DataGridColumnHeader header && header.Column == column)
                    return header;

                var subItem = FindColumnHeader(column, item);
                if (subItem != null)
                    return subItem;
            }

            return null;
        }


        /// <summary>
        /// Keys are control names. Only Control children are read, and only controls of exactly
        /// type Button are skipped, not their subclasses. A repeated name makes Dictionary.Add
        /// throw.
        /// </summary>
        public static Dictionary<string, object> GetRowValues( this DialogWindow b )
        {
            Grid grid = ( b.Content as ScrollViewer )?.Content as Grid;
            if( grid == null ) return null;
            var properties = new Dictionary<string, object>( );

            foreach( var child in grid.Children )
            {
                if( child is Control control )
                {
                    if( control.GetType( ) == typeof( Button ) ) continue;
                    properties.Add( control.Name , control.ReadControlValue( ) );
                }
            }
            return properties;
        }

        /// <summary>
        /// For example, a CheckBox resolves to the bool overload and a TextBox to the text
        /// overload.
        /// </summary>
        public static object ReadControlValue( this Control b )
        {
            return GetRowValues((dynamic)b);
        }

        /// <summary>
        /// Value throws when IsChecked is null, which is the indeterminate state of a three-state
        /// box.
        /// </summary>
        public static bool GetRowValues(this CheckBox b)
        {
            return b.IsChecked.Value;
        }

        /// <summary>
        /// Tag decides the result: MeasurementSetting gives a quantity parsed with its Scale and
        /// Layout, NamedIndex gives an int, and anything else gives the raw text. Index text such
        /// as "abc" yields 0, because TryParse sets i to 0.
        /// </summary>
        public static object GetRowValues( this TextBox b )
        {
            if (b.Tag is MeasurementSetting format)
            {
                return WpfExtensions.ParseQuantity(b.Text, format.Scale, format.Layout);
            }

            if (b.Tag is NamedIndex)
            {
                int i;
                int.TryParse(b.Text, out i);
                return i;
            }
            return b.Text;
        }

        public static object GetRowValues( this IRowContainer b ) => b.GetRowValues();
        /// <summary>
        /// Returns null when nothing is selected or the selection is not an OptionValue.
        /// </summary>
        public static object GetRowValues( this ComboBox b ) => ( b.SelectedItem as OptionValue )?.Value;
        /// <summary>
        /// Tag holds the element Type. A List of that type is built by reflection and filled with
        /// the enabled items of the MainViewModel in DataContext. Returns null when Tag is not a
        /// Type.
        /// </summary>
        public static IEnumerable GetRowValues( this SearchBox b )
        {
            Type type = b.Tag as Type;
            if( type == null ) return null;
            var list = Activator.CreateInstance( typeof( List<> ).MakeGenericType( type ) ) as IList;
            var values = ( b.DataContext as MainViewModel ).CollectEnabledItems( );
            foreach(var value in values)
            {
                list.Add( value );
            }
            return list;
        }
        public static object GetRowValues( this PathDisplayButton b ) => b.SelectedPath;



        /// <summary>
        /// Checking stops at the first failing control, so at most one control's message appears.
        /// The missing-layout message is shown whatever the value of onlyMessageBox.
        /// </summary>
        public static bool Validate( this DialogWindow b, bool onlyMessageBox = false )
        {
            Grid grid = ( b.Content as ScrollViewer )?.Content as Grid;
            if( grid == null ){ MessageBox.Show( StringTable.Text586() , StringTable.Text587() ); return false; }

            foreach( var child in grid.Children )
            {
                if( child is Control control )
                {
                    if (!control.ValidateControl(onlyMessageBox)) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// TextBox and IRowContainer get real checks. Any other control falls to Validate(object)
        /// and passes.
        /// </summary>
        public static bool ValidateControl( this Control b, bool onlyMessageBox = false ) => Validate((dynamic)b, onlyMessageBox);

        public static bool Validate( this TextBox b, bool onlyMessageBox = false )
        {
            bool isValid = true;
            if( b.Tag is MeasurementSetting format )
            {
                isValid = IsParsableText( b?.Text, format.Layout );
                // When onlyMessageBox is true, the message is suppressed and only the result is
                // returned.
                if( !isValid && !onlyMessageBox ) MessageBox.Show( StringTable.Text588() + b.Name + StringTable.Text589() , StringTable.Text590()  );
            }
            else if( b.Tag is NamedIndex )
            {
                int val;
                isValid = int.TryParse(b.Text,out val);
                if (!isValid && !onlyMessageBox) MessageBox.Show( StringTable.Text588() + b.Name + StringTable.Text591() , StringTable.Text590() );
            }
            return isValid;
        }
        public static bool Validate( this IRowContainer b, bool onlyMessageBox = false ) => b.Validate(onlyMessageBox);
        /// <summary>
        /// A scale of 1 is enough here, because only whether parsing succeeds matters.
        /// </summary>
        public static bool IsParsableText( this string b, PageSettings type )
        {
            if (b == null) return false;
            return WpfExtensions.ParseQuantity(b, 1, type).HasValue;
        }

        public static bool Validate( this object b, bool onlyMessageBox = false ) => true;
        /// <summary>
        /// Only the top-level Nodes are inspected. A node is included, in Nodes order, when it is
        /// checked (null counts as unchecked), expanded and has no children.
        /// </summary>
        public static List<object> CollectEnabledItems( this MainViewModel b )
        {
            var result = new List<object>( );
            foreach(var child in b.Nodes )
            {
                if( child.IsChecked.GetValueOrDefault( ) && child.IsExpanded && !child.Children.Any( ) )
                {
                    result.Add( child.Value );
                }
            }
            return result;
        }
        static Style _centering;
        /// <summary>
        /// Returns the keyed entry as a Style, or null if the entry is missing or is not a Style.
        /// On any load error the message is logged and null is returned.
        /// </summary>
        public static Style LoadPrimaryStyle()
        {
            if (_centering != default(Style)) return _centering;
            try
            {
                var datagridDictionaryUri = new Uri(StringTable.Text592(), UriKind.Relative);
                var ResDictionary = new ResourceDictionary { Source = datagridDictionaryUri };
                return ResDictionary[StringTable.Text593()] as Style;
            }
            catch (Exception e)
            {
                Logger.LogError(StringTable.Text594() + e.Message);
                return null;
            }
        }
        static Style _leftAlign;
        /// <summary>
        /// Same loading and failure handling as LoadPrimaryStyle, with its own location and key.
        /// </summary>
        public static Style LoadSecondaryStyle()
        {
            if (_leftAlign != default(Style)) return _leftAlign;
            try
            {
                var datagridDictionaryUri = new Uri(StringTable.Text595(), UriKind.Relative);
                var ResDictionary = new ResourceDictionary { Source = datagridDictionaryUri };
                return ResDictionary[StringTable.Text596()] as Style;
            }
            catch (Exception e)
            {
                Logger.LogError(StringTable.Text594() + e.Message);
                return null;
            }
        }
    }
}
