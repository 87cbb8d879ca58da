/*
 * Button subclass with one extra boolean dependency property. It is registered as attached with a
 * default of false and read or written through the Highlighted wrapper, so styles and triggers can
 * bind to it.
 */
using System.Windows;
using System.Windows.Controls;
using Resources;

namespace App.Controls
{
    public class ButtonWithFlag : Button
    {
        public static readonly DependencyProperty HighlightedProperty =
          DependencyProperty.RegisterAttached(StringTable.GetCachedText691(), typeof(bool), typeof(ButtonWithFlag),
                                  new UIPropertyMetadata(false));
        public bool Highlighted
        {
            get { return (bool)GetValue(HighlightedProperty); }
            set { SetValue(HighlightedProperty, value); }
        }
    }
}
