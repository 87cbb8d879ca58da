using System.Windows;

namespace App.Helpers
{
    /// <summary>Prepares the part's windows: the host's main window owns them (the start's dialog registry).</summary>
    public static class WindowHelper
    {
        public static void Initialize(Window window) => global::Geometry5.DialogRegistry.Register(window);
    }
}
