/*
 * Builds a hardware fingerprint for license checks from WMI readings of BIOS, baseboard, CPU, disk
 * and system data. Each reading is reduced by SanitizeId and cached in a static field after its
 * first call. When a reading fails or gives the unknown value, FallbackFingerprint derives an id
 * from a per-component seed plus the registry machine GUID or the machine name. MatchesProductName
 * compares a space-separated string with the five ids, and GetDomainName and ReadRegistryValue
 * read domain and license-key data for a LicenseContext. RequestWithRetries posts to a server with
 * up to three attempts. All state is static and process-wide, and nothing here clears the caches,
 * so values never refresh once set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net;
using System.Threading;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Text;
using Contouring.Text;
using Configuration2;
using ServerResponses;

namespace SystemFingerprint
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes repeated characters, keeping the first occurrence of each.
        /// </summary>
        /// <param name="source"></param>
        /// <returns>Result</returns>
        public static string RemoveDuplicateChars(this string source)
        {
            // Compacts the array in place: index is the next write slot, so kept characters slide
            // left over skipped ones. For example, "aabca" keeps a, b and c and returns "abc". A
            // null source throws at ToCharArray.
            HashSet<char> seen = new HashSet<char>();
            char[] arr = source.ToCharArray();
            int index = 0;

            for (int i = 0; i < arr.Length; i++)
            {
                char c = arr[i];
                if (!seen.Contains(c))
                {
                    seen.Add(c);
                    arr[index] = c;
                    index++;
                }
            }

            // Only the first index characters are valid; the tail of arr still holds the old
            // characters.
            return new string(arr, 0, index);
        }
    }
}

namespace SystemFingerprint
{
    public static class HardwareFingerprint2
    {
        /// <summary>
        /// Passed to TrimEnd in ToUrlSafeBase64 to strip Base64 padding.
        /// </summary>
        private static readonly char[] PaddingChars = new char[] { '=' };
        /// <summary>
        /// Cache for GetDomainName; null means not yet resolved.
        /// </summary>
        private static string domainName = null;
        /// <summary>
        /// Sentinel that each id getter starts from and compares against to decide whether to use
        /// FallbackFingerprint.
        /// </summary>
        private static string unknownValue = StringTable.UnknownValue();
        private static string cpuId;
        private static string biosId;
        private static string diskId;
        private static string baseboardId;
        private static string systemUuid;
        /// <summary>
        /// Overwritten by each WMI failure, so it holds only the most recent error text.
        /// </summary>
        private static string lastWmiError;
        /// <summary>
        /// Cached result of the registry lookup in FallbackFingerprint, shared by every component's
        /// fallback.
        /// </summary>
        private static string machineGuid;

        /// <summary>
        /// Encodes the given plain text to Base64 and removes any '=' padding from the end of the encoded string.
        /// </summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>The encoded plain text, or an empty string if the plain text argument is null or empty.</returns>
        public static string ToUrlSafeBase64(this string plainText)
        {
            if (string.IsNullOrEmpty(plainText) == true) return string.Empty;

            var bytes = System.Text.Encoding.UTF8.GetBytes(plainText);

            // Example: "ab" becomes bytes 0x61 0x62, which encode as "YWI="; trimming gives "YWI".
            // Any '+' and '/' are then swapped for '-' and '_'.
            return System.Convert.ToBase64String(bytes)
                    .TrimEnd(PaddingChars)  // Remove any '=' padding from the end of the string.
                    .Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Gets the domain of the computer
        /// </summary>
        /// <returns></returns>
        public static string GetDomainName(this LicenseContext context)
        {
            // The cache ignores the context, so the first caller's context.Kind decides the result
            // for every later call in the process.
            if (domainName != null) return domainName;

            if (context.Kind == LicenseKind.Local)
            {
                domainName = StringTable.LocalDomainName();
                return domainName;
            }

            // Default kept only if the directory lookup and every fallback below fail to assign.
            string name = StringTable.GetString1();
            try
            {
                name = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name;
            }
            catch (Exception ex)
            {
                // Fallback order is Active Directory, then the WMI computer-system Domain
                // property, then Environment.UserDomainName.
                Console.WriteLine(StringTable.DomainErrorPrefix() + ex.Message);

                try
                {
                    var path = string.Format(StringTable.ComputerSystemPathFormat(), Environment.MachineName);
                    var mc = new ManagementObject(path);
                    var domain = mc[StringTable.DomainPropertyName()];

                    if (domain == null)
                    {
                        // A WMI object without the property falls back to the user's domain, the
                        // same as a WMI failure.
                        name = Environment.UserDomainName;
                    }
                    else
                    {
                        name = domain.ToString();
                    }
                }
                catch (Exception ex2)
                {
                    Console.WriteLine(StringTable.WmiDomainErrorPrefix() + ex2.Message);
                    name = Environment.UserDomainName;
                }
            }

            domainName = name;
            return name;
        }

        /// <summary>
        /// WMI query error
        /// </summary>
        public static string LastWmiError { get => lastWmiError; private set => lastWmiError = value; }

        #region get machine fingerprint
        /// <summary>
        /// Always returns exactly five entries in this order. MatchesProductName divides by the
        /// list's count, so adding or removing a component changes how many matches its threshold
        /// needs.
        /// </summary>
        public static List<string> GetHardwareIds()
        {
            var v0 = GetBiosId();
            var v1 = GetBaseboardId();
            var v2 = GetCpuId();
            var v3 = GetDiskId();
            var v4 = GetSystemUuid();
            return new List<string> { v0, v1, v2, v3, v4 };
        }

        public static string GetCpuId()
        {
            // Once computed, including fallback values, the id is returned from the cache without
            // querying WMI again.
            if (cpuId != null) return cpuId;

            var fingerprint = unknownValue;
            try
            {
                // Cascade: CpuPropertyB is read only when CpuPropertyA gave the default result.
                // GetString294 is read only when both gave it, and SharedPropertyA replaces it
                // when that also gives the default. On that deepest path, CpuPropertyC is then
                // appended.
                var result = ReadWmiProperty(StringTable.CpuWmiClass(), StringTable.CpuPropertyA());
                if (result == StringTable.GetString1())
                {
                    result = ReadWmiProperty(StringTable.CpuWmiClass(), StringTable.CpuPropertyB());
                    if (result == StringTable.GetString1())
                    {
                        result = ReadWmiProperty(StringTable.CpuWmiClass(), StringTable.GetString294());
                        if (result == StringTable.GetString1()) { result = ReadWmiProperty(StringTable.CpuWmiClass(), StringTable.SharedPropertyA()); }
                        result += ReadWmiProperty(StringTable.CpuWmiClass(), StringTable.CpuPropertyC());
                    }
                }
                fingerprint = SanitizeId(result);
            }
            catch (Exception) { }

            // An empty result after sanitising, for example from default-only readings, also
            // triggers the seeded fallback.
            if (string.IsNullOrEmpty(fingerprint) || fingerprint == unknownValue)
                fingerprint = FallbackFingerprint(StringTable.CpuFallbackSeed());

            cpuId = fingerprint;
            return fingerprint;
        }
        public static string GetBiosId()
        {
            if (biosId != null) return biosId;

            var result = unknownValue;
            try
            {
                // Six properties are concatenated in a fixed order; a property that reads as the
                // default contributes that default text.
                var tmp = ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.SharedPropertyA());
                tmp += ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.BiosPropertyA());
                tmp += ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.BiosPropertyB());
                tmp += ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.SharedPropertyB());
                tmp += ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.BiosPropertyC());
                tmp += ReadWmiProperty(StringTable.BiosWmiClass(), StringTable.GetString386());
                result = SanitizeId(tmp);
            }
            catch (Exception) { }

            if (string.IsNullOrEmpty(result) || result == unknownValue)
                result = FallbackFingerprint(StringTable.BiosFallbackSeed());

            biosId = result;
            return result;
        }
        public static string GetDiskId()
        {
            if (diskId != null) return diskId;

            var fingerprint = unknownValue;
            try
            {
                var properties = new List<string>()
            {
                StringTable.SharedPropertyC(), StringTable.SharedPropertyA(), StringTable.DiskPropertyA(), StringTable.DiskPropertyB(),
            };
                // Reads the four properties from the first disk instance whose filter property
                // does not equal the filter value, ignoring case.
                var tmp = ReadWmiProperties(StringTable.DiskWmiClass(), properties, StringTable.DiskFilterProperty(), StringTable.DiskFilterValue());
                fingerprint = SanitizeId(tmp);
            }
            catch (Exception) { }

            // Unlike the CPU and BIOS getters, this check also treats a whitespace-only result as
            // missing.
            if (string.IsNullOrWhiteSpace(fingerprint) || fingerprint == unknownValue)
                fingerprint = FallbackFingerprint(StringTable.DiskFallbackSeed());

            diskId = fingerprint;
            return fingerprint;
        }

        public static string GetBaseboardId()
        {
            if (baseboardId != null) return baseboardId;

            var fingerprint = unknownValue;
            try
            {
                // Four baseboard properties are concatenated in order before sanitising.
                var tmp = ReadWmiProperty(StringTable.BaseboardWmiClass(), StringTable.SharedPropertyC());
                tmp += ReadWmiProperty(StringTable.BaseboardWmiClass(), StringTable.SharedPropertyA());
                tmp += ReadWmiProperty(StringTable.BaseboardWmiClass(), StringTable.GetString294());
                tmp += ReadWmiProperty(StringTable.BaseboardWmiClass(), StringTable.SharedPropertyB());
                fingerprint = SanitizeId(tmp);
            }
            catch (Exception) { }

            if (string.IsNullOrWhiteSpace(fingerprint) || fingerprint == unknownValue)
                fingerprint = FallbackFingerprint(StringTable.BaseboardFallbackSeed());

            baseboardId = fingerprint;
            return fingerprint;
        }

        public static string GetSystemUuid()
        {
            if (systemUuid != null) return systemUuid;

            var fingerprint = unknownValue;
            try
            {
                var tmp = StringTable.GetString1();
                try
                {
                    var productID = ReadWmiProperty(StringTable.SystemWmiClass(), StringTable.SystemSerialProperty());
                    // Uses only the part of the serial that matches the pattern; if nothing
                    // matches, the whole serial is kept.
                    var regex = new Regex(StringTable.SerialPattern(), RegexOptions.IgnoreCase);
                    var match = regex.Match(productID ?? StringTable.GetString1());
                    tmp = match.Success ? match.Value : (productID ?? StringTable.GetString1());
                }
                catch (Exception) { }

                fingerprint = SanitizeId(tmp + ReadWmiProperty(StringTable.SystemWmiClass(), StringTable.GetString294()));
            }
            catch (Exception) { }


            if (string.IsNullOrWhiteSpace(fingerprint) || fingerprint == unknownValue)
                fingerprint = FallbackFingerprint(StringTable.SystemFallbackSeed());

            systemUuid = fingerprint;
            return fingerprint;
        }



        /// <summary>
        /// Reads the first non-null value of a WMI property.
        /// </summary>
        /// <param name="wmiClass">class name</param>
        /// <param name="wmiProperty">return value name</param>
        /// <returns></returns>
        private static string ReadWmiProperty(string wmiClass, string wmiProperty)
        {
            // Returned unchanged when the class has no instances, when every instance has the
            // property null, or when enumeration throws.
            string result = StringTable.GetString1();
            try
            {
                using (ManagementClass mc = new ManagementClass(wmiClass))
                {
                    using (ManagementObjectCollection moc = mc.GetInstances())
                    {
                        // Instances are tried in enumeration order; the first non-null value wins
                        // and later instances are not read.
                        foreach (ManagementObject mo in moc)
                        {

                            try
                            {
                                var o = mo[wmiProperty];
                                // The finally below still runs on this early return, disposing the
                                // object after its value has been converted to a string.
                                if (o != null) return o.ToString();
                            }
                            catch { }
                            finally
                            {
                                mo.Dispose();
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Recorded for callers to inspect through LastWmiError; the method itself reports
                // failure only by returning the default.
                LastWmiError = wmiClass + StringTable.GetString96() + wmiProperty + StringTable.GetString410() + ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Concatenates the properties of the first WMI instance that is not excluded by the filter.
        /// </summary>
        /// <param name="wmiClass"></param>
        /// <param name="wmiProperties"></param>
        /// <param name="filterProperty">for excluding</param>
        /// <param name="filterValue">for excluding</param>
        /// <returns></returns>
        private static string ReadWmiProperties(string wmiClass, List<string> wmiProperties, string filterProperty = null, string filterValue = null)
        {
            // Property values are appended onto this starting value, so a result with no readable
            // properties is just the start value.
            string a = StringTable.GetString1();
            try
            {
                using (var cmc = new ManagementClass(wmiClass))
                using (var results = cmc.GetInstances())
                {
                    foreach (ManagementObject result in results)
                    {
                        using (result)
                        {
                            // An instance is skipped only when the filter property is present and
                            // equal to filterValue; a null filter property never excludes.
                            if (filterProperty != null)
                            {
                                var v = result[filterProperty];
                                if (v != null)
                            if (v.ToString().ToLower() == filterValue.ToLower())
                            {
                                continue;
                            }
                            }
                            try
                            {
                                // Null properties are skipped, so the result joins only the values
                                // present on the chosen instance.
                                foreach (var wmiProperty in wmiProperties)
                                {
                                    var r = result[wmiProperty];
                                    if (r != null) a += r.ToString();
                                }
                                // Stops after the first instance that was not filtered out. If a
                                // property read throws first, text from that instance may already
                                // be appended before the next instance is tried.
                                break;
                            }
                            catch { }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike ReadWmiProperty, the message here omits the property names.
                LastWmiError = wmiClass + StringTable.GetString410() + ex.Message;
            }
            return a;
        }



        /// <summary>
        /// Builds a fingerprint from the seed and the machine GUID, or the machine name if there is none.
        /// </summary>
        /// <returns></returns>
        private static string FallbackFingerprint(string s)
        {
            // The GUID is read once per process; later fallbacks reuse it with their own seed.
            if (machineGuid == null)
            {
                string guid = null;
                try
                {
                    // Registry.GetValue returns null for a missing key or value, and "as string"
                    // gives null for a non-string value, so both lead to the machine name below.
                    var baseKey = Registry.GetValue(StringTable.MachineGuidKeyPath(), StringTable.MachineGuidValueName(), null) as string;
                    guid = baseKey;
                }
                catch (Exception)
                {
                }

                machineGuid = string.IsNullOrEmpty(guid) ? Environment.MachineName : guid;
            }

            // Seed plus GUID gives each component a different fallback on one machine that stays
            // the same across runs while the GUID is unchanged.
            return SanitizeId(s + machineGuid);
        }


        public static string SanitizeId(string id)
        {
            // The pattern is removed first; the loop then keeps only characters in '0'-'9' or
            // 'A'-'z'.
            id = System.Text.RegularExpressions.Regex.Replace(id, StringTable.StripPattern(), StringTable.GetString1());
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < id.Length; i++)
            {
                // The 'A'..'z' range also admits the six characters between 'Z' and 'a' in ASCII
                // ('[', '\', ']', '^', '_', '`').
                if (id[i] >= '0' && id[i] <= '9' ||
                     id[i] >= 'A' && id[i] <= 'z')
                {
                    sb.Append(id[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Probes four URLs in order and returns true at the first that opens. It returns false
        /// only when all four throw.
        /// </summary>
        public static bool HasInternetConnection()
        {
            try
            {
                using (var webClient = new WebClient())
                using (webClient.OpenRead(StringTable.ConnectivityUrl1()))
                {
                    return true;
                }
            }
            catch
            {
                try
                {
                    using (var webClient = new WebClient())
                    using (webClient.OpenRead(StringTable.ConnectivityUrl2()))
                    {
                        return true;
                    }
                }
                catch
                {
                    try
                    {
                        using (var webClient = new WebClient())
                        using (webClient.OpenRead(StringTable.ConnectivityUrl3()))
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        try
                        {
                            using (var webClient = new WebClient())
                            using (webClient.OpenRead(StringTable.ConnectivityUrl4()))
                            {
                                return true;
                            }
                        }
                        catch { return false; }
                    }
                }
            }
        }
        #endregion

        #region Requests interaction with the server
        /// <summary>
        /// Posts the body to the url, trying up to three times.
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public static HttpResult RequestWithRetries(this string url, dynamic body = null)
        {
            // Process-wide ServicePointManager settings, so they also apply to other web requests
            // made afterwards.
            System.Net.ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // If all attempts fail, this value is returned as the body, paired with
            // RequestTimeout.
            string result = AppSettings.SecondaryKey;
            var status = HttpStatusCode.RequestTimeout;
            int maxTries = 3;
            int tries = 0;
            while (tries < maxTries)
            {
                try
                {
                    tries++;
                    // HttpWebRequest.GetResponse throws WebException for error status codes, so
                    // non-success responses count as failed attempts and are retried.
                    var httpReq = WebRequest.Create(url) as HttpWebRequest;
                    httpReq.ContentType = StringTable.RequestContentType();
                    httpReq.Method = "POST";
                    if (body != null)
                        using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(httpReq.GetRequestStream()))
                        {
                            // A dynamic body is written through StreamWriter.Write, so it goes out
                            // as its text form.
                            streamWriter.Write(body);
                            streamWriter.Flush();
                        }
                    var httpResponse = httpReq.GetResponse() as HttpWebResponse;
                    using (httpResponse)
                    {
                        status = httpResponse.StatusCode;
                        var reader = new System.IO.StreamReader(httpResponse.GetResponseStream());
                        result = reader.ReadToEnd();
                        return new HttpResult(result, status);
                    }
                }
                catch (Exception)
                {
                    // Linear back-off: waits 1, 2 and then 3 seconds. The wait also follows the
                    // third failure, so a full failure takes at least six seconds of sleep.
                    Thread.Sleep(1000 * tries);
                }
            }

            return new HttpResult(result, status);
        }


        #endregion

        public static bool MatchesProductName(this LicenseContext context, string productName)
        {
            // A product name equal to the unknown value, or one that collapses to it after
            // RemoveDuplicateChars, is accepted without reading hardware.
            if (productName.ToLower() == StringTable.UnknownValue() || productName.ToLower().RemoveDuplicateChars() == StringTable.UnknownValue())
            {
                return true;
            }
            else
            {
                // Parts must equal hardware ids exactly, including case; Intersect also drops
                // duplicate parts, so a repeated id counts once.
                List<string> parts = productName.Split(' ').ToList();
                var hardwareIds = GetHardwareIds();
                List<string> matches = parts.Intersect(hardwareIds).ToList();

                // With five ids, three matches give 3 / 5 = 0.6, which passes; two give 0.4, which
                // fails.
                double similarRate = Convert.ToDouble(matches.Count) / hardwareIds.Count;
                if (similarRate < 0.6)
                {
                    // On mismatch, the current ids are joined into the context for reporting.
                    context.MismatchDetails = string.Join(StringTable.GetString12(), hardwareIds);
                    return false;
                }
                return true;
            }
        }

        public static string ReadRegistryValue(this LicenseContext context)
        {
            // For each path, HKEY_CURRENT_USER is checked before HKEY_LOCAL_MACHINE, and the first
            // non-null value wins.
            foreach (var path in context.RegistryPaths)
            {
                try
                {
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                    {
                        if (key != null)
                        {
                            Object o = key.GetValue(StringTable.LicenseKeyValueName());
                            if (o != null)
                            {
                                // A non-string value yields null here rather than continuing to
                                // the next path.
                                return o as string;
                            }
                        }
                    }
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path))
                    {
                        if (key != null)
                        {
                            Object o = key.GetValue(StringTable.LicenseKeyValueName());
                            if (o != null)
                            {
                                var val = o as string;
                                // Only a value found under HKEY_LOCAL_MACHINE is passed to
                                // SaveLicenseKey before it is returned.
                                LicenseOperations.SaveLicenseKey(context, val);
                                return val;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Returned when no path yields a value, including when RegistryPaths is empty.
            return AppSettings.PrimaryKey;
        }
    }
}
