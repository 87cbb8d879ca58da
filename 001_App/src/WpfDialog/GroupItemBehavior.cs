/*
 * Attached boolean properties on WPF GroupItem containers summarize the items of the
 * CollectionViewGroup each one displays. UpdateGroupItemState and UpdateSubgroupItemStates read
 * ParameterSettings and set AllItemsChecked, IsHidden and IsCollapsed; UpdateGroupItemSelection
 * and UpdateSubgroupItemSelections read KeyValueText and set only IsHidden and IsCollapsed. A leaf
 * update can refresh its logical parent GroupItem, and a parent update can refresh its visual
 * child GroupItems; each direction passes false for the opposite flag, so an update travels one
 * level and does not bounce back. Every method returns without change when the DataContext is not
 * a CollectionViewGroup or holds no matching items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FilterModel;
using ElementSelection;

namespace WpfDialog
{
    public class GroupItemBehavior : DependencyObject
    {
        public static void SetIsCollapsed(DependencyObject element, bool value)
        {
            element.SetValue(IsCollapsedProperty, value);
        }

        public static bool GetIsCollapsed(DependencyObject element)
        {
            return (bool)element.GetValue(IsCollapsedProperty);
        }

        public static void SetIsHidden(DependencyObject element, bool value)
        {
            element.SetValue(IsHiddenProperty, value);
        }

        public static bool GetIsHidden(DependencyObject element)
        {
            return (bool)element.GetValue(IsHiddenProperty);
        }

        public static void SetAllItemsChecked(DependencyObject element, bool value)
        {
            element.SetValue(AllItemsCheckedProperty, value);
        }

        public static bool GetAllItemsChecked(DependencyObject element)
        {
            return (bool)element.GetValue(AllItemsCheckedProperty);
        }

        /// <summary>
        /// All three are registered as attached properties defaulting to false, so a GroupItem no
        /// update method has reached reads false for each.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty = DependencyProperty.RegisterAttached(Resources.StringTable.IsCollapsedPropertyName(), typeof(bool), typeof(GroupItemBehavior), new PropertyMetadata(false));
        public static readonly DependencyProperty IsHiddenProperty = DependencyProperty.RegisterAttached(Resources.StringTable.IsHiddenPropertyName(), typeof(bool), typeof(GroupItemBehavior), new PropertyMetadata(false));
        public static readonly DependencyProperty AllItemsCheckedProperty = DependencyProperty.RegisterAttached(Resources.StringTable.AllItemsCheckedPropertyName(), typeof(bool), typeof(GroupItemBehavior), new PropertyMetadata(false));

        /// <summary>
        /// Sets the state for a group whose direct items are ParameterSettings. Example: IsSelected
        /// {true, false} with IsHidden {true, true} gives AllItemsChecked false, IsHidden true,
        /// IsCollapsed false; with IsHidden {true, false} instead, IsHidden false and IsCollapsed
        /// true.
        /// </summary>
        public static void UpdateGroupItemState(GroupItem groupItem, bool updateParent = true)
        {
            CollectionViewGroup collectionViewGroup = groupItem.DataContext as CollectionViewGroup;
            if (collectionViewGroup == null)
            {
                return;
            }
            // The query is deferred, so each Count and All below enumerates the group's items
            // again; entries of other types, nested groups included, are skipped.
            IEnumerable<ParameterSettings> source = from c in collectionViewGroup.Items
                                                    where c is ParameterSettings
                                                    select c as ParameterSettings;
            if (source.Count() == 0)
            {
                return;
            }
            bool? flag = source.All(item => item.IsSelected);
            SetAllItemsChecked(groupItem, flag.Value);
            // A group whose items are all selected is shown expanded and not hidden, whatever the
            // items' IsHidden values are.
            if (flag.Value)
            {
                SetIsHidden(groupItem, false);
                SetIsCollapsed(groupItem, false);
            }
            else
            {
                // On this branch IsHidden and IsCollapsed always end opposite: hidden when every
                // item is hidden, otherwise collapsed.
                bool? flag2 = false;
                if (source.Count() > 0)
                {
                    flag2 = source.All(item => item.IsHidden);
                }
                SetIsHidden(groupItem, flag2.Value);
                SetIsCollapsed(groupItem, !flag2.Value);
            }
            if (updateParent)
            {
                // The parent is refreshed with updateChildren false so it does not walk back down
                // into this group.
                GroupItem parentGroupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(groupItem);
                if (parentGroupItem != null)
                {
                    UpdateSubgroupItemStates(parentGroupItem, false);
                }
            }
        }

        /// <summary>
        /// Computes the same three properties as UpdateGroupItemState, but from the
        /// ParameterSettings found one level down in the direct subgroups; items held directly by
        /// this group and groups nested deeper are not counted. Example: subgroups {A selected, B
        /// not} and {C selected} give AllItemsChecked false.
        /// </summary>
        public static void UpdateSubgroupItemStates(GroupItem groupItem, bool updateChildren = false)
        {
            CollectionViewGroup collectionViewGroup = groupItem.DataContext as CollectionViewGroup;
            if (collectionViewGroup == null)
            {
                return;
            }
            List<ParameterSettings> list = new List<ParameterSettings>();
            foreach (CollectionViewGroup collectionViewGroup2 in collectionViewGroup.Items.OfType<CollectionViewGroup>())
            {
                IEnumerable<ParameterSettings> collection = from c in collectionViewGroup2.Items.Cast<object>()
                                                            where c is ParameterSettings
                                                            select c as ParameterSettings;
                list.AddRange(collection);
            }
            if (list.Count<ParameterSettings>() == 0)
            {
                return;
            }
            bool? flag = list.All((ParameterSettings item) => item.IsSelected);
            SetAllItemsChecked(groupItem, flag.Value);
            if (flag.Value)
            {
                SetIsHidden(groupItem, false);
                SetIsCollapsed(groupItem, false);
            }
            else
            {
                bool? flag2 = false;
                if (list.Count<ParameterSettings>() > 0)
                {
                    flag2 = list.All((ParameterSettings item) => item.IsHidden);
                }
                SetIsHidden(groupItem, flag2.Value);
                SetIsCollapsed(groupItem, !flag2.Value);
            }
            if (updateChildren)
            {
                // Each visual child GroupItem is refreshed from its own items with updateParent
                // false, so it does not call back into this method.
                using (IEnumerator<GroupItem> enumerator2 = App.Features.WpfHelpers.EnumerateVisualChildren<GroupItem>(groupItem, true).GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        GroupItem childGroupItem = enumerator2.Current;
                        UpdateGroupItemState(childGroupItem, false);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Selection variant for groups of KeyValueText: AllItemsChecked is left untouched,
        /// IsCollapsed takes the all-selected result and IsHidden its negation. Example: every item
        /// selected gives IsHidden false and IsCollapsed true; any unselected item gives IsHidden
        /// true and IsCollapsed false.
        /// </summary>
        public static void UpdateGroupItemSelection(GroupItem groupItem, bool updateParent = true)
        {
            CollectionViewGroup collectionViewGroup = groupItem.DataContext as CollectionViewGroup;
            if (collectionViewGroup == null)
            {
                return;
            }
            IEnumerable<KeyValueText> source = from c in collectionViewGroup.Items
            where c is KeyValueText
            select c as KeyValueText;
            if (source.Count() == 0)
            {
                return;
            }
            bool? flag = source.All(item => item.IsSelected);
            SetIsHidden(groupItem, !flag.Value);
            SetIsCollapsed(groupItem, flag.Value);
            if (updateParent)
            {
                // As in UpdateGroupItemState, the parent is refreshed without revisiting its
                // children.
                GroupItem parentGroupItem = App.Features.WpfHelpers.FindLogicalAncestor<GroupItem>(groupItem);
                if (parentGroupItem != null)
                {
                    UpdateSubgroupItemSelections(parentGroupItem, false);
                }
            }
        }

        /// <summary>
        /// Gathers KeyValueText items from the direct subgroups only and applies the same
        /// all-selected rule as UpdateGroupItemSelection; with updateChildren, each visual child
        /// GroupItem is then refreshed from its own items.
        /// </summary>
        public static void UpdateSubgroupItemSelections(GroupItem groupItem, bool updateChildren = false)
        {
            CollectionViewGroup collectionViewGroup = groupItem.DataContext as CollectionViewGroup;
            if (collectionViewGroup == null)
            {
                return;
            }
            List<KeyValueText> list = new List<KeyValueText>();
            foreach (CollectionViewGroup collectionViewGroup2 in collectionViewGroup.Items.OfType<CollectionViewGroup>())
            {
                IEnumerable<KeyValueText> collection = from c in collectionViewGroup2.Items.Cast<object>()
                where c is KeyValueText
                select c as KeyValueText;
                list.AddRange(collection);
            }
            if (list.Count<KeyValueText>() == 0)
            {
                return;
            }
            bool? flag = list.All((KeyValueText item) => item.IsSelected);
            SetIsHidden(groupItem, !flag.Value);
            SetIsCollapsed(groupItem, flag.Value);
            if (updateChildren)
            {
                using (IEnumerator<GroupItem> enumerator2 = App.Features.WpfHelpers.EnumerateVisualChildren<GroupItem>(groupItem, true).GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        GroupItem childGroupItem = enumerator2.Current;
                        UpdateGroupItemSelection(childGroupItem, false);
                    }
                }
            }
        }
    }
}
