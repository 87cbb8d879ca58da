/*
 * WPF value converters: bool and string tests that yield visibility or bool, a radio matcher, an
 * inverter, a chain and a label formatter. Only the matcher and the inverter support ConvertBack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using App.Features;
using Contouring.Text;

namespace Converters
{
    public class AnyTrueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool entries such as null are skipped, and an empty array gives false. Example:
            // [false, null, true] returns true.
            foreach (object value in values)
                if ((value is bool) && (bool)value)
                    return true;
            return false;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(StringTable.Text621());
        }
    }
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true gives Visible; false, null or any non-bool collapses the element,
            // so it takes no layout space.
            if ((value as bool?) == true)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    public class RadioMatchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) { return false; }

            // string.Equals(object) is true only for a string parameter with the same characters.
            // An enum value Red therefore matches the parameter "Red" but not a non-string
            // parameter.
            return value.ToString().Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A false value returns Binding.DoNothing, so the source is left unchanged; only true
            // writes the parameter back.
            if (!value.Equals(true))
                return Binding.DoNothing;
            return parameter;
        }
    }
    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                bool val = (bool)value;
                return !val;
            }
            else
            {
                // null is not bool, so a null value also throws here.
                throw new InvalidOperationException("The target must be a boolean");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                bool val = (bool)value;
                return !val;
            }
            else
            {
                throw new InvalidOperationException("The target must be a boolean");
            }
        }
    }
    public class FalseToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only false shows the element; null and true both collapse it.
            if (value as bool? == false)
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    public class EmptyStringToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws on any non-string value; Hidden, unlike Collapsed, still reserves
            // the element's space.
            if (string.IsNullOrEmpty((string)value))
                return Visibility.Visible;
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Deriving from List lets converters be added with collection syntax, and an empty chain
    /// returns the value unchanged.
    /// </summary>
    public class ConverterChain : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => this.Aggregate(value, (current, converter) => converter.Convert(current, targetType, parameter, culture));
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException();
    }
    public class LocalizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes through as null instead of being formatted.
            if (value == null)
                return null;
            return WpfExtensions.ToReadableLabel(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
