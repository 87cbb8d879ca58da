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

        /// <summary>The licence context the part's commands check before they run, for the host version it started in.</summary>
        public static Licensing.LicensedCommandBase cFe { get; private set; }

        public Result OnStartup(UIControlledApplication application)
        {
            Instance = this;
            cFe = new Licensing.LicensedCommandBase { RevitVersion = application.ControlledApplication.VersionNumber };
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application) => Result.Succeeded;
    }
}
