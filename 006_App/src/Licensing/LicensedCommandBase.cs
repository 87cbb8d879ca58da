// The licence context of part 006's commands (Fentetor.App.cFe): part 001's licence state, and the
// host objects of the command that is running, which TagExtensions2.RunLicensedCommand binds
// before it checks the host version and the licence. Its callers name some members under other
// names; each other name reads the same value.
using System;
using System.Linq;
using App.Extensions;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LicManager.Data.Enums;
using x75fdad59d86ce68a;

namespace Licensing
{
    public class LicensedCommandBase : LicenseContext
    {
        public UIApplication UiApplication { get; set; }
        public Application Application { get; set; }
        public Document Document { get; set; }
        public UIDocument UiDocument { get; set; }
        /// <summary>The host's main window, owner of the part's dialogs.</summary>
        public IntPtr afe => j.MainWindowHandle;
        public string[] xd8353be02a7ce0bd() => RegistryKeys.ToArray();
        // The part's windows pass true for the windows that stay open beside the host (the review
        // lists, which raise external events and follow the host's selection), false for dialogs
        // whose result the caller reads (the start dialog's DialogResult, the editor's FinishDialog).
        public void x934aeb1f3e065173(System.Windows.Window window, bool modeless) => ShowNotification(window, !modeless);
        public void ShowWindow(System.Windows.Window window, bool modeless) => ShowNotification(window, !modeless);

        /// <summary>Where the part's windows were closed, for the session.</summary>
        public WindowServices.WindowPlacement WindowPlacement { get; } = new WindowServices.WindowPlacement();

        /// <summary>Minutes a valid licence goes without being checked again.</summary>
        public int CheckIntervalMinutes { get; set; } = 60;

        /// <summary>The host version the licence is for.</summary>
        public string GetTargetVersion() => RevitVersion;
        public LicenseStatus GetLicenseStatus() => Status;
        public int GetCheckIntervalMinutes() => CheckIntervalMinutes;
        // The names the error report reads them under (Fentetor.App.cFe).
        public string SecretId() => SubscriptionId;
        public string RevitYear() => RevitVersion;

        /// <summary>The host's version and its user, which new settings record (as <c>Fentetor.App.cFe</c>).</summary>
        public string GetRevitVersion() => Application?.VersionNumber ?? RevitVersion;

        public string GetProfileName() => Application?.Username;
        public LicenseStatus GetLicenseResult() => Status;
        public void ShowLicenseWindow() => ShowNotification(new StatusNotification(this), true);
    }

    public static class LicenseValidator
    {
        /// <summary>Checks the licence with the licence server again and keeps the status it answers.</summary>
        public static void Validate(LicensedCommandBase context) => context.Status = context.CheckLicense().Status ?? LicenseStatus.Unknown;
    }
}
