/*
 * Turns a bool into a grid row or column size: true gives GridLength.Auto, false a zero-pixel
 * length that leaves it no space. Non-bool values pass through unchanged, and ConvertBack throws
 * NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace WpfDialog
{
    internal class BoolToGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case bool _:
                    return (bool)value ? GridLength.Auto : new GridLength(0.0);
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
