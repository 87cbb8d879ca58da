/*
 * Shows an element when the bound count is positive: 3 gives Visible, while 0 or any negative
 * gives Collapsed. The value must be a boxed int for the unboxing cast to succeed.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WpfDialog
{
    internal class CountToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int num = (int)value;
            return num <= 0 ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
