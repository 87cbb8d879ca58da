/*
 * Converts a group's item collection to true when any item in it, or any item held directly by a
 * subgroup in it, is an ItemVisibility with IsHidden set.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using ElementSelection;

namespace WpfDialog
{
    public class HasHiddenItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any value that is not a ReadOnlyObservableCollection<object>, null included,
            // converts to false.
            if (!(value is ReadOnlyObservableCollection<object>))
            {
                return false;
            }
            bool flag = false;
            foreach (object obj in (value as ReadOnlyObservableCollection<object>))
            {
                switch (obj)
                {
                    case ItemVisibility _:
                        flag |= (obj as ItemVisibility).IsHidden;
                        break;
                    case CollectionViewGroup _:
                        // Subgroups are examined only one level deep, since HasHiddenItems ignores
                        // groups nested inside them. Example: [visible item, group {hidden item}]
                        // gives true.
                        flag |= HasHiddenItems(obj as CollectionViewGroup);
                        break;
                }
            }
            return flag;
        }

        private bool HasHiddenItems(CollectionViewGroup group)
        {
            bool flag = false;
            // A null or empty group yields false.
            if (group != null && group.Items.Count > 0)
            {
                foreach (object obj in group.Items)
                {
                    if (obj is ItemVisibility)
                    {
                        flag |= (obj as ItemVisibility).IsHidden;
                    }
                }
            }
            return flag;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
