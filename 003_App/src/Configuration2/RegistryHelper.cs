/*
 * Deletes a key and all its subkeys under the current user hive, and does nothing when the key is
 * absent.
 */
using Microsoft.Win32;
using System;

namespace Configuration2
{
    public static class RegistryHelper
    {
        public static void DeleteRegistryKey(string keyPath)
        {
            // Any failure is caught and dropped, so callers get no sign of whether the deletion
            // happened.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath, true))
                {
                    if (key != null)
                    {
                        Registry.CurrentUser.DeleteSubKeyTree(keyPath);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
