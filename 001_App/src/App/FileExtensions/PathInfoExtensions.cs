using System.IO;
using App.FileModel;
using Diagnostics;
using Resources;

namespace App.FileExtensions
{
    public static class PathInfoExtensions
    {
        /// <param name="folder">The <see cref="FolderNode"/> to return as a <see cref="System.IO.DirectoryInfo"/></param>
        public static System.IO.DirectoryInfo ToIoInfo(this FolderNode folder)
        {
            return new System.IO.DirectoryInfo(PathExtensions.ConvertToString(folder));
        }

        /// <param name="file">The <see cref="FileNode"/> to return as a <see cref="System.IO.FileInfo"/></param>
        public static System.IO.FileInfo ToIoInfo(this FileNode file)
        {
            return new System.IO.FileInfo(PathExtensions.ConvertToString(file));
        }

        public static LinkTarget ToPathRecord(this LinkItem item)
        {
            return new LinkTarget
            {
                Location = item.Location,
                Overwrite = item.Overwrite,
                Recursive = item.Recursive,
                Level = item.Level,
                Priority = item.Priority
            };
        }

        /// <summary>
        /// Convert a <see cref="DirectoryInfo"/> to a <see cref="FolderNode"/> with its parent, name and attributes.
        /// </summary>
        /// <param name="directory">The <see cref="DirectoryInfo"/> to convert.</param>
        public static FolderNode ToDirectoryNode(this DirectoryInfo directory)
        {
            // Returns null for null input, which also ends the recursion through Parent at a drive
            // root.
            if (directory is null)
                return null;

            var result = new FolderNode();

            result.Parent = directory.Parent.ToDirectoryNode();
            result.Description = directory.Name;
            result.IsSelected = directory.Exists;
            // IsExpanded carries the read-only flag here, and IsSelected carries existence.
            result.IsExpanded = directory.Attributes.HasFlag(FileAttributes.ReadOnly);
            result.Attributes4 = directory.Attributes;
            // ModifiedAt takes the creation time, not the last write time.
            result.ModifiedAt = directory.CreationTimeUtc;
            result.ChangedAt = directory.LastWriteTimeUtc;

            return result;
        }

        /// <summary>
        /// Convert a <see cref="System.IO.FileInfo"/> to a <see cref="FileNode"/> with its folder, name and
        /// attributes.
        /// </summary>
        /// <param name="file">The <see cref="System.IO.FileInfo"/> to convert.</param>
        public static FileNode ToFileNode(this FileInfo file)
        {
            if (file is null)
                return null;

            var result = new FileNode();

            result.Folder = file.Directory.ToDirectoryNode();
            result.Description = file.Name;
            result.IsSelected = file.Exists;
            result.IsExpanded = file.IsReadOnly;

            try
            {
                // Length throws for a missing file; the catch leaves Level unset. The mask keeps
                // the low 32 bits, so files over 4 GB get a wrapped value.
                result.Level = (int)(file.Length & 0xffffffff);
            }
            catch { }

            result.Attributes3 = file.Attributes;
            result.CreatedAt = file.CreationTimeUtc;
            result.ModifiedAt = file.LastWriteTimeUtc;

            return result;
        }

        public static PathNode ToEntry(this EntryList list)
        {
            // Converts through the INamed overload first, then copies the list's entries onto the
            // result.
            PathNode result = ToEntry((INamed)list);
            result.Entries = list.Entries;

            return result;
        }

        /// <summary>
        /// Convert a named entry to a <see cref="FolderNode"/> or <see cref="FileNode"/> object.
        /// </summary>
        public static PathNode ToEntry(this INamed entry)
        {
            // A file entry becomes a FileNode and a folder entry a FolderNode; if an entry is
            // both, the folder check runs second and wins. Any other entry or exception falls
            // through to a plain FolderNode conversion, and null is returned only if that fails too.
            PathNode result;
            try
            {
                result = null;

                if (entry is IFileEntry)
                    result = (FileNode)Path.Combine(entry.Name5, entry.Name ?? StringTable.Text010());
                if (entry is IFolderEntry)
                    result = (FolderNode)Path.Combine(entry.Name5, entry.Name ?? StringTable.Text010());

                var list = entry as IObjectList;
                if (list != null && result != null)
                    result.Entries = list.Entries;

                if (result != null)
                    return result;
            }
            catch { }

            try
            {
                var folder = (FolderNode)Path.Combine(entry.Name5, entry.Name ?? StringTable.Text010());
                return folder;
            }
            catch { }

            Logger.Error(StringTable.GetCachedText581() + PathExtensions.ConvertToString(entry) + StringTable.GetCachedText582());
            return null;
        }
    }
}
