using System;
using System.Windows;
using System.Windows.Controls;
using App.Codes;
using CategoryEditor;
using Fentetor.Data;

namespace Fentetor.Dialogs
{
    // The tool's view-list windows, built in code without XAML like ToolWindows.cs
    // (TagExtensions2.OpenStoredSettings/OpenTagWindow open them, TagCommands.TagDialogHandler reads
    // their data context and choice): a check box per view of the view model's list, a choice of
    // group style, and buttons that hand the window to the dialog event.

    internal static class ViewListParts
    {
        /// <summary>A check box per item of the data context's view list (path "Views": name and IsChecked).</summary>
        public static void AddViewList(StackPanel panel)
        {
            var box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("IsChecked"));
            box.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding("Name"));
            var list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = box } };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new System.Windows.Data.Binding("Views"));
            panel.Children.Add(new ScrollViewer { Content = list, MaxHeight = 400 });
        }
    }

    /// <summary>The views and sheets to tag, from the settings' view set (the session of the settings in use).</summary>
    public class ColumnWindow : Window
    {
        public ColumnWindow()
        {
            var panel = ToolWindowParts.Open(this, nameof(ColumnWindow), Sessions.ModelRegistry.Instance.Primary?.Session);
            ViewListParts.AddViewList(panel);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Standard), (s, e) => { Fentetor.App.DialogEvent.Raise(this); Close(); });
        }
    }

    /// <summary>The group style the views of the active sheet are tagged with.</summary>
    public class StyleWindow : Window
    {
        // The context and title are those the window registry knows the open window by
        // (TagExtensions2.OpenTagWindow asks WindowRegistry.TryActivate with them first).
        public StyleWindow(Licensing.LicensedCommandBase context, string title)
        {
            var model = new StyleViewModel();
            var panel = ToolWindowParts.Open(this, title, model);
            var styles = new ComboBox { ItemsSource = Enum.GetValues(typeof(TagGroupStyle)), Margin = new Thickness(2) };
            styles.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new System.Windows.Data.Binding(nameof(model.GroupStyle)));
            panel.Children.Add(styles);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Standard), (s, e) => { Fentetor.App.DialogEvent.Raise(this); Close(); });
        }
    }

    /// <summary>The views of a view set: review their empty tags, or dimension their grids.</summary>
    public class GroupWindow : Window
    {
        public ChannelKind Choice { get; set; }

        public GroupWindow()
        {
            var panel = ToolWindowParts.Open(this, nameof(GroupWindow), new ViewSetViewModel());
            ViewListParts.AddViewList(panel);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Pending), (s, e) => Choose(ChannelKind.Pending));
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Retired), (s, e) => Choose(ChannelKind.Retired));
        }

        private void Choose(ChannelKind choice)
        {
            Choice = choice;
            Fentetor.App.DialogEvent.Raise(this);
        }
    }
}
