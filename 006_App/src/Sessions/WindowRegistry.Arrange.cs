using System.Linq;
using System.Windows;
using System.Windows.Interop;
using Licensing;

namespace Sessions
{
    public static partial class WindowRegistry
    {
        /// <summary>
        /// Brings forward a window with the title that is open over the context's host window
        /// (TagExtensions2.OpenTagWindow opens one only when there is none); false when none is open.
        /// </summary>
        public static bool TryActivate(LicensedCommandBase context, string title)
        {
            if (context == null) return false;
            Window window = PresentationSource.CurrentSources.OfType<HwndSource>().Select(source => source.RootVisual).OfType<Window>()
                .FirstOrDefault(open => open.Title == title && new WindowInteropHelper(open).Owner == context.afe);
            if (window == null) return false;
            if (window.WindowState == WindowState.Minimized) window.WindowState = WindowState.Normal;
            return window.Activate();
        }
    }
}
