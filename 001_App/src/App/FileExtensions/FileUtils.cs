/*
 * Static helpers for folder size, unique file names, and saving or loading object lists as JSON
 * array text. WriteObjects serializes each non-null item through ToJsonArray. Any item that is not
 * an IRecord is first wrapped in an ObjectHolder that carries its type name. ReadObjects parses a
 * file with BsonExtensions.ParseJson and unwraps those holders back to their payloads, so a list
 * written by one reads back through the other. Both do nothing unless their flag argument is true,
 * and both report bad paths through Logger and a false or empty result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Binding;
using App.Contracts3;
using App.FileModel;
using App.Serialization;
using Diagnostics;
using Resources;

namespace App.FileExtensions
{
    public static class FileUtils
    {
        /// <summary>
        /// Creates the folder, and any missing parents, only when create is true; with the default
        /// false the call has no effect.
        /// </summary>
        public static void EnsureDirectory(string path, bool create = false)
        {
            if (create)
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Converts the node to a DirectoryInfo through ToIoInfo and sums every file below it;
        /// nothing is caught here, so I/O errors such as a missing folder reach the caller.
        /// </summary>
        public static long GetDirectorySize(FolderNode folder)
        {
            return folder.ToIoInfo().GetDirectorySize();
        }

        /// <summary>
        /// Depth-first sum of the files directly in this folder plus the total of each subfolder,
        /// e.g. files of 10 and 5 bytes here and 20 bytes in one subfolder give 35.
        /// </summary>
        static long GetDirectorySize(this DirectoryInfo directory)
        {
            long size = 0;

            var files = directory.GetFiles();

            foreach (System.IO.FileInfo file in files)
                size += file.Length;

            var subdirectories = directory.GetDirectories();

            foreach (System.IO.DirectoryInfo subdirectory in subdirectories)
                size += GetDirectorySize(subdirectory);

            return size;
        }

        /// <summary>
        /// Rewrites the file name, keeping its folder and extension, and repeats with a growing
        /// counter until no file exists at the result; the do-while puts even a free path through
        /// the rewrite at least once.
        /// </summary>
        public static string GenerateUniquePath(string path)
        {
            int counter = 0;
            do
            {
                var name = Path.GetFileNameWithoutExtension(path);

                var suffix = StringTable.GetCachedText571();
                // Looks only at the last suffix.Length + 4 characters of the name, or the whole
                // name when shorter; with a 3-character suffix that is the last 7. A match cuts
                // that whole tail off and appends the counter formatted with text 573.
                if (name.Substring(Math.Max(0, name.Length - suffix.Length - 4)).Contains(StringTable.GetCachedText572()))
                    name = name.Remove(Math.Max(0, name.Length - suffix.Length
                            - 4)) + string.Format(StringTable.GetCachedText573(), counter);

                // The formatted counter takes the place of the suffix text wherever it occurs in
                // the name.
                if (name.EndsWith(suffix))
                    name = name.Replace(suffix, string.Format(StringTable.GetCachedText573(),
                            counter));

                if (name.EndsWith(StringTable.GetCachedText574()))
                    name = name.Replace(StringTable.GetCachedText574(), suffix);

                // Appends the suffix when the same tail window does not already hold it.
                if (!name.Substring(Math.Max(0, name.Length - suffix.Length - 4)).Contains(StringTable.GetCachedText571()))
                    name += StringTable.GetCachedText571();
                // The rebuilt path feeds the next pass, so each iteration works on the previous
                // result rather than the original name.
                path = Path.Combine(Path.GetDirectoryName(path), name + Path.GetExtension(path));

                ++counter;
            } while (File.Exists(path));

            return path;
        }

        /// <summary>
        /// Returns an empty list without touching the disk unless read is true, and also, after
        /// logging an error, for a blank path or a missing file.
        /// </summary>
        public static List<object> ReadObjects(string path, bool read = false)
        {
            if (!read)
                return new List<object>();

            if (string.IsNullOrWhiteSpace(path))
            {
                Logger.Error(StringTable.GetCachedText575() + path + StringTable.GetCachedText576());
                return new List<object>();
            }

            var fullPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileName(path));
            var exists = File.Exists(fullPath);
            if (!exists)
            {
                Logger.Error(StringTable.GetCachedText577() + fullPath + StringTable.GetCachedText578());
                return new List<object>();
            }

            var text = File.ReadAllText(fullPath);

            var parsed = BsonExtensions.ParseJson(text);

            var result = new List<object>();

            // An enumerable result is flattened item by item, with ObjectHolder wrappers from
            // WriteObjects replaced by their Payload; any other result, null included, becomes a
            // one-element list.
            if (parsed is System.Collections.IEnumerable)
            {
                var items = parsed as System.Collections.IEnumerable;

                foreach (var item in items)
                {
                    var holder = item as ObjectHolder;
                    if (holder != null)
                        result.Add(holder.Payload);
                    else
                        result.Add(item);
                }

                return result;
            }
            else
                return new List<object> { parsed };
        }

        /// <summary>
        /// Returns false and writes nothing when write is false, objects is null, the path is
        /// blank, or the file exists and overwrite is false; true only after the text is written.
        /// </summary>
        public static bool WriteObjects(List<object> objects, string path,
                bool overwrite = false, bool write = false)
        {
            if (!write || objects == null)
                return false;

            if (string.IsNullOrWhiteSpace(path))
            {
                Logger.Error(StringTable.GetCachedText575() + path + StringTable.GetCachedText576());
                return false;
            }

            path = Path.Combine(Path.GetDirectoryName(path), Path.GetFileName(path));
            var exists = File.Exists(path);

            if (!overwrite & exists)
            {
                Logger.Warning(StringTable.GetCachedText577() + path + StringTable.GetCachedText579());
                return false;
            }

            var text = objects.ToJsonArray();

            var fileInfo = new FileInfo(path);
            // Creates the target folder chain first; this call sits outside the try block, so a
            // failure here throws instead of returning false.
            fileInfo.Directory.Create();

            try
            {
                // Write errors are logged with their full exception text and turned into a false
                // result.
                File.WriteAllText(path, text);
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.GetCachedText580() + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each non-null item is serialized on its own line with Text289 appended, lines are joined
        /// by Environment.NewLine, and the whole is wrapped between Text372 and Text373. An empty
        /// or all-null list leaves the initial Text010 value between the wrappers.
        /// </summary>
        static string ToJsonArray(this List<object> objects)
        {
            var result = StringTable.Text010();
            var lines = new List<string>();
            foreach (var item in objects)
            {
                if (item is null)
                    continue;

                // Items that already implement IRecord are serialized as they are; others go
                // through WrapObject so their type name is stored with them.
                IRecord record = item as IRecord;
                if (record is null)
                    record = WrapObject(item);

                lines.Add(BsonExtensions.ToJsonString(record) + StringTable.Text289());
            }

            if (lines.Any())
            {
                // Removes the last character of the final line only; every other line keeps its
                // appended Text289 in full.
                lines[lines.Count - 1] = lines[lines.Count - 1].Remove(lines[lines.Count - 1].Length - 1);
                result = string.Join(Environment.NewLine, lines);
            }

            result = StringTable.Text372() + result + StringTable.Text373();

            return result;
        }

        /// <summary>
        /// Description holds the runtime type's full name, e.g. System.String for a string payload.
        /// </summary>
        static ObjectHolder WrapObject(object value)
        {
            return new ObjectHolder { Payload = value, Description = value.GetType().FullName };
        }
    }
}
