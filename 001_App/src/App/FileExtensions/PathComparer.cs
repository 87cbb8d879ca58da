/*
 * Compares file-model entries by their ConvertToString text with ordinal, case-sensitive string
 * equality, and hashes that same text so equal entries share a hash code.
 */
using System.Collections.Generic;

namespace App.FileExtensions
{
    public class PathComparer : IEqualityComparer<App.FileModel.IFileInfo>
    {
        public bool Equals(App.FileModel.IFileInfo x, App.FileModel.IFileInfo y)
        {
            return PathExtensions.ConvertToString(x) == PathExtensions.ConvertToString(y);
        }

        public int GetHashCode(App.FileModel.IFileInfo product)
        {
            return PathExtensions.ConvertToString(product).GetHashCode();
        }
    }
}
