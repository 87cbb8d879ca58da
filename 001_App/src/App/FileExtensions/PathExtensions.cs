/*
 * Extension helpers that turn file-model objects, strings and other values into file-system paths,
 * read files as bytes or text, and build regular expressions from wildcard input. ConvertToString
 * is the hub: it picks one of the ResolvePath overloads from the runtime type of its argument, and
 * ReadBytes uses it to find the file to open. ReadText gets its encoding from a byte-order mark
 * through DetectEncoding or from a fixed level through ToEncoding, then decodes the bytes.
 * GetDepth and HasValidHierarchy walk the Kind chain of an IFileInfo. TryParseWildcard passes its
 * pattern on to EscapeWildcardStars, and both check characters against SpecialCharacters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Text;
using System.Text.RegularExpressions;
using App.FileModel;
using Diagnostics;
using Resources;

namespace App.FileExtensions
{
    public static class PathExtensions
    {
        /// <summary>
        /// Level0 means the encoding is detected from the byte-order mark; other levels force a
        /// fixed encoding. The file is read twice, once here and once inside DetectEncoding. A file
        /// that cannot be read gives null.
        /// </summary>
        public static string ReadText(this FileNode file, Priority priority = Priority.Level0)
        {
            byte[] bytes = ReadBytes(file);
            if (bytes == null)
            {
                return null;
            }
            Encoding encoding = null;
            if (priority == Priority.Level0)
            {
                encoding = DetectEncoding(file);
                if (encoding == null)
                {
                    Logger.Warning(StringTable.GetCachedText591() + file.Description + StringTable.GetCachedText592());
                    // With no byte-order mark found, or the file unreadable on the second read,
                    // the text is decoded as UTF-8 after the warning.
                    encoding = Encoding.UTF8;
                }
            }
            else
            {
                // ToEncoding maps each other level to a fixed encoding, and values it does not
                // list fall back to UTF-8.
                encoding = ToEncoding(priority);
            }
            // A byte-order mark of the encoding is not part of the text.
            byte[] preamble = encoding.GetPreamble();
            // Example: UTF-8 has a three-byte preamble, so a file starting with those bytes is
            // decoded from offset 3. An encoding with no preamble, a file shorter than the
            // preamble, or a file that does not start with it gives skip 0.
            int skip = preamble.Length > 0 && bytes.Length >= preamble.Length && bytes.Take(preamble.Length).SequenceEqual(preamble) ? preamble.Length : 0;
            return encoding.GetString(bytes, skip, bytes.Length - skip);
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length. The path comes from
        /// ConvertToString, which dispatches on the runtime type of the node. Any exception, such
        /// as a missing file or denied access, is logged and gives null instead of being thrown.
        /// </summary>
        public static byte[] ReadBytes(this FileNode file)
        {
            byte[] result = null;
            try
            {
                using (FileStream stream = File.OpenRead(ConvertToString(file)))
                {
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, (int)stream.Length);
                    result = buffer;
                }
            }
            catch
            {
                Logger.Error(StringTable.GetCachedText593() + ConvertToString(file));
            }
            return result;
        }

        /// <summary>
        /// Compares the start of the file with the preamble of each registered encoding and returns
        /// the first match. Where one preamble begins another, the order of Encoding.GetEncodings
        /// decides. Encodings with no preamble are skipped. A file with no byte-order mark, one
        /// shorter than every preamble, or an unreadable one gives null.
        /// </summary>
        public static Encoding DetectEncoding(this FileNode file)
        {
            byte[] bytes = ReadBytes(file);
            if (bytes == null)
            {
                return null;
            }
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                byte[] preamble = info.GetEncoding().GetPreamble();
                int length = preamble.Length;
                if (length == 0 || bytes.Length < length)
                {
                    continue;
                }
                byte[] head = new byte[length];
                Array.ConstrainedCopy(bytes, 0, head, 0, length);
                if (preamble.SequenceEqual(head))
                {
                    return info.GetEncoding();
                }
            }
            return null;
        }

        /// <summary>
        /// Level0 maps to null because ReadText handles detection itself and does not call here
        /// with that level.
        /// </summary>
        private static Encoding ToEncoding(Priority priority)
        {
            switch (priority)
            {
                case Priority.Level0:
                    return null;
                case Priority.Level1:
                    return Encoding.ASCII;
                case Priority.Level6:
                    return Encoding.BigEndianUnicode;
                case Priority.Level2:
                    return Encoding.Unicode;
                case Priority.Level5:
                    return Encoding.UTF32;
                case Priority.Level3:
                    return Encoding.UTF7;
                case Priority.Level4:
                    return Encoding.UTF8;
                default:
                    return Encoding.UTF8;
            }
        }

        /// <summary>
        /// The cast to dynamic picks the ResolvePath overload from the runtime type of value.
        /// IFileInfo, ITagged, INamed and string each have their own overload, and any other type
        /// reaches the object overload, which logs and gives null. A null value and a null result
        /// are both replaced by StringTable.Text010().
        /// </summary>
        public static string ConvertToString(this object value)
        {
            return value == null
                ? StringTable.Text010()
                : ResolvePath((dynamic)value) ?? StringTable.Text010();
        }

        /// <summary>
        /// A node whose Kind is null is a root and gives its Path. Any other node is checked for a
        /// cycle in its Kind chain, which is only logged, and then gives its own ToString.
        /// </summary>
        private static string ResolvePath(this IFileInfo info)
        {
            if (info.Kind == null)
            {
                return info.Path;
            }
            if (!HasValidHierarchy(info))
            {
                Logger.Error(StringTable.GetCachedText594());
            }
            return info.ToString();
        }

        private static string ResolvePath(this ITagged tagged)
        {
            // The overload for Tag is chosen from its compile-time type, because this call is not
            // dynamic.
            return ResolvePath(tagged.Tag);
        }

        /// <summary>
        /// Joins Name5 as the folder with Name as the last part, using StringTable.Text010() when
        /// the name is blank. A null object or a null Name5 gives null, which ConvertToString then
        /// replaces.
        /// </summary>
        private static string ResolvePath(this INamed named)
        {
            if (named?.Name5 == null)
            {
                return null;
            }
            string path = Path.Combine(named.Name5, string.IsNullOrWhiteSpace(named.Name) ? StringTable.Text010() : named.Name);
            // The replacement runs only when the joined path contains both strings, so a path
            // written with just one of them is kept as it is.
            if (path.Contains(StringTable.Text350()) && path.Contains(StringTable.Text006()))
            {
                path = path.Replace(StringTable.Text350(), StringTable.Text006());
            }
            return path;
        }

        /// <summary>
        /// Blank input gives null. Otherwise the result is the full path of an existing folder, of
        /// an existing file, or else of the folder that would hold the named file.
        /// </summary>
        private static string ResolvePath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            path = path.Replace(StringTable.Text350(), StringTable.Text006());
            FileInfo file = null;
            DirectoryInfo directory = null;
            // A path with wildcard characters resolves to its containing folder. For example, a
            // path ending in *.txt has that segment cut off, and the rest is resolved again as a
            // folder.
            if (WildcardPattern.ContainsWildcardCharacters(path))
            {
                // A trailing separator leaves an empty file name. Trimming it lets the next step
                // cut off the last real segment; cutting nothing would recurse on the same string.
                if (Path.GetFileName(path).Length == 0)
                {
                    path = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                }
                string folder = path.Remove(path.Length - Path.GetFileName(path).Length);
                return ResolvePath(folder);
            }
            directory = new DirectoryInfo(path);
            if (directory.Exists)
            {
                return directory.FullName;
            }
            // When the path has a last segment, its parent folder is kept so that a missing file
            // can still resolve to that folder.
            if (!string.IsNullOrWhiteSpace(Path.GetFileName(path)))
            {
                directory = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(path)));
            }
            try
            {
                // The FileInfo constructor throws on a malformed path. The error is logged only
                // when no existing parent folder was found, and file stays null, so the method
                // gives null.
                file = new FileInfo(path);
            }
            catch
            {
                if (directory == null || !directory.Exists)
                {
                    Logger.Error(StringTable.GetCachedText595() + path + StringTable.Text297());
                }
            }
            if (file != null && file.Exists)
            {
                return file.FullName;
            }
            // Example: a missing file named report.txt in an existing folder gives that folder's
            // full path.
            if (file != null && !file.Exists)
            {
                return directory.FullName;
            }
            return null;
        }

        /// <summary>
        /// Fallback for values of any other type: logs the type name and gives null.
        /// </summary>
        private static string ResolvePath(object value)
        {
            Logger.Error(StringTable.GetCachedText596() + value.GetType().Name + StringTable.Text164());
            return null;
        }

        public static bool HasValidHierarchy(this IFileInfo info)
        {
            return HasValidHierarchy(info, new HashSet<IFileInfo>());
        }

        /// <summary>
        /// Walks the Kind chain upward, remembering each parent seen. Reaching a node with a null
        /// Kind ends the chain and gives true; meeting a parent a second time means a cycle and
        /// gives false. Kind must be an IFileInfo, because the cast throws otherwise.
        /// </summary>
        private static bool HasValidHierarchy(IFileInfo info, HashSet<IFileInfo> visited)
        {
            if (info?.Kind == null)
            {
                return true;
            }
            IFileInfo parent = (IFileInfo)info.Kind;
            if (visited.Contains(parent))
            {
                return false;
            }
            visited.Add(parent);
            return HasValidHierarchy(parent, visited);
        }

        public static bool IsDirectory(this string path)
        {
            if (!Directory.Exists(path))
            {
                return false;
            }
            DirectoryInfo directory = new DirectoryInfo(path);
            FileAttributes attributes = directory.Attributes;
            return (attributes & FileAttributes.Directory) == FileAttributes.Directory;
        }

        /// <summary>
        /// File.Exists is false for folders and for missing paths. For an existing path, the result
        /// is true when the Directory attribute is not set.
        /// </summary>
        public static bool IsFile(this string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            FileAttributes attributes = File.GetAttributes(path);
            return (attributes & FileAttributes.Directory) != FileAttributes.Directory;
        }

        /// <summary>
        /// Counts the Kind steps up to the root, so a root has depth 0 and its direct child has
        /// depth 1. The chain must have no cycle, because the loop stops only at a null Kind;
        /// HasValidHierarchy tells whether that holds.
        /// </summary>
        public static int GetDepth(this IFileInfo info)
        {
            int depth = 0;
            while (info.Kind != null)
            {
                info = (IFileInfo)info.Kind;
                depth++;
            }
            return depth;
        }

        /// <summary>
        /// Path.Combine returns second alone when it is rooted, and it throws on a null argument.
        /// </summary>
        public static string CombinePath(this string first, string second)
        {
            return Path.Combine(first, second);
        }

        /// <summary>
        /// Joins the parts in order, and a rooted part drops every part before it.
        /// </summary>
        public static string CombinePath(this List<string> parts)
        {
            return Path.Combine(parts.ToArray());
        }

        /// <summary>
        /// Works on a copy, so the input list keeps its order. Category1 sorts by path ascending.
        /// Size, creation time and modification time sort descending by reversing an ascending
        /// sort, which also reverses the order of equal items. Any other category returns the items
        /// in their original order.
        /// </summary>
        public static List<IFileInfo> SortItems(this List<IFileInfo> items, Category2 category)
        {
            IEnumerable<IFileInfo> sorted = items.ToList();
            if (category == Category2.Category1)
            {
                sorted = sorted.OrderBy(item => item.Path);
            }
            if (category == Category2.Category22)
            {
                sorted = sorted.OrderBy(item => item.Size).Reverse();
            }
            if (category == Category2.Category3)
            {
                sorted = sorted.OrderBy(item => item.Created).Reverse();
            }
            if (category == Category2.Category4)
            {
                sorted = sorted.OrderBy(item => item.Modified).Reverse();
            }
            return sorted.ToList();
        }

        /// <summary>
        /// Returns false when the input should be matched literally. Returns true, with regex set,
        /// when it holds pattern syntax that compiles.
        /// </summary>
        public static bool TryParseWildcard(string input, out Regex regex)
        {
            string pattern = input;
            regex = null;
            try
            {
                // A non-file URI is rebuilt from its scheme, authority and path through the format
                // text. Input that is not an absolute URI throws here and is used as given.
                Uri uri = new Uri(pattern);
                if (!uri.IsFile)
                {
                    pattern = string.Format(StringTable.GetCachedText597(), uri.Scheme, Uri.SchemeDelimiter, uri.Authority, uri.AbsolutePath);
                }
            }
            catch
            {
            }
            pattern = Path.GetFileName(pattern);
            // Counts how many entries of SpecialCharacters appear in the pattern, not how often
            // they appear. Because '/' is listed twice, it adds two.
            int specialCount = SpecialCharacters.Count(ch => pattern.Contains(ch));
            if (specialCount == 0)
            {
                return false;
            }
            int dotCount = pattern.Count(ch => ch == '.');
            // A single dot as the only special character, with ordinary characters on both sides
            // and an extension on the input, marks a plain name, so report.txt returns false.
            // ElementAtOrDefault gives '\0' outside the string, so a leading or trailing dot gets
            // a non-special neighbour.
            if (specialCount == 1 && dotCount == 1)
            {
                char before = pattern.ElementAtOrDefault(pattern.IndexOf('.') - 1);
                char after = pattern.ElementAtOrDefault(pattern.IndexOf('.') + 1);
                if (Path.HasExtension(input) && !SpecialCharacters.Contains(before) && !SpecialCharacters.Contains(after))
                {
                    return false;
                }
            }
            if (pattern.EndsWith(StringTable.Text203()))
            {
                pattern = StringTable.GetCachedText598() + Regex.Escape(pattern).Replace(StringTable.GetCachedText599(), StringTable.Text203()) + StringTable.GetCachedText600();
            }
            pattern = EscapeWildcardStars(pattern);
            try
            {
                // An invalid pattern makes the Regex constructor throw, which gives false with
                // regex left null.
                regex = new Regex(pattern);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each '*' that does not follow a special character makes the whole pattern be escaped and
        /// wrapped with the StringTable texts, the same step TryParseWildcard applies to a trailing
        /// match. A '*' after such a character, as in .*, is left as regex syntax. The scan then
        /// continues over the rewritten string from the same index.
        /// </summary>
        public static string EscapeWildcardStars(this string pattern)
        {
            int index = 0;
            while (index < pattern.Length)
            {
                if (pattern[index] == '*')
                {
                    char previous = pattern.ElementAtOrDefault(index - 1);
                    if (!SpecialCharacters.Contains(previous))
                    {
                        pattern = StringTable.GetCachedText598() + Regex.Escape(pattern).Replace(StringTable.GetCachedText599(), StringTable.Text203()) + StringTable.GetCachedText600();
                    }
                }
                index++;
            }
            return pattern;
        }

        /// <summary>
        /// Characters that make input count as a pattern in TryParseWildcard and that keep a
        /// following '*' unescaped in EscapeWildcardStars.
        /// </summary>
        private static List<char> SpecialCharacters = new List<char> { '.', '/', '\\', '[', ']', '$', '*', '^', '+', '?', '{', '}', '(', ')', '/' };
    }
}
