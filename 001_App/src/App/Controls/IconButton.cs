/*
 * Defines a Button subclass that holds two image sources, a text label and a spacing value as
 * dependency properties, so a control template can bind to them and styles, bindings or animations
 * can set them. The static constructor points the default style lookup at this type, so the
 * template that shows these properties comes from a style keyed by IconButton.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Resources;

namespace App.Controls
{
    /// <summary>
    /// Элемент управления кнопкой
    /// </summary>
    public class IconButton: Button
    {
        /// <summary>
        /// Each registered name is read from the string table. The owner type is what keeps these
        /// apart from properties of the same name on other controls.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty PrimaryIconProperty = DependencyProperty.Register($"{StringTable.GetCachedText675()}", typeof(ImageSource), typeof(IconButton));

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty SecondaryIconProperty = DependencyProperty.Register($"{StringTable.GetCachedText676()}", typeof(ImageSource), typeof(IconButton));

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register($"{StringTable.GetCachedText677()}", typeof(string), typeof(IconButton));

        /// <summary>
        /// The default must be a double literal. PropertyMetadata(0) would box an int, and
        /// registration would throw because it does not match typeof(double). When nothing sets it,
        /// Spacing reads 0.0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static readonly DependencyProperty SpacingProperty = DependencyProperty.Register($"{StringTable.GetCachedText678()}", typeof(double), typeof(IconButton), new PropertyMetadata(0.0));

        public ImageSource PrimaryIcon
        {
            // Reads through the dependency property system, so the value may come from a local
            // set, a style, a binding or the registered default. The default is null here when
            // nothing sets it.
            get => (ImageSource)GetValue(PrimaryIconProperty);
            set => SetValue(PrimaryIconProperty, value);
        }

        public ImageSource SecondaryIcon
        {
            get => (ImageSource)GetValue(SecondaryIconProperty);
            set => SetValue(SecondaryIconProperty, value);
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        static IconButton()
        {
            // Without this override the control keeps using Button's default style and template,
            // which know nothing of the icon, label or spacing properties.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
        }
    }
}
