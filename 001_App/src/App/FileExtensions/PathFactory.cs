/*
 * Builds link items and folder nodes from strings, rejecting any folder name that has an
 * extension.
 */
using System.IO;
using App.FileModel;
using Diagnostics;
using Resources;

namespace App.FileExtensions
{
    public static class PathFactory
    {
        /// <summary>
        /// The defaults give a recursive filter that is both source and target and does not
        /// overwrite.
        /// </summary>
        public static LinkItem CreateFilter(string location,
                bool isSource = true, bool isTarget = true,
                bool recursive = true, bool overwrite = false)
        {
            return new LinkItem
            {
                Location = location,
                IsSource = isSource,
                IsTarget = isTarget,
                Recursive = recursive,
                Overwrite = overwrite
            };
        }

        /// <summary>
        /// Path.HasExtension decides, so a folder named data.old is refused with an error and null;
        /// accepted strings go through the FolderNode conversion from string.
        /// </summary>
        public static FolderNode ResolvePath(string path)
        {
            if (Path.HasExtension(path))
            {
                Logger.Error(StringTable.GetCachedText583());
                return null;
            }

            return (FolderNode)path;
        }

        /// <summary>
        /// Only name is checked; the node is built from parent and name without touching the disk.
        /// </summary>
        public static FolderNode ResolvePath(FolderNode parent, string name)
        {
            if (Path.HasExtension(name))
            {
                Logger.Error(StringTable.GetCachedText584());
                return null;
            }

            return new FolderNode { Parent = parent, Description = name };
        }
    }
}
