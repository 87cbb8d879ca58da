/*
 * Backs the license dialog. The constructor turns a LicenseContext's type and status into display
 * text, a red or green status brush and the visibility of two license-type panels, then wires
 * three commands. Applying a key sends the trimmed key, product name and Revit version to the
 * license server, parses the JSON reply, rewrites the registry key list, and activates either a
 * single or a borrowed license through LicenseManager. Returning a license goes through
 * LicenseManager, and transferring one posts this machine's hardware ids to the server. Server
 * requests show the shared LicenseContext.Progress window, which is closed before any message box.
 * Successful actions call RefreshRequested, so the owner has to assign that delegate before a
 * command runs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using App.Extensions;
using x75fdad59d86ce68a;
using App.Models2;
using App.ViewModels;
using Autodesk.Revit.UI;
using App.Features;
using Model.Phases;
using Model.Segments;
using Newtonsoft.Json.Linq;
using Resources;
using LicManager.Data.Enums;

namespace LicenseUi
{
    public class LicenseViewModel : NotifyBase
    {
        private string licenseKey;
        /// <summary>
        /// Both panels start visible, and the constructor collapses at most one of them depending
        /// on the license type.
        /// </summary>
        private Visibility licenseTypeOneVisibility = Visibility.Visible;
        private Visibility licenseTypeTwoVisibility = Visibility.Visible;

        public string LicenseKey
        {
            get { return licenseKey; }
            set
            {
                licenseKey = value;
                // The change notification uses a name taken from the string table instead of the
                // caller's name, so that entry has to equal the bound property name for the view
                // to update.
                OnPropertyChanged(StringTable.LicenseKeyName());
            }
        }

        public Visibility LicenseTypeOneVisibility
        {
            get { return licenseTypeOneVisibility; }
            set
            {
                licenseTypeOneVisibility = value;
                OnPropertyChanged(StringTable.LicenseTypeOneVisibilityName());
            }
        }

        public Visibility LicenseTypeTwoVisibility
        {
            get { return licenseTypeTwoVisibility; }
            set
            {
                licenseTypeTwoVisibility = value;
                OnPropertyChanged(StringTable.LicenseTypeTwoVisibilityName());
            }
        }
        /// <summary>
        /// These are set only in the constructor and raise no change notification, so the view sees
        /// their initial values.
        /// </summary>
        public bool IsInvalidLicense { get; set; }
        public string LicenseStatusText { get; set; }
        public string LicenseTypeText { get; set; }
        public ICommand ApplyKeyCommand { get; set; }
        public ICommand ReturnLicenseCommand { get; set; }
        public ICommand TransferLicenseCommand { get; set; }
        public SolidColorBrush StatusColor { get; set; }
        /// <summary>
        /// Invoked after a successful apply, return or transfer so the owner can rebuild the view;
        /// the owner has to assign it before any of these commands succeed.
        /// </summary>
        public Action RefreshRequested { get; set; }
        /// <summary>
        /// The license state this dialog shows and edits; the commands write Status, RegistryKeys
        /// and HardwareIdForTransfer back into it.
        /// </summary>
        LicenseContext viewModel;

        public LicenseViewModel(LicenseContext viewModel)
        {
            this.viewModel = viewModel;
            LicenseTypeText = viewModel.LicenseType.ToString();
            // Only ValidLicense and ValidTrial count as valid; every other status, including the
            // two lost states below, gets the red brush.
            IsInvalidLicense = viewModel.Status != LicenseStatus.ValidLicense &&
                               viewModel.Status != LicenseStatus.ValidTrial;
            if (IsInvalidLicense)
                StatusColor = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            else
                StatusColor = new SolidColorBrush(Color.FromRgb(27, 137, 60));

            // The two lost statuses are shown with the wording of the matching in-use statuses,
            // e.g. NetworkLicenseLost displays as the ToTitleWords form of
            // AllNetworkLicensesAreInUse.
            switch (viewModel.Status)
            {
                case LicenseStatus.NetworkLicenseLost:
                    LicenseStatusText = WpfHelpers.ToTitleWords(LicenseStatus.AllNetworkLicensesAreInUse.ToString());
                    break;
                case LicenseStatus.SingleLicenseLost:
                    LicenseStatusText = WpfHelpers.ToTitleWords(LicenseStatus.SingleLicenseIsInUse.ToString());
                    break;
                default:
                    LicenseStatusText = WpfHelpers.ToTitleWords(viewModel.Status.ToString());
                    break;
            }

            // SingleInternet hides panel one and SingleLocal hides panel two; any other type
            // leaves both panels visible.
            if (viewModel.LicenseType == PhaseKind.SingleInternet)
            {
                LicenseTypeOneVisibility = Visibility.Collapsed;
            }
            else if (viewModel.LicenseType == PhaseKind.SingleLocal)
            {
                LicenseTypeTwoVisibility = Visibility.Collapsed;
            }

            ApplyKeyCommand = new RelayCommand(ApplyLicenseKey);
            ReturnLicenseCommand = new RelayCommand(ReturnLicense);
            TransferLicenseCommand = new RelayCommand(TransferLicense);
        }

        private void ApplyLicenseKey()
        {
            // A blank or whitespace-only key stops here, before any connection check or progress
            // window.
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                TaskDialog.Show(StringTable.ErrorTitle(), StringTable.EmptyLicenseKeyError());
                return;
            }

            if (!LicenseHelper.IsInternetAvailable())
            {
                TaskDialog.Show(StringTable.NoConnectionTitle(), StringTable.Text077());
                return;
            }

            // Trim removes only leading and trailing whitespace; spaces inside the key are kept.
            var keyWithoutSpaces = LicenseKey.Trim();
            var encodedURLstr = Uri.EscapeUriString("https://license-server.example/ipn/lic_check_json.php");
            // The body is a dynamic JObject, so each assignment below adds a JSON property:
            // subscr_id, product and rv_version.
            dynamic json = new JObject();
            json.subscr_id = keyWithoutSpaces;
            json.product = viewModel.ProductName;
            json.rv_version = viewModel.RevitVersion;
            LicenseContext.Progress.Show(viewModel, "Initializing");
            ApiResponse result = LicenseHelper.RequestWithRetries(encodedURLstr, json);
            // An Error body sends an offline report but does not return; the same body is still
            // checked against the markers below.
            if (result.Body == ResponseCode.Error)
            {
                LicenseManager.SendOfflineReport(viewModel.SubscriptionId, StringTable.ApplyKeyReportSubject(), StringTable.Text081());
            }

            // The body is tested for three markers in order, and the first match closes progress
            // and shows its own message; only a body with none of them reaches the JSON parse.
            var requestErrorCode = result.Body;
            if (requestErrorCode.Contains(StringTable.Text099()))
            {
                LicenseContext.Progress.Close();
                MessageBox.Show(StringTable.WrongLicenseKey());
                return;
            }

            if (requestErrorCode.Contains(StringTable.Text097()))
            {
                LicenseContext.Progress.Close();
                MessageBox.Show(StringTable.WrongLicenseKeyOrRelogin());
                return;
            }

            if (requestErrorCode.Contains(StringTable.Text098()))
            {
                LicenseContext.Progress.Close();
                MessageBox.Show(StringTable.ErrorOccurred());
                return;
            }

            // JObject.Parse throws on a body that is not a JSON object.
            JObject jsonResult = JObject.Parse(requestErrorCode);

            var dic = jsonResult.ToObject<Dictionary<string, string>>();
            // The dictionary indexer throws KeyNotFoundException when a field is absent, and
            // int.Parse throws on a non-numeric count.
            var max_allowed_installs = int.Parse(dic[StringTable.Text100()]);
            var licenses_count_in_use = int.Parse(dic[StringTable.Text101()]);
            var license_type = dic[StringTable.Text104()];
            var original_machine_name = dic[StringTable.Text107()];
            // isLocal is true when the lower-cased field does not contain the marker; it chooses
            // whether ProductName or ProductFamily names the registry key that is kept.
            var isLocal = !dic[StringTable.Text102()].ToLower().Contains(StringTable.Text103());
            var currentResultMachine = isLocal ? viewModel.ProductName : viewModel.ProductFamily;
            // RegistryKeys is replaced by one path built from RegistryRoot, a fixed segment and
            // the chosen name, and the key under the other name is deleted next.
            viewModel.RegistryKeys = new List<string>
            {
                LicenseContext.RegistryRoot + StringTable.Text006() + currentResultMachine
            };

            var needToReplace = isLocal ? viewModel.ProductFamily : viewModel.ProductName;
            RegistryHelper.DeleteRegistryKey(LicenseContext.RegistryRoot + StringTable.Text006() + needToReplace);
            // Stays false unless one of the two license-type branches activates; an unrecognised
            // license_type leaves it false.
            var isLicenseActivated = false;

            // In this branch the install limit blocks only local licenses, e.g. one allowed with
            // one in use stops a local key but lets a non-local key continue.
            if (license_type == StringTable.Text106())
            {
                if (licenses_count_in_use >= max_allowed_installs && isLocal)
                {
                    LicenseContext.Progress.Close();
                    MessageBox.Show(StringTable.AlreadyActivated());
                    return;
                }

                // A hardware id already on the server has to match this product through
                // IsMatchingProductName; without one, the locally stored ids seed a new single
                // activation.
                var licenseHardwareId = dic[StringTable.Text109()];
                if (licenseHardwareId != null)
                {
                    if (!LicenseHelper.IsMatchingProductName(viewModel, licenseHardwareId))
                    {
                        LicenseContext.Progress.Close();
                        MessageBox.Show(StringTable.LicenseActivationError());
                        return;
                    }

                    isLicenseActivated = true;
                }
                else
                {
                    // Five entries are read by position, a last-written value and then four older
                    // ids, and passed in that order to InitializeSingleLicense.
                    var prevLicDocInfo = LicenseHelper.GetHardwareIds();
                    var lastDateWritten = prevLicDocInfo[0];
                    var vOldID = prevLicDocInfo[1];
                    var vOldOldID = prevLicDocInfo[2];
                    var vOldOldkID = prevLicDocInfo[3];
                    var vOldOkID = prevLicDocInfo[4];
                    isLicenseActivated = LicenseManager.InitializeSingleLicense(viewModel, keyWithoutSpaces,
                        licenses_count_in_use, lastDateWritten, vOldID, vOldOldID, vOldOldkID,
                        vOldOkID);
                }
            }
            else if (license_type == StringTable.Text105())
            {
                // Here the limit applies whatever isLocal is, e.g. three in use of three allowed
                // shows AllLicensesInUse.
                if (licenses_count_in_use >= max_allowed_installs)
                {
                    LicenseContext.Progress.Close();
                    MessageBox.Show(StringTable.AllLicensesInUse());
                    return;
                }

                // An empty machine name from the server adopts this machine's domain name; a
                // different name blocks activation unless it lower-cases to the string-table
                // value, which is then passed on unchanged.
                var localMachineName = LicenseHelper.GetDomainName();
                if (string.IsNullOrEmpty(original_machine_name))
                    original_machine_name = localMachineName;
                else if (original_machine_name != localMachineName &&
                         original_machine_name.ToLower() != StringTable.Text108())
                {
                    LicenseContext.Progress.Close();
                    MessageBox.Show(StringTable.LicenseActivatedForOtherMachine());
                    return;
                }

                // The machine name passed here may be the one just adopted from this machine.
                isLicenseActivated = LicenseManager.BorrowLicense(viewModel, true, keyWithoutSpaces,
                    license_type, original_machine_name, licenses_count_in_use);
            }

            // On success the owner is refreshed first, then Status becomes ValidLicense and the
            // key and registry flag are saved.
            if (isLicenseActivated)
            {
                RefreshRequested();
                viewModel.Status = LicenseStatus.ValidLicense;
                LicenseManager.SaveLicenseKey(viewModel, keyWithoutSpaces);
                LicenseManager.SetRegistryFlag(viewModel, true);
            }

            // This close and confirmation run whether or not isLicenseActivated was set.
            LicenseContext.Progress.Close();
            MessageBox.Show(StringTable.LicenseActivated());
        }

        private void ReturnLicense()
        {
            // Only a SingleInternet license with status ValidLicense can be returned; other cases
            // show a dialog and leave the state unchanged.
            if (viewModel.LicenseType != PhaseKind.SingleInternet)
            {
                TaskDialog.Show(StringTable.ReturnErrorTitle(), StringTable.ReturnError());
                return;
            }

            if (viewModel.Status != LicenseStatus.ValidLicense)
            {
                TaskDialog.Show(StringTable.ErrorTitle(), StringTable.ReturnNotValidError());
                return;
            }

            // A false result from LicenseManager.ReturnLicense shows the can't-delete-file
            // message, and RefreshRequested runs only after success.
            if (!LicenseManager.ReturnLicense(viewModel, true))
            {
                var errorMessage = StringTable.CantDeleteFile();
                TaskDialog.Show(StringTable.CantDeleteFileTitle(), errorMessage);
                return;
            }

            var message = StringTable.LicenseRevoked();
            TaskDialog.Show(StringTable.InfoTitle(), message);
            RefreshRequested();
        }

        private void TransferLicense()
        {
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                TaskDialog.Show(StringTable.ErrorTitle(), StringTable.EmptyLicenseKeyError());
                return;
            }

            if (!LicenseHelper.IsInternetAvailable())
            {
                TaskDialog.Show(StringTable.TransferNoConnectionTitle(), StringTable.Text077());
                return;
            }

            var keyWithoutSpaces = LicenseKey.Trim();

            // The hardware id string is built once by joining every GetHardwareIds entry with a
            // string-table separator and kept on the context, so later transfers reuse it.
            if (viewModel.HardwareIdForTransfer == null)
                viewModel.HardwareIdForTransfer = string.Join(StringTable.Text001(), LicenseHelper.GetHardwareIds());

            var encodedURLstr = Uri.EscapeUriString("https://license-server.example/ipn/lic_move_b64_json.php");
            dynamic json = new JObject();
            json.subscr_id = keyWithoutSpaces;
            // The joined ids are sent Base64Url-encoded through ToBase64Url.
            json.new_hardware_id = LicenseHelper.ToBase64Url(viewModel.HardwareIdForTransfer);
            json.product = viewModel.ProductName;
            LicenseContext.Progress.Show(viewModel, "Initializing");
            ApiResponse result = LicenseHelper.RequestWithRetries(encodedURLstr, json);
            // Unlike apply, progress closes right after the request, before any status or body
            // check.
            LicenseContext.Progress.Close();
            // Checks run in order: 404 and 500 each show their own message, then an Error body
            // shows the 500 message and also sends an offline report.
            if (result.StatusCode == HttpStatusCode.NotFound)
            {
                MessageBox.Show(StringTable.Text078());
                return;
            }
            if (result.StatusCode == HttpStatusCode.InternalServerError)
            {
                MessageBox.Show(StringTable.Text079());
                return;
            }
            if (result.Body == ResponseCode.Error)
            {
                MessageBox.Show(StringTable.Text079());
                LicenseManager.SendOfflineReport(viewModel.SubscriptionId, StringTable.TransferReportSubject(), StringTable.Text081());
                return;
            }

            var requestErrorCode = result.Body;
            // The wrong marker in the body takes precedence over the status code; otherwise only
            // an OK status saves the key and refreshes, and any other status ends with no message.
            if (requestErrorCode.Contains(StringTable.WrongMarker()))
                MessageBox.Show(StringTable.WrongHardwareKey());
            else if (result.StatusCode == HttpStatusCode.OK)
            {
                MessageBox.Show(StringTable.HardwareLicenceUpdated());
                LicenseManager.SaveLicenseKey(viewModel, keyWithoutSpaces);
                RefreshRequested();
            }
        }
    }
}
