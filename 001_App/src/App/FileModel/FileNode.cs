/*
 * Represents a file as a name under a chain of folder nodes, so the path is stored as parts rather
 * than as one string. Converting from a path string fills in the name and builds the folder chain
 * through the folder type's own string conversion. ToString joins the chain back into a path. The
 * explicit interface members read and write the public properties, so both views share one store.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using App.Contracts3;

namespace App.FileModel
{
	public class FileNode : EntityBase, IPathNode, IFileInfo, IRecord, IObjectList, ITreeNode, IEntity, IFile, IIndexed
	{
		public virtual FolderNode Folder { get; set; }
		public override string Description { get; set; }
		public virtual bool? IsSelected { get; set; } = default(bool?);
		public virtual bool? IsExpanded { get; set; } = default(bool?);
		public virtual int Level { get; set; } = 0;
		public virtual FileAttributes Attributes3 { get; set; }
		public virtual DateTime CreatedAt { get; set; }
		public virtual DateTime ModifiedAt { get; set; }
		public virtual string FullPath { get; set; }
		public virtual List<object> Children { get; set; } = new List<object>();
		/// <summary>
		/// These explicit members hold no state of their own: a write through IFileInfo changes the
		/// matching public property.
		/// </summary>
		FolderNode IFileInfo.Kind { get => Folder; set => Folder = value; }
		string IFileInfo.Path { get => FullPath; set => FullPath = value; }
		bool? IFileInfo.IsReadOnlyFlag { get => IsExpanded; set => IsExpanded = value; }
		FileAttributes IFileInfo.Attributes { get => Attributes3; set => Attributes3 = value; }
		DateTime IFileInfo.Created { get => CreatedAt; set => CreatedAt = value; }
		DateTime IFileInfo.Modified { get => ModifiedAt; set => ModifiedAt = value; }
		int IFileInfo.Size { get => Level; set => Level = value; }
		public virtual string Owner { get; set; }
		List<object> IObjectList.Entries { get => Children; set => Children = value; }
		public virtual int Index { get; set; }

		#region Implicit Convert
		public static implicit operator FileNode(string a)
		{
			// Null, empty or whitespace input gives a null node instead of raising an error from
			// FileInfo.
			if(string.IsNullOrWhiteSpace(a))
			{
				return null;
			}
			else
			{
				FileNode d = new FileNode();
				FileInfo ui = new FileInfo(a);
				d.Description = ui.Name;
				// Assigning a string here runs the folder conversion, which recurses up to the
				// root. For /a/b.txt this gives Description b.txt under folder a, whose parent is
				// /. FullPath and the timestamps stay unset.
				d.Folder = ui.Directory.FullName;
				return d;
			}
		}
		public static implicit operator FileNode(PathEntry a)
		{
			// If both parts are null, this yields an empty string, which the string conversion
			// then turns into null.
			return Path.Combine(a.Directory ?? string.Empty, a.Description ?? string.Empty);
		}
		#endregion

		#region HelperMethod	
		public override string ToString()
		{
			// Rebuilds the path by recursing up the folder chain. With no folder, only the name is
			// returned.
			return Path.Combine(Folder?.ToString() ?? string.Empty, Description ?? string.Empty);
		}
		#endregion
	}
}
