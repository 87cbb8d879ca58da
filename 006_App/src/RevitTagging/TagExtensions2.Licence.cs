using System;
using App.Strings;
using Autodesk.Revit.UI;
using LicManager.Data.Enums;
using Licensing;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        private static bool licenseWarned = false;
        private static DateTime lastLicenseCheck = DateTime.Now;

        /// <summary>
        /// Binds the command to the current Revit session, then gates it on the program version and
        /// the licence. It returns Succeeded only when the licence ends up Active or ActiveTrial,
        /// so every other status fails the command.
        /// </summary>
        public static Result RunLicensedCommand(
            this LicensedCommandBase w,
            ExternalCommandData x)
        {
            var application = x.Application;
            w.UiApplication = application;
            w.Application = application.Application;
            w.Document = application.ActiveUIDocument.Document;
            w.UiDocument = new UIDocument(w.Document);
            // The add-in is built for one Revit version. A mismatch in the trimmed version string
            // stops the command before any licence work is done.
            var text = w.GetTargetVersion();
            var text2 = w.Application.VersionNumber.Trim();
            if (text != text2)
            {
                TaskDialog.Show(StringTable.LazyString255(), StringTable.LazyString256());
                return Result.Failed;
            }

            var licenseStatus = w.GetLicenseStatus();
            bool needsActivation;
            // Server or network outages count as not needing activation here, so an offline user
            // is not sent to the activation window. Any other status prompts activation only if no
            // expiry warning has been shown yet.
            switch (licenseStatus)
            {
                case LicenseStatus.Active:
                case LicenseStatus.ActiveTrial:
                case LicenseStatus.ServerUnavailable:
                case LicenseStatus.NoInternet:
                    needsActivation = false;
                    break;
                default:
                    needsActivation = !licenseWarned;
                    break;
            }

            if (needsActivation) w.ShowLicenseWindow();
            else if (licenseStatus == LicenseStatus.Active || licenseStatus == LicenseStatus.ActiveTrial)
            {
                // Active licences are revalidated at most once per check interval.
                // lastLicenseCheck is kept across runs, so with a 60-minute interval a command run
                // 30 minutes after a check skips validation.
                if ((DateTime.Now - lastLicenseCheck).TotalMinutes >= w.GetCheckIntervalMinutes())
                {
                    LicenseValidator.Validate(w);
                    lastLicenseCheck = DateTime.Now;
                    licenseWarned = w.GetLicenseStatus() == LicenseStatus.Expired;
                }
            }
            else if (licenseStatus == LicenseStatus.ServerUnavailable || licenseStatus == LicenseStatus.NoInternet ||
                     licenseStatus == LicenseStatus.Expired)
            {
                // Statuses that may recover, plus Expired, are revalidated on every run with no
                // interval throttle.
                LicenseValidator.Validate(w);
                lastLicenseCheck = DateTime.Now;
                licenseWarned = w.GetLicenseStatus() == LicenseStatus.Expired;
            }

            // The status is read again here because Validate or the licence window may have
            // changed it since the switch above.
            if (w.GetLicenseStatus() != LicenseStatus.Active && w.GetLicenseStatus() != LicenseStatus.ActiveTrial)
                return Result.Failed;
            return Result.Succeeded;
        }
    }
}
