/*
 * Describes one file as a name plus a FolderEntry chain for its folder, with optional attribute,
 * time, size and tag fields. A path string converts implicitly by being split with FileInfo, and
 * ToString joins the chain back into a path. The conversions leave FullName and the other metadata
 * at their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Contouring.Text;
using App.Core;

namespace FileModels
{
  public class FileEntry : EntityBase,
    PathNode,
    IFileEntry,
    IValued,
    TaggedPathSourceBase,
    iu,
    IResettable,
    FileSource,
    lO
  {
    private FolderEntry directory;
    private string name;
    private bool? isHidden;
    private bool? isReadOnly;
    private int size;
    private FileAttributes attributes;
    private DateTime creationTime;
    private DateTime lastAccessTime;
    private string fullName;
    private List<object> tags = new List<object>();

    public virtual FolderEntry Directory
    {
      get => directory;
      set => directory = value;
    }

    public override string Name
    {
      get => name;
      set => name = value;
    }

    public virtual bool? IsHidden
    {
      get => isHidden;
      set => isHidden = value;
    }

    public virtual bool? IsReadOnly
    {
      get => isReadOnly;
      set => isReadOnly = value;
    }

    public virtual int Size
    {
      get => size;
      set => size = value;
    }

    public virtual FileAttributes Attributes
    {
      get => attributes;
      set => attributes = value;
    }

    public virtual DateTime CreationTime
    {
      get => creationTime;
      set => creationTime = value;
    }

    public virtual DateTime LastAccessTime
    {
      get => lastAccessTime;
      set => lastAccessTime = value;
    }

    public virtual string FullName
    {
      get => fullName;
      set => fullName = value;
    }

    public virtual List<object> Tags4
    {
      get => tags;
      set => tags = value;
    }

    public static implicit operator FileEntry(string a)
    {
      if (string.IsNullOrWhiteSpace(a))
        return null;
      var result = new FileEntry();
      var info = new FileInfo(a);
      result.Name = info.Name;
      // The folder path converts through FolderEntry's string operator, which builds the whole
      // parent chain. FileInfo has already resolved a relative path against the current directory,
      // so the chain reaches a root.
      result.Directory = (FolderEntry)info.Directory.FullName;
      return result;
    }

    /// <summary>
    /// Missing parts become empty strings; when both are empty, the combined path is empty and the
    /// result is null.
    /// </summary>
    public static implicit operator FileEntry(FileItem a) =>
      (FileEntry)Path.Combine(
        (string)a.FolderName ?? string.Empty,
        (string)a.Name ?? string.Empty);
    public override string ToString() =>
      Path.Combine(
        Directory?.ToString() ?? StringTable.GetString1(),
        Name ?? StringTable.GetString1());
  }
}
