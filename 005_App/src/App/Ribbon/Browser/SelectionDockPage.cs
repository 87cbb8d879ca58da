/*
 * Registers the page as a Revit dockable pane: it supplies itself as the pane content, starts
 * tabbed behind the Project Browser with a minimum size of 330 by 330, and uses the KeepAlive
 * editor interaction type.
 */
using Autodesk.Revit.UI;
using System.Windows;
using System.Windows.Controls;

namespace App.Ribbon.Browser
{
    public partial class SelectionDockPage : Page, IDockablePaneProvider
    {
        public void SetupDockablePane(DockablePaneProviderData data)
        {
            data.FrameworkElement = this as System.Windows.FrameworkElement;
            data.InitialState = new DockablePaneState();
            data.InitialState.DockPosition = DockPosition.Tabbed;
            data.InitialState.MinimumWidth = 330;
            data.InitialState.MinimumHeight = 330;
            data.InitialState.TabBehind = Autodesk.Revit.UI.DockablePanes.BuiltInDockablePanes.ProjectBrowser;

            data.EditorInteraction = new EditorInteraction(EditorInteractionType.KeepAlive);
        }

    }
}
