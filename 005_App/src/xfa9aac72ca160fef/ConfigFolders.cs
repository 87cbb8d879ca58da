// Missing own types written from their callers (App/ActivityReport/Registry.cs): the configuration
// store's folder loading and its list of loaded configurations; part 001's App.Configuration2 store
// does the same.
using System.Collections.Generic;

namespace xfa9aac72ca160fef
{
    public static class FileOperations
    {
        /// <summary>Loads every configuration file of the folder that matches the pattern into the store.</summary>
        public static void xcd290863b084feca(string folder, string searchPattern, bool forceRebuild, bool includes) =>
            App.Configuration2.ConfigLoader.LoadConfigDirectory(folder, searchPattern, forceRebuild, includes);
    }

    public static class DirectoryScanner
    {
        /// <summary>All configurations held in the store.</summary>
        public static List<App.Contracts3.Command> xe9cfe553e5dfc05f() => App.Configuration2.ConfigExtensions.GetAllConfigs();
    }
}
