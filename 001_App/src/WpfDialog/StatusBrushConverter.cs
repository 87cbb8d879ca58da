/*
 * Maps a Bracket status to a solid colour brush for display: Open to forest green, Close to steel
 * blue.
 */
using App.Tokens;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace WpfDialog
{
    internal class StatusBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value)
            {
                case Bracket bracket:
                    switch (bracket)
                    {
                        case Bracket.Open:
                            return new SolidColorBrush(Colors.ForestGreen);
                        case Bracket.Close:
                            return new SolidColorBrush(Colors.SteelBlue);
                        // Other Bracket values and non-Bracket input pass through unchanged; a new
                        // brush is created on every Open or Close conversion.
                        default:
                            return value;
                    }
                default:
                    return value;
            }
        }

        /// <summary>
        /// Reverse conversion always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
