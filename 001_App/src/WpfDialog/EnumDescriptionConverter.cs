/*
 * Converts a Keyword to its display name via MemberExtensions.ToEnumDisplayName with false as the
 * second argument; any other value, null included, gives null, and converting back always returns
 * null.
 */
using App.Tokens;
using System;
using System.Windows.Data;
using Diagnostics;

namespace WpfDialog
{
    internal class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !(value is Keyword keyword) ? null : (object)MemberExtensions.ToEnumDisplayName(keyword, false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
