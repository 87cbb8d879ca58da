/*
 * Code behind two WPF resource dictionaries; the event handlers here are attached by the loaded
 * markup. The ExpanderStyles handlers take the sender as an Expander, find its enclosing GroupItem
 * with FindLogicalAncestor, and call a GroupExpansion refresh method with true. TreeViewStyles
 * attaches a MouseDown handler to a style through IStyleConnector.Connect; a click toggles the
 * item's expansion and clears its selection. Each dictionary guards its markup load with its own
 * contentLoaded flag.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace PageEditor.Styles
{
    public partial class ExpanderStyles : global::System.Windows.ResourceDictionary, global::System.Windows.Markup.IComponentConnector, global::System.Windows.Markup.IStyleConnector
    {
        /// <summary>
        /// Prevents the markup from being loaded twice.
        /// </summary>
        private bool contentLoaded;

        /// <summary>
        /// The sender is cast with as, so the ancestor lookup receives null when the sender is not
        /// an Expander.
        /// </summary>
        private void OnExpanderRefreshNested(object sender, System.EventArgs e)
        {
            global::System.Windows.Controls.Expander expander;
            expander = sender as global::System.Windows.Controls.Expander;
            global::System.Windows.Controls.GroupItem groupItem;
            groupItem = global::ViewTextHelpers.VisualTreeHelper2.FindLogicalAncestor<System.Windows.Controls.GroupItem>(expander);
            global::App.Ribbon.Browser.GroupExpansion.RefreshNestedItemStates(groupItem, true);
        }

        /// <summary>
        /// Same lookup as the other handlers, but refreshes item states rather than nested or
        /// selection states.
        /// </summary>
        private void OnExpanderRefreshItems(object sender, System.EventArgs e)
        {
            global::System.Windows.Controls.Expander expander;
            expander = sender as global::System.Windows.Controls.Expander;
            global::System.Windows.Controls.GroupItem groupItem;
            groupItem = global::ViewTextHelpers.VisualTreeHelper2.FindLogicalAncestor<System.Windows.Controls.GroupItem>(expander);
            global::App.Ribbon.Browser.GroupExpansion.RefreshItemStates(groupItem, true);
        }

        /// <summary>
        /// Same lookup, refreshing selection states of the enclosing group.
        /// </summary>
        private void OnExpanderRefreshSelection(object sender, System.EventArgs e)
        {
            global::System.Windows.Controls.Expander expander;
            expander = sender as global::System.Windows.Controls.Expander;
            global::System.Windows.Controls.GroupItem groupItem;
            groupItem = global::ViewTextHelpers.VisualTreeHelper2.FindLogicalAncestor<System.Windows.Controls.GroupItem>(expander);
            global::App.Ribbon.Browser.GroupExpansion.RefreshSelectionStates(groupItem, true);
        }

        /// <summary>
        /// Property-change counterpart of OnExpanderRefreshItems with the same effect, usable where
        /// the markup hooks a DependencyPropertyChanged event.
        /// </summary>
        private void OnExpanderItemsPropertyChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            global::System.Windows.Controls.Expander expander;
            expander = sender as global::System.Windows.Controls.Expander;
            global::System.Windows.Controls.GroupItem groupItem;
            groupItem = global::ViewTextHelpers.VisualTreeHelper2.FindLogicalAncestor<System.Windows.Controls.GroupItem>(expander);
            global::App.Ribbon.Browser.GroupExpansion.RefreshItemStates(groupItem, true);
        }

        /// <summary>
        /// Property-change counterpart of OnExpanderRefreshSelection with the same effect.
        /// </summary>
        private void OnExpanderSelectionPropertyChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            global::System.Windows.Controls.Expander expander;
            expander = sender as global::System.Windows.Controls.Expander;
            global::System.Windows.Controls.GroupItem groupItem;
            groupItem = global::ViewTextHelpers.VisualTreeHelper2.FindLogicalAncestor<System.Windows.Controls.GroupItem>(expander);
            global::App.Ribbon.Browser.GroupExpansion.RefreshSelectionStates(groupItem, true);
        }

        /// <summary>
        /// Same guard as the window: the flag is set before LoadComponent, and the path comes from
        /// StringTable.yt().
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
            {
                return;
            }

            this.contentLoaded = true;
            global::System.Uri resourceLocator;
            resourceLocator = new global::System.Uri(global::App.Strings.StringTable.yt(), System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this.contentLoaded = true;
        }
    }
}

namespace PageEditor.Styles
{
    /// <summary>
    /// Resource dictionary that loads its markup as soon as it is constructed.
    /// </summary>
    public class TreeViewStyles : global::System.Windows.ResourceDictionary, global::System.Windows.Markup.IComponentConnector, global::System.Windows.Markup.IStyleConnector
    {
        private bool contentLoaded;

        public TreeViewStyles()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// A hard cast is used, so a sender that is not a TreeViewItem throws. MouseDown bubbles,
        /// so a click on a nested item is handled by the inner item first. That sets Handled, and
        /// the outer items then skip the toggle, so only the clicked item opens or closes.
        /// </summary>
        private void OnTreeViewItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Controls.TreeViewItem item;
            item = (System.Windows.Controls.TreeViewItem)sender;
            if ((item != null) && (e.Handled != true))
            {
                item.IsExpanded = (item.IsExpanded == false);
                // Clearing IsSelected means a click only expands or collapses the item and never
                // leaves it selected.
                item.IsSelected = false;
                e.Handled = true;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
            {
                return;
            }
            this.contentLoaded = true;
            global::System.Uri resourceLocator;
            resourceLocator = new global::System.Uri(global::App.Strings.StringTable.yU(), System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this.contentLoaded = true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        void global::System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            // Id 1 is the style whose target receives the MouseDown EventSetter; any other id is
            // ignored.
            switch (connectionId)
            {
                case 1:
                    global::System.Windows.EventSetter setter;
                    setter = new global::System.Windows.EventSetter();
                    // The setter is added to the style's Setters collection, which is cast to
                    // Collection<SetterBase> for Add, so every element using that style runs
                    // OnTreeViewItemMouseDown.
                    setter.Event = System.Windows.UIElement.MouseDownEvent;
                    setter.Handler = new System.Windows.Input.MouseButtonEventHandler(this.OnTreeViewItemMouseDown);
                    ((global::System.Collections.ObjectModel.Collection<global::System.Windows.SetterBase>)((global::System.Windows.Style)(target)).Setters).Add(setter);
                    break;

                default: return;
            }
        }
    }
}
