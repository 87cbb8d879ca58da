/*
 * Declares plain settings and path-entry model classes. Each public property reads and writes a
 * private backing member, with no validation or change notification of its own. Three option
 * classes derive from SettingsBase and four boolean flag sets derive from ConnectionOptions; apart
 * from their member names, they differ only in which members start at a non-default value.
 * DirectoryItem and FileItem pair a folder part with a name and hold a list of child objects;
 * their ToString joins the two parts into one path string.
 */
using System.Collections.Generic;
using Configuration;
using App.Core;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Media.TextFormatting;
using FileOps;

namespace FileModels
{
    #region Data verification
    /// <summary>
    /// Holds a title, a subtitle and two flags. IsVisible starts as true, while IsLocked starts
    /// false and both strings start null until set.
    /// </summary>
    public class ScanOptions : SettingsBase, ILabeled, IValued
    {
        public string Title
        {
            get => title;
            set => title = value;
        }

        public string Subtitle
        {
            get => subtitle;
            set => subtitle = value;
        }

        public bool IsVisible
        {
            get => isVisible;
            set => isVisible = value;
        }

        public bool IsLocked
        {
            get => isLocked;
            set => isLocked = value;
        }

        private string title { get; set; }
        private string subtitle { get; set; }
        private bool isVisible { get; set; } = true;
        private bool isLocked { get; set; }
    }
    /// <summary>
    /// IsActive starts as true and IsSelected as false. Label and Tag stay null until assigned.
    /// </summary>
    public class ExportOptions : SettingsBase, ILabeled, IValued
    {
        public string Label
        {
            get => label;
            set => label = value;
        }

        public string Tag
        {
            get => tag;
            set => tag = value;
        }

        public bool IsActive
        {
            get => isActive;
            set => isActive = value;
        }

        public bool IsSelected
        {
            get => isSelected;
            set => isSelected = value;
        }

        private string label { get; set; }
        private string tag { get; set; }
        private bool isActive { get; set; } = true;
        private bool isSelected { get; set; }
    }
    /// <summary>
    /// Every member starts at its type default: Caption and Hint are null and IsRequired is false.
    /// </summary>
    public class ImportOptions : SettingsBase, ILabeled, IValued
    {
        public string Caption
        {
            get => caption;
            set => caption = value;
        }

        public string Hint
        {
            get => hint;
            set => hint = value;
        }

        public bool IsRequired
        {
            get => isRequired;
            set => isRequired = value;
        }

        private string caption { get; set; }
        private string hint { get; set; }
        private bool isRequired { get; set; }
    }
    #endregion

    #region Specifically for Excel Import
    /// <summary>
    /// Adds a single flag on top of ConnectionOptions; it is false by default.
    /// </summary>
    public class SingleFlagOptions : ConnectionOptions
    {
        public bool IsPrimary
        {
            get => isPrimary;
            set => isPrimary = value;
        }

        private bool isPrimary;
    }
    /// <summary>
    /// Both flags start false and are set independently; nothing here stops IsLocal and IsRemote
    /// from both being true at once.
    /// </summary>
    public class DualFlagOptions : ConnectionOptions
    {
        public bool IsLocal
        {
            get => isLocal;
            set => isLocal = value;
        }

        public bool IsRemote
        {
            get => isRemote;
            set => isRemote = value;
        }

        private bool isLocal;
        private bool isRemote;
    }
    public class QuadFlagOptions : ConnectionOptions
    {
        public bool IsReadOnly
        {
            get => isReadOnly;
            set => isReadOnly = value;
        }

        public bool IsArchived
        {
            get => isArchived;
            set => isArchived = value;
        }

        public bool IsRecursive
        {
            get => isRecursive;
            set => isRecursive = value;
        }

        public bool IsFollowLinks
        {
            get => isFollowLinks;
            set => isFollowLinks = value;
        }

        private bool isReadOnly;
        private bool isArchived;
        /// <summary>
        /// Unlike the other three flags in this class, IsRecursive starts as true.
        /// </summary>
        private bool isRecursive { get; set; } = true;
        private bool isFollowLinks;
    }
    /// <summary>
    /// Both flags start false.
    /// </summary>
    public class FlagPairOptions : ConnectionOptions
    {
        public bool IsOptional
        {
            get => isOptional;
            set => isOptional = value;
        }

        public bool IsCompressed2
        {
            get => isCompressed2;
            set => isCompressed2 = value;
        }

        private bool isOptional;
        private bool isCompressed2;
    }
    #endregion

    #region More Specifics
    /// <summary>
    /// Children starts as an empty list, so callers can add to it without a null check unless it is
    /// replaced with null.
    /// </summary>
    public class DirectoryItem : EntityBase, DirectorySource, IPathEntry, IResettable, IValued, IPathInfo, TaggedPathSourceBase
    {
        // Directory path
        public virtual string DirectoryName
        {
            get => directoryName;
            set => directoryName = value;
        }
        public override string Name
        {
            get => name;
            set => name = value;
        }
        public virtual List<object> Children
        {
            get => children;
            set => children = value;
        }
        /// <summary>
        /// A null in either part is treated as empty, following Path.Combine rules. DirectoryName
        /// "C:\data" with Name "in" gives "C:\data\in", and a null DirectoryName with Name "in"
        /// gives "in". A rooted Name discards the folder part entirely.
        /// </summary>
        public override string ToString()
        {
            return System.IO.Path.Combine(DirectoryName ?? string.Empty, Name ?? string.Empty);
        }

        private string directoryName { get; set; }
        private string name { get; set; }
        private List<object> children { get; set; } = new List<object>();
    }
    /// <summary>
    /// Mirrors DirectoryItem, with FolderName and Entries in place of DirectoryName and Children;
    /// Entries also starts as an empty list.
    /// </summary>
    public class FileItem : EntityBase, FileSource, IPathEntry, IResettable, IValued, IPathInfo, TaggedPathSourceBase
    {
        // Directory path
        public virtual string FolderName
        {
            get => folderName;
            set => folderName = value;
        }
        // File name
        public override string Name
        {
            get => name;
            set => name = value;
        }
        public virtual List<object> Entries
        {
            get => entries;
            set => entries = value;
        }

        /// <summary>
        /// Joins the folder with the file name, so "C:\data" and "a.csv" yield "C:\data\a.csv", and
        /// two nulls yield an empty string.
        /// </summary>
        public override string ToString()
        {
            return System.IO.Path.Combine(FolderName ?? string.Empty, Name ?? string.Empty);
        }

        private string folderName { get; set; }
        private string name { get; set; }
        private List<object> entries { get; set; } = new List<object>();
    }
    #endregion
}
