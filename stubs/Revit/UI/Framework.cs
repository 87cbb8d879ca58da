// Stand-in for the host's internal UI framework (UIFramework, UIFrameworkServices): the shortcut
// table, the main window and the service that runs a ribbon button's external command.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.UI;

namespace UIFrameworkServices
{
    public enum StType { ExternalCommands = 0, RibbonCommands = 1 }

    public class ShortcutItem
    {
        public string CommandName { get; set; }
        public string CommandId { get; set; }
        public string CommandPaths { get; set; }
        public string Shortcuts { get; set; }
        public StType ShortcutType { get; set; }
    }

    public static class ExternalCommandHelper
    {
        /// <summary>
        /// Runs the external command behind the ribbon button <paramref name="id"/>: the host
        /// creates the button's command class and calls its Execute. A button, assembly or class
        /// that cannot be found throws.
        /// </summary>
        public static void executeExternalCommand(string id)
        {
            Autodesk.Windows.RibbonItem control = AllItems().FirstOrDefault(item => item.Id == id)
                ?? throw new InvalidOperationException("No ribbon button has the id " + id + ".");
            if (!(control.HostItem is PushButton button)) throw new InvalidOperationException("The ribbon item " + id + " has no external command.");
            Assembly assembly = Assembly.LoadFrom(button.AssemblyName);
            Type type = assembly.GetType(button.ClassName)
                ?? throw new InvalidOperationException("The class " + button.ClassName + " was not found in " + button.AssemblyName + ".");
            var command = (IExternalCommand)Activator.CreateInstance(type);
            string message = string.Empty;
            var data = new ExternalCommandData(UIControlledApplication.Current.GetUIApplication());
            Result result = command.Execute(data, ref message, new ElementSet());
            if (result == Result.Failed) TaskDialog.Show(button.ItemText, message);
        }

        private static IEnumerable<Autodesk.Windows.RibbonItem> AllItems()
        {
            foreach (Autodesk.Windows.RibbonTab tab in Autodesk.Windows.ComponentManager.Ribbon.Tabs)
                foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
                    foreach (Autodesk.Windows.RibbonItem item in panel.Source.Items)
                    {
                        yield return item;
                        if (item is Autodesk.Windows.RibbonList list)
                            foreach (Autodesk.Windows.RibbonItem child in list.Items.OfType<Autodesk.Windows.RibbonItem>()) yield return child;
                        if (item is Autodesk.Windows.RibbonRowPanel row)
                            foreach (Autodesk.Windows.RibbonItem child in row.Items) yield return child;
                    }
        }
    }

    public static class ManageViewsService
    {
        /// <summary>The stand-in host has no view frames, so no frame has a title.</summary>
        public static string getFrameTitle(IntPtr frameHandle) => null;
    }
}

namespace UIFramework
{
    public static class ShortcutsHelper
    {
        public static Dictionary<string, UIFrameworkServices.ShortcutItem> Commands { get; } = new Dictionary<string, UIFrameworkServices.ShortcutItem>();
        public static List<string> ShortcutFilter { get; } = new List<string>();
    }

    public class ViewFrame
    {
        public IntPtr hostHWnd { get; set; }
    }

    /// <summary>The host's main window; the console stand-in host has none.</summary>
    public class MainWindow : System.Windows.Window
    {
        public static MainWindow getMainWnd() => null;
        public IList<ViewFrame> getAllViews() => new List<ViewFrame>();
    }
}
