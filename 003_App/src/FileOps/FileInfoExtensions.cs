/*
 * Converts the platform's FileInfo and DirectoryInfo into the app's FileEntry, FolderEntry and
 * PathNode models, and copies a ConfigOverride into a ConfigSnapshot. The node builders recurse up
 * the parent chain. ToPathNode falls back to a folder node, and then to null with a logged error,
 * when conversion throws.
 */
using System.IO;
using Contouring.Text;
using Diagnostics2;
using FileModels;

namespace FileOps
{
	public static class FileInfoExtensions
	{
		public static DirectoryInfo ToDirectoryInfo(this FolderEntry aPath) => new DirectoryInfo(FileExtensions.ToPathText(aPath));

		public static FileInfo ToFileInfo(this FileEntry aPath) => new FileInfo(FileExtensions.ToPathText(aPath));

		public static ConfigSnapshot CopyOptions(this ConfigOverride aMask) => new ConfigSnapshot()
		{
			Pattern = aMask.Pattern,
			IsCaseSensitive = aMask.IsCaseSensitive,
			IsEnabled = aMask.IsInverted,
			MinCount = aMask.MinCount,
			MaxCount = aMask.MaxCount
		};

		/// <summary>
		/// Builds the whole ancestry: each call converts the parent first. The recursion stops at
		/// the root, whose Parent is null, so the top node gets a null Parent.
		/// </summary>
		public static FolderEntry ToDirectoryNode(this DirectoryInfo aPath)
		{
			return aPath == null ? (FolderEntry)null : new FolderEntry()
			{
				Parent = FileInfoExtensions.ToDirectoryNode(aPath.Parent),
				Name = aPath.Name,
				IsHidden = new bool?(aPath.Exists),
				IsReadOnly = new bool?(aPath.Attributes.HasFlag(FileAttributes.ReadOnly)),
				Attributes = aPath.Attributes,
				LastAccessTime = aPath.CreationTimeUtc,
				ChangedTime = aPath.LastWriteTimeUtc
			};
		}

		public static FileEntry ToFileNode(this FileInfo aPath)
		{
			if (aPath == null)
				return (FileEntry)null;
			FileEntry fileEntry = new FileEntry();
			fileEntry.Directory = FileInfoExtensions.ToDirectoryNode(aPath.Directory);
			fileEntry.Name = aPath.Name;
			fileEntry.IsHidden = new bool?(aPath.Exists);
			fileEntry.IsReadOnly = new bool?(aPath.IsReadOnly);
			try
			{
				// Keeps only the low 32 bits of the length before the cast. If reading Length
				// throws, as it does for a file that does not exist, Size is left unset.
				fileEntry.Size = (int)(aPath.Length & (long)uint.MaxValue);
			}
			catch
			{
			}
			fileEntry.Attributes = aPath.Attributes;
			fileEntry.CreationTime = aPath.CreationTimeUtc;
			fileEntry.LastAccessTime = aPath.LastWriteTimeUtc;
			return fileEntry;
		}

		public static PathNode ToPathNode(this TaggedPathSource aPath)
		{
			PathNode pathNode = FileInfoExtensions.ToPathNode((IPathInfo)aPath);
			if (pathNode != null)
				pathNode.Tag = aPath.Tag;
			return pathNode;
		}

		/// <summary>
		/// A file source becomes a FileEntry and a directory source a FolderEntry, with a null
		/// EntryName replaced by a fixed string. Any other source, or an exception, falls through
		/// to a FolderEntry attempt; if that also throws, the error is logged and null is returned.
		/// </summary>
		public static PathNode ToPathNode(this IPathInfo aPath)
		{
			try
			{
				PathNode pathNode = (PathNode)null;
				if (aPath is FileSource)
					pathNode = (FileEntry)Path.Combine(aPath.DirectoryPath, aPath.EntryName ?? StringTable.GetString1());
				if (aPath is DirectorySource)
				{
					string directoryPath = aPath.DirectoryPath;
					string str;
					if (aPath == null)
						str = (string)null;
					else
						str = aPath.EntryName;
					string str2 = str;
					if (str2 == null)
						str2 = StringTable.GetString1();
					pathNode = (FolderEntry)Path.Combine(directoryPath, str2);
				}
				TaggedPathSourceBase tagged = aPath as TaggedPathSourceBase;
				if (tagged != null && pathNode != null)
					pathNode.Tag = tagged.Tag;
				if (pathNode != null)
					return pathNode;
			}
			catch
			{
			}
			try
			{
				return (FolderEntry)Path.Combine(aPath.DirectoryPath, aPath.EntryName ?? StringTable.GetString1());
			}
			catch
			{
			}
			Logger.LogError(StringTable.Text527() + FileExtensions.ToPathText(aPath) + StringTable.Text528());
			return (PathNode)null;
		}
	}
}
