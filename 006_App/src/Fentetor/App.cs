using System;
using System.Diagnostics;
using Autodesk.Revit.UI;

namespace Fentetor
{
    /// <summary>
    /// The part's application: the host starts it from the add-in manifest and it keeps the
    /// process-wide objects the part's windows and commands reach through it.
    /// </summary>
    public class App : IExternalApplication
    {
        /// <summary>The running application, set when the host starts it.</summary>
        public static App Instance { get; private set; }

        /// <summary>The host's main window, owner of the part's message boxes and dialogs.</summary>
        public IntPtr MainWindowHandle => Process.GetCurrentProcess().MainWindowHandle;

        public IntPtr OwnerHandle => MainWindowHandle;

        public Result OnStartup(UIControlledApplication application)
        {
            Instance = this;
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application) => Result.Succeeded;
    }
}
