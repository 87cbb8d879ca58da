/*
 * DataGrid template column extended with a text dependency property and a boolean one, so XAML can
 * attach extra settings to the column and bind them like any other column property.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.Controls
{
    public sealed class ConfigurableTemplateColumn : DataGridTemplateColumn
    {
        //------------------------------------------------------   
        //
        //  Public Properties
        //    
        //------------------------------------------------------

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public bool ShowDescription
        {
            get { return (bool)GetValue(ShowDescriptionProperty); }
            set { SetValue(ShowDescriptionProperty, value); }
        }


        /// <summary>
        /// The other configurable columns use the same string-table keys, which is allowed because
        /// each registration has a different owner type. The text defaults to StringTable.Text010()
        /// and the flag to false.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register(StringTable.GetCachedText689(), typeof(string),
                                                            typeof(ConfigurableTemplateColumn), new PropertyMetadata(StringTable.Text010()));
        public static readonly DependencyProperty ShowDescriptionProperty =
            DependencyProperty.Register(StringTable.GetCachedText690(), typeof(bool),
                                                            typeof(ConfigurableTemplateColumn), new PropertyMetadata(false));
    }
}
