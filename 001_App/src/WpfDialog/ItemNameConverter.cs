/*
 * Shows the GroupOptions entry picked by GroupIndex on an ElementGroupViewModel, its Name passed
 * through WpfHelpers.ToTitleWords. The value must be such a view model with GroupIndex in range;
 * ConvertBack returns its input unchanged.
 */
using Geometry5;
using System;
using System.Windows.Data;
using App.Features;
using ElementSelection;

namespace WpfDialog
{
    public class ItemNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ElementGroupViewModel viewModel = value as ElementGroupViewModel;
            return WpfHelpers.ToTitleWords(viewModel.GroupOptions[viewModel.GroupIndex].Name);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
