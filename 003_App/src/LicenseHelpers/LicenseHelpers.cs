/*
 * Provides extension methods on LicenseContext for license housekeeping, together with small
 * crypto, update and conversion helpers. Sessions are stored under HKEY_CURRENT_USER as subkeys
 * named by process id, below each base key in cXE. ClearStaleSessions returns licenses left behind
 * by processes that have ended and removes their keys. TryGetRunningSession reads the key of the
 * current process. EnsureDataDirectory clears stale sessions before it creates the data folder.
 * RefreshLicense and ValidateLicense call LicenseOperations and act on the status in cXF.
 * IsFlagEnabled and SetRegistryFlags read and write DWORD values on the first cXE key only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using x75fdad59d86ce68a;
using AppCore;
using SystemFingerprint;
using Microsoft.Win32;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using LicenseDialogs;
using ServerResponses;
using LicManager.Data.Enums;
using System.Text;
using System.Security.Cryptography;

namespace LicenseHelpers
{
    public static class LicenseUtilities
    {
        /// <summary>
        /// A subkey counts as stale when its name parses as an integer, differs from this process
        /// id, and GetProcessById throws ArgumentException because no such process is running. If
        /// its value is non-blank, that value is placed in cXa and the license is returned. The key
        /// is deleted only when ReturnLicense succeeds, so a failed return is tried again on the
        /// next call. A blank value is deleted at once.
        /// </summary>
        public static void ClearStaleSessions(this LicenseContext Fentetor)
        {
            int currentProcessId = Process.GetCurrentProcess().Id;

            // The loop overwrites cXa for each stale session, so the caller's value is saved here
            // and put back at the end.
            string origAssembly = Fentetor.cXa;

            foreach (string baseRevitRegKey in Fentetor.cXE)
            {
                string baseRevitAddInRegistryPath = baseRevitRegKey + Contouring.Text.StringTable.GetString65();
                string[] subKeys;

                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(baseRevitAddInRegistryPath))
                    {
                        if (key == null)
                        {
                            continue;
                        }
                        subKeys = key.GetSubKeyNames();
                    }
                }
                catch (Exception)
                {
                    // An unreadable or missing base key skips just that key, and the remaining
                    // base keys are still checked.
                    continue;
                }

                foreach (string subKeyName in subKeys)
                {
                    if (!int.TryParse(subKeyName, out int pid) || pid == currentProcessId)
                    {
                        continue;
                    }

                    bool processNotFound = false;
                    try
                    {
                        Process.GetProcessById(pid);
                    }
                    catch (ArgumentException)
                    {
                        processNotFound = true;
                    }

                    if (!processNotFound)
                    {
                        continue;
                    }

                    string staleSubKeyPath = string.Format(Contouring.Text.StringTable.GetString66(), baseRevitAddInRegistryPath, pid);
                    try
                    {
                        string staleValue = null;
                        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(staleSubKeyPath))
                        {
                            if (key != null)
                                staleValue = key.GetValue(Contouring.Text.StringTable.GetString67()) as string;
                        }

                        if (!string.IsNullOrWhiteSpace(staleValue))
                        {
                            Fentetor.cXa = staleValue;

                            if (LicenseOperations.ReturnLicense(Fentetor))
                                Registry.CurrentUser.DeleteSubKeyTree(staleSubKeyPath, false);
                        }
                        else
                        {
                            Registry.CurrentUser.DeleteSubKeyTree(staleSubKeyPath, false);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            Fentetor.cXa = origAssembly;
        }
        /// <summary>
        /// The key and IV are Base64. With AesManaged defaults, which are CBC mode and PKCS7
        /// padding, the key must decode to 16, 24 or 32 bytes and the IV to 16 bytes.
        /// FlushFinalBlock strips the padding before the buffer is read. A wrong key normally
        /// throws CryptographicException.
        /// </summary>
        public static byte[] DecryptAes(this byte[] bytesToDecrypt, string Key, string IV)
        {
            using (AesManaged aes256 = new AesManaged())
            {
                aes256.Key = Convert.FromBase64String(Key);
                aes256.IV = Convert.FromBase64String(IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes256.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytesToDecrypt, 0, bytesToDecrypt.Length);
                        cryptoStream.FlushFinalBlock();
                        return memoryStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors DecryptAes with the same defaults. FlushFinalBlock adds the padding, so 20 input
        /// bytes produce 32 output bytes.
        /// </summary>
        public static byte[] EncryptAes(this byte[] bytesToEncrypt, string Key, string IV)
        {
            using (AesManaged aes256 = new AesManaged())
            {
                aes256.Key = Convert.FromBase64String(Key);
                aes256.IV = Convert.FromBase64String(IV);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, aes256.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(bytesToEncrypt, 0, bytesToEncrypt.Length);
                        cryptoStream.FlushFinalBlock();
                        return memoryStream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a 16-byte IV and a 32-byte key, which encode as 24 and 44 Base64 characters.
        /// Both are in the form EncryptAes and DecryptAes expect.
        /// </summary>
        public static (string IV, string Key) GenerateKeyAndIv()
        {
            string iv = GenerateRandomBase64(16);
            string key = GenerateRandomBase64(32);
            return (IV: iv, Key: key);
        }

        private static string GenerateRandomBase64(int byteLength)
        {
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[byteLength];
                rng.GetBytes(randomBytes);
                return Convert.ToBase64String(randomBytes);
            }
        }

        public static void AppendLine(this LicenseContext Fentetor, string message)
        {
            System.IO.File.AppendAllText(Fentetor.afa, message + Environment.NewLine);
        }

        /// <summary>
        /// Only a ValidContract or ValidTrial status leads to the license being returned. Any other
        /// status does nothing.
        /// </summary>
        public static void ValidateLicense(this LicenseContext Fentetor)
        {
            if (Fentetor.cXF == LicManager.Data.Enums.LicenseStatus.ValidContract || Fentetor.cXF == LicManager.Data.Enums.LicenseStatus.ValidTrial)
            {
                LicenseOperations.ReturnLicense(Fentetor);
            }
        }

        public static void EnsureDataDirectory(this LicenseContext Fentetor)
        {
            // Stale sessions are cleared before the folder in afB is created, even when that
            // folder already exists.
            Fentetor.ClearStaleSessions();

            if (!System.IO.Directory.Exists(Fentetor.afB))
            {
                System.IO.Directory.CreateDirectory(Fentetor.afB);
            }
        }

        public static void OpenUrl(this string website)
        {
            Process.Start(website);
        }

        public static void RefreshLicense(this LicenseContext Fentetor)
        {
            // The afF call before the refresh and the one after it bracket
            // LicenseOperations.RefreshLicense, in that order.
            LicenseContext.afF.xe1ddd7a9308e78fb(Fentetor, Contouring.Text.StringTable.GetString68());

            LicenseOperations.RefreshLicense(Fentetor);
            LicenseContext.afF.x271e752e7dda3047();
            // NoInternet shows the license window and keeps the saved session token. Any other
            // status that is not valid clears the token first. Valid statuses show nothing.
            if (Fentetor.cXF == LicManager.Data.Enums.LicenseStatus.NoInternet)
            {
                Fentetor.x934aeb1f3e065173(new LicenseWindow(Fentetor), false);
                return;
            }
            else if (Fentetor.cXF != LicManager.Data.Enums.LicenseStatus.ValidContract && Fentetor.cXF != LicManager.Data.Enums.LicenseStatus.ValidTrial)
            {
                LicenseOperations.SaveSessionToken(Fentetor, null);

                Fentetor.x934aeb1f3e065173(new LicenseWindow(Fentetor), false);

                return;
            }
        }

        /// <summary>
        /// Only values that already exist under the first cXE key and are named in addinKeys are
        /// changed. Each is written as DWORD 1 or 0. Names that are not present are not created.
        /// Errors are swallowed.
        /// </summary>
        public static void SetRegistryFlags(this LicenseContext Fentetor, bool shouldEnable, List<string> addinKeys)
        {
            string baseRevitRegKey = Fentetor.cXE.First();
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(baseRevitRegKey, true);
                if (key != null)
                {
                    foreach (string valueName in key.GetValueNames())
                    {
                        if (addinKeys.Contains(valueName))
                            key.SetValue(valueName, Convert.ToInt32(shouldEnable), RegistryValueKind.DWord);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static class NumericStringExtensions
    {
        public static double ToDegrees(this double radians)
        {
            // For example, Math.PI radians gives 180 degrees.
            return radians * (180 / Math.PI);
        }

        public static double ToRadians(this double degrees)
        {
            return degrees * (Math.PI / 180);
        }

        /// <summary>
        /// Keeps the first occurrence of each character in its original order, compacting the array
        /// in place. "banana" becomes "ban". The comparison is case-sensitive.
        /// </summary>
        public static string RemoveDuplicateChars(this string input)
        {
            HashSet<char> set = new HashSet<char>();
            char[] data = input.ToCharArray();
            int i = 0;
            for (int ii = 0; ii < data.Length; ii++)
            {
                char c = data[ii];
                if (!set.Contains(c))
                {
                    set.Add(c);
                    data[i] = c;
                    i++;
                }
            }
            return new string(data, 0, i);
        }
    }
}

namespace LicenseHelpers
{
    public static class UpdateExtensions
    {
        /// <summary>
        /// Converts URL-safe characters back to standard Base64 and pads by length mod 4. A
        /// remainder of 0 needs nothing. A remainder of 1 is not valid Base64, and FromBase64String
        /// throws FormatException. The decoded bytes are read as UTF-8.
        /// </summary>
        public static string FromBase64UrlString(this string base64UrlEncoded)
        {
            // Replace standard Base64 characters that are not URL-safe
            string base64 = base64UrlEncoded.Replace('_', '/').Replace('-', '+');

            // Add padding if needed
            switch (base64UrlEncoded.Length % 4)
            {
                case 2: base64 += Contouring.Text.StringTable.GetString69(); break;
                case 3: base64 += Contouring.Text.StringTable.GetString70(); break;
            }

            // Decode the string from Base64 to bytes
            byte[] bytes = Convert.FromBase64String(base64);

            // Convert bytes to a string using UTF-8 encoding
            return Encoding.UTF8.GetString(bytes);
        }

        public static string GetConfiguration(this Assembly assembly)
        {
            // If the assembly has no AssemblyConfigurationAttribute, the cast yields null and the
            // next line throws NullReferenceException.
            System.Attribute attribute = Attribute.GetCustomAttribute(assembly, typeof(AssemblyConfigurationAttribute));
            AssemblyConfigurationAttribute configurationAttribute = attribute as AssemblyConfigurationAttribute;
            string configuration = configurationAttribute.Configuration.Trim();
            return configuration;
        }

        /// <summary>
        /// Returns the newer version as a string, or null in three cases: there is no connection,
        /// the response body does not match the table pattern, or the server version is not
        /// greater. The request sends cXb as product_family.
        /// </summary>
        public static string CheckForUpdate(this LicenseContext Fentetor, Version currentVersion)
        {
            // Check first if you are online at all or not
            if (!HardwareFingerprint2.HasInternetConnection())
                return null;

            string url = Uri.EscapeUriString("https://updates.example/ipn/check_updates.php");
            dynamic dataObject = new JObject();
            dataObject.product_family = Fentetor.cXb;

            HttpResult results = HardwareFingerprint2.RequestWithRetries(url, dataObject);
            string latestVersionObj = results.Body;

            Regex regex = new Regex(Contouring.Text.StringTable.GetString71());

            if (!regex.IsMatch(latestVersionObj))
                return null;

            latestVersionObj = latestVersionObj.Replace(Contouring.Text.StringTable.GetString72(), Contouring.Text.StringTable.GetString1());
            Version latestVersion = new Version(latestVersionObj);

            // Version compares each component as a number, so 1.10 is greater than 1.9.
            if (latestVersion > currentVersion)
            {
                return latestVersion.ToString();
            }

            return null;
        }


        /// <summary>
        /// Reads the value from the first cXE key and parses its text. Any non-zero integer gives
        /// true. A missing key or value, non-integer text, or any exception gives false.
        /// </summary>
        public static bool IsFlagEnabled(this LicenseContext Fentetor, string key)
        {
            string baseRevitRegKey = Fentetor.cXE.First();
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(baseRevitRegKey))
                {
                    // Opens the root regKey
                    if (regKey != null)
                    {
                        object regValue = regKey.GetValue(key);
                        if (regValue != null && int.TryParse(regValue.ToString(), out int val))
                        {
                            return val != 0; // If not 0, return true
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false; // Default return false
        }

        public static System.IntPtr GetMainWindowHandle(this LicenseContext Fentetor)
        {
            System.IntPtr mainWindowHandle = System.IntPtr.Zero;
            // Returns whatever MainWindowHandle holds on afE, which may be IntPtr.Zero.
            mainWindowHandle = Fentetor.afE.MainWindowHandle;
            return mainWindowHandle;
        }

        public static string GetLogHeader()
        {
            // FailureLogger calls this for the opening line of its log and for entries with a null
            // prefix, so each one starts on a new line with the current time.
            return Environment.NewLine + DateTime.Now.ToString(Contouring.Text.StringTable.GetString73()) + Contouring.Text.StringTable.GetString74();
        }

        /// <summary>
        /// Checks the current process's subkey under each base key in turn and returns the first
        /// non-blank value. A base key that errors is skipped. If none matches, the out value stays
        /// null.
        /// </summary>
        public static bool TryGetRunningSession(this LicenseContext Fentetor, out string entryToBeProcessed)
        {
            entryToBeProcessed = null;
            int currentProcessId = Process.GetCurrentProcess().Id;

            foreach (string baseRevitRegKey in Fentetor.cXE)
            {
                string baseRevitAddInRegistryPath = string.Format(Contouring.Text.StringTable.GetString75(), baseRevitRegKey, currentProcessId);

                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(baseRevitAddInRegistryPath))
                    {
                        if (key != null)
                        {
                            object value = key.GetValue(Contouring.Text.StringTable.GetString67());
                            if (value != null && !string.IsNullOrWhiteSpace(value.ToString()))
                            {
                                entryToBeProcessed = value.ToString();
                                return true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            return false;
        }
    }
}
