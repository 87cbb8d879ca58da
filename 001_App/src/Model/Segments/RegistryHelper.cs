/*
 * Reads and writes string and boolean values under HKEY_CURRENT_USER and deletes whole subkey
 * trees there. Every method catches its own exceptions. Saves and loads write the message to debug
 * output, and loads then return null or false. Deletion fails silently, so callers never see a
 * registry error.
 */
using System;
using Microsoft.Win32;
using Resources;

namespace Model.Segments
{
    /// <summary>
    /// Registry access
    /// </summary>
    public static class RegistryHelper
    {
        private static void SaveStringValue(string path, string name, string val)
        {
            try
            {
                // CreateSubKey opens the key for writing and first creates any missing levels of
                // the path.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                {
                    key.SetValue(name, val);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(StringTable.Text071() + ex.Message);
            }
        }

        private static string LoadStringValue(string path, string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                {
                    // A missing value, or a value stored as another type, yields null.
                    return key.GetValue(name) as string;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(StringTable.Text072() + ex.Message);
                return null;
            }
        }

        private static void SaveBoolValue(string path, string name, bool val)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
                {
                    // Booleans are stored as DWORD 1 or 0, the form LoadBoolValue reads back.
                    key.SetValue(name, val ? 1 : 0, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(StringTable.Text071() + ex.Message);
            }
        }

        private static bool LoadBoolValue(string path, string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
                {
                    var val = key?.GetValue(name);
                    // convert to type int not string
                    if (val != null && int.TryParse(val.ToString(), out int intVal))
                    {
                        // Parsing the value's text accepts a DWORD or a numeric string: 1 or "5"
                        // give true and 0 gives false. A missing key, a missing value or text such
                        // as "yes" gives false.
                        return intVal != 0;
                    }

                    // value not found
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(StringTable.Text072() + ex.Message);
                return false;
            }
        }

        // remove key
        public static void DeleteRegistryKey(string path)
        {
            try
            {
                // The key is opened only to test that it exists; DeleteSubKeyTree then removes it
                // with all its subkeys and values.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
                {
                    if (key != null)
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(path);
                    }
                }
            }
            catch (Exception)
            { }
        }
    }
}
