/*
 * Extension helpers that return altered copies of file-model nodes, normalize and rebase paths,
 * and turn a link item's location into a wildcard pattern. The With* methods work on the result of
 * Cloner.DeepClone instead of the node passed in. WithName picks its ApplyName overload at run
 * time through dynamic dispatch. RebaseUserPath combines NormalizePath with the current user's
 * profile folder from GetUserRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using App.FileModel;
using Diagnostics;
using Resources;

namespace App.FileExtensions
{
    public static class NodeExtensions
    {
        /// <summary>
        /// The given list itself, not a copy of it, becomes the clone's Children, so later changes
        /// to items show in the result.
        /// </summary>
        public static FileNode WithItems(this FileNode node, List<object> items)
        {
            var result = Cloner.DeepClone(node);

            result.Children = items;
            return result;
        }

        /// <summary>
        /// Assigns parent to the clone's Kind; the node argument is only reassigned locally.
        /// </summary>
        public static PathNode WithParent(this PathNode node, FolderNode parent)
        {
            node = Cloner.DeepClone(node);
            node.Kind = parent;
            return node;
        }

        /// <summary>
        /// Convert a uri to a local full path without a trailing separator.
        /// </summary>
        public static string NormalizePath(this string path, bool checkUnc = true)
        {
            // On any exception the input is returned as given after a warning; new Uri throws for
            // a relative path or null, so those come back unchanged.
            string result = path;

            try
            {
                // Only a file URI is read through LocalPath; a plain path keeps any '#' or '?' in it.
                var uri = new System.Uri(path);
                // Both separator kinds are trimmed from the end, e.g. C:\data\ becomes C:\data.
                result = Path.GetFullPath(path.StartsWith(System.Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase) ? uri.LocalPath : path)
                        .TrimEnd(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            }
            catch
            {
                Logger.Warning(StringTable.GetCachedText585());
            }

            return result;
        }

        /// <summary>
        /// Returns false, with pattern null, only when a wildcard appears in the folder part of
        /// Location. It returns true with pattern still null when Location has no wildcard at all,
        /// so callers must test pattern as well as the result.
        /// </summary>
        public static bool TryGetWildcard(this LinkItem item, out WildcardPattern pattern)
        {
            pattern = null;

            if (WildcardPattern.ContainsWildcardCharacters(item.Location))
            {
                if (WildcardPattern.ContainsWildcardCharacters(item.Location))
                {
                    // The folder part is Location with the file-name length cut from its end:
                    // C:\logs\*.txt gives C:\logs\ and the pattern *.txt, while C:\lo*\a.txt
                    // fails.
                    var directoryPart = item.Location.Remove(
                            item.Location.Count()
                            - Path.GetFileName(item.Location).Count());

                    if (WildcardPattern.ContainsWildcardCharacters(directoryPart))
                    {
                        Logger.Error(StringTable.GetCachedText586());
                        return false;
                    }

                    pattern =
                            new WildcardPattern(Path.GetFileName(item.Location));
                }

                // A wildcard item is made a non-source on the item passed in, which changes the
                // caller's object.
                if (item.IsSource)
                {
                    Logger.Warning(StringTable.GetCachedText587());
                    item.IsSource = false;
                }

                if (item.Overwrite)
                    Logger.Info(StringTable.GetCachedText588());
            }

            return true;
        }

        /// <summary>
        /// For a path under the parent of the profile root with more than two backslash-separated
        /// parts, the third part is swapped for the current user's folder name.
        /// C:\Users\other\Documents splits into C:, Users, other, Documents, and other is replaced.
        /// The fixed index 2 fits profile folders that sit one level under a top-level folder.
        /// Other paths come back exactly as given, not normalized.
        /// </summary>
        public static string RebaseUserPath(string path)
        {
            var result = path;
            char separator = '\\';
            var normalized = path.NormalizePath(false);
            var parts = normalized.Split(new char[] { separator });

            var userRoot = GetUserRoot();
            var userName = userRoot.Split(new char[] { separator }).Last();

            if (normalized.StartsWith(Path.GetDirectoryName(userRoot)) && (parts.Length > 2))
            {
                parts[2] = userName;
                result = Path.Combine(parts);
                result = string.Join(separator.ToString(), parts);
            }

            return result;
        }

        /// <summary>
        /// ApplicationData lies inside the profile folder, so its parent, taken once more where it
        /// is nested a level deeper, gives the profile root.
        /// </summary>
        private static string GetUserRoot()
        {
            string userRoot = Directory.GetParent(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;

            if (!(Environment.OSVersion.Version.Major < 6)) // if windows vista or higher
            {
                userRoot = Directory.GetParent(userRoot).ToString();
            }

            return userRoot;
        }

        /// <summary>
        /// Like WithItems with a new empty list, so the clone never shares its Children with the
        /// source node.
        /// </summary>
        public static FileNode WithEmptyItems(this FileNode node)
        {
            var result = Cloner.DeepClone(node);
            result.Children = new List<object>();
            return result;
        }

        /// <summary>
        /// Dynamic dispatch chooses the most specific ApplyName for the clone's runtime type:
        /// FileNode and FolderNode get the new Description, any other PathNode logs an error and
        /// yields null.
        /// </summary>
        public static PathNode WithName(this PathNode node, string name)
        {
            node = Cloner.DeepClone(node);
            return ApplyName((dynamic)node, name);
        }

        static PathNode ApplyName(this FileNode node, string name)
        {
            node.Description = name;
            return node;
        }

        static PathNode ApplyName(this FolderNode folder, string name)
        {
            folder.Description = name;
            return folder;
        }

        /// <summary>
        /// Fallback for types without their own overload; callers of WithName must handle the null
        /// it returns.
        /// </summary>
        static PathNode ApplyName(this PathNode node, string name)
        {
            Logger.Error(StringTable.GetCachedText589() + node.GetType().FullName +
                    StringTable.GetCachedText590());
            return null;
        }
    }
}
