/*
 * Extension helpers that turn file entries, wrappers, path-info objects and raw strings into path
 * text, read files as bytes or decoded text, and check parent chains. They also test and sort
 * paths, and build regular expressions from glob-like names. ToPathText is the hub: it dispatches
 * at run time to the ResolvePath overload matching the argument's actual type, and ReadBytes opens
 * whatever path that yields. ReadText builds on ReadBytes and, in Auto mode, on DetectEncoding,
 * which reads the file again to match byte-order marks. TryBuildWildcard uses ToWildcardPattern
 * and the shared SpecialChars list to decide whether a name is a pattern at all.
 */
using Mono.Reflection;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Management.Automation;

namespace FileOps
{
    public static class FileExtensions
    {
        // Method to read contents of the file as text
        public static string ReadText(this FileModels.FileEntry c, FileModels.EncodingChoice d = FileModels.EncodingChoice.Auto)
        {
            // ReadBytes returns null when the file cannot be read, and so does this method.
            // DetectEncoding reads the file a second time.
            byte[] data = c.ReadBytes();
            if (data == null)
                return null;
            Encoding encoder = null;

            // If the encoding is to be detected automatically
            if (d == FileModels.EncodingChoice.Auto)
            {
                encoder = c.DetectEncoding();
                if (encoder == null)
                {
                    Diagnostics.Logger.LogWarning($"FileInfo '{c.Name}' has unspecified or unknown encoding. Using UTF-8 as default.");
                    // The UTF-8 fallback covers every file whose start matches no known preamble,
                    // including files with no byte-order mark.
                    encoder = Encoding.UTF8;
                }
            }
            else
                encoder = ToEncoding(d);
            byte[] preamble = encoder.GetPreamble();
            // A leading byte-order mark is skipped only when the data starts with the chosen
            // encoding's own preamble. A UTF-8 file that begins with its three-byte mark is
            // decoded from the fourth byte, while ASCII has an empty preamble, so nothing is
            // skipped.
            int skip = preamble.Length > 0 && data.Length >= preamble.Length && data.Take(preamble.Length).SequenceEqual(preamble) ? preamble.Length : 0;
            return encoder.GetString(data, skip, data.Length - skip);
        }
        // Method to read contents of the file as bytes
        public static byte[] ReadBytes(this FileModels.FileEntry c)
        {
            byte[] data = null;
            try
            {
                // The path comes from ToPathText. An entry that resolves to an empty string or to
                // a directory makes the open throw, and the method then returns null.
                using (var stream = File.OpenRead(c.ToPathText()))
                {
                    byte[] fileContents = new byte[stream.Length];
                    stream.Read(fileContents, 0, (int)stream.Length);
                    data = fileContents;
                }
            }
            catch
            {
                // Every exception ends here; callers see only the logged error and a null result.
                Diagnostics.Logger.LogError($"Error in retrieving contents of FileInfo '{c.ToPathText()}'.");
            }
            return data;
        }

        // Method to retrieve the file encoder
        public static Encoding DetectEncoding(this FileModels.FileEntry c)
        {
            byte[] data = c.ReadBytes();
            if (data == null)
                return null;
            // Loop to detect the encoding
            foreach (var encoding in Encoding.GetEncodings())
            {
                // Encodings are tried in the order Encoding.GetEncodings lists them, and the first
                // full preamble match wins. A mark that is a prefix of a longer one therefore
                // resolves according to that order, as with UTF-16 little-endian inside UTF-32
                // little-endian.
                byte[] preamble = encoding.GetEncoding().GetPreamble();
                var preambleLength = preamble.Length;
                // An encoding without a preamble can never be recognised this way, so it is
                // skipped.
                if (preambleLength == 0)
                    continue;
                if (data.Length < preambleLength)
                    continue;
                var beginningOfData = new byte[preambleLength];
                Array.ConstrainedCopy(data, 0, beginningOfData, 0, preambleLength);
                if (preamble.SequenceEqual(beginningOfData))
                    return encoding.GetEncoding();
            }
            return null;
        }

        // Encoding checker for checking against user input
        private static Encoding ToEncoding(FileModels.EncodingChoice c)
        {
            // Auto maps to null because ReadText handles Auto itself and only calls this for other
            // values; unknown values default to UTF-8.
            switch (c)
            {
                case FileModels.EncodingChoice.Auto:
                    return null;
                case FileModels.EncodingChoice.Ascii:
                    return Encoding.ASCII;
                case FileModels.EncodingChoice.BigEndianUnicode:
                    return Encoding.BigEndianUnicode;
                case FileModels.EncodingChoice.Unicode:
                    return Encoding.Unicode;
                case FileModels.EncodingChoice.Utf32:
                    return Encoding.UTF32;
                case FileModels.EncodingChoice.Utf7:
                    return Encoding.UTF7;
                case FileModels.EncodingChoice.Utf8:
                    return Encoding.UTF8;
                default:
                    return Encoding.UTF8;
            }
        }

        public static string ToPathText(this object c)
        {
            if (c == null)
                return string.Empty;
            // dynamic defers overload choice to run time, so the ResolvePath overload for the
            // object's actual type is picked. Any type not covered by a specific overload falls to
            // the object overload, and a null result becomes an empty string.
            return ResolvePath((dynamic)c) ?? string.Empty;
        }
        private static string ResolvePath(this FileModels.IFileEntry c)
        {
            // An entry without a parent is a root, and its path is just its Name.
            if (c.Parent == null)
                return c.Name;
            // A parent cycle is only logged; the method still returns ToString().
            if (!c.HasAcyclicParent())
                Diagnostics.Logger.LogError("ToPathText() error: HelperFileInfo depends on itself.");
            return c.ToString();
        }
        private static string ResolvePath(this FileModels.IEntryWrapper c)
        {
            return ResolvePath(c.Entry);
        }
        private static string ResolvePath(this FileModels.IPathInfo c)
        {
            // A missing directory part gives null, which ToPathText turns into an empty string; a
            // blank FileName leaves just the directory.
            if (c == null || c.DirectoryPath == null)
                return null;
            string fullname = Path.Combine(c.DirectoryPath, string.IsNullOrWhiteSpace(c.FileName) ? string.Empty : c.FileName);
            // This substring replacement applies only when both substrings already occur in the
            // combined path.
            if (fullname.Contains("ZMG") && fullname.Contains("KZM"))
                fullname = fullname.Replace("ZMG", "KZM");
            return fullname;
        }
        private static string ResolvePath(this string c)
        {
            if (string.IsNullOrWhiteSpace(c))
                return null;
            // Unlike the IPathInfo overload, this replacement is unconditional.
            c = c.Replace("ZMG", "KZM");
            FileInfo fileInfo = null;
            DirectoryInfo dirInfo = null;

            // Checks for wildcard patterns.
            if (WildcardPattern.ContainsWildcardCharacters(c))
            {
                // A pattern path resolves to its containing folder: for "C:\logs\*.txt" the
                // segment "*.txt" is removed and "C:\logs\" is resolved again. Trailing separators
                // are trimmed first so that the wildcard segment, not an empty name, is what gets
                // removed.
                if (Path.GetFileName(c).Length == 0)
                    c = c.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                return ResolvePath(c.Remove(c.Count() - Path.GetFileName(c).Count()));
            }

            // Checks if string 'c' points to an existing directory.
            dirInfo = new DirectoryInfo(c);
            if (dirInfo != null && dirInfo.Exists)
                return dirInfo.FullName;

            // If DirectoryInfo does not exist
            if (dirInfo != null && !dirInfo.Exists && !string.IsNullOrWhiteSpace(Path.GetFileName(c)))
                dirInfo = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(c)));

            // Checks if string 'c' points to a proper file.
            try
            {
                // When the string has a file-name part but is not an existing directory, dirInfo
                // now points to its parent folder. A missing "C:\data\new.csv" therefore resolves
                // to "C:\data", even if that folder does not exist.
                fileInfo = new FileInfo(c);
            }
            catch
            {
                // An invalid path is logged only when no existing directory was found for it, and
                // the method returns null.
                if (dirInfo == null || !dirInfo.Exists)
                    Diagnostics.Logger.LogError("File path '" + c + "' is not properly defined or it does not exist");
            }
            if (fileInfo != null && fileInfo.Exists)
                return fileInfo.FullName;
            // Returns the directory if the file does not exists. Otherwise, null.
            if (fileInfo != null && !fileInfo.Exists)
                return dirInfo.FullName;
            return null;
        }
        private static string ResolvePath(object c)
        {
            Diagnostics.Logger.LogError("ToPathText() error: Object of type '" + c.GetType().Name + "' is not supported.");
            return null;
        }

        #region SubElements of FileModels.IFileEntry
        public static bool HasAcyclicParent(this FileModels.IFileEntry c)
        {
            // Starts the walk with an empty set of visited parents.
            return HasAcyclicParent((dynamic)c, new HashSet<FileModels.IFileEntry>());
        }
        private static bool HasAcyclicParent(FileModels.IFileEntry c, HashSet<FileModels.IFileEntry> processedDescendants)
        {
            if (c?.Parent == null)
                return true;
            // Seeing a parent twice means the chain loops. With A.Parent = B and B.Parent = A,
            // checking A adds B and checking B adds A; checking A again finds B already in the set
            // and returns false.
            if (processedDescendants.Contains(c.Parent))
                return false;
            processedDescendants.Add(c.Parent);
            return HasAcyclicParent(c.Parent, processedDescendants);
        }
        #endregion
        #region dynamic member of dir/file path
        /// <summary>
        /// Determine whether a string is a directory path
        /// </summary>
        public static bool IsDirectoryPath(this string c)
        {
            // Only paths that exist count; a missing path gives false, whatever its form.
            if (Directory.Exists(c))
                // get the file attributes for file or directory
                return (new DirectoryInfo(c).Attributes & FileAttributes.Directory) == FileAttributes.Directory;
            // Directory does not exist.
            return false;
        }
        /// <summary>
        /// Determine whether a string is a file path
        /// </summary>
        public static bool IsFilePath(this string c)
        {
#pragma warning disable IDE0046 // Convert to conditional expression
            if (File.Exists(c))
#pragma warning restore IDE0046 // Convert to conditional expression
                // get the file attributes for file or directory
                return (File.GetAttributes(c) & FileAttributes.Directory) != FileAttributes.Directory;
            // File does not exist.
            return false;
        }
        /// <summary>
        /// Gets the level of organization of a file or directory.
        /// </summary>
        /// <param name="c">A file or directory</param>
        /// <returns>The level of organization</returns>
        public static int GetDepth(this FileModels.IFileEntry c)
        {
            // Counts parent links up to the root, so a root gives 0 and a direct child of a root
            // gives 1.
            int level = 0;
            while (c.Parent != null)
            {
                level++;
                c = c.Parent;
            }
            return level;
        }
        /// <summary>
        /// These follow Path.Combine, so a rooted later part discards every part before it.
        /// </summary>
        public static string CombinePath(this string c, string d) => Path.Combine(c, d);
        public static string CombinePath(this List<string> c) => Path.Combine(c.ToArray());
        #endregion

        #region List Sorting
        public static List<FileModels.IFileEntry> SortEntries(this List<FileModels.IFileEntry> c, FileModels.SortOrder d)
        {
            // Sorting works on a copy, so the caller's list keeps its order. Name sorts ascending,
            // while Index, Created and Modified sort descending through OrderBy then Reverse,
            // which also reverses the input order of ties. Any other SortOrder returns the copy
            // unchanged.
            IEnumerable<FileModels.IFileEntry> e = c.ToList();
            if (d == FileModels.SortOrder.Name)
                e = e.OrderBy(x => x.Name);
            if (d == FileModels.SortOrder.Index)
                e = e.OrderBy(x => x.Index).Reverse();
            if (d == FileModels.SortOrder.Created)
                e = e.OrderBy(x => x.Created).Reverse();
            if (d == FileModels.SortOrder.Modified)
                e = e.OrderBy(x => x.Modified).Reverse();
            return e.ToList();
        }
        #endregion

        #region Regex from Glob or File path pattern
        public static bool TryBuildWildcard(string c, out Regex d)
        {
            string pattern = c;
            d = null;
            try
            {
                // A parseable non-file URI is rebuilt from scheme, authority and path, which drops
                // any query or fragment; text that is not a URI is kept as it is.
                var uri = new Uri(pattern);
                if (!uri.IsFile)
                    pattern = $"{uri.Scheme}{Uri.SchemeDelimiter}{uri.Authority}{uri.AbsolutePath}";
            }
            catch { }
            // Only the last path segment is examined, so special characters in folder names do not
            // make a path count as a pattern.
            pattern = Path.GetFileName(pattern);

            var specialCount = SpecialChars.Count(pattern.Contains);
            if (specialCount == 0)
                return false;

            var dotCount = pattern.Count(ch => ch == '.');
            // A lone dot with ordinary characters on both sides, as in "report.txt", is treated as
            // a plain extension, so false is returned.
            if (specialCount == 1 && dotCount == 1)
            {
                char cf = pattern.ElementAtOrDefault(pattern.IndexOf('.') - 1);
                char cs = pattern.ElementAtOrDefault(pattern.IndexOf('.') + 1);
                if (Path.HasExtension(c) && !SpecialChars.Contains(cf) && !SpecialChars.Contains(cs))
                    return false;
            }

            // A name ending in ".*" becomes an anchored regex in which only the star is a
            // wildcard: "data.*" gives "^data\..*$".
            if (pattern.EndsWith(".*"))
                pattern = $"^{Regex.Escape(pattern).Replace(@"\*", ".*")}$";

            pattern = pattern.ToWildcardPattern();

            try
            {
                // A pattern the regex engine rejects yields false, and the out regex stays null.
                d = new Regex(pattern);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        public static string ToWildcardPattern(this string c)
        {
            // A star that is not preceded by a special character converts the whole string:
            // "*.txt" becomes "^.*\.txt$". The loop then continues over the new string, where the
            // star follows a dot and is left alone.
            for (int i = 0; i < c.Count(); i++)
                if (c[i] == '*')
                {
                    var ci = c.ElementAtOrDefault(i - 1);
                    if (!SpecialChars.Contains(ci))
                        c = $"^{Regex.Escape(c).Replace(@"\*", ".*")}$";
                }
            return c;
        }
        #endregion
        /// <summary>
        /// These characters count as pattern markers; whether they appear in a name, and whether
        /// they sit next to a dot or a star, drives the wildcard decisions above.
        /// </summary>
        private static List<char> SpecialChars = new List<char>() { '.', '/', '\\', '[', ']', '$', '*', '^', '+', '?', '{', '}', '(', ')', '/' };
    }
}
