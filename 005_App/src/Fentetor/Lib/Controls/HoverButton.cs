/*
 * A Button with two image dependency properties, Icon and IconHovered, both null by default. The
 * CLR wrappers go through GetValue and SetValue, so styles and bindings can supply the images as
 * well.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fentetor.Lib.Controls;

public class HoverButton : Button
{
    /// <summary>
    /// Overriding the default style key makes WPF look for this control's default style under the
    /// HoverButton type rather than under Button's.
    /// </summary>
    static HoverButton()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(HoverButton),
            new FrameworkPropertyMetadata(typeof(HoverButton)));
    }

    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register("Icon", typeof(ImageSource), typeof(HoverButton), new PropertyMetadata(null));

    public ImageSource Icon
    {
        get => (ImageSource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public static readonly DependencyProperty IconHoveredProperty =
        DependencyProperty.Register("IconHovered", typeof(ImageSource), typeof(HoverButton),
            new PropertyMetadata(null));

    public ImageSource IconHovered
    {
        get => (ImageSource)GetValue(IconHoveredProperty);
        set => SetValue(IconHoveredProperty, value);
    }
}
