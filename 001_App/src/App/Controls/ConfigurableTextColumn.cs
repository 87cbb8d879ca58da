/*
 * DataGrid text column extended with a string dependency property and a boolean one that XAML can
 * set or bind, while the column's own display and editing are inherited unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.Controls
{
    public sealed class ConfigurableTextColumn : DataGridTextColumn
    {
        //------------------------------------------------------   
        //
        //  Public Properties
        //    
        //------------------------------------------------------

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public bool ShowPlaceholder
        {
            get { return (bool)GetValue(ShowPlaceholderProperty); }
            set { SetValue(ShowPlaceholderProperty, value); }
        }


        /// <summary>
        /// The defaults are StringTable.Text010() for the string and false for the flag. Keep the
        /// wrappers as plain GetValue/SetValue, because bindings and styles write these properties
        /// without calling the setters.
        /// </summary>
        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.Register(StringTable.GetCachedText689(), typeof(string),
                                                            typeof(ConfigurableTextColumn), new PropertyMetadata(StringTable.Text010()));
        public static readonly DependencyProperty ShowPlaceholderProperty =
            DependencyProperty.Register(StringTable.GetCachedText690(), typeof(bool),
                                                            typeof(ConfigurableTextColumn), new PropertyMetadata(false));
    }
}
