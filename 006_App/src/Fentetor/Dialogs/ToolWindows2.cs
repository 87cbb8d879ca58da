using System;
using System.Windows;
using System.Windows.Controls;
using App.Codes;
using CategoryEditor;
using Fentetor.Data;

namespace Fentetor.Dialogs
{
    // More of the tool's windows that stand in no file and have no XAML (written from their callers:
    // TagExtensions2.OpenStoredSettings/OpenTagWindow open them, TagCommands.TagDialogHandler reads
    // their data context and choice). Plainest working views, built in code like ToolWindows.cs:
    // a check box per view of the view model's list, a choice of group style, and buttons that hand
    // the window to the dialog event.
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
}
