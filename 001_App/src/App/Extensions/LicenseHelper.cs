/*
 * Collects machine identity, registry settings and server replies for a license check. Five
 * hardware readers query WMI through GetWmiProperty or GetWmiProperties, filter the text with
 * KeepAlphanumeric and cache each result in a static field. GetHardwareIds bundles these results
 * for IsMatchingProductName, which accepts a space-separated list when at least 60 percent of the
 * current IDs appear in it. Registry helpers read values under the context's RegistryKeys. The
 * network helpers probe reachability, post requests with up to three attempts, and compare a
 * returned version with the running one.
 */
namespace App.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Reflection;

    using System.DirectoryServices.ActiveDirectory;
    using System.IO;
    using System.Management;
    using System.Windows;
    using System.Windows.Media;
    using System.Threading;
    using System.Net;
    using System.Windows.Forms;
    using System.Windows.Controls;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.ApplicationServices;
    using WinForms = System.Windows.Forms;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.DB.IFC;
    using Autodesk.Revit.DB.Analysis;
    using Autodesk.Revit.DB.Lighting;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Plumbing;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;

    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.UI.Selection;
    using System.Data;

    using Microsoft.Win32;
    using System.Runtime.CompilerServices;
    using System.Drawing;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.Exceptions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;
    using System.Windows.Interop;
    using System.Runtime.InteropServices;
    using System.Windows.Media.Media3D;
    using Color = System.Windows.Media.Color;
    using Point = System.Drawing.Point;

    using System.Security.Principal;
    using System.Net.NetworkInformation;
    using System.Net.Mail;
    using System.IO.Compression;
    using System.Text.RegularExpressions;
    using App.Models2;

    static public class LicenseHelper
    {
        /// <summary>
        /// Undoes ToBase64Url by mapping '_' back to '/' and '-' back to '+'. For lengths with
        /// remainder 2 or 3 it appends a string-table suffix, and other lengths are passed on
        /// unchanged. The decoded bytes are read as UTF-8, and text that Convert.FromBase64String
        /// rejects throws FormatException.
        /// </summary>
        static public string FromBase64Url(this string text)
        {
            string padded = text.Replace('_', '/').Replace('-', '+');
            switch (text.Length % 4)
            {
                case 2: padded += Resources.StringTable.Text110(); break;
                case 3: padded += Resources.StringTable.Text111(); break;
            }
            var bytes = Convert.FromBase64String(padded);
            return Encoding.UTF8.GetString(bytes);
        }
        static private readonly char[] paddingChars = { '=' };
        /// <summary>
        /// This is the fallback each hardware reader caches when its query throws.
        /// IsMatchingProductName also accepts input equal to this same table entry.
        /// </summary>
        static private string unknownId = Resources.StringTable.Text108();
        /// <summary>
        /// Encodes the UTF-8 bytes as Base64, drops trailing '=' and swaps '+' for '-' and '/' for
        /// '_'. For example, "hi" becomes "aGk=" and then "aGk".
        /// </summary>
        static public string ToBase64Url(this string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(bytes).TrimEnd(paddingChars).Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// Tries three sources in order. It first uses the computer's Active Directory domain, then
        /// the WMI object built from the machine name, then Environment.UserDomainName. The later
        /// sources are used only when an earlier one throws, and a null WMI value also falls back
        /// to the user domain.
        /// </summary>
        static public string GetDomainName()
        {
            var domain = Resources.StringTable.Text010();
            try
            {
                domain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name;
            }
            catch
            {
                try
                {
                    ManagementObject computer = new ManagementObject(string.Format(Resources.StringTable.Text112(), Environment.MachineName));
                    object value = computer[Resources.StringTable.Text113()];
                    if (value == null) domain = Environment.UserDomainName;
                    else domain = value.ToString();
                }
                catch
                {
                    domain = Environment.UserDomainName;
                }
            }
            return domain;
        }
        /// <summary>
        /// The order is fixed as BIOS, board, CPU, disk and video. IsMatchingProductName divides
        /// its overlap count by the length of this list, which is five.
        /// </summary>
        static public List<string> GetHardwareIds()
        {
            var biosId = GetBiosId();
            var boardId = GetBoardId();
            var cpuId = GetCpuId();
            var diskId = GetDiskId();
            var videoId = GetVideoId();
            return new List<string>() { biosId, boardId, cpuId, diskId, videoId };
        }
        /// <summary>
        /// Stays null until the first call and then holds whatever was computed, so later calls
        /// skip WMI.
        /// </summary>
        static private string cachedCpuId = null;
        static private string GetCpuId()
        {
            if (cachedCpuId != null) return cachedCpuId;
            var id = unknownId;
            try
            {
                // Each query falls through to the next property of the same class only when the
                // previous one returned the not-found value that GetWmiProperty yields (Text010).
                // On the deepest branch, a further property is appended to whichever value was
                // found.
                var raw = GetWmiProperty(Resources.StringTable.Text114(), Resources.StringTable.Text115());
                if (raw == Resources.StringTable.Text010())
                {
                    raw = GetWmiProperty(Resources.StringTable.Text114(), Resources.StringTable.Text116());
                    if (raw == Resources.StringTable.Text010())
                    {
                        raw = GetWmiProperty(Resources.StringTable.Text114(), Resources.StringTable.Text117());
                        if (raw == Resources.StringTable.Text010()) raw = GetWmiProperty(Resources.StringTable.Text114(), Resources.StringTable.Text118());
                        raw += GetWmiProperty(Resources.StringTable.Text114(), Resources.StringTable.Text119());
                    }
                }
                id = KeepAlphanumeric(raw);
            }
            catch (System.Exception)
            { }
            // This is cached even when it is unknownId, so a failed read is not retried for the
            // rest of the process.
            cachedCpuId = id;
            return id;
        }

        static private string cachedBiosId = null;
        static private string GetBiosId()
        {
            if (cachedBiosId != null) return cachedBiosId;
            var id = unknownId;
            try
            {
                // Concatenates six properties of one class. A property that no instance has
                // contributes the not-found value, while a failing class query throws and leaves
                // unknownId.
                var raw = GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text118()) + GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text121())
                    + GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text122()) + GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text123())
                    + GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text124()) + GetWmiProperty(Resources.StringTable.Text120(), Resources.StringTable.Text125());
                id = KeepAlphanumeric(raw);
            }
            catch (System.Exception)
            { }
            cachedBiosId = id;
            return id;
        }
        static private string cachedDiskId = null;
        static private string GetDiskId()
        {
            if (cachedDiskId != null) return cachedDiskId;
            var id = unknownId;
            try
            {
                // GetWmiProperties reads these four properties from the first instance not removed
                // by the Text130/Text131 filter, appending those that are present.
                List<string> properties = new List<string>() { Resources.StringTable.Text126(), Resources.StringTable.Text118(), Resources.StringTable.Text127(), Resources.StringTable.Text128() };
                var raw = GetWmiProperties(Resources.StringTable.Text129(), properties, Resources.StringTable.Text130(), Resources.StringTable.Text131());
                id = KeepAlphanumeric(raw);
            }
            catch (System.Exception)
            { }
            cachedDiskId = id;
            return id;
        }
        static private string cachedBoardId = null;
        static private string GetBoardId()
        {
            if (cachedBoardId != null) return cachedBoardId;
            var id = unknownId;
            try
            {
                // Concatenates four properties of one class in this fixed order, so the order
                // changes the ID.
                var raw = GetWmiProperty(Resources.StringTable.Text132(), Resources.StringTable.Text126()) + GetWmiProperty(Resources.StringTable.Text132(), Resources.StringTable.Text118())
                      + GetWmiProperty(Resources.StringTable.Text132(), Resources.StringTable.Text117()) + GetWmiProperty(Resources.StringTable.Text132(), Resources.StringTable.Text123());
                id = KeepAlphanumeric(raw);
            }
            catch (System.Exception)
            { }
            cachedBoardId = id;
            return id;
        }

        static private string cachedVideoId = null;
        static private string GetVideoId()
        {
            if (cachedVideoId != null) return cachedVideoId;
            string id = unknownId;
            try
            {
                // The driver part is cut from a version string by a regex match, and the whole
                // version text is used when the pattern does not match. If that read throws, the
                // driver part stays at the not-found value, but the second property is still read
                // and appended.
                var driver = Resources.StringTable.Text010();
                try
                {
                    string version = GetWmiProperty(Resources.StringTable.Text133(), Resources.StringTable.Text134());
                    var match = Regex.Match(version ?? Resources.StringTable.Text010(), Resources.StringTable.Text135(), RegexOptions.IgnoreCase);
                    driver = match.Success ? match.Value : version ?? Resources.StringTable.Text010();
                }
                catch (System.Exception)
                { }
                id = KeepAlphanumeric(driver + GetWmiProperty(Resources.StringTable.Text133(), Resources.StringTable.Text117()));
            }
            catch (System.Exception)
            { }
            cachedVideoId = id;
            return id;
        }

        /// <summary>
        /// Returns the first non-null value of propertyName across the class's instances as text,
        /// or Text010 when none has it. An instance that throws on access is skipped, but errors
        /// from enumerating the class itself reach the caller.
        /// </summary>
        static private string GetWmiProperty(string className, string propertyName)
        {
            string result = Resources.StringTable.Text010();
            ManagementClass managementClass = new ManagementClass(className);
            ManagementObjectCollection instances = managementClass.GetInstances();
            foreach (ManagementObject instance in instances)
            {
                try
                {
                    object value = instance[propertyName];
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
                catch
                { }
            }
            return result;
        }
        /// <summary>
        /// Joins all listed properties of a single instance. Instances whose excludeProperty equals
        /// excludeValue, ignoring case, are skipped. The break after the first instance read
        /// without error keeps all values from one device. If a read throws partway, the values
        /// already appended stay in result and the next instance adds to them.
        /// </summary>
        static private string GetWmiProperties(string className, List<string> propertyNames, string excludeProperty = null, string excludeValue = null)
        {
            string result = Resources.StringTable.Text010();
            ManagementClass managementClass = new ManagementClass(className);
            ManagementObjectCollection instances = managementClass.GetInstances();
            foreach (ManagementObject instance in instances)
            {
                if (excludeProperty != null)
                {
                    object excluded = instance[excludeProperty];
                    if (excluded != null && excluded.ToString().ToLower() == excludeValue.ToLower()) continue;
                }
                try
                {
                    foreach (var propertyName in propertyNames)
                    {
                        object value = instance[propertyName];
                        if (value != null) result += value.ToString();
                    }
                    break;
                }
                catch
                { }
            }
            return result;
        }
        /// <summary>
        /// First removes matches of the Text136 pattern, then keeps digits and characters whose
        /// code falls between 'A' and 'z'.
        /// </summary>
        static private string KeepAlphanumeric(string text)
        {
            text = Regex.Replace(text, Resources.StringTable.Text136(), Resources.StringTable.Text010());
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if ((text[i] >= '0' && text[i] <= '9') || text[i] >= 'A' && text[i] <= 'z') result.Append(text[i]);
            }
            return result.ToString();
        }

        // Profiles
        static public bool IsEnabledInRegistry(this x75fdad59d86ce68a.LicenseContext context)
        {
            // Reads the Text085 value under every key path in the current user hive, and only
            // values that parse as integers count. The result is true when any of them is
            // non-zero. Missing keys, missing or unparsable values and read errors are ignored, so
            // an empty key list gives false.
            List<bool> flags = new List<bool>();
            foreach (string keyPath in context.RegistryKeys)
            {
                try
                {
                    using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
                        if (key != null)
                        {
                            object value = key.GetValue(Resources.StringTable.Text085());
                            int number;
                            if (value != null && Int32.TryParse(value.ToString(), out number))
                                flags.Add(number != 0);
                        }
                }
                catch (System.Exception)
                { }
            }
            return flags.Contains(true);
        }

        // Assembly
        static public string GetAssemblyConfiguration(this Assembly assembly)
        {
            // An assembly without AssemblyConfigurationAttribute leaves configurationAttribute
            // null, and the next line then throws NullReferenceException.
            var attribute = Attribute.GetCustomAttribute(assembly, typeof(AssemblyConfigurationAttribute));
            var configurationAttribute = attribute as AssemblyConfigurationAttribute;
            string configuration = configurationAttribute.Configuration.Trim();
            return configuration;
        }

        // Updates
        static public bool IsInternetAvailable()
        {
            // Tries four addresses built by ServerAddress.Apply in turn and returns true as soon
            // as one opens a readable stream. The stream is disposed unread, and false comes only
            // after all four throw.
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead(ServerAddress.Apply(Resources.StringTable.Text137())))
                {
                    return true;
                }
            }
            catch
            {
                try
                {
                    using (var client = new WebClient())
                    using (client.OpenRead(ServerAddress.Apply(Resources.StringTable.Text138())))
                    {
                        return true;
                    }
                }
                catch
                {
                    try
                    {
                        using (var client = new WebClient())
                        using (client.OpenRead(ServerAddress.Apply(Resources.StringTable.Text139())))
                        {
                            return true;
                        }
                    }
                    catch
                    {
                        try
                        {
                            using (var client = new WebClient())
                            using (client.OpenRead(ServerAddress.Apply(Resources.StringTable.Text140())))
                            {
                                return true;
                            }
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
            }
        }
        static public string CheckForUpdate(this x75fdad59d86ce68a.LicenseContext context, Version currentVersion)
        {
            // Without connectivity the result is null, the same value used for "no newer version".
            if (!IsInternetAvailable()) return null;
            string url = System.Uri.EscapeUriString("https://updates.example/ipn/check_updates.php");
            // The body is a JObject with a single product_family field, which RequestWithRetries
            // writes out as JSON text.
            dynamic body = new JObject(); body.product_family = context.ProductFamily;

            ApiResponse response = RequestWithRetries(url, body);
            string latest = response.Body;
            Regex versionPattern = new Regex(Resources.StringTable.Text141());
            // The reply must match the Text141 pattern before it is parsed, and a non-matching
            // reply yields null.
            if (!versionPattern.IsMatch(latest)) return null;
            latest = latest.Replace(Resources.StringTable.Text142(), Resources.StringTable.Text010());
            // After Text142 is removed, the text must parse as a Version or this throws. For
            // example, a latest of 2.1.0 against a current 2.0.5 returns "2.1.0", while an equal
            // or older version returns null.
            Version latestVersion = new Version(latest);
            return latestVersion > currentVersion ? latestVersion.ToString() : null;
        }
        static public bool ReadRegistryFlag(this x75fdad59d86ce68a.LicenseContext context, string valueName)
        {
            // Reads only the first key path, and First throws when RegistryKeys is empty. It
            // returns true only for an integer value other than zero, and everything else,
            // including read errors, gives false.
            string keyPath = context.RegistryKeys.First();
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
                    if (key != null)
                    {
                        object value = key.GetValue(valueName);
                        int number;
                        if (value != null && Int32.TryParse(value.ToString(), out number))
                            return number != 0;
                    }
            }
            catch (System.Exception)
            { }
            return false;
        }

        /// <summary>
        /// This is the Body returned when every attempt fails.
        /// </summary>
        static private string defaultResponse = Resources.StringTable.Text047();
        // Запросы
        static public ApiResponse RequestWithRetries(this string url, dynamic body = null)
        {
            // These settings are process-wide, so TLS 1.2 applies to later ServicePointManager
            // connections as well as this one.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            string content = defaultResponse;
            var status = HttpStatusCode.RequestTimeout;
            // Makes up to three attempts. After failure n the thread sleeps n seconds, so a
            // complete failure blocks about 1 + 2 + 3 = 6 seconds plus request time.
            var attempt = 0;
            while (attempt < 3)
            {
                try
                {
                    attempt++;
                    // Every url, including an absolute one from CheckForUpdate, passes through
                    // ServerAddress.Apply first.
                    var request = WebRequest.Create(ServerAddress.Apply(url)) as HttpWebRequest;
                    request.ContentType = Resources.StringTable.Text143();
                    request.Method = "POST";
                    if (body != null)
                    {
                        using (var writer = new StreamWriter(request.GetRequestStream()))
                        {
                            writer.Write(body);
                            writer.Flush();
                        }
                    }

                    // GetResponse throws WebException for error status codes, so those are retried
                    // too and never returned from here. The status stays RequestTimeout if every
                    // attempt fails.
                    using (var response = request.GetResponse() as HttpWebResponse)
                    {
                        status = response.StatusCode;
                        var reader = new StreamReader(response.GetResponseStream());
                        content = reader.ReadToEnd();
                        return new ApiResponse(content, status);
                    }
                }
                catch (System.Exception)
                {
                    Thread.Sleep(1000 * attempt);
                }
            }
            return new ApiResponse(content, status);
        }

        // Windows
        static public IntPtr GetMainWindowHandle(this x75fdad59d86ce68a.LicenseContext context)
        {
            IntPtr handle = IntPtr.Zero;
            handle = context.j.MainWindowHandle; return handle;
        }
        // Licence
        static public bool IsMatchingProductName(this x75fdad59d86ce68a.LicenseContext context, string value)
        {
            // A value that equals, after lowercasing, the same table entry as unknownId is
            // accepted at once.
            if (value.ToLower() == Resources.StringTable.Text108()) return true;
            // The value is split on spaces and set-intersected with the five current IDs. Three
            // matches give 3/5 = 0.6 and pass, while two give 0.4 and fail.
            var parts = value.Split(' ').ToList();
            var ids = GetHardwareIds();
            var matches = parts.Intersect(ids).ToList();
            double ratio = Convert.ToDouble(matches.Count) / ids.Count;

            if (ratio < 0.6)
            {
                // On failure the current IDs, joined with Text001, are stored in context.g before
                // returning false.
                context.g = string.Join(Resources.StringTable.Text001(), ids);
                return false;
            }
            return true;
        }
        static public string GetInstallLocation(this x75fdad59d86ce68a.LicenseContext context)
        {
            // For each key path, the Text086 value in the current user hive wins. A non-string
            // value there returns null rather than moving on. An error on one path moves on to the
            // next.
            foreach (string keyPath in context.RegistryKeys)
            {
                try
                {
                    using (var userKey = Registry.CurrentUser.OpenSubKey(keyPath))
                        if (userKey != null)
                        {
                            object userValue = userKey.GetValue(Resources.StringTable.Text086());
                            if (userValue != null) return userValue as string;
                        }
                    // A value found only in the local machine hive is passed to
                    // LicenseManager.SaveLicenseKey before it is returned.
                    using (var machineKey = Registry.LocalMachine.OpenSubKey(keyPath))
                        if (machineKey != null)
                        {
                            object machineValue = machineKey.GetValue(Resources.StringTable.Text086());
                            if (machineValue != null)
                            {
                                string location = machineValue as string;
                                LicenseManager.SaveLicenseKey(context, location);
                                return location;
                            }
                        }
                }
                catch (System.Exception)
                { }
            }
            // When no path yields a value, the ResponseCode.aE constant is returned.
            return global::Model.Segments.ResponseCode.aE;
        }


        static public string GetLogHeader()
        {
            // Starts with a newline so each header opens a new log line, followed by the current
            // local time in the Text144 format and the Text145 suffix.
            return Environment.NewLine + DateTime.Now.ToString(Resources.StringTable.Text144()) + Resources.StringTable.Text145();
        }
    }
}
