/*
 * Lets the user start a trial license from this window. On Activate it checks connectivity, posts
 * a JSON request built from encoded machine identifiers, and on success stores the returned
 * session token and license key through LicenseOperations. It then marks the shared Manager as a
 * valid trial. The Manager given to the constructor carries state through the whole flow, and the
 * close handler hands control back by opening a new StatusWindow.
 */
using System;
using Newtonsoft.Json.Linq;
using Contouring.Text;
using Configuration2;
using ServerResponses;
using SystemFingerprint;
using Licensing;
using Licensing.Types;
using Launching;

namespace LicenseDialogs
{
    /// <summary>
    /// Interaction logic for LicenseActivationWindow.xaml
    /// </summary>
    public partial class LicenseActivationWindow : System.Windows.Window
    {
        /// <summary>
        /// Shared license state: it supplies the package, version and domain, and receives the key,
        /// trial days, type and status after a successful request.
        /// </summary>
        Manager _man;

        public LicenseActivationWindow(Manager man)
        {
            InitializeComponent();
            _man = man;
        }



        private void CloseWindow(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
            // Closing through this handler opens a fresh StatusWindow; the success path in
            // Activate_Clicked closes the window without doing this.
            _man.OpenStatusWindow(new StatusWindow(_man), false);
        }

        private void Website_Clicked(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // Open the link from the Website clicked
            UrlLauncher.Open(e.Uri.ToString());
        }

        private void Activate_Clicked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Without a connection no request is attempted and only a message is shown.
            bool networkAvailable = HardwareFingerprint2.HasInternetConnection();
            if (networkAvailable is false)
            {
                System.Windows.MessageBox.Show(StringTable.GetString11());
                return;

            }

            string domainName = HardwareFingerprint2.GetDomainName(_man);

            // All hardware ids are joined into one string, using a separator from StringTable,
            // before encoding.
            var hardwareIds = string.Join(
            StringTable.GetString12(),
            HardwareFingerprint2.GetHardwareIds());

            string trialUrl = Uri.EscapeUriString("https://licensing.example/ipn/lic_trial_create_v2.php");
            dynamic rootObject = new JObject();
            rootObject.product_family = _man.LicensePackage + StringTable.GetString13();
            // Identifying fields are sent URL-safe base64 encoded, while the app version is sent
            // as plain text.
            rootObject.domain_name = HardwareFingerprint2.ToUrlSafeBase64(domainName);
            rootObject.hardware_id = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds);
            rootObject.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);
            rootObject.app_version = _man.FentetorVersion.ToString();

            Manager.StatusProgress.UpdateProgress(_man, "Initializing");
            // This call blocks the handler until the request and its retries finish, and progress
            // is hidden before the body is examined.
            HttpResult result = HardwareFingerprint2.RequestWithRetries(
                trialUrl,
                rootObject);

            // Hide progress
            Manager.StatusProgress.Hide();

            var responseContent = result.Body;
            if (LicenseOperations.TryExtractToken(responseContent, out var signature))
            {
                LicenseOperations.SaveSessionToken(_man, signature);

                // Parse license key from response content JSON
                var responseObject = JObject.Parse(responseContent);
                // If the key field is missing, LicenseKey becomes an empty string rather than
                // null.
                _man.LicenseKey = responseObject[StringTable.GetString14()]?.ToString() ?? string.Empty;

                // Set license key to the registry for next time check
                LicenseOperations.SaveLicenseKey(_man, _man.LicenseKey);
                LicenseOperations.UpdateRegistryPaths(_man, false);

                // Store remain trial days
                if (LicenseOperations.TryExtractSeatCount(responseContent, out int remainTrialDays))
                    _man.RemainTrialDays = remainTrialDays;


                // Type and status are set only after the key and registry paths are stored, and
                // the window closes before the confirmation appears.
                _man.LicenseType = LicenseKind.Trial;
                _man.LicenseStatus = LicManager.Data.Enums.LicenseStatus.ValidTrial;
                this.Close();
                System.Windows.MessageBox.Show(StringTable.GetString15());
            }
            else if (responseContent.Contains(AppSettings.SecondaryKey))
            {
                // A body containing AppSettings.SecondaryKey gets its own message; any other
                // failure falls through to the generic message below.
                System.Windows.MessageBox.Show(StringTable.GetString16());
            }
            else
            {
                System.Windows.MessageBox.Show(StringTable.GetString17());
            }
        }
    }
}
