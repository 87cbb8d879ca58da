/*
 * DataGrid checkbox column with two extra dependency properties, a text value and a boolean
 * switch, so XAML can configure the column through bindings and styles while the base column
 * behaviour stays as inherited.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.Controls
{
    public sealed class ConfigurableCheckBoxColumn : DataGridCheckBoxColumn
    {
        //------------------------------------------------------   
        //
        //  Public Properties
        //    
        //------------------------------------------------------

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public bool ShowCaption
        {
            get { return (bool)GetValue(ShowCaptionProperty); }
            set { SetValue(ShowCaptionProperty, value); }
        }


        /// <summary>
        /// The registered names come from the string table, the text defaults to
        /// StringTable.Text010() and the switch defaults to false. Bindings and XAML write through
        /// SetValue directly and bypass the CLR wrappers above.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(StringTable.GetCachedText689(), typeof(string),
                                                            typeof(ConfigurableCheckBoxColumn), new PropertyMetadata(StringTable.Text010()));
        public static readonly DependencyProperty ShowCaptionProperty =
            DependencyProperty.Register(StringTable.GetCachedText690(), typeof(bool),
                                                            typeof(ConfigurableCheckBoxColumn), new PropertyMetadata(false));
    }
}
