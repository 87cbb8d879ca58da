using Microsoft.Win32;
using System;
using System.Diagnostics;
using App.Strings;

namespace App.Positions
{
    public class WindowRecord
    {
        public string Label { get; set; } = null;
        public double Weight { get; set; } = -1;
        public string Description { get; set; } = null;
        public IntPtr Handle { get; set; } = IntPtr.Zero;
    }

    /// <summary>
    /// All keys live under HKEY_CURRENT_USER, so settings are per user. Every failure is caught and
    /// only written to debug output, and callers get no exception.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Store a string value in the Windows Registry
        /// </summary>
        /// <param name="subKeyPath">Full subkey path (e.g., "Software\TagItAll\Settings")</param>
        /// <param name="valueName">Name of the value to store</param>
        /// <param name="value">String value to store</param>
        private static void WriteStringValue(string subKeyPath, string valueName, string value)
        {
            try
            {
                // CreateSubKey creates every missing level of the path before the value is set.
                using (var key = Registry.CurrentUser.CreateSubKey(subKeyPath))
                {
                    key.SetValue(valueName, value);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(StringTable.Text73() + ex.Message);
            }
        }

        /// <summary>
        /// Retrieve a string value from the Windows Registry
        /// </summary>
        /// <param name="subKeyPath">Full subkey path (e.g., "Software\TagItAll\Settings")</param>
        /// <param name="valueName">Name of the value to retrieve</param>
        /// <returns>The string value, or null if not found</returns>
        private static string ReadStringValue(string subKeyPath, string valueName)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(subKeyPath))
                {
                    // A missing subkey leaves key null and ends in the catch, which returns null.
                    // A value that is not a string, such as a DWORD, also returns null.
                    return key.GetValue(valueName) as string;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(StringTable.Text75() + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Store a boolean value in the Windows Registry
        /// </summary>
        /// <param name="subKeyPath">Full subkey path (e.g., "Software\TagItAll\Settings")</param>
        /// <param name="valueName">Name of the value to store</param>
        /// <param name="value">Boolean value to store</param>
        private static void WriteBooleanValue(string subKeyPath, string valueName, bool value)
        {
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(subKeyPath))
                {
                    // Stored as a DWORD of 1 or 0, not as text.
                    key.SetValue(valueName, value ? 1 : 0, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(StringTable.Text73() + ex.Message);
            }
        }

        /// <summary>
        /// Retrieve a boolean value from the Windows Registry
        /// </summary>
        /// <param name="subKeyPath">Full subkey path (e.g., "Software\TagItAll\Settings")</param>
        /// <param name="valueName">Name of the value to retrieve</param>
        /// <returns>The boolean value, false if not found</returns>
        private static bool ReadBooleanValue(string subKeyPath, string valueName)
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(subKeyPath))
                {
                    var value = key?.GetValue(valueName);
                    // Any value whose text parses as an integer counts: "0" gives false and "5"
                    // gives true. "yes", a missing key or a missing value all give false.
                    if (value != null && int.TryParse(value.ToString(), out int intValue))
                    {
                        return intValue != 0;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(StringTable.Text75() + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Delete a registry subkey tree
        /// </summary>
        /// <param name="subKeyPath">Full subkey path to delete (e.g., "Software\TagItAll\Settings")</param>
        public static void DeleteRegistryKey(string subKeyPath)
        {
            try
            {
                // Opening first makes a missing path a quiet no-op. DeleteSubKeyTree then removes
                // the key with all its subkeys and values.
                using (var key = Registry.CurrentUser.OpenSubKey(subKeyPath, true))
                {
                    if (key is not null)
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(subKeyPath);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
