/*
 * Builds folder nodes and option objects from strings, and provides copy-and-modify helpers, path
 * normalisation, wildcard setup and profile-path rewriting for nodes and masks. Invalid input is
 * logged through Logger and answered with null or false instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;
using Contouring.Text;
using Diagnostics2;
using FileModels;

namespace FileOps
{
	public static class PathItemFactory
	{
		/// <summary>
		/// Any string with an extension is refused, so a folder named "logs.old" yields null, just
		/// as a file name does.
		/// </summary>
		public static FolderEntry ParseDirectory(string adir)
		{
			if (Path.HasExtension(adir))
			{
				Logger.LogError(StringTable.Text529());
				return (FolderEntry)null;
			}
			return (FolderEntry)adir;
		}

		public static FolderEntry CreateChildDirectory(FolderEntry aRootDir, string adir)
		{
			if (Path.HasExtension(adir))
			{
				Logger.LogError(StringTable.Text530());
				return (FolderEntry)null;
			}
			return new FolderEntry()
			{
				Parent = aRootDir,
				Name = adir
			};
		}

		public static ConfigOverride CreateOptions(
		  string adir,
		  bool exist = true,
		  bool create = true,
		  bool attach = true,
		  bool readOnly = false)
		{
			return new ConfigOverride()
			{
				Pattern = adir,
				IsRecursive = exist,
				IsEnabled = create,
				IsInverted = attach,
				IsCaseSensitive = readOnly
			};
		}
	}

	public static class PathExtensions
	{
		public static FileEntry WithItems(this FileEntry aFile, List<object> items)
		{
			FileEntry copy = Cloner.Copy<FileEntry>(aFile);
			copy.Tags4 = items;
			return copy;
		}

		public static PathNode WithDirectory(this PathNode aNode, FolderEntry aDir)
		{
			aNode = Cloner.DeepCopy<PathNode>(aNode);
			aNode.ParentFolder = aDir;
			return aNode;
		}

		public static string NormalizePath(this string aPath, bool toFull = true)
		{
			string result = aPath;
			try
			{
				Uri uri = new Uri(aPath);
				result = Path.GetFullPath(aPath.StartsWith(Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase) ? uri.LocalPath : aPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			}
			catch
			{
				Logger.LogWarning(StringTable.Text531());
			}
			return result;
		}

		/// <summary>
		/// A pattern without wildcards succeeds and leaves the out pattern null. Otherwise only the
		/// file-name part may hold wildcards: C:\logs\*.txt gives the pattern *.txt, while
		/// C:\lo*\a.txt logs an error and returns false. A wildcard mask also has IsRecursive
		/// switched off on the mask itself.
		/// </summary>
		public static bool TryCreateWildcard(
		  this ConfigOverride aMask,
		  out WildcardPattern aWPattern)
		{
			aWPattern = (WildcardPattern)null;
			if (WildcardPattern.ContainsWildcardCharacters(aMask.Pattern))
			{
				if (WildcardPattern.ContainsWildcardCharacters(aMask.Pattern))
				{
					if (WildcardPattern.ContainsWildcardCharacters(aMask.Pattern.Remove(aMask.Pattern.Count<char>() - Path.GetFileName(aMask.Pattern).Count<char>())))
					{
						Logger.LogError(StringTable.Text532());
						return false;
					}
					aWPattern = new WildcardPattern(Path.GetFileName(aMask.Pattern));
				}
				if (aMask.IsRecursive)
				{
					Logger.LogWarning(StringTable.Text533());
					aMask.IsRecursive = false;
				}
				if (aMask.IsCaseSensitive)
					Logger.LogInfo(StringTable.Text534());
			}
			return true;
		}

		/// <summary>
		/// Splits on backslashes. When the path lies under the folder that holds the current
		/// profile, it puts the current user's folder name at index 2: with profile C:\Users\me,
		/// the path C:\Users\old\Docs becomes C:\Users\me\Docs.
		/// </summary>
		public static string SwapProfileSegment(string aPath)
		{
			string result = aPath;
			char separator = '\\';
			string normalized = PathExtensions.NormalizePath(aPath, false);
			string[] parts = normalized.Split(separator);
			string profilePath = PathExtensions.GetUserProfilePath();
			string userFolder = profilePath.Split(separator).Last<string>();
			if (normalized.StartsWith(Path.GetDirectoryName(profilePath)) && parts.Length > 2)
			{
				parts[2] = userFolder;
				result = string.Join(separator.ToString(), parts);
			}
			return result;
		}

		/// <summary>
		/// Takes the parent of the roaming application-data folder and, when the OS major version
		/// is 6 or later, its parent again, which reaches the profile folder.
		/// </summary>
		private static string GetUserProfilePath()
		{
			string path = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
			if (Environment.OSVersion.Version.Major >= 6)
				path = Directory.GetParent(path).ToString();
			return path;
		}

		public static FileEntry ClearItems(this FileEntry aFile)
		{
			FileEntry copy = Cloner.Copy<FileEntry>(aFile);
			copy.Tags4 = new List<object>();
			return copy;
		}

		public static PathNode WithName(this PathNode aNode, string aName)
		{
			aNode = Cloner.DeepCopy<PathNode>(aNode);
			// The dynamic argument makes overload resolution use the runtime type. FileEntry and
			// FolderEntry are renamed, while any other PathNode reaches the fallback overload,
			// which logs an error and returns null.
			return PathExtensions.SetName((dynamic)aNode, aName);
		}

		private static PathNode SetName(this FileEntry aNode, string aName)
		{
			aNode.Name = aName;
			return aNode;
		}

		private static PathNode SetName(this FolderEntry aNode, string aName)
		{
			aNode.Name = aName;
			return aNode;
		}

		private static PathNode SetName(this PathNode aNode, string aName)
		{
			Logger.LogError(StringTable.Text535() + aNode.GetType().FullName + StringTable.Text536());
			return (PathNode)null;
		}
	}
}
