/*
 * Backs the license panel. The constructor reads the shared Manager once to derive status text,
 * colour, validity and which info sections show, then wires three commands. Each command checks
 * its preconditions, shows progress, runs one blocking LicenseOperations call, hides progress and
 * maps the returned LicenseOperationResult to a dialog. Successful activation, return and transfer
 * invoke LicenseChangedAction so the host can refresh. Only LicenseKey and the two visibility
 * properties announce changes.
 */
using System;
using System.Windows.Media;
using Autodesk.Revit.UI;
using LicManager.Data.Enums;
using App.Ui;
using App.Features;
using Contouring.Text;
using SystemFingerprint;
using Licensing;
using Licensing.Types;

namespace LicenseViewModels
{
    public class LicenseViewModel : ObservableBase
    {
        /// <summary>
        /// Shared license state, read in the constructor and passed to every license operation.
        /// </summary>
        Manager _man;

        string _licenseKey;
        /// <summary>
        /// Bound to the key entry; Activate and TransferLicense both reject it when it is null,
        /// empty or whitespace.
        /// </summary>
        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                _licenseKey = value;
                // The name comes from StringTable instead of CallerMemberName, so it must match
                // the bound property name for bindings to update.
                RaisePropertyChanged(StringTable.LicenseKeyPropertyName());
            }
        }

        /// <summary>
        /// Both visibility fields start Visible. The constructor collapses trial info for a Network
        /// license and purchase info for a Commercial one, and leaves both visible for any other
        /// type.
        /// </summary>
        System.Windows.Visibility _trialInfoVisibility = System.Windows.Visibility.Visible;
        public System.Windows.Visibility TrialInfoVisibility
        {
            get
            {
                return _trialInfoVisibility;
            }
            set
            {
                _trialInfoVisibility = value;
                RaisePropertyChanged(StringTable.TrialInfoVisibilityPropertyName());
            }
        }

        System.Windows.Visibility _purchaseInfoVisibility = System.Windows.Visibility.Visible;
        public System.Windows.Visibility PurchaseInfoVisibility
        {
            get
            {
                return _purchaseInfoVisibility;
            }
            set
            {
                _purchaseInfoVisibility = value;
                RaisePropertyChanged(StringTable.PurchaseInfoVisibilityPropertyName());
            }
        }

        /// <summary>
        /// True for every status other than Valid and ValidTrial; it selects StatusColor.
        /// </summary>
        public bool IsInvalidLicense { get; set; }

        /// <summary>
        /// These plain properties raise no change notification, so changes made after construction
        /// are not announced to bindings.
        /// </summary>
        public string LicenseStatusText { get; set; }

        public string LicenseTypeText { get; set; }

        public System.Windows.Input.ICommand ApplyKeyCommand { get; set; }

        public System.Windows.Input.ICommand ReturnLicenseCommand { get; set; }

        public System.Windows.Input.ICommand TransferLicenseCommand { get; set; }

        public SolidColorBrush StatusColor { get; set; }

        /// <summary>
        /// Invoked without a null check on every success case, so it must be assigned before a
        /// command can succeed.
        /// </summary>
        public Action LicenseChangedAction { get; set; }

        public LicenseViewModel(Manager man)
        {
            _man = man;
            LicenseTypeText = _man.LicenseType.ToString();

            // Set visibility of controls
            IsInvalidLicense = _man.LicenseStatus != LicenseStatus.Valid && 
                _man.LicenseStatus != LicenseStatus.ValidTrial;

            // Change color based on license status
            if (IsInvalidLicense)
            {
                // Red for any invalid status; the else branch uses green for Valid or ValidTrial.
                StatusColor = new SolidColorBrush(Color.FromRgb(237, 28, 36));
            }
            else
            {
                StatusColor = new SolidColorBrush(Color.FromRgb(27, 137, 60));
            }
           

            // Change status label based on license status
            switch(_man.LicenseStatus)
            {
                // The two lost statuses are shown with the labels of their in-use counterparts;
                // every other status passes its own enum name to ToReadableLabel.
                case LicenseStatus.NetworkLicenseLost:
                    LicenseStatusText = WpfExtensions.ToReadableLabel(LicenseStatus.AllNetworkLicensesAreInUse.ToString());
                    break;
                case LicenseStatus.SingleLicenseLost:
                    LicenseStatusText = WpfExtensions.ToReadableLabel(LicenseStatus.SingleLicenseIsInUse.ToString());
                    break;
                default:
                    LicenseStatusText = WpfExtensions.ToReadableLabel(_man.LicenseStatus.ToString());
                    break;
            }

            // Set visibility of purchase and trial
            if (_man.LicenseType == LicenseKind.Network)
                TrialInfoVisibility = System.Windows.Visibility.Collapsed;
            else if (_man.LicenseType == LicenseKind.Commercial)
                PurchaseInfoVisibility = System.Windows.Visibility.Collapsed;

            // Init commands
            ApplyKeyCommand = new RelayCommand(Activate);
            ReturnLicenseCommand = new RelayCommand(ReturnLicense);
            TransferLicenseCommand = new RelayCommand(TransferLicense);
        }

        void Activate()
        {
            // A blank key stops here with a Revit TaskDialog, before any progress is shown or any
            // network call is made.
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                TaskDialog.Show(StringTable.DialogTitle(), StringTable.EmptyLicenseKeyMessage());
                return;
            }

            // Show progress
            Manager.StatusProgress.UpdateProgress(_man, StringTable.GetString68());

            // Activate license
            var status = LicenseOperations.ActivateLicense(_man, LicenseKey);

            // Hide progress
            Manager.StatusProgress.Hide();

            // Check status of license activation
            switch(status)
            {
                // NoInternet uses a Revit TaskDialog and the other failures a WPF MessageBox;
                // results not listed reach default and show nothing.
                case LicenseOperationResult.NoInternet:
                    TaskDialog.Show(StringTable.NoInternetTitle(), StringTable.NoInternetMessage());
                    break;
                case LicenseOperationResult.ConnectionFailed:
                    System.Windows.MessageBox.Show(StringTable.ConnectionFailedMessage());
                    break;
                case LicenseOperationResult.LicenseKeyNotFound:
                    System.Windows.MessageBox.Show(StringTable.LicenseKeyNotFoundMessage());
                    break;
                case LicenseOperationResult.WrongRevitVersion:
                    System.Windows.MessageBox.Show(StringTable.WrongRevitVersionMessage());
                    break;
                case LicenseOperationResult.LicenseExpired:
                    System.Windows.MessageBox.Show(StringTable.LicenseExpiredMessage());
                    break;
                case LicenseOperationResult.TrialExpired:
                    System.Windows.MessageBox.Show(StringTable.TrialExpiredMessage());
                    break;
                case LicenseOperationResult.SingleLicenseInUse:
                    System.Windows.MessageBox.Show(StringTable.SingleLicenseInUseMessage());
                    break;
                case LicenseOperationResult.ComputerChanged:
                    System.Windows.MessageBox.Show(StringTable.ComputerChangedMessage());
                    break;
                case LicenseOperationResult.AllNetworkLicensesInUse:
                    System.Windows.MessageBox.Show(StringTable.AllNetworkLicensesInUseMessage());
                    break;
                case LicenseOperationResult.WrongCompanyNetwork:
                    System.Windows.MessageBox.Show(StringTable.WrongCompanyNetworkMessage());
                    break;
                // The host is refreshed first. The confirmation is queued with BeginInvoke on the
                // current thread's dispatcher, so it appears after this handler returns instead of
                // blocking it.
                case LicenseOperationResult.Activated:
                    // Update main window
                    LicenseChangedAction();

                    // Show alert asynchronously
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                    {
                        System.Windows.MessageBox.Show(StringTable.ActivationSucceededMessage());
                    }));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returning is allowed only for a Network license whose status is exactly Valid;
        /// ValidTrial and all other statuses are refused before any request.
        /// </summary>
        void ReturnLicense()
        {
            // Validation
            if (_man.LicenseType != LicenseKind.Network)
            {
                TaskDialog.Show(StringTable.AlertTitle(), StringTable.ReturnNetworkOnlyMessage());
                return;
            }

            if (_man.LicenseStatus != LicenseStatus.Valid)
            {
                TaskDialog.Show(StringTable.DialogTitle(), StringTable.InvalidLicenseToReturnMessage());
                return;
            }

            // Show progress
            Manager.StatusProgress.UpdateProgress(_man, StringTable.GetString68());

            // Return license
            var status = LicenseOperations.ReleaseLicense(_man);

            // Hide progress
            Manager.StatusProgress.Hide();

            // Check status of license return
            switch (status)
            {
                case LicenseOperationResult.NoInternet:
                    TaskDialog.Show(StringTable.ReturnNoInternetTitle(), StringTable.ReturnNoInternetMessage());
                    break;
                // Only this case refreshes the host, after the user dismisses the dialog.
                case LicenseOperationResult.ReturnedSuccessfully:
                    TaskDialog.Show(StringTable.LicenseReturnedTitle(), StringTable.LicenseReturnedMessage());
                    LicenseChangedAction();
                    break;
                case LicenseOperationResult.ReturnFailed:
                    TaskDialog.Show(StringTable.ErrorTitle(), StringTable.UnableToReturnLicenseMessage());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the key typed in the panel and rejects blank input the same way Activate does.
        /// </summary>
        void TransferLicense()
        {
            if (string.IsNullOrWhiteSpace(LicenseKey))
            {
                TaskDialog.Show(StringTable.DialogTitle(), StringTable.EmptyLicenseKeyMessage());
                return;
            }

            // Show progress
            Manager.StatusProgress.UpdateProgress(_man, StringTable.GetString68());

            // Transfer license
            var status = LicenseOperations.MoveLicense(_man, LicenseKey);

            // Hide progress
            Manager.StatusProgress.Hide();

            // Check status of license transfer
            switch (status)
            {
                case LicenseOperationResult.NoInternet:
                    TaskDialog.Show(StringTable.TransferNoInternetTitle(), StringTable.NoInternetMessage());
                    break;
                case LicenseOperationResult.InvalidLicenseKey:
                    System.Windows.MessageBox.Show(StringTable.InvalidLicenseKeyMessage());
                    break;
                case LicenseOperationResult.ServerError:
                    System.Windows.MessageBox.Show(StringTable.ServerErrorMessage());
                    break;
                // ConnectionFailed shows the same server error message as ServerError.
                case LicenseOperationResult.ConnectionFailed:
                    System.Windows.MessageBox.Show(StringTable.ServerErrorMessage());
                    break;
                case LicenseOperationResult.NetworkLicenseCannotBeTransferred:
                    System.Windows.MessageBox.Show(StringTable.NetworkLicenseCannotBeTransferredMessage());
                    break;
                // MessageBox.Show blocks until dismissed, so the host refresh runs only after the
                // user closes the message.
                case LicenseOperationResult.TransferredSuccessfully:
                    System.Windows.MessageBox.Show(StringTable.LicenseTransferredMessage());
                    LicenseChangedAction();
                    break;
                default:
                    break;
            }
        }
    }
}
