/*
 * TreeView that handles TreeNode selection itself on mouse-down and uses the IsLoading flag of
 * nodes in the view model's dimItems list as the selection mark. A plain click clears all marks
 * and toggles the clicked node. Ctrl keeps the existing marks. Shift marks every node between the
 * anchor and the clicked node by their positions in that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Features;
using App.Models;
using App.ViewModels;
using Resources;

namespace App.Controls
{
    public class RangeSelectTreeView : TreeView
    {
        public static readonly DependencyProperty IsRangeSelectableProperty =
          DependencyProperty.RegisterAttached(StringTable.GetCachedText694(), typeof(bool), typeof(RangeSelectTreeView));
        //------------------------------------------------------   
        //
        //  Private Data
        //    
        //------------------------------------------------------

        private TreeNode lastSelectedItem;
        private List<TreeNode> cachedItems;

        public RangeSelectTreeView()
        {
            this.Style = FormExtensions.LoadRowStyle();
            this.ItemContainerStyle = FormExtensions.LoadGridStyle();
            this.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);
            this.SetValue(VirtualizingStackPanel.VirtualizationModeProperty, VirtualizationMode.Standard);
        }

        //------------------------------------------------------   
        //
        //  Private Methods
        //    
        //------------------------------------------------------
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Clicks whose original source is a Shape, Grid or Border are left to default handling
            // and change no marks.
            if (e.OriginalSource is System.Windows.Shapes.Shape || e.OriginalSource is Grid || e.OriginalSource is Border)
                return;

            TreeNode clickedItem = (e.OriginalSource as FrameworkElement)?.DataContext as TreeNode;
            if (clickedItem != null) {
                HandleSelection(clickedItem);
            }
        }

        public static bool GetIsRangeSelectable(UIElement element)
        {
            return (bool)element.GetValue(IsRangeSelectableProperty);
        }
        private void HandleSelection(TreeNode clickedItem)
        {
            if (cachedItems == null)
                cachedItems = (DataContext as MainViewModel).dimItems;

            if (!WpfHelpers.IsCtrlDown()) {
                cachedItems.ForEach(x => x.IsLoading = false);
            }


            if (WpfHelpers.IsShiftDown() && lastSelectedItem != null) {
                List<TreeNode> itemsInRange = GetItemsInRange(lastSelectedItem, clickedItem);

                if (itemsInRange.Any()) {
                    itemsInRange.ForEach(x => x.IsLoading = true);
                    // The anchor becomes the last node of the range in list order, not the clicked
                    // node. With the anchor at 5 and a click at 2, nodes 2 to 5 are marked and 5
                    // stays the anchor.
                    lastSelectedItem = itemsInRange.LastOrDefault();
                }
            }
            else {
                // Without Ctrl the node was just cleared above, so this always marks it. With Ctrl
                // it flips the node's current mark.
                clickedItem.IsLoading = !clickedItem.IsLoading;
                lastSelectedItem = clickedItem;
            }
        }

        private List<TreeNode> GetItemsInRange(TreeNode firstItem, TreeNode secondItem)
        {
            int index1 = cachedItems.IndexOf(firstItem);
            int index2 = cachedItems.IndexOf(secondItem);

            // Worked example: index1 5 and index2 2 give start 2 and count 4, so the range is
            // items 2 to 5. If only one node is found, start is its index and count is 1. If
            // neither is found, the result is empty.
            int startIndex = ((index1 <= index2 && index1 != -1) || index2 == -1) ? index1 : index2;
            int count = (index1 > index2) ? index1 - index2 + 1 : index2 - index1 + 1;

            if (index1 == -1 && index2 == -1)
                count = 0;
            else if (index1 == -1 || index2 == -1)
                count = 1;

            return count > 0 ? cachedItems.GetRange(startIndex, count) : new List<TreeNode>();
        }
    }
}
