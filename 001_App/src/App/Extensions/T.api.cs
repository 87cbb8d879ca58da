/*
 * Client-side licensing helpers, written as extension methods on LicenseContext, that send JSON
 * requests to a remote licensing service and mirror the results into per-user registry keys.
 * CheckLicense decides the license state: with no stored subscription id it asks for trial or
 * first-run status; with one it checks the subscription, enforces seat, domain or hardware rules,
 * then calls BorrowLicense, and SaveLicenseKey stores the key on success. RefreshLicense and
 * ReturnLicense later update or release that borrowed state, and several paths treat a failed
 * connection as a valid license after sending an offline report. The two static fields cache the
 * domain name and hardware id across refresh calls. The AES helpers encrypt or decrypt byte arrays
 * with Base64 key and IV strings such as those from GenerateKeyAndIv.
 */
using Autodesk.Revit.UI;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Windows;
using Model.Segments;
using Model.Phases;
using App.Models2;
using Microsoft.Win32;
using System.Collections.Generic;
using LicManager.Data.Enums;
using System.Diagnostics;
using System.Linq;
using Resources;
using x75fdad59d86ce68a;

namespace App.Extensions {
    public static class LicenseManager {

        /// <summary>
        /// Set only by RefreshLicense through the ??= pattern, so null means not yet computed and
        /// the value is never recomputed while the process lives; it is stored already
        /// Base64Url-encoded.
        /// </summary>
        private static string cachedHardwareId;
        private static string cachedDomainName;

        /// <summary>
        /// Asks the service to lend a seat for subscriptionId. Returns false without any request
        /// when offline, and false on 404, 500 or a connection-failed body; every other response
        /// reaches the success path, which records the id on the context and turns on the registry
        /// flag in every key.
        /// </summary>
        public static bool BorrowLicense(this LicenseContext context, bool firstRun, string subscriptionId, string licenseType, string domainName, int usedSeatCount) {
            if (!LicenseHelper.IsInternetAvailable()) {
                // No internet
                TaskDialog.Show(StringTable.Text076(), StringTable.Text077());
                return false;
            }

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_borrow_b64_json.php");

            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.lic_type = licenseType;
            // Values go out as strings: firstRun becomes "True" or "False" through bool.ToString,
            // and a usedSeatCount of 3 becomes "3".
            payload.first_run = firstRun.ToString();
            payload.domain_name = LicenseHelper.ToBase64Url(domainName);
            payload.usedSeatCount = usedSeatCount.ToString();
            payload.product = context.ProductName;
            payload.machine_name = Environment.MachineName;

            // Status is tested before the body, so a 404 or 500 takes precedence over a body equal
            // to ResponseCode.ConnectionFailed.
            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

            if (response.StatusCode == HttpStatusCode.NotFound) {
                MessageBox.Show(StringTable.Text078());
                return false;
            } else if (response.StatusCode == HttpStatusCode.InternalServerError) {
                MessageBox.Show(StringTable.Text079());
                return false;
            } else if (response.Body == ResponseCode.ConnectionFailed) {
                // The report uses context.SubscriptionId, which still holds the previous value
                // because the new id is assigned only after these checks.
                SendOfflineReport(context.SubscriptionId, StringTable.Text080(), StringTable.Text081());
                return false;
            }

            // Stored only once the request got through, so later ReturnLicense calls send this id.
            context.SubscriptionId = subscriptionId;

            SetRegistryFlag(context, true);

            return true;
        }

        /// <summary>
        /// Reverses EncryptAes when given the same Base64 key and IV. AesManaged defaults to CBC
        /// mode with PKCS7 padding, so FlushFinalBlock strips the padding and throws
        /// CryptographicException when key, IV or data do not match; the key must decode to 16, 24
        /// or 32 bytes and the IV to 16.
        /// </summary>
        public static byte[] DecryptAes(this byte[] data, string key, string iv) {
            using(AesManaged aes = new AesManaged()) {
                aes.Key = Convert.FromBase64String(key);
                aes.IV = Convert.FromBase64String(iv);

                using(MemoryStream output = new MemoryStream()) {
                    using(CryptoStream cryptoStream = new CryptoStream(output, aes.CreateDecryptor(), CryptoStreamMode.Write)) {
                        cryptoStream.Write(data, 0, data.Length);
                        // FlushFinalBlock must run before ToArray, otherwise the last block is
                        // still held in the transform and the output comes back short.
                        cryptoStream.FlushFinalBlock();

                        return output.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Reports which action could not reach the service; the response is read but not examined,
        /// so the caller learns nothing about whether the report arrived. As a string extension, it
        /// is called with the subscription id as its first argument.
        /// </summary>
        public static void SendOfflineReport(this string subscriptionId, string failedAction, string message) {

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_offline_json.php");

            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.failed_action = failedAction;
            payload.message = message;

            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

        }

        /// <summary>
        /// With the default PKCS7 padding the output is the input rounded up to the next 16-byte
        /// block, adding a whole block when already aligned: 20 bytes become 32, and 32 bytes
        /// become 48.
        /// </summary>
        public static byte[] EncryptAes(this byte[] data, string key, string iv) {
            using(AesManaged aes = new AesManaged()) {
                aes.Key = Convert.FromBase64String(key);
                aes.IV = Convert.FromBase64String(iv);

                using(MemoryStream output = new MemoryStream()) {
                    using(CryptoStream cryptoStream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write)) {
                        cryptoStream.Write(data, 0, data.Length);
                        cryptoStream.FlushFinalBlock();

                        return output.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the IV first and the key second, the reverse of the method name, so callers must
        /// deconstruct as (iv, key). Sixteen bytes give a 24-character Base64 IV; 32 bytes give a
        /// 44-character key, which is an AES-256 key.
        /// </summary>
        public static (string, string) GenerateKeyAndIv() {

            string iv = GenerateRandomBase64(16);
            string key = GenerateRandomBase64(32);

            return (iv, key);
        }

        /// <summary>
        /// length counts random bytes, not characters; the Base64 text is four characters per three
        /// bytes, padded to a multiple of four.
        /// </summary>
        private static string GenerateRandomBase64(int length) {

            using(RNGCryptoServiceProvider random = new RNGCryptoServiceProvider()) {
                byte[] bytes = new byte[length];
                random.GetBytes(bytes);
                return Convert.ToBase64String(bytes);
            }

        }


        // Borrow an instance
        public static bool InitializeNetworkLicense(this LicenseContext context, string subscriptionId, int usedSeatCount, string domainName) {

            // Unlike BorrowLicense, the offline dialog does not return here, so the request is
            // still attempted and its failure is handled below.
            if (!LicenseHelper.IsInternetAvailable()) {
                // No internet

                TaskDialog.Show(StringTable.Text082(), StringTable.Text077());
            }

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_borrow_b64_json.php");

            // Additional Data
            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.lic_type = "Network";

            payload.first_run = "True";
            payload.usedSeatCount = usedSeatCount.ToString();
            // The domain goes under the field name domainName here, whereas BorrowLicense sends
            // domain_name.
            payload.domainName = LicenseHelper.ToBase64Url(domainName);
            payload.product = context.ProductName;

            // The progress window stays open only while the request runs and is closed before any
            // message box appears.
            LicenseContext.Progress.Show(context, "Initializing");

            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

            LicenseContext.Progress.Close();

            // Only an OK status counts as success here, unlike BorrowLicense; a non-OK status that
            // matches none of the cases below returns false without any message.
            if (response.StatusCode == HttpStatusCode.OK) {
                return true;
            } else {
                if (response.StatusCode == HttpStatusCode.NotFound) {
                    MessageBox.Show(StringTable.Text078());
                } else if (response.StatusCode == HttpStatusCode.InternalServerError) {
                    MessageBox.Show(StringTable.Text079());
                } else if (response.Body == ResponseCode.ConnectionFailed) {
                    SendOfflineReport(context.SubscriptionId, StringTable.Text083(), StringTable.Text081());
                }

                return false;
            }
        }

        // Borrow a seat
        public static bool InitializeSingleLicense(this LicenseContext context, string subscriptionId, int usedSeatCount, string biosId, string boardId, string cpuId, string diskId, string vidId) {

            // Same flow as InitializeNetworkLicense, but the request carries five hardware ids,
            // each encoded separately, and no progress window is shown.
            if (!LicenseHelper.IsInternetAvailable()) {
                // No internet

                TaskDialog.Show(StringTable.Text082(), StringTable.Text077());
            }

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_borrow_b64_json.php");

            // Additional Data
            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.lic_type = "Single";

            payload.first_run = "True";
            payload.usedSeatCount = usedSeatCount.ToString();
            payload.biosId = LicenseHelper.ToBase64Url(biosId);
            payload.boardId = LicenseHelper.ToBase64Url(boardId);
            payload.cpuId = LicenseHelper.ToBase64Url(cpuId);
            payload.diskId = LicenseHelper.ToBase64Url(diskId);
            payload.vidId = LicenseHelper.ToBase64Url(vidId);
            payload.product = context.ProductName;

            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

            if (response.StatusCode == HttpStatusCode.OK) {
                return true;
            } else {
                if (response.StatusCode == HttpStatusCode.NotFound) {
                    MessageBox.Show(StringTable.Text078());
                } else if (response.StatusCode == HttpStatusCode.InternalServerError) {
                    MessageBox.Show(StringTable.Text079());
                } else if (response.Body == ResponseCode.ConnectionFailed) {
                    // The report is keyed by context.SubscriptionId, not the subscriptionId
                    // argument, and the two can differ.
                    SendOfflineReport(context.SubscriptionId, StringTable.Text084(), StringTable.Text081());
                }

                return false;
            }
        }

        /// <summary>
        /// Writes the flag as DWord 1 or 0 under HKEY_CURRENT_USER for every path in
        /// context.RegistryKeys, creating keys when absent. A failure on one path is swallowed and
        /// the loop moves on, so the flag can end up set in some keys and not in others.
        /// </summary>
        public static void SetRegistryFlag(this LicenseContext context, bool enabled) {
            foreach(var keyPath in context.RegistryKeys) {
                try {
                    using(RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath)) {
                        key.SetValue(StringTable.Text085(), enabled ? 1 : 0, RegistryValueKind.DWord);
                    }
                } catch(Exception) {

                }
            }
        }

        public static void AppendLog(this LicenseContext context, string line) {
            // File.AppendAllText opens, appends and closes on every call and creates the file but
            // not its directory; IO errors reach the caller.
            File.AppendAllText(context.LogFilePath, line + Environment.NewLine);
        }

        /// <summary>
        /// Stores the key as a string value in every registry path, ignoring per-key failures in
        /// the same way as SetRegistryFlag.
        /// </summary>
        public static void SaveLicenseKey(this LicenseContext context, string licenseKey) {
            // Saving new LicenseKey settings in all Registry keys
            foreach(var keyPath in context.RegistryKeys) {
                try {

                    using(RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath)) {
                        key.SetValue(StringTable.Text086(), licenseKey);
                    }
                } catch(Exception) {
                }
            }
        }


        /// <summary>
        /// Gives back a held license with no progress window; nothing happens unless Status is
        /// ValidLicense.
        /// </summary>
        public static void ReleaseLicenseIfValid(this LicenseContext context) {
            if (context.Status == LicenseStatus.ValidLicense) {
                context.ReturnLicense(false);
            }
        }

        /// <summary>
        /// Returns any license the registry still marks as enabled, ignoring the result of that
        /// return, then makes sure the data directory exists.
        /// </summary>
        public static void EnsureLicenseState(this LicenseContext context) {

            if (LicenseHelper.IsEnabledInRegistry(context)) {
                // Returning license if needed
                ReturnLicense(context, false);
            }

            if (!Directory.Exists(context.DataDirectory)) {
                Directory.CreateDirectory(context.DataDirectory);
            }
        }

        public static void OpenUrl(this string url) {

            // The string is passed to Process.Start as is, with no check of its content.
            Process.Start(url);
        }

        /// <summary>
        /// Re-validates the borrowed license and updates Status and the registry flag. Offline, it
        /// returns with nothing changed. A failed connection keeps the license valid after an
        /// offline report; one body marker turns the flag on, another turns it off and marks the
        /// license lost by type; any other body leaves Status as it was.
        /// </summary>
        public static void RefreshLicense(this LicenseContext context) {

            if (!LicenseHelper.IsInternetAvailable()) return;

            LicenseContext.Progress.Show(context, "Initializing");

            // Get Subscription Key
            string subscriptionId = LicenseHelper.GetInstallLocation(context);

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_refresh.php");

            // Computed once per process; the hardware ids are joined with a separator and encoded
            // once, so the cached value is sent as is.
            cachedDomainName = cachedDomainName ?? LicenseHelper.GetDomainName();
            cachedHardwareId = cachedHardwareId ?? LicenseHelper.ToBase64Url(string.Join(StringTable.Text001(), LicenseHelper.GetHardwareIds()));

            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.product = context.ProductName;
            payload.rv_version = context.RevitVersion;
            payload.hardware_id = cachedHardwareId;
            payload.domain = cachedDomainName;

            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

            string body = response.Body;

            // Exact equality here, while the first-run branch of CheckLicense uses Contains for
            // the same value.
            if (body == ResponseCode.ConnectionFailed) {
                // Connection failed : Will continue with local files
                SendOfflineReport(subscriptionId, StringTable.Text087(), StringTable.Text081());

                context.Status = LicenseStatus.ValidLicense;
            } else
            if (body.Contains(StringTable.Text088())) {
                SetRegistryFlag(context, true);

                context.Status = LicenseStatus.ValidLicense;

            } else if (body.Contains(StringTable.Text089())) {

                SetRegistryFlag(context, false);

                // Any license kind other than Network is reported as a lost single license.
                if (context.LicenseType == PhaseKind.Network)
                    context.Status = LicenseStatus.NetworkLicenseLost;
                else context.Status = LicenseStatus.SingleLicenseLost;
            }
            LicenseContext.Progress.Close();

            // Any Status other than the enum's zero member shows the notification.
            if (context.Status != 0) {
                context.ShowNotification(new StatusNotification(context), false);
            }
        }



        /// <summary>
        /// Releases the borrowed seat. Returns false when offline or when the connection failed; on
        /// OK it clears the registry flag and resets Status to Unknown. Any other response returns
        /// true with the flag and Status unchanged.
        /// </summary>
        public static bool ReturnLicense(this LicenseContext context, bool showProgress) {
            if (!LicenseHelper.IsInternetAvailable()) {
                // No internet
                TaskDialog.Show(StringTable.Text090(), StringTable.Text091());
                return false;
            }

            string subscriptionId = context.SubscriptionId;

            // Falls back to the installed-key lookup when the context has no id yet, as before
            // BorrowLicense or CheckLicense has set it.
            if (subscriptionId == ResponseCode.Empty) {
                subscriptionId = LicenseHelper.GetInstallLocation(context);
            }

            string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_return_json.php");

            // Additional Data
            dynamic payload = new JObject();
            payload.subscr_id = subscriptionId;
            payload.product = context.ProductName;

            if (showProgress) {
                LicenseContext.Progress.Show(context, "Initializing");
            }

            // Send Data
            ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

            if (showProgress) {
                LicenseContext.Progress.Close();
            }


            if (response.StatusCode == HttpStatusCode.OK) {
                SetRegistryFlag(context, false);

                context.Status = LicenseStatus.Unknown;
            } else if (response.Body == ResponseCode.ConnectionFailed) {
                // A report is sent only when the context itself holds an id; the fallback id read
                // above is never reported.
                if (context.SubscriptionId != ResponseCode.Empty)
                    SendOfflineReport(context.SubscriptionId, StringTable.Text092(), StringTable.Text081());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts only on the first registry path and only on value names that already exist there
        /// and also appear in valueNames; no new values are created. First() runs outside the try
        /// and throws InvalidOperationException on an empty list.
        /// </summary>
        public static void UpdateRegistryFlags(this LicenseContext context, bool enabled, List<string> valueNames) {
            var keyPath = context.RegistryKeys.First();

            try {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true);
                if (key != null) {
                    foreach(var valueName in key.GetValueNames()) {
                        // Convert.ToInt32 maps true to 1 and false to 0, stored as DWord to match
                        // SetRegistryFlag.
                        if (valueNames.Contains(valueName)) key.SetValue(valueName, Convert.ToInt32(enabled), RegistryValueKind.DWord);
                    }
                }
            } catch(Exception) {

            }
        }

        /// <summary>
        /// Returns a LicenseInfo whose Status tells the caller the outcome; Validation is set only
        /// when the subscription branch reaches the license-type step. Without a stored id it
        /// queries first-run or trial state by domain and hardware; with one it checks the
        /// subscription, rewrites RegistryKeys, enforces seat and machine rules and finally
        /// borrows.
        /// </summary>
        public static LicenseInfo CheckLicense(this LicenseContext context) {

            LicenseInfo result = new LicenseInfo();


            if (!LicenseHelper.IsInternetAvailable()) {
                // No internet
                result.Status = LicenseStatus.NoInternet;
                return result;
            }

            // Get Subscription Key
            string subscriptionId = LicenseHelper.GetInstallLocation(context);

            // An empty or null id means nothing is installed yet, so the lookup goes by product
            // family, domain and hardware rather than by subscription.
            if (subscriptionId == ResponseCode.Empty || subscriptionId == null) {
                string domainName = LicenseHelper.GetDomainName();
                string hardwareId = string.Join(StringTable.Text001(), LicenseHelper.GetHardwareIds());

                string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_firstRun_check_json.php");

                dynamic payload = new JObject();
                payload.product_family = context.ProductFamily;
                payload.domain_name = LicenseHelper.ToBase64Url(domainName);
                payload.hardware_id = LicenseHelper.ToBase64Url(hardwareId);

                ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);
                string body = response.Body;

                // Bodies are matched with Contains in this order, so the first marker found wins;
                // the literal "FAILED" is tested before the trial markers, and an unmatched body
                // becomes LicenseKeyNotFound.
                if (body.Contains(ResponseCode.ConnectionFailed)) {
                    result.Status = LicenseStatus.ConnectionFailed;
                    return result;
                } else if (body.Contains(StringTable.Text093())) {
                    result.Status = LicenseStatus.Uninitialized;
                    return result;
                } else if (body.Contains("FAILED")) {
                    result.Status = LicenseStatus.Unknown;
                    return result;
                } else if (body.Contains(StringTable.Text094())) {
                    result.Status = LicenseStatus.TrialExpired;
                    return result;
                } else if (body.Contains(StringTable.Text095())) {
                    result.Status = LicenseStatus.ValidTrial;
                    return result;
                } else {
                    result.Status = LicenseStatus.LicenseKeyNotFound;
                    return result;
                }
            } else {
                string url = Uri.EscapeUriString("https://licensing.example/ipn/lic_check_json.php");


                // Additional Data
                dynamic payload = new JObject();
                payload.subscr_id = subscriptionId;
                payload.rv_version = context.RevitVersion;       //  Revit Version
                payload.product = context.ProductName;

                ApiResponse response = LicenseHelper.RequestWithRetries(url, payload);

                // A failed connection is taken as a valid license: the id is stored and the flag
                // set, so the product keeps running after an offline report.
                if (response.Body == ResponseCode.ConnectionFailed) {

                    SendOfflineReport(subscriptionId, StringTable.Text096(), StringTable.Text081());


                    context.SubscriptionId = subscriptionId;
                    SetRegistryFlag(context, true);

                    result.Status = LicenseStatus.ValidLicense;
                    return result;
                }

                string body = response.Body;
                if (body.Length == 0) {
                    result.Status = LicenseStatus.LicenseKeyNotFound;
                    return result;
                } else if (body.Contains(StringTable.Text097())) {
                    result.Status = LicenseStatus.WrongRevitVersion;
                    return result;
                } else if (body.Contains(StringTable.Text098())) {
                    result.Status = LicenseStatus.Expired;
                    return result;
                } else if (body.Contains(StringTable.Text099())) {
                    result.Status = LicenseStatus.LicenseKeyNotFound;
                    return result;
                } else {
                    // Any other body must be a flat JSON object with string values; JObject.Parse
                    // throws on other text, the dictionary indexer throws KeyNotFoundException on
                    // a missing key, and int.Parse throws on a non-numeric count, none of which is
                    // caught here.
                    JObject json = JObject.Parse(body);
                    Dictionary<string, string> values = json.ToObject<Dictionary<string, string>>();

                    int seatCount = int.Parse(values[StringTable.Text100()]);
                    int usedSeatCount = int.Parse(values[StringTable.Text101()]);

                    // A returned field decides whether registry data lives under the product name
                    // or the product family; RegistryKeys is replaced by that single path, so
                    // every later registry write uses only it.
                    bool useProductName = !values[StringTable.Text102()].ToLower().Contains(StringTable.Text103());
                    var product = useProductName ? context.ProductName : context.ProductFamily;
                    context.RegistryKeys = new List<string> { LicenseContext.RegistryRoot + StringTable.Text006() + product };

                    // Cleaning bad registries
                    var staleProduct = !useProductName ? context.ProductName : context.ProductFamily;
                    // The key for the other variant is deleted so that only one registry location
                    // holds license data.
                    string staleKeyPath = LicenseContext.RegistryRoot + StringTable.Text006() + staleProduct;

                    RegistryHelper.DeleteRegistryKey(staleKeyPath);

                    string licenseType = values[StringTable.Text104()];

                    if (licenseType == StringTable.Text105())
                        result.Validation = PhaseKind.Network;
                    else
                        result.Validation = PhaseKind.Single;

                    // Seats are full when used is at least total, for example 5 of 5. A full
                    // network license stops here; a full single license stops only when
                    // useProductName holds, otherwise it continues.
                    if (usedSeatCount >= seatCount) {
                        if (licenseType == StringTable.Text105()) {
                            result.Status = LicenseStatus.AllNetworkLicensesAreInUse;
                            return result;
                        } else if (licenseType == StringTable.Text106() && useProductName) {
                            result.Status = LicenseStatus.SingleLicenseIsInUse;
                            return result;
                        }
                    }

                    // Default domain passed to BorrowLicense when the license is not a network
                    // one.
                    string domainName = StringTable.Text010();

                    if (licenseType == StringTable.Text105()) {
                        domainName = values[StringTable.Text107()];

                        // A JSON null becomes a null string and is caught here; a missing key
                        // would already have thrown.
                        if (domainName == null) {
                            result.Status = LicenseStatus.LicenseKeyNotFound;
                            return result;
                        }

                        // A domain that differs from this machine's is accepted only when,
                        // lowercased, it equals one string-table value.
                        if (domainName != LicenseHelper.GetDomainName()) {
                            if (domainName.ToLower() != StringTable.Text108()) {
                                result.Status = LicenseStatus.WrongCompanyNetwork;
                                return result;
                            }
                        }

                    } else if (licenseType == StringTable.Text106()) {
                        string hardwareId = values[StringTable.Text109()];

                        if (hardwareId == null) {
                            result.Status = LicenseStatus.LicenseKeyNotFound;
                            return result;
                        }

                        // The returned hardwareId is checked with
                        // LicenseHelper.IsMatchingProductName, and a false result is reported as
                        // ComputerChanged.
                        if (!LicenseHelper.IsMatchingProductName(context, hardwareId)) {
                            result.Status = LicenseStatus.ComputerChanged;
                            return result;
                        }
                    }


                    // Borrows with firstRun false. The key is saved only on success; a failed
                    // borrow gives Unknown, and BorrowLicense may already have shown its own
                    // message or sent an offline report.
                    bool borrowed = BorrowLicense(context, false, subscriptionId, licenseType, domainName, usedSeatCount);

                    if (borrowed) {
                        SaveLicenseKey(context, subscriptionId);

                        result.Status = LicenseStatus.ValidLicense;
                        return result;
                    } else {
                        result.Status = LicenseStatus.Unknown;
                        return result;
                    }

                }

            }

        }

    }
}
