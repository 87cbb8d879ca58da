/*
 * Value converters for XAML bindings. They combine several booleans, turn booleans or empty
 * strings into Visibility, invert a boolean, match a value against the converter parameter, pipe a
 * value through a list of converters and pass text to a helper. Most are one-way and throw
 * NotSupportedException from ConvertBack; ParameterMatchConverter and InverseBoolConverter also
 * convert back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

using Resources;

namespace Converters
{
    public class AndConverter: IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a bool false ends the loop early. Nulls, unset values and other types are
            // skipped, so an empty array, or one with no bools, yields true.
            foreach (object item in value)
            {
                if (item is bool && false == (bool)item)
                    return false;
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(StringTable.GetCachedText672());
        }
    }

    public class OrConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            // The first bool true wins and non-bool items are ignored, so an empty array yields
            // false.
            foreach (object item in value)
            {
                if (item is bool && (bool)item)
                    return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException(StringTable.GetCachedText673());
        }
    }

    public class BoolToVisibilityConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value becomes an empty nullable, reads as false and so gives
            // Collapsed.
            return (value as bool?).GetValueOrDefault() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ParameterMatchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return false;
            // string.Equals(object) is true only when the parameter is a string with the same
            // characters. For example, an enum value Red with parameter "Red" gives true, while a
            // non-string parameter always gives false.
            return value.ToString().Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a true input writes the parameter back to the source. A false input returns
            // Binding.DoNothing, so unchecking an option bound this way leaves the source as it
            // is.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }

    public class InverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                return !boolValue;
            }
            // Null or any non-bool value throws rather than returning a default.
            throw new InvalidOperationException(StringTable.GetCachedText674());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool boolValue)
            {
                return !boolValue;
            }
            throw new InvalidOperationException(StringTable.GetCachedText674());
        }
    }

    public class FalseToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed bool false gives Visible; true, null and other types give Collapsed.
            return value is bool is_value_null && is_value_null == false ? Visibility.Visible : Visibility.Collapsed;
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
            // Null and "" show the element, and any other string gives Hidden, which still keeps
            // its layout space. A non-string value makes the cast throw.
            return string.IsNullOrEmpty((string)value) ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class ConverterChain : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each converter receives the previous one's output in list order, with the same
            // target type, parameter and culture. An empty chain returns the value unchanged.
            return this.Aggregate(value, (a_value, converter) => converter.Convert(a_value, targetType, parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class StringLookupConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value stays null instead of reaching the helper.
            return value != null ? App.Features.WpfHelpers.ToTitleWords(value.ToString()) : null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
