/*
 * Maps a Bracket status to a tooltip string from the string table, OpenBracketTooltip for Open and
 * CloseBracketTooltip for Close.
 */
using App.Tokens;
using System;
using System.Windows;
using System.Windows.Data;

namespace WpfDialog
{
    internal class StatusIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case Bracket bracket:
                    switch (bracket)
                    {
                        case Bracket.Open:
                            return Resources.StringTable.OpenBracketTooltip();
                        case Bracket.Close:
                            return Resources.StringTable.CloseBracketTooltip();
                        // Any other Bracket value, and any value that is not a Bracket, is
                        // returned as it came in.
                        default:
                            return value;
                    }
                default:
                    return value;
            }
        }

        /// <summary>
        /// Converting back gives null for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
