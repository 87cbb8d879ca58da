/*
 * Runs once, on first use of the class: the static constructor creates empty shared collections,
 * two lock objects and three patterns from the string table, then hooks the application domain's
 * load and resolve events and logs every assembly already loaded. Later loads reach the logger
 * through OnAssemblyLoad. Failed lookups go to OnAssemblyResolve, which may load a file from the
 * ObjectCloner directory. The scan is timed and its length logged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using App.Strings;
using Callbacks;

namespace AssemblyHooks
{
    internal static class AssemblyScanner
    {
        internal static ConcurrentDictionary<string, Assembly> LoadedAssemblies { get; set; }

        internal static ConcurrentDictionary<string, Assembly> AssemblyCache { get; set; }

        internal static ConcurrentBag<Type> PluginTypes { get; set; }

        internal static ConcurrentBag<Type> ExportedTypes { get; set; }

        internal static ConcurrentBag<Type> AttributeTypes { get; set; }

        internal static ConcurrentBag<Type> InterfaceTypes { get; set; }

        internal static ConcurrentBag<Type> SerializableTypes { get; set; }

        internal static ConcurrentDictionary<string, List<Type>> TypesByNamespace { get; set; }

        internal static ConcurrentBag<MethodInfo> ExtensionMethods { get; set; }

        internal static ConcurrentBag<MethodBase> MethodQueue { get; set; }

        internal static ConcurrentBag<MethodBase> MethodHistory { get; set; }

        internal static IFileFilter ResolverState { get; set; }

        internal static object AssemblyLock { get; }

        internal static object TypeLock { get; }

        internal static Regex PathPattern { get; }

        internal static Regex NamePattern { get; }

        internal static Regex VersionPattern { get; }

        /// <summary>
        /// The handlers are attached before ScanAssemblies runs, so an assembly loaded between
        /// attaching and taking the assembly list may be logged twice, once by the event and once
        /// by the scan.
        /// </summary>
        static AssemblyScanner()
        {
            LoadedAssemblies = new ConcurrentDictionary<string, Assembly>();
            AssemblyCache = new ConcurrentDictionary<string, Assembly>();
            PluginTypes = new ConcurrentBag<Type>();
            ExportedTypes = new ConcurrentBag<Type>();
            AttributeTypes = new ConcurrentBag<Type>();
            InterfaceTypes = new ConcurrentBag<Type>();
            SerializableTypes = new ConcurrentBag<Type>();
            TypesByNamespace = new ConcurrentDictionary<string, List<Type>>();
            ExtensionMethods = new ConcurrentBag<MethodInfo>();
            MethodQueue = new ConcurrentBag<MethodBase>();
            MethodHistory = new ConcurrentBag<MethodBase>();
            // Starts out null; nothing in this class assigns it later.
            ResolverState = null;
            AssemblyLock = new object();
            TypeLock = new object();
            Diagnostics.Logger.Log(string.Format(StringTable.Text336(), DateTime.UtcNow));
            PathPattern = new Regex(StringTable.Text337());
            NamePattern = new Regex(StringTable.Text338());
            VersionPattern = new Regex(StringTable.Text339());
            AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
            ScanAssemblies();
            Diagnostics.Logger.Log(string.Format(StringTable.Text340(), DateTime.UtcNow));
        }

        /// <summary>
        /// When args is null, the null-conditional passes null to Logger.LogAssembly rather than
        /// throwing here.
        /// </summary>
        private static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            Logger.LogAssembly(args?.LoadedAssembly);
        }

        /// <summary>
        /// Returning null tells the runtime this handler could not supply the assembly, so the load
        /// fails unless another handler resolves it.
        /// </summary>
        private static Assembly? OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (string.IsNullOrEmpty(args.Name))
            {
                return null;
            }

            string name = new AssemblyName(args.Name).Name;
            // Names ending in this string-table suffix are declined before any file lookup.
            if (name.EndsWith(StringTable.Text341()))
            {
                return null;
            }

            // The directory check below compares against the requesting assembly's folder, so
            // only requests coming from an assembly in the same folder as ObjectCloner are
            // resolved here.
            Assembly caller = args.RequestingAssembly;
            string location = caller?.Location;
            if (string.IsNullOrEmpty(location))
            {
                return null;
            }

            // This is plain string equality, so a difference in letter case or a trailing
            // separator makes the paths fail to match.
            string directory = Path.GetDirectoryName(location);
            if (directory == ObjectCloner.GetAssemblyDirectory())
            {
                // The probed path is the ObjectCloner directory plus the simple name and a suffix
                // from the string table; it is loaded only if the file exists.
                string candidate = Path.Combine(ObjectCloner.GetAssemblyDirectory(), name + StringTable.Text342());
                if (File.Exists(candidate))
                {
                    return Assembly.LoadFrom(candidate);
                }
            }

            return null;
        }

        /// <summary>
        /// Public, so it can be called again; each call logs every loaded assembly once more.
        /// </summary>
        public static void ScanAssemblies()
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Logger.LogAssembly(assembly);
            }

            stopwatch.Stop();
            // Elapsed milliseconds divided by 1000 gives seconds, so a 250 ms scan logs 0.25.
            Diagnostics.Logger.Log(string.Format(StringTable.Text343(), stopwatch.Elapsed.TotalMilliseconds / 1000d));
        }
    }
}
