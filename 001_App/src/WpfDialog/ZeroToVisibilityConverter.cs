/*
 * Shows an element only when the bound count is zero: 0 gives Visible, and any other value,
 * negatives included, gives Collapsed. The value must be a boxed int, or the unboxing cast throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WpfDialog
{
    internal class ZeroToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int num = (int)value;
            return num == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
