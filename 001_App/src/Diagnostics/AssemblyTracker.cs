/*
 * Tracks assemblies in the current application domain. The static constructor subscribes to the
 * domain's load and resolve events, then passes every assembly already loaded to
 * AssemblyScanner.AddAssemblies, so later loads reach the scanner through OnAssemblyLoad. The
 * class exposes concurrent collections of assemblies, types and methods, plus lock objects, as
 * shared static state. OnAssemblyResolve handles failed binds for assemblies in the shared
 * directory.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Diagnostics
{
	internal static class AssemblyTracker
	{
		internal static ConcurrentDictionary<string, Assembly> LoadedAssemblies { get; set; } = new ConcurrentDictionary<string, Assembly>();
		internal static ConcurrentDictionary<string, Assembly> AssemblyCache { get; set; } = new ConcurrentDictionary<string, Assembly>();
		internal static ConcurrentBag<Type> PendingTypes { get; set; } = new ConcurrentBag<Type>();
		internal static ConcurrentBag<Type> ScannedTypes { get; set; } = new ConcurrentBag<Type>();
		internal static ConcurrentBag<Type> SharedTypes { get; set; } = new ConcurrentBag<Type>();
		internal static ConcurrentBag<Type> InternalTypes { get; set; } = new ConcurrentBag<Type>();
		internal static ConcurrentBag<Type> ExportedTypes { get; set; } = new ConcurrentBag<Type>();
		internal static ConcurrentDictionary<string, List<Type>> TypesByNamespace { get; set; } = new ConcurrentDictionary<string, List<Type>>();
		internal static ConcurrentBag<MethodInfo> HookedMethods { get; set; } = new ConcurrentBag<MethodInfo>();
		internal static ConcurrentBag<MethodBase> PatchedMethods { get; set; } = new ConcurrentBag<MethodBase>();
		internal static ConcurrentBag<MethodBase> InvokedMethods { get; set; } = new ConcurrentBag<MethodBase>();
		internal static object SyncRoot { get; } = new object();
		internal static object CacheLock { get; } = new object();
		internal static Regex IgnoredPattern { get; } = new Regex(Resources.StringTable.Text335());
		internal static Regex PathPattern { get; } = new Regex(Resources.StringTable.Text336());
		internal static Regex TypePattern { get; } = new Regex(Resources.StringTable.Text337());

		static AssemblyTracker()
		{
			// Subscribing before enumerating means an assembly loaded between the two steps can
			// reach AddAssemblies twice, once from the event and once from the loop, but none is
			// skipped.
			AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;
			AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;

			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				AssemblyScanner.AddAssemblies(assembly);
			}
		}

		static void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
			// A null args passes null on to AddAssemblies.
			Assembly _loadedAssembly = args?.LoadedAssembly;
			AssemblyScanner.AddAssemblies(_loadedAssembly);
		}

		static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			if (string.IsNullOrEmpty(args.Name)) return null;

			string _assemblyName = new AssemblyName(args.Name).Name;

			// Names ending in this string-table suffix get no fallback.
			if (_assemblyName.EndsWith(Resources.StringTable.Text338())) return null;

			// The requesting assembly is the one whose dependency failed to
			// bind; an assembly without a file location, such as one loaded from bytes, gets no
			// fallback.
			Assembly _callingAssembly = args.RequestingAssembly;
			string _callingLocation = _callingAssembly?.Location;

			if (string.IsNullOrEmpty(_callingLocation)) return null;

			string _callingDir = Path.GetDirectoryName(_callingLocation);

			// This is an exact string comparison, so a path differing only in case or separators
			// does not match.
			if (_callingDir == AppDirectory.SharedDir())
			{
				string _destFile = Path.Combine(AppDirectory.SharedDir(), _assemblyName + Resources.StringTable.Text339());

				// A missing file falls through to null.
				if (File.Exists(_destFile)) return Assembly.LoadFrom(_destFile);
			}
			// Returning null tells the runtime this handler did not resolve the assembly.
			return null;
		}
	}
}
