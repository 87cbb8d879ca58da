/*
 * Models a directory as a node linked to its parent, holding its name, attribute flags, four
 * timestamps, a comment and an untyped child list. A path string, or a FolderPathParts pair,
 * converts implicitly into a node. The parent chain is built by converting each parent path in
 * turn, up to the root. ToString walks the same chain back up to rebuild the path. Conversion
 * fills only Name and Parent; every other member keeps its default until set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Resources;
using ModelBases;

namespace App.FileModels
{
    public class DirectoryNode : ModelBase, pd, gi, IEntity, Ll, IZ, ElementFilterItem, LM, LO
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
        /// Null means the flag has not been determined, as distinct from a known false.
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

        /// <summary>
        /// Starts at zero and the string conversion never computes it, so converted nodes report
        /// depth zero at every level unless a caller sets it.
        /// </summary>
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

        private DateTime _accessedAt;
        public virtual DateTime AccessedAt
        {
            get => _accessedAt;
            set => _accessedAt = value;
        }

        private DateTime _changedAt;
        public virtual DateTime ChangedAt
        {
            get => _changedAt;
            set => _changedAt = value;
        }

        private string _comment;
        public virtual string Comment
        {
            get => _comment;
            set => _comment = value;
        }

        /// <summary>
        /// Typed as object, so it accepts entries of any kind; each node starts with its own empty
        /// list.
        /// </summary>
        private List<object> _children = new List<object>();
        public virtual List<object> Children
        {
            get => _children;
            set => _children = value;
        }

        /// <summary>
        /// The conversion is recursive: the parent comes from running this same conversion on the
        /// parent's full path. So C:\a\b gives node b, whose parent is a, whose parent is the root
        /// node. The root's Parent is null because it has no parent path and blank input converts
        /// to null.
        /// </summary>
        public static implicit operator DirectoryNode(string a)
        {
            DirectoryNode newItem = null;
            if (string.IsNullOrWhiteSpace(a)) return null;

            else
            {
                newItem = new DirectoryNode();
                // DirectoryInfo resolves a relative path against the current directory, so the
                // parent chain reaches that directory's root; the directory need not exist.
                DirectoryInfo info = new DirectoryInfo(a);

                newItem.Name = info.Name;
                newItem.Parent = (DirectoryNode)info.Parent?.FullName;

                return newItem;
            }
        }

        /// <summary>
        /// Joins ParentFolder and Name into one path and goes through the string conversion, so the same
        /// null and parent rules apply.
        /// </summary>
        public static implicit operator DirectoryNode(FolderPathParts parts)
        {
            return (DirectoryNode)Path.Combine(parts.ParentFolder, parts.Name);
        }

        public override string ToString()
        {
            // Rebuilds the path by recursing through Parent, combining the StringTable entry in
            // place of a missing parent or name.
            return Path.Combine(Parent?.ToString() ?? StringTable.TextEntry10(), Name ?? StringTable.TextEntry10());
        }
    }
}
