/*
 * Drives a licence lifecycle against a remote HTTP service: activating a key, borrowing and
 * refreshing seats, returning, moving and checking status. Each operation posts a JSON body
 * through HardwareFingerprint2.RequestWithRetries and maps the reply onto a result enum. The
 * operations are extension methods that read and change a shared LicenseContext, whose
 * SubscriptionId, SessionToken, Status, LicenseType, CheckInterval and RegistryPaths carry state
 * between calls. ActivateLicense and CheckLicenseStatus parse the check reply, call
 * UpdateRegistryPaths, then borrow a seat through BorrowSeat or BorrowSingleSeat, which store the
 * session token, and RefreshLicense renews that token later. Registry writes go to whatever
 * RegistryPaths holds at that moment, so UpdateRegistryPaths must run before SaveLicenseKey or
 * SaveSessionToken.
 */
using Newtonsoft.Json.Linq;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using Configuration2;
using Contouring.Text;
using LicManager.Data.Enums;
using Licensing;
using LicenseModels;
using ServerResponses;

namespace SystemFingerprint
{
    /// <summary>
    /// Holds no fields of its own; all persistent state lives in the LicenseContext passed in and
    /// in the current user's registry.
    /// </summary>
    public static class LicenseOperations
    {
        /// <summary>
        /// Validates a licence key with the check endpoint and, if the server's counts, type,
        /// hardware and domain allow it, borrows a seat and stores the key. It returns the first
        /// blocking outcome it meets. A licence type that is neither the single type nor the
        /// network type leaves activated false and yields ConnectionFailed.
        /// </summary>
        public static LicenseOperationResult ActivateLicense(this LicenseContext context, string licenseKey)
        {
            if (!HardwareFingerprint2.HasInternetConnection()) { return LicenseOperationResult.NoInternet; }

            // Whitespace around the key is dropped; the trimmed value is what gets sent, borrowed
            // against and finally saved.
            var subscriptionId = licenseKey.Trim();

            var url =
                Uri.EscapeUriString("https://licensing.example/ipn/lic_check_v2.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.product = context.Product;
            body.rv_version = context.RevitVersion;

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);


            // A body exactly equal to AppSettings.SecondaryKey is handled as an offline result:
            // the failure is reported and no marker parsing happens.
            if (response.Body == AppSettings.SecondaryKey)
            {
                ReportOfflineFailure(
                    context.SubscriptionId,
                    StringTable.ActivateFailedAction(),
                    StringTable.OfflineMessage());

                return LicenseOperationResult.ConnectionFailed;
            }

            #region Parse Responded Message

            var responseBody = response.Body;

            // Markers are substring tests run in this order, and the first hit wins, so a body
            // holding both the trial-expired and the expired marker yields TrialExpired. Any body
            // that passes all four tests must be JSON.
            if (responseBody.Contains(value: StringTable.NotFoundMarker()))
            {
                return LicenseOperationResult.LicenseKeyNotFound;
            }

            if (responseBody.Contains(value: StringTable.WrongVersionMarker()))
            {
                return LicenseOperationResult.WrongRevitVersion;
            }

            if (responseBody.Contains(value: StringTable.TrialExpiredMarker()))
            {
                return LicenseOperationResult.TrialExpired;
            }

            if (responseBody.Contains(value: StringTable.ExpiredMarker()))
            {
                return LicenseOperationResult.LicenseExpired;
            }

            // Every value is read as a string; the count keys must be present and hold integers,
            // since the indexer and int.Parse throw otherwise.
            var json = JObject.Parse(json: responseBody);
            var values = json.ToObject<Dictionary<string, string>>();

            var seatCount = int.Parse(s: values[key: StringTable.SeatCountKey()]);
            var usedSeatCount = int.Parse(s: values[key: StringTable.UsedSeatCountKey()]);
            var licenseType = values[key: StringTable.LicenseTypeKey()];
            var domainName = values[key: StringTable.DomainNameKey()];
            // A product name whose lowercased text contains the family marker marks a family
            // licence; anything else is a product licence, and this choice selects the registry
            // path below.
            var isProductLicense = !values[key: StringTable.ProductNameKey()].ToLower().Contains(value: StringTable.ProductFamilyMarker());

            // Must run before SaveLicenseKey and SaveSessionToken so that the key and token land
            // under the path for this licence kind.
            context.UpdateRegistryPaths(isProductLicense);

            #endregion

            var activated = false;

            // Single-seat licence: a full seat count blocks only product licences, so with 1 of 1
            // seats used a family licence still goes on to the hardware check.
            if (licenseType == StringTable.GetString203())
            {
                if (usedSeatCount >= seatCount && isProductLicense)
                {
                    return LicenseOperationResult.SingleLicenseInUse;
                }

                var hardwareId = values[key: StringTable.HardwareIdKey()];

                // When the server returns a registered hardware id, it must match this machine
                // according to MatchesProductName, or activation stops with ComputerChanged.
                if (hardwareId is not null)
                {
                    if (!HardwareFingerprint2.MatchesProductName(context, hardwareId))
                    {
                        return LicenseOperationResult.ComputerChanged;
                    }
                }

                // Sends this machine's hardware ids with the current used count; true means the
                // server answered 200.
                activated = context.BorrowSingleSeat(subscriptionId, usedSeatCount);
            }
            else if (licenseType == StringTable.NetworkLicenseType())
            {
                // No network seat is left, for example 10 of 10 used, so activation ends before
                // any borrow.
                if (usedSeatCount >= seatCount)
                {
                    return LicenseOperationResult.AllNetworkLicensesInUse;
                }

                var localDomain = HardwareFingerprint2.GetDomainName(context);

                // An empty domain from the server adopts the local domain, so the borrow sends
                // this machine's domain. A non-empty one must equal the local domain or, after
                // lowercasing, AnyDomainValue.
                if (string.IsNullOrEmpty(value: domainName))
                {
                    domainName = localDomain;
                }
                else if (domainName != localDomain && domainName.ToLower() != StringTable.AnyDomainValue())
                {
                    return LicenseOperationResult.WrongCompanyNetwork;
                }

                // isFirstRun is true here, while CheckLicenseStatus borrows with false; the used
                // count travels as the seatCount argument.
                var borrowResult = context.BorrowSeat(isFirstRun: true, subscrId: subscriptionId, licType: licenseType, domainName: domainName, seatCount: usedSeatCount);

                // A server-side no-seats error maps to the same result as the count check above;
                // any other borrow failure falls through to ConnectionFailed.
                if (borrowResult == BorrowResult.NoSeatsAvailable) return LicenseOperationResult.AllNetworkLicensesInUse;

                activated = borrowResult == BorrowResult.Activated;
            }

            if (activated)
            {
                context.Status = LicenseStatus.ValidLicense;
                // The single type becomes LicenseKind.Single and the network type is recorded as
                // NetworkClient, which RefreshLicense later turns into ValidNetworkLicense.
                context.LicenseType = licenseType == StringTable.GetString203() ? LicenseKind.Single : LicenseKind.NetworkClient;
                // Written under the RegistryPaths chosen by UpdateRegistryPaths above.
                context.SaveLicenseKey(subscriptionId);

                return LicenseOperationResult.Activated;
            }
            else return LicenseOperationResult.ConnectionFailed;
        }

        /// <summary>
        /// Asks the borrow endpoint for a session token for one seat. Success requires a token in
        /// the reply; the token is saved before CheckInterval and SubscriptionId are updated. A
        /// JSON error equal to NoSeatsError gives NoSeatsAvailable, and every other outcome gives
        /// Failed.
        /// </summary>
        public static BorrowResult BorrowSeat(this LicenseContext context, bool isFirstRun, string subscrId, string licType, string domainName, int seatCount)
        {
            if (!HardwareFingerprint2.HasInternetConnection())
                return BorrowResult.Failed;

            var url = Uri.EscapeUriString("https://licensing.example/ipn/lic_borrow_v2.php");

            dynamic body = new JObject();
            body.subscr_id = subscrId;
            body.lic_type = licType;
            body.product = context.Product;
            // bool.ToString sends True or False; the counts and the version also travel as
            // strings.
            body.first_run = isFirstRun.ToString();
            body.usedSeatCount = seatCount.ToString();
            body.app_version = context.AppVersion.ToString();
            // Domain and machine names are sent through ToUrlSafeBase64 rather than as raw text.
            body.domain_name = HardwareFingerprint2.ToUrlSafeBase64(domainName);
            body.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

            var responseBody = response.Body;

            // Status 404 and 500 fail before the body is inspected, so no offline report is made
            // for them.
            if (response.StatusCode == HttpStatusCode.NotFound)
                return BorrowResult.Failed;

            if (response.StatusCode == HttpStatusCode.InternalServerError)
                return BorrowResult.Failed;

            if (responseBody == AppSettings.SecondaryKey)
            {
                ReportOfflineFailure(
                    context.SubscriptionId,
                    StringTable.BorrowFailedAction(),
                    StringTable.OfflineMessage());

                return BorrowResult.Failed;
            }


            // The token is tested first: any reply that carries a non-blank session token counts
            // as a successful borrow, whatever its other fields say.
            if (TryExtractToken(responseBody, out var sessionToken))
            {
                context.SaveSessionToken(sessionToken);
            }
            else
            {
                // Without a token, only a JSON body whose error field equals NoSeatsError is told
                // apart; a body that cannot be parsed lands in the catch and falls through to
                // Failed.
                try
                {
                    var json = JObject.Parse(responseBody);
                    if (json[StringTable.ErrorKey()]?.ToString() == StringTable.NoSeatsError())
                        return BorrowResult.NoSeatsAvailable;
                }
                catch
                {
                    // ignored
                }

                return BorrowResult.Failed;
            }

            // Apply check interval override BEFORE flipping to Activated
            if (TryExtractSeatCount(responseBody, out var intervalSeconds))
            {
                // Only a positive integer interval replaces CheckInterval; otherwise the previous
                // value stays.
                context.CheckInterval = intervalSeconds;
            }

            // SubscriptionId is set only on success, so a failed borrow leaves the context
            // pointing at its earlier subscription.
            context.SubscriptionId = subscrId;

            return BorrowResult.Activated;
        }


        /// <summary>
        /// Parses the body as JSON and reads the SessionTokenKey field. Returns true only for a
        /// non-blank token. Blank input, invalid JSON or a missing field return false with token
        /// left null.
        /// </summary>
        public static bool TryExtractToken(string responseBody, out string token)
        {
            token = null;
            if (string.IsNullOrWhiteSpace(responseBody))
                return false;

            try
            {
                var json = JObject.Parse(json: responseBody);
                token = json[StringTable.SessionTokenKey()]?.ToString();
                return !string.IsNullOrWhiteSpace(token);
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// Reads the CheckIntervalKey field of a JSON body and returns true only for a positive
        /// integer. For example "30" gives 30 and true, while "0", "-5", "abc" or a missing field
        /// give false; callers use value only when true is returned.
        /// </summary>
        public static bool TryExtractSeatCount(string responseBody, out int value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(responseBody))
                return false;

            try
            {
                var json = JObject.Parse(json: responseBody);
                var text = json[StringTable.CheckIntervalKey()]?.ToString();
                return !string.IsNullOrWhiteSpace(text) && int.TryParse(text, out value) && value > 0;
            }
            catch
            {
                // ignored
            }

            return false;
        }

        /// <summary>
        /// Posts the subscription id, the failed action and a message to the offline endpoint. The
        /// reply is not examined, so the call never changes the caller's result. It is declared as
        /// an extension on string, but the callers here invoke it as a static method.
        /// </summary>
        public static void ReportOfflineFailure(this string subscriptionId, string failedAction, string message)
        {
            var url = Uri.EscapeUriString("https://licensing.example/ipn/lic_offline_json.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.failed_action = failedAction;
            body.message = message;

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);
        }

        /// <summary>
        /// Borrows a single seat by sending five hardware ids plus the machine and domain names, so
        /// GetHardwareIds must return at least five entries, indexed 0 to 4. Returns true for any
        /// 200 reply, but only a reply that carries a token updates SubscriptionId and saves the
        /// token.
        /// </summary>
        public static bool BorrowSingleSeat(this LicenseContext context, string subscriptionId, int usedSeatCount)
        {
            if (!HardwareFingerprint2.HasInternetConnection()) return false;

            var hardwareIds = HardwareFingerprint2.GetHardwareIds();

            var url = Uri.EscapeUriString("https://licensing.example/ipn/lic_borrow_v2.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.lic_type = "Single";
            body.first_run = "True";
            body.usedSeatCount = usedSeatCount.ToString();
            body.biosId = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds[0]);
            body.boardId = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds[1]);
            body.cpuId = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds[2]);
            body.diskId = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds[3]);
            body.vidId = HardwareFingerprint2.ToUrlSafeBase64(hardwareIds[4]);
            body.product = context.Product;
            body.app_version = context.AppVersion.ToString();
            body.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);
            body.domain_name = HardwareFingerprint2.ToUrlSafeBase64(HardwareFingerprint2.GetDomainName(context));

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

            if (response.StatusCode == HttpStatusCode.OK)
            {
                if (response.Body is { } responseBody && TryExtractToken(responseBody, out var token))
                {
                    context.SubscriptionId = subscriptionId;
                    context.SaveSessionToken(token);
                }
                return true;
            }
            
            // A non-200 reply equal to AppSettings.SecondaryKey is reported as offline; in either
            // case the result is false.
            if (response.Body == AppSettings.SecondaryKey)
            {
                ReportOfflineFailure(
                    context.SubscriptionId,
                    StringTable.SingleBorrowFailedAction(),
                    StringTable.OfflineMessage());
            }

            return false;
        }

        /// <summary>
        /// Stores the token on the context, then mirrors it into a per-process subkey under each
        /// registry path, with the key name formatted from the path and the current process id. A
        /// null or blank token deletes the value instead of writing it, which is how expiry and
        /// return clear it. Registry errors are swallowed per path, so one failing path does not
        /// stop the others, and the in-memory token is set regardless.
        /// </summary>
        public static void SaveSessionToken(this LicenseContext context, string sessionToken)
        {
            context.SessionToken = sessionToken;

            var processId = Process.GetCurrentProcess().Id;

            foreach (var registryPath in context.RegistryPaths)
            {
                var keyPath = string.Format(format: StringTable.GetString75(), arg0: registryPath, arg1: processId);

                try
                {
                    if (string.IsNullOrWhiteSpace(sessionToken))
                    {
                        // OpenSubKey returns null when the subkey is absent, hence the
                        // null-conditional call; a missing value is tolerated as well.
                        using var existingKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true);
                        existingKey?.DeleteValue(name: StringTable.GetString67(), throwOnMissingValue: false);
                    }
                    else
                    {
                        using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey: keyPath);
                        key.SetValue(name: StringTable.GetString67(), value: sessionToken, valueKind: Microsoft.Win32.RegistryValueKind.String);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Writes the key under each current registry path, creating the key if needed. Failures
        /// are ignored per path, so the method never reports whether anything was stored.
        /// </summary>
        public static void SaveLicenseKey(this LicenseContext context, string licenseKey)
        {
            foreach (var registryPath in context.RegistryPaths)
            {
                try
                {
                    using var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(subkey: registryPath);
                    key.SetValue(name: StringTable.LicenseKeyValueName(), value: licenseKey);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Renews the session token with the refresh endpoint and sets context.Status from the
        /// reply. An offline result keeps the licence usable, a new token refreshes it, an expiry
        /// error clears the token, and any other rejection falls back to a full CheckLicenseStatus.
        /// A non-200 reply that is not the offline value changes nothing.
        /// </summary>
        public static void RefreshLicense(this LicenseContext context)
        {
            if (!HardwareFingerprint2.HasInternetConnection())
            {
                context.Status = LicenseStatus.NoInternet;
                return;
            }

            var subscriptionId = context.SubscriptionId;
            var url = Uri.EscapeUriString("https://licensing.example/ipn/lic_refresh_v2.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.session_token = context.SessionToken;
            body.lic_type = context.LicenseType.ToString();
            body.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);
            body.domain_name = HardwareFingerprint2.ToUrlSafeBase64(HardwareFingerprint2.GetDomainName(context));

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

            var responseBody = response.Body;

            if (responseBody == AppSettings.SecondaryKey) // fail
            {
                Console.WriteLine(value: StringTable.RefreshOfflineLog());
                ReportOfflineFailure(
                    subscriptionId,
                    StringTable.RefreshFailedAction(),
                    StringTable.OfflineMessage());

                // Offline grace: any status other than ValidTrial becomes ValidLicense, so a
                // network licence also shows as ValidLicense while offline.
                if (context.Status != LicenseStatus.ValidTrial) context.Status = LicenseStatus.ValidLicense;
            }
            else if (response.StatusCode == HttpStatusCode.OK) // server response
            {
                // A new token replaces the stored one. The status follows LicenseType: only Single
                // gives ValidLicense, and every other kind gives ValidNetworkLicense.
                if (TryExtractToken(responseBody, out var accessToken))
                {
                    Console.WriteLine(value: StringTable.RefreshSucceededLog());

                    context.SaveSessionToken(accessToken);
                    context.Status = context.LicenseType == LicenseKind.Single ? LicenseStatus.ValidLicense : LicenseStatus.ValidNetworkLicense;

                    if (TryExtractSeatCount(responseBody, out var intervalSeconds))
                    {
                        context.CheckInterval = intervalSeconds;
                    }
                }
                else
                {
                    Console.WriteLine(value: StringTable.RefreshRejectedLog());

                    // Only the two expiry errors are acted on; a body that is not JSON or carries
                    // another error skips to the recheck below.
                    try
                    {
                        var json = JObject.Parse(responseBody);
                        var error = json[StringTable.ErrorKey()]?.ToString();

                        if (error == StringTable.TrialExpiredError())
                        {
                            Console.WriteLine(value: StringTable.TrialExpiredLog());
                            
                            // Passing null deletes the registry copies of the token, so later
                            // calls send no stale token.
                            context.SaveSessionToken(null);
                            context.Status = LicenseStatus.TrialExpired;
                            return;
                        }

                        if (error == StringTable.LicenseExpiredError())
                        {
                            Console.WriteLine(value: StringTable.LicenseExpiredLog());
                            
                            context.SaveSessionToken(null);
                            context.Status = LicenseStatus.Expired;
                            return;
                        }
                    }
                    catch
                    {
                        // ignored
                    }

                    Console.WriteLine(value: StringTable.RecheckLog());
                    
                    // The recheck may borrow a seat again and rewrite the registry paths, the key
                    // and the token as side effects.
                    var stat = context.CheckLicenseStatus();
                    context.Status = stat.License;

                    // Only the statuses listed here are kept as they are. Any other status,
                    // including ValidLicense, Unknown, ConnectionFailed, Uninitialized and
                    // LicenseKeyNotFound, is replaced by a blank-key error chosen by LicenseType.
                    if(context.Status != LicenseStatus.ValidNetworkLicense && context.Status != LicenseStatus.ValidTrial && context.Status != LicenseStatus.NoInternet && context.Status != LicenseStatus.Expired && context.Status != LicenseStatus.TrialExpired && context.Status != LicenseStatus.WrongRevitVersion && context.Status != LicenseStatus.ComputerChanged && context.Status != LicenseStatus.AllNetworkLicensesAreInUse && context.Status != LicenseStatus.SingleLicenseIsInUse && context.Status != LicenseStatus.WrongCompanyNetwork)
                    {
                        Console.WriteLine(value: string.Format(format: StringTable.UnexpectedStatusLog(), arg0: context.Status));

                        // Only a NetworkServer context gets the server variant; Single and
                        // NetworkClient both get NetworkClientBlankLicenseKeyError.
                        context.Status = context.LicenseType == LicenseKind.NetworkServer ? LicenseStatus.NetworkServerBlankLicenseKeyError : LicenseStatus.NetworkClientBlankLicenseKeyError;

                    }
                    else
                    {
                        Console.WriteLine(value: string.Format(format: StringTable.StatusLog(), arg0: context.Status));
                    }
                }
            }
        }

        /// <summary>
        /// Gives the seat back to the server. On a 200 reply it clears the token and resets Status
        /// to Unknown. It returns false when offline, on any other reply, and on any exception,
        /// which is written to the console.
        /// </summary>
        public static bool ReturnLicense(this LicenseContext context)
        {
            if (!HardwareFingerprint2.HasInternetConnection()) return false;

            var subscriptionId = context.SubscriptionId;

            // A context holding AppSettings.PrimaryKey has no usable id, so the id stored in the
            // registry is sent instead.
            if (subscriptionId == AppSettings.PrimaryKey)
            {
                subscriptionId = HardwareFingerprint2.ReadRegistryValue(context);
            }

            try
            {
                var url = Uri.EscapeUriString("https://licensing.example/ipn/lic_return_v2.php");

                dynamic body = new JObject();
                body.subscr_id = subscriptionId;
                body.session_token = context.SessionToken;
                body.app_version = context.AppVersion.ToString();
                body.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);
                var domainName = HardwareFingerprint2.GetDomainName(context);
                body.domain_name = HardwareFingerprint2.ToUrlSafeBase64(domainName);

                HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    context.SaveSessionToken(null);
                    context.Status = LicenseStatus.Unknown;
                    return true;
                }

                if (response.Body == AppSettings.SecondaryKey)
                {
                    // The offline report is skipped while the context still holds PrimaryKey,
                    // since there is no subscription to report under.
                    if (context.SubscriptionId != AppSettings.PrimaryKey)
                        ReportOfflineFailure(
                            context.SubscriptionId,
                            StringTable.ReturnFailedAction(),
                            StringTable.OfflineMessage());

                    return false;
                }

                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(value: ex.Message);
                return false;
           }
        }

        /// <summary>
        /// Wraps ReturnLicense. The connectivity check here separates NoInternet from
        /// ConnectionFailed, because ReturnLicense returns false in both cases.
        /// </summary>
        public static LicenseOperationResult ReleaseLicense(this LicenseContext context)
        {
            if (!HardwareFingerprint2.HasInternetConnection()) return LicenseOperationResult.NoInternet;

            return context.ReturnLicense() ? LicenseOperationResult.ReturnedSuccessfully : LicenseOperationResult.ConnectionFailed;
        }


        /// <summary>
        /// Keeps exactly one registry path, made of RegistryRoot, then Text541, then the active
        /// name, and deletes the key for the other name. For a product licence the path ends in
        /// context.Product and the ProductFamily key is removed; for a family licence it is the
        /// reverse, so switching kinds never leaves both keys.
        /// </summary>
        public static void UpdateRegistryPaths(this LicenseContext context, bool isProductLicense)
        {
            var activeName = isProductLicense ? context.Product : context.ProductFamily;
            context.RegistryPaths = new List<string>() { $"{context.RegistryRoot}{StringTable.Text541()}{activeName}" };

            var obsoleteName = isProductLicense ? context.ProductFamily : context.Product;
            RegistryHelper.DeleteRegistryKey($"{context.RegistryRoot}{StringTable.Text541()}{obsoleteName}");
        }

        /// <summary>
        /// Rebinds a licence key to this machine's hardware id through the move endpoint and, on
        /// success, saves the key under the current registry paths. Status codes are checked first,
        /// then the offline value, then the network-transfer marker. So a 200 reply that carries
        /// that marker still reports NetworkLicenseCannotBeTransferred.
        /// </summary>
        public static LicenseOperationResult MoveLicense(this LicenseContext context, string licenseKey)
        {
            if (!HardwareFingerprint2.HasInternetConnection()) return LicenseOperationResult.NoInternet;

            var subscriptionId = licenseKey.Trim();

            // The joined hardware id is computed once and cached on the context; later moves reuse
            // it.
            context.HardwareId ??= string.Join(StringTable.GetString12(), HardwareFingerprint2.GetHardwareIds());

            var url =
                Uri.EscapeUriString("https://licensing.example/ipn/lic_move_b64_json.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.new_hardware_id = HardwareFingerprint2.ToUrlSafeBase64(context.HardwareId);
            body.product = context.Product;

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

            if (response.StatusCode == HttpStatusCode.NotFound) return LicenseOperationResult.InvalidLicenseKey;
            if (response.StatusCode == HttpStatusCode.InternalServerError) return LicenseOperationResult.ServerError;

            if (response.Body == AppSettings.SecondaryKey)
            {
                ReportOfflineFailure(
                    context.SubscriptionId,
                    StringTable.MoveFailedAction(),
                    StringTable.OfflineMessage());

                return LicenseOperationResult.ConnectionFailed;
            }

            #region Parse Responded Message

            if (response.Body.Contains(value: StringTable.NetworkTransferMarker())) return LicenseOperationResult.NetworkLicenseCannotBeTransferred;

            if (response.StatusCode == HttpStatusCode.OK)
            {
                context.SaveLicenseKey(subscriptionId);

                return LicenseOperationResult.TransferredSuccessfully;
            }

            #endregion

            return LicenseOperationResult.ConnectionFailed;
        }

        /// <summary>
        /// Works out the current licence state without user input, taking the subscription from the
        /// registry. With no stored id, or AppSettings.PrimaryKey, it runs the first-run trial
        /// check. Otherwise it queries the check endpoint, applies the seat, domain and hardware
        /// rules, and borrows a seat with isFirstRun false. The result carries the status and, on
        /// that second path, an AccessState derived from the licence type.
        /// </summary>
        public static LicenseResponse CheckLicenseStatus(this LicenseContext context)
        {
            var result = new LicenseResponse();

            if (!HardwareFingerprint2.HasInternetConnection())
            {
                result.License = LicenseStatus.NoInternet;
                return result;
            }

            var subscriptionId = HardwareFingerprint2.ReadRegistryValue(context);

            // With no stored subscription, the first-run endpoint is asked whether a trial is
            // available, identified by product family, domain, hardware id and machine name.
            if (subscriptionId == AppSettings.PrimaryKey || subscriptionId is null)
            {
                var domainName = HardwareFingerprint2.GetDomainName(context);
                var hardwareId = string.Join(StringTable.GetString12(), HardwareFingerprint2.GetHardwareIds());

                var trialUrl =
                    Uri.EscapeUriString("https://licensing.example/ipn/lic_firstRun_check_v2.php");

                dynamic trialBody = new JObject();
                trialBody.product_family = context.ProductFamily;
                trialBody.domain_name = HardwareFingerprint2.ToUrlSafeBase64(domainName);
                trialBody.hardware_id = HardwareFingerprint2.ToUrlSafeBase64(hardwareId);
                trialBody.machine_name = HardwareFingerprint2.ToUrlSafeBase64(Environment.MachineName);
                trialBody.app_version = context.AppVersion.ToString();

                HttpResult trialResponse = HardwareFingerprint2.RequestWithRetries(trialUrl, trialBody);

                var trialResponseBody = trialResponse.Body;

                // Here the offline value is found by a substring test rather than equality, and it
                // returns ConnectionFailed without sending an offline report.
                if (trialResponseBody.Contains(value: AppSettings.SecondaryKey))
                {
                    result.License = LicenseStatus.ConnectionFailed;
                    return result;
                }
                if (trialResponseBody.Contains(value: StringTable.UninitializedMarker()))
                {
                    result.License = LicenseStatus.Uninitialized;
                    return result;
                }
                if (trialResponseBody.Contains(value: StringTable.TrialExpiredMarker()))
                {
                    result.License = LicenseStatus.TrialExpired;
                    return result;
                }

                // A trial token adopts the server's subscr_id, forces the family registry path,
                // saves the id there and marks the context Single. When subscr_id is absent, the
                // empty string is saved.
                if (TryExtractToken(trialResponseBody, out var token))
                {
                    context.SaveSessionToken(token);
                    var trialJson = JObject.Parse(trialResponseBody);
                    context.SubscriptionId = trialJson["subscr_id"]?.ToString() ?? string.Empty;

                    context.UpdateRegistryPaths(
                        false);

                    context.SaveLicenseKey(
                        context.SubscriptionId);

                    if (TryExtractSeatCount(trialResponseBody, out var interval)) context.CheckInterval = interval;

                    context.LicenseType = LicenseKind.Single;

                    result.License = LicenseStatus.ValidTrial;
                    return result;
                }

                // A reply with no marker and no token ends as LicenseKeyNotFound.
                result.License = LicenseStatus.LicenseKeyNotFound;
                return result;
            }

            var url =
                Uri.EscapeUriString("https://licensing.example/ipn/lic_check_v2.php");

            dynamic body = new JObject();
            body.subscr_id = subscriptionId;
            body.rv_version = context.RevitVersion;
            body.product = context.Product;

            HttpResult response = HardwareFingerprint2.RequestWithRetries(url, body);

            // Being offline with a stored key counts as ValidLicense after the report, so a saved
            // licence keeps working without the server.
            if (response.Body == AppSettings.SecondaryKey)
            {
                ReportOfflineFailure(
                    subscriptionId,
                    StringTable.CheckFailedAction(),
                    StringTable.OfflineMessage());

                context.SubscriptionId = subscriptionId;
                result.License = LicenseStatus.ValidLicense;
                return result;
            }

            #region Parse Responded Message

            var responseBody = response.Body;

            // An empty body means the key is unknown. The marker order differs from
            // ActivateLicense, with NotFound tested last.
            if (responseBody.Length == 0)
            {
                result.License = LicenseStatus.LicenseKeyNotFound;
                return result;
            }

            if (responseBody.Contains(value: StringTable.WrongVersionMarker()))
            {
                result.License = LicenseStatus.WrongRevitVersion;
                return result;
            }

            if (responseBody.Contains(value: StringTable.TrialExpiredMarker()))
            {
                result.License = LicenseStatus.TrialExpired;
                return result;
            }

            if (responseBody.Contains(value: StringTable.ExpiredMarker()))
            {
                result.License = LicenseStatus.Expired;
                return result;
            }

            if (responseBody.Contains(value: StringTable.NotFoundMarker()))
            {
                result.License = LicenseStatus.LicenseKeyNotFound;
                return result;
            }

            var json = JObject.Parse(json: responseBody);
            var values = json.ToObject<Dictionary<string, string>>();

            var seatCount = int.Parse(s: values[key: StringTable.SeatCountKey()]);
            var usedSeatCount = int.Parse(s: values[key: StringTable.UsedSeatCountKey()]);
            

           var isProductLicense = !values[key: StringTable.ProductNameKey()].ToLower().Contains(value: StringTable.ProductFamilyMarker());

            context.UpdateRegistryPaths(isProductLicense);

            var licenseType = values[key: StringTable.LicenseTypeKey()];

            // The network type maps to NetworkServer, AltSingleLicenseType to Single, and every
            // other type to NetworkClient. AccessState later decides between ValidLicense and
            // ValidNetworkLicense.
            if (licenseType == StringTable.NetworkLicenseType()) result.AccessState = LicenseKind.NetworkServer;
            else if (licenseType == StringTable.AltSingleLicenseType()) result.AccessState = LicenseKind.Single;
            else result.AccessState = LicenseKind.NetworkClient;

            #endregion

            // Full counts, for example 3 of 3 used, stop network licences and single product
            // licences here. Other combinations go on to the borrow, which may still return
            // NoSeatsAvailable.
            if (usedSeatCount >= seatCount)
            {
                if (licenseType == StringTable.NetworkLicenseType())
                {
                    result.License = LicenseStatus.AllNetworkLicensesAreInUse;
                    return result;
                }

                if (licenseType == StringTable.GetString203() && isProductLicense)
                {
                    result.License = LicenseStatus.SingleLicenseIsInUse;
                    return result;
                }
            }

            // Defaults to the local domain so that non-network licences send this machine's domain
            // to BorrowSeat.
            var licenseDomain = HardwareFingerprint2.GetDomainName(context);

            if (licenseType == StringTable.NetworkLicenseType())
            {
                // Network licences use the server's domain instead; it must equal the local domain
                // or, after lowercasing, AnyDomainValue.
                licenseDomain = values[key: StringTable.DomainNameKey()];

                if (licenseDomain is null)
                {
                    result.License = LicenseStatus.LicenseKeyNotFound;
                    return result;
                }

                if (licenseDomain != HardwareFingerprint2.GetDomainName(context))
                {
                    if (licenseDomain.ToLower() != StringTable.AnyDomainValue())
                    {
                        result.License = LicenseStatus.WrongCompanyNetwork;
                        return result;
                    }
                }
            }
            else if (licenseType == StringTable.GetString203())
            {
                // Single licences must carry a registered hardware id that MatchesProductName
                // accepts for this machine.
                var registeredHardwareId = values[key: StringTable.HardwareIdKey()];

                if (registeredHardwareId is null)
                {
                    result.License = LicenseStatus.LicenseKeyNotFound;
                    return result;
                }

                if (!HardwareFingerprint2.MatchesProductName(context, registeredHardwareId))
                {
                    result.License = LicenseStatus.ComputerChanged;
                    return result;
                }
            }

            var borrowResult = context.BorrowSeat(isFirstRun: false, subscrId: subscriptionId, licType: licenseType, domainName: licenseDomain, seatCount: usedSeatCount);

            if (borrowResult == BorrowResult.NoSeatsAvailable)
            {
                // A no-seats borrow maps by type: network gives AllNetworkLicensesAreInUse, and
                // anything else gives SingleLicenseIsInUse.
                result.License = licenseType == StringTable.NetworkLicenseType() ? LicenseStatus.AllNetworkLicensesAreInUse : LicenseStatus.SingleLicenseIsInUse;
                return result;
            }

            if (borrowResult == BorrowResult.Activated)
            {
                context.SaveLicenseKey(subscriptionId);

                // Only AccessState Single yields ValidLicense; NetworkServer and NetworkClient
                // yield ValidNetworkLicense.
                result.License = result.AccessState == LicenseKind.Single ? LicenseStatus.ValidLicense : LicenseStatus.ValidNetworkLicense;
                return result;
            }

            // Any other borrow failure, including offline, 404 or 500 replies, leaves the status
            // Unknown.
            result.License = LicenseStatus.Unknown;
            return result;
        }
    }
}
