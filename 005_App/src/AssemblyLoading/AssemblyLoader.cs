/*
 * Loads extra assemblies from the application's base folder, naming them by the values of
 * AssemblyMetadataAttribute on the given assemblies. Names already loaded into the current
 * AppDomain are dropped first, and a failed load is logged as a warning without stopping the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Strings;
using AssemblyHooks;

namespace AssemblyLoading
{
    public static class AssemblyLoader
    {
        public static List<Assembly> LoadPluginAssemblies(this IEnumerable<Assembly> a)
        {
            var _LoadedDlls = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name).ToHashSet();
            var _Metadata = a.SelectMany(a => a.GetCustomAttributes<AssemblyMetadataAttribute>()).Select(a => a.Value).ToHashSet();
            // Names are compared by simple assembly name with the default case-sensitive comparer,
            // and repeated metadata values have already merged in the set.
            _Metadata.ExceptWith(_LoadedDlls);

            var _Ret = new List<Assembly>();
            var _FolderPath = Cloner.GetBaseDirectory();

            foreach (var _Item in _Metadata)
            {
                var _DLL = String.Concat(_Item, StringTable.Text342());
                var _Path = Path.Combine(_FolderPath, _DLL);
                // A file that is not found is skipped with no log entry.
                if (File.Exists(_Path))
                {
                    try
                    {
                        _Ret.Add((Assembly)Assembly.LoadFrom(_Path));
                    }
                    catch
                    {
                        Logger.RecordWarning(String.Concat(StringTable.yX(), _DLL, StringTable.Text168()));
                    }
                }
            }

            return _Ret;
        }
    }
}
