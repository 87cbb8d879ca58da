/*
 * Models a single file with its containing directory, name, attribute flags, creation and
 * modification times, a comment and an untyped child list. A path string or a FilePathParts pair
 * converts implicitly into a node. The file name becomes Name, and the containing directory
 * becomes a DirectoryNode through that type's string conversion, which links the whole ancestor
 * chain. ToString reverses this by combining the parent's rebuilt path with the name.
 */
using System;
using System.Collections.Generic;

using System.IO;
using App.Resources;
using ModelBases;

namespace App.FileModels
{
    /// <summary>
    /// Bu sınıf standart bir dosyanın gerekli özelliklerini barındırır.
    /// </summary>
    public class FileNode : ModelBase, pd, gi, IEntity, Ll, IZ, ElementFilterItem, Lm, LO
    {
        private DirectoryNode _parent;
        public virtual DirectoryNode Parent
        {
            get => _parent;
            set => _parent = value;
        }

        private string _name;
        public override string Name
        {
            get => _name; set => _name = value;
        }

        /// <summary>
        /// Null means not yet determined rather than false.
        /// </summary>
        private bool? _isHidden = null;
        public virtual bool? IsHidden
        {
            get => _isHidden;
            set => _isHidden = value;
        }

        private bool? _isSystem = null;
        public virtual bool? IsSystem
        {
            get => _isSystem;
            set => _isSystem = value;
        }

        private int _depth = 0;
        public virtual int Depth
        {
            get => _depth;
            set => _depth = value;
        }

        private FileAttributes _attributes;
        public virtual FileAttributes Attributes
        {
            get => _attributes;
            set => _attributes = value;
        }

        private DateTime _createdAt;
        public virtual DateTime CreatedAt
        {
            get => _createdAt;
            set => _createdAt = value;
        }

        private DateTime _modifiedAt;
        public virtual DateTime ModifiedAt
        {
            get => _modifiedAt;
            set => _modifiedAt = value;
        }

        private string _comment;
        public virtual string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        private List<object> _children = new List<object>();
        public virtual List<object> Children
        {
            get => _children;
            set => _children = value;
        }

        /// <summary>
        /// Null, empty or whitespace input yields null rather than a node. Otherwise only Name and
        /// Parent are set, so C:\a\f.txt gives Name f.txt and a parent node for C:\a.
        /// </summary>
        public static implicit operator FileNode(string a)
        {
            FileNode newItem = null;
            if (string.IsNullOrWhiteSpace(a)) return null;

            else
            {
                newItem = new FileNode();
                // FileInfo resolves relative paths against the current directory and does not
                // require the file to exist.
                FileInfo info = new FileInfo(a);

                newItem.Name = info.Name;
                newItem.Parent = (DirectoryNode)info.Directory.FullName;

                return newItem;
            }
        }

        /// <summary>
        /// Joins Folder and Name into one path before converting, so the string conversion's rules
        /// apply.
        /// </summary>
        public static implicit operator FileNode(FilePathParts parts)
        {
            return (FileNode)Path.Combine(parts.Folder, parts.Name);
        }

        public override string ToString()
        {
            // Same rebuilding as DirectoryNode.ToString, with the StringTable entry standing in
            // for a missing parent or name.
            return Path.Combine(Parent?.ToString() ?? StringTable.TextEntry10(), Name ?? StringTable.TextEntry10());
        }
    }
}
