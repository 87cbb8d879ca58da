/*
 * Chooses a group container style by the group's name: a null, empty or whitespace name selects
 * EmptyGroupStyle's ContainerStyle, any other name NonEmptyGroupStyle's. The item is expected to
 * be a CollectionViewGroup, and the GroupStyle it selects must already be set.
 */
using Geometry5;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WpfDialog
{
    public class GroupStyleSelector : StyleSelector
    {
        private GroupStyle emptyGroupStyle;
        private GroupStyle nonEmptyGroupStyle;

        public GroupStyle EmptyGroupStyle
        {
            get => emptyGroupStyle;
            set => emptyGroupStyle = value;
        }

        public GroupStyle NonEmptyGroupStyle
        {
            get => nonEmptyGroupStyle;
            set => nonEmptyGroupStyle = value;
        }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            object name = (item as CollectionViewGroup).Name;
            return string.IsNullOrWhiteSpace(name?.ToString()) ? EmptyGroupStyle.ContainerStyle : NonEmptyGroupStyle.ContainerStyle;
        }
    }
}
