// TagExtensions2.ReportError, the commands' error path. The settings it adds to the report are read
// by the partial method ReadSettingsForReport (TagExtensions2.Snapshot.cs): the report carries the
// primary settings when the auto-tagging tool has made them, else none. The report is posted with
// part 001's RequestWithRetries.
using System;
using System.Reflection;
using System.Windows;
using Newtonsoft.Json.Linq;
using App.Extensions;
using App.Models2;
using App.Slots;
using App.Strings;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        public static void ReportError(this Exception e, bool showMessageBox = true)
        {
            // A user cancelling a Revit operation is not treated as an error, so nothing is shown
            // or sent.
            if (e is Autodesk.Revit.Exceptions.OperationCanceledException) return;
            var errorMessage = StringTable.LazyString344();
            bool isNewError = Fentetor.App.GateChecks.IsNewErrorReported(errorMessage);

            // The dialog is shown only when the gate check says this message was not newly
            // reported. The report below is sent in every case.
            if (showMessageBox && !isNewError) MessageDialog.Show(errorMessage, "x54a0e8c17ebb21a1", MessageBoxImage.Exclamation);

            dynamic payload = new JObject();
            payload.stack_trace = e.StackTrace;
            payload.subscr_id = Fentetor.App.cFe.SecretId();
            payload.product = Fentetor.App.cFe.RevitYear();
            payload.lic_status = Fentetor.App.cFe.GetLicenseResult().ToString();
            string settingsJson = null;
            ReadSettingsForReport(ref settingsJson);
            payload.settings = settingsJson;

            string errorString = e.GetType().FullName + StringTable.LazyString345() + e.Message;
            // Aggregate exceptions are flattened so that nested inner exceptions are listed one by
            // one. Other exceptions contribute only their first InnerException.
            if (e is AggregateException aggregateException)
            {
                errorString += StringTable.LazyString346();
                foreach (var exception in aggregateException.Flatten().InnerExceptions)
                {
                    errorString += string.Format(StringTable.LazyString347(), exception);
                }
            }
            else if (e.InnerException != null) errorString = errorString + StringTable.LazyString348() + e.InnerException;

            payload.message = errorString;
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            payload.version = version;
            string url = Uri.EscapeUriString("https://reports.example/ipn/app_error_alert.php");
            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);
        }

        /// <summary>The settings of the auto-tagging tool as JSON, or null when it has none.</summary>
        static partial void ReadSettingsForReport(ref string settingsJson);
    }
}
