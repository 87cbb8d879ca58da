/*
 * Hands each bound value to ParameterChoices.ToDisplayString for display; only one-way bindings
 * work, since ConvertBack throws NotSupportedException.
 */
using Geometry5;
using System;
using System.Windows.Data;

namespace WpfDialog
{
    internal class ToDisplayStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ParameterChoices.ToDisplayString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
