/*
 * Defines a Button subclass carrying a caption, a normal icon, an alternate icon and an icon size
 * as dependency properties, so a theme template can bind to them. The static constructor points
 * the control at its own default style.
 */
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Contouring.Text;

namespace App.Controls
{
    public class IconButton : Button
    {
        public string Caption { get { return (string)GetValue(CaptionProperty); } set { SetValue(CaptionProperty, value); } }
        /// <summary>
        /// All four properties default to null or zero and have no change callbacks, so the
        /// template alone decides how they are shown.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("IconTextbox", typeof(string), typeof(IconButton), new PropertyMetadata(null));

        public ImageSource IconSource { get { return (ImageSource)GetValue(IconSourceProperty); } set { SetValue(IconSourceProperty, value); } }
        public static readonly DependencyProperty IconSourceProperty = DependencyProperty.Register(StringTable.Text623(), typeof(ImageSource), typeof(IconButton), new PropertyMetadata(null));

        public ImageSource ActiveIconSource { get { return (ImageSource)GetValue(ActiveIconSourceProperty); } set { SetValue(ActiveIconSourceProperty, value); } }
        public static readonly DependencyProperty ActiveIconSourceProperty = DependencyProperty.Register("IconButtonHover", typeof(ImageSource), typeof(IconButton), new PropertyMetadata(null));

        public double IconSize { get { return (double)GetValue(IconSizeProperty); } set { SetValue(IconSizeProperty, value); } }
        /// <summary>
        /// The default must be the double 0.0, not the integer 0, because WPF rejects a default
        /// value whose type does not match the registered double type.
        /// </summary>
        public static readonly DependencyProperty IconSizeProperty = DependencyProperty.Register("RotationAngle", typeof(double), typeof(IconButton), new PropertyMetadata(0.0));

        static IconButton()
        {
            // Without this override the control would keep Button's default style, whose template
            // does not show any of the icon properties.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
        }
    }
}
