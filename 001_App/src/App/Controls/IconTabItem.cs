/*
 * Extends TabItem with two image-source dependency properties, one for the header icon and one for
 * the selected icon, for its default template to bind to. The static constructor makes WPF look up
 * the default style by IconTabItem rather than by TabItem.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Resources;

namespace App.Controls
{
    /// <summary>
    /// Элемент управления элементом вкладок (TabItem)
    /// </summary>
    public class IconTabItem: TabItem
    {
        /// <summary>
        /// Uses the same string-table name as the button's primary icon. This is allowed because
        /// the owner type differs.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty HeaderIconProperty = DependencyProperty.Register($"{StringTable.GetCachedText675()}", typeof(ImageSource), typeof(IconTabItem));

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty SelectedIconProperty = DependencyProperty.Register($"{StringTable.GetCachedText679()}", typeof(ImageSource), typeof(IconTabItem));

        public ImageSource HeaderIcon
        {
            get => (ImageSource)GetValue(HeaderIconProperty);
            set => SetValue(HeaderIconProperty, value);
        }

        public ImageSource SelectedIcon
        {
            get => (ImageSource)GetValue(SelectedIconProperty);
            set => SetValue(SelectedIconProperty, value);
        }

        static IconTabItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(IconTabItem), new FrameworkPropertyMetadata(typeof(IconTabItem)));
        }
    }
}
