using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.DB;
using App.Codes;
using CategoryEditor;

namespace Fentetor.Dialogs
{
    // The tool's small windows, built in code without XAML (TagCommands.TagDialogHandler reads
    // their choice and data context): each is a row of check boxes for the view model's switches and
    // buttons that set the choice and hand the window to the dialog event.

    internal static class ToolWindowParts
    {
        public static StackPanel Open(Window window, string title, object dataContext)
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            window.Title = title;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.DataContext = dataContext;
            window.Content = panel;
            return panel;
        }

        public static void AddSwitch(StackPanel panel, string path)
        {
            var box = new CheckBox { Content = path, Margin = new Thickness(2) };
            box.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(path));
            panel.Children.Add(box);
        }

        public static void AddButton(StackPanel panel, string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += click;
            panel.Children.Add(button);
        }
    }

    /// <summary>The tool's actions: review the empty tags of the active view, or dimension grids.</summary>
    public class ActionWindow : Window
    {
        public ChannelKind Choice { get; set; }

        public ActionWindow()
        {
            var panel = ToolWindowParts.Open(this, nameof(ActionWindow), null);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Pending), (s, e) => Choose(ChannelKind.Pending));
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Retired), (s, e) => Choose(ChannelKind.Retired));
        }

        private void Choose(ChannelKind choice)
        {
            Choice = choice;
            Fentetor.App.DialogEvent.Raise(this);
        }
    }

    /// <summary>How the grids of the given views (none: the active one) are dimensioned.</summary>
    public class SelectionWindow : Window
    {
        public List<ElementId> ViewIds { get; }

        public SelectionWindow() : this(null) { }

        public SelectionWindow(List<ElementId> viewIds)
        {
            ViewIds = viewIds;
            var model = RevitTagging.TagExtensions4.ToLeaderModel(Fentetor.App.Settings.GetOrCreate(Fentetor.App.cFe.Document, () => new SettingsModels.GridOptions()));
            var panel = ToolWindowParts.Open(this, nameof(SelectionWindow), model);
            foreach (var path in new[] { nameof(model.AnnotateTop), nameof(model.AnnotateLeft), nameof(model.AnnotateRight), nameof(model.AnnotateBottom) })
                ToolWindowParts.AddSwitch(panel, path);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Standard), (s, e) => { Fentetor.App.DialogEvent.Raise(this); Close(); });
        }
    }

    /// <summary>Which grid bubbles are shown.</summary>
    public class LegendWindow : Window
    {
        public LegendWindow()
        {
            var model = RevitTagging.TagExtensions4.ToAnnotationModel(Fentetor.App.AnnotationSettings);
            var panel = ToolWindowParts.Open(this, nameof(LegendWindow), model);
            foreach (var path in new[] { nameof(model.AnnotateTop), nameof(model.AnnotateLeft), nameof(model.AnnotateRight), nameof(model.AnnotateBottom) })
                ToolWindowParts.AddSwitch(panel, path);
            ToolWindowParts.AddButton(panel, nameof(ChannelKind.Standard), (s, e) => Fentetor.App.DialogEvent.Raise(this));
        }
    }
}
