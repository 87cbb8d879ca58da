/*
 * Extends TabItem with two image properties for the header, one general and one named for the
 * selected state. It also gives the tab its own default style so a theme template can show them.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Contouring.Text;

namespace App.Controls
{
    public class IconTabItem : TabItem
    {
        public static readonly DependencyProperty HeaderIconProperty;
        public static readonly DependencyProperty SelectedHeaderIconProperty;

        public ImageSource HeaderIcon
        {
            get { return (ImageSource)GetValue(HeaderIconProperty); }
            set { SetValue(HeaderIconProperty, value); }
        }
        public ImageSource SelectedHeaderIcon
        {
            get { return (ImageSource)GetValue(SelectedHeaderIconProperty); }
            set { SetValue(SelectedHeaderIconProperty, value); }
        }

        /// <summary>
        /// The static constructor registers both properties before overriding the style key. The
        /// readonly fields stay null until it has run, which happens before any instance is
        /// created.
        /// </summary>
        static IconTabItem()
        {
            HeaderIconProperty = DependencyProperty.Register(StringTable.Text623(), typeof(ImageSource), typeof(IconTabItem), new PropertyMetadata(null));
            SelectedHeaderIconProperty = DependencyProperty.Register("IconDisabled", typeof(ImageSource), typeof(IconTabItem), new PropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(IconTabItem), new FrameworkPropertyMetadata(typeof(IconTabItem)));
        }
    }
}
