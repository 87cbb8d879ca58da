/*
 * Multi-binding converter returning a new object array with the same element references as the
 * bound values, so later changes to the array passed in do not reach the result.
 */
using System;
using System.Windows.Data;

namespace WpfDialog
{
    public class ValuesCloneConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
