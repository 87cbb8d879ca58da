/*
 * Represents a directory as its own name plus a link to its parent node, forming a chain that ends
 * at a root with no parent. A path string is turned into that chain by recursive conversion, and
 * ToString walks the chain back into a combined path. Explicit interface members forward to the
 * public properties, so the parent is also what IFileInfo.Kind returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Contracts3;

namespace App.FileModel
{
	public class FolderNode : EntityBase, IPathNode, IFileInfo, IRecord, IObjectList, ITreeNode, IEntity, IFolder, IIndexed
	{
		public virtual FolderNode Parent { get; set; }
		public override string Description { get; set; }
		public virtual bool? IsSelected { get; set; } = default(bool?);
		public virtual bool? IsExpanded { get; set; } = default(bool?);
		public virtual int Level { get; set; } = 0;
		public virtual FileAttributes Attributes4 { get; set; }
		public virtual DateTime CreatedAt { get; set; }
		public virtual DateTime ModifiedAt { get; set; }
		/// <summary>
		/// AccessedAt and ChangedAt have no interface counterpart and can only be reached through
		/// this class.
		/// </summary>
		public virtual DateTime AccessedAt { get; set; }
		public virtual DateTime ChangedAt { get; set; }
		public virtual string FullPath { get; set; }
		public virtual List<object> Children { get; set; } = new List<object>();
		FolderNode IFileInfo.Kind { get => Parent; set => Parent = value; }
		string IFileInfo.Path { get => FullPath; set => FullPath = value; }
		bool? IFileInfo.IsReadOnlyFlag { get => IsExpanded; set => IsExpanded = value; }
		FileAttributes IFileInfo.Attributes { get => Attributes4; set => Attributes4 = value; }
		DateTime IFileInfo.Created { get => CreatedAt; set => CreatedAt = value; }
		DateTime IFileInfo.Modified { get => ModifiedAt; set => ModifiedAt = value; }
		int IFileInfo.Size { get => Level; set => Level = value; }
		public virtual string Owner { get; set; }
		List<object> IObjectList.Entries { get => Children; set => Children = value; }
		public virtual int Index { get; set; }

		#region Implicit Convert
		public static implicit operator FolderNode(string a)
		{
			// This check also ends the recursion: at the root, the parent's name is null, so the
			// chain stops there.
			if (string.IsNullOrWhiteSpace(a))
			{
				return null;
			}
			else
			{
				FolderNode d = new FolderNode();
				DirectoryInfo ui = new DirectoryInfo(a);
				d.Description = ui.Name;
				// Assigning the parent's full path recurses through this same conversion.
				// DirectoryInfo resolves relative input against the current directory, so a
				// relative path still yields a chain up to the root.
				d.Parent = ui.Parent?.FullName;
				return d;
			}
		}
		public static implicit operator FolderNode(PathItem a)
		{
			return Path.Combine(a.Directory ?? string.Empty, a.Description ?? string.Empty);
		}
		#endregion

		#region HelperMethod	
		public override string ToString()
		{
			// On a Unix-style chain / then a then b, this returns /a/b. The root's own name is the
			// root path, and each level is combined onto its parent's result.
			return Path.Combine(Parent?.ToString() ?? string.Empty, Description ?? string.Empty);
		}
		#endregion
	}
}
