/*
 * Treats two file entries as equal when their path texts match exactly (ordinal, case-sensitive),
 * and hashes that same text.
 */
using System.Collections.Generic;
using FileModels;

namespace FileOps
{
	public class PathEqualityComparer : IEqualityComparer<IFileEntry>
	{
		public bool Equals(IFileEntry x, IFileEntry y) => FileExtensions.ToPathText(x) == FileExtensions.ToPathText(y);

		public int GetHashCode(IFileEntry obj) => FileExtensions.ToPathText(obj).GetHashCode();
	}
}
