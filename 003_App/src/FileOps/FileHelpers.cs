/*
 * Reads and writes lists of objects as text files in the BsonCodec tagged-text format, and offers
 * small directory and file-name helpers. WriteItems serialises through ToJson, which wraps any
 * item that is not already IValued in an ObjectSettings holding the value and its type name.
 * ReadItems parses the text and unwraps those ObjectSettings back to their values. Reading and
 * writing do nothing unless their flag is true, and they report bad paths through Logger instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BsonCodec;
using Configuration;
using Contouring.Text;
using Diagnostics2;
using FileModels;
using App.Core;

namespace FileOps
{
	public static class FileHelpers
	{
		/// <summary>
		/// Creates the directory, and any missing parents, only when toCreate is true; otherwise
		/// the call does nothing.
		/// </summary>
		public static void EnsureDirectory(string aPath, bool toCreate = false)
		{
			if (toCreate)
				Directory.CreateDirectory(aPath);
		}

		public static long GetDirectorySize(FolderEntry aDir) => FileHelpers.GetDirectorySize(aDir.ToDirectoryInfo());

		/// <summary>
		/// Sums file lengths recursively: a folder with files of 10 and 20 bytes and one subfolder
		/// holding a 5-byte file yields 35.
		/// </summary>
		private static long GetDirectorySize(DirectoryInfo aDir)
		{
			long sizeBytes = 0;
			foreach (FileInfo file in aDir.GetFiles())
				sizeBytes += file.Length;
			foreach (DirectoryInfo subDir in aDir.GetDirectories())
				sizeBytes += FileHelpers.GetDirectorySize(subDir);
			return sizeBytes;
		}

		/// <summary>
		/// Rebuilds the name from the previous candidate on each pass, with counter 0, 1, 2 and so
		/// on, until File.Exists finds no file at the candidate. The directory and extension are
		/// kept.
		/// </summary>
		public static string GetUniqueFilePath(string aName)
		{
			int num = 0;
			do
			{
				string str1 = Path.GetFileNameWithoutExtension(aName);
				string str2 = StringTable.Text517();
				// Only the tail of the name, the marker length plus four characters, is searched,
				// so a counter of up to four digits can be found and replaced; a name shorter than
				// that tail is searched whole.
				if (str1.Substring(Math.Max(0, str1.Length - str2.Length - 4)).Contains(StringTable.Text518()))
					str1 = str1.Remove(Math.Max(0, str1.Length - str2.Length - 4)) + string.Format(StringTable.Text519(), (object)num);
				if (str1.EndsWith(str2))
					str1 = str1.Replace(str2, string.Format(StringTable.Text519(), (object)num));
				if (str1.EndsWith(StringTable.Text520()))
					str1.Replace(StringTable.Text520(), str2);
				if (!str1.Substring(Math.Max(0, str1.Length - str2.Length - 4)).Contains(StringTable.Text517()))
					str1 += StringTable.Text517();
				aName = Path.Combine(Path.GetDirectoryName(aName), str1 + Path.GetExtension(aName));
				++num;
			}
			while (File.Exists(aName));
			return aName;
		}

		/// <summary>
		/// Returns an empty list when toRead is false, when the path is blank or when the file is
		/// missing, and logs an error in the last two cases. An enumerable parse result is
		/// flattened item by item, with each ObjectSettings replaced by its Value; any other result
		/// comes back as a one-element list.
		/// </summary>
		public static List<object> ReadItems(string aPath, bool toRead = false)
		{
			if (!toRead)
				return new List<object>();
			if (string.IsNullOrWhiteSpace(aPath))
			{
				Logger.LogError(StringTable.Text521() + aPath + StringTable.Text522());
				return new List<object>();
			}
			string path = Path.Combine(Path.GetDirectoryName(aPath), Path.GetFileName(aPath));
			if (!File.Exists(path))
			{
				Logger.LogError(StringTable.Text523() + path + StringTable.Text524());
				return new List<object>();
			}
			object obj = BsonExtensions.ParseTaggedText(File.ReadAllText(path));
			List<object> readItems = new List<object>();
			if (obj is System.Collections.IEnumerable items)
			{
				foreach (object item in items)
				{
					if (item is ObjectSettings settings)
						readItems.Add(settings.Value);
					else
						readItems.Add(item);
				}
				return readItems;
			}
			else
				return new List<object>() { obj };
		}

		/// <summary>
		/// Returns true only after the text is written. It returns false when toWrite is false or
		/// items is null, when the path is blank, when the file exists and replace is false (with a
		/// warning), or when writing throws (with an error).
		/// </summary>
		public static bool WriteItems(List<object> items, string aPath, bool replace = false, bool toWrite = false)
		{
			if (!toWrite || items == null)
				return false;
			if (string.IsNullOrWhiteSpace(aPath))
			{
				Logger.LogError(StringTable.Text521() + aPath + StringTable.Text522());
				return false;
			}
			aPath = Path.Combine(Path.GetDirectoryName(aPath), Path.GetFileName(aPath));
			bool fileExists = File.Exists(aPath);
			if (!replace & fileExists)
			{
				Logger.LogWarning(StringTable.Text523() + aPath + StringTable.Text525());
				return false;
			}
			string json = FileHelpers.ToJson(items);
			// Creates the target folder first, so WriteAllText does not fail on a missing
			// directory.
			new FileInfo(aPath).Directory.Create();
			try
			{
				File.WriteAllText(aPath, json);
			}
			catch (Exception ex)
			{
				Logger.LogError(StringTable.Text526() + ex.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Each non-null item becomes one entry; the entries are joined with new lines and placed
		/// between two fixed strings.
		/// </summary>
		private static string ToJson(this List<object> items)
		{
			string json = StringTable.GetString1();
			List<string> stringList = new List<string>();
			foreach (object item in items)
			{
				if (item != null)
				{
					IValued valued = item as IValued;
					if (valued == null)
						valued = FileHelpers.ToSettings(item);
					stringList.Add(BsonExtensions.ToJsonText(valued) + StringTable.GetString220());
				}
			}
			if (stringList.Any<string>())
			{
				// Trims the final character from the last entry only.
				stringList[stringList.Count - 1] = stringList[stringList.Count - 1].Remove(stringList[stringList.Count - 1].Length - 1);
				json = string.Join(Environment.NewLine, stringList);
			}
			return StringTable.GetString307() + json + StringTable.GetString308();
		}

		private static ObjectSettings ToSettings(object arg) => new ObjectSettings()
		{
			Value = arg,
			Name = arg.GetType().FullName
		};
	}
}
