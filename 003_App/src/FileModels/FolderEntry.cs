/*
 * Describes one folder as a name plus a chain of parent FolderEntry objects, with optional
 * attribute, time, size and tag fields. A path string converts implicitly through DirectoryInfo,
 * and each parent is built by the same conversion. ToString walks the chain back to a path. The
 * conversions fill only Name and Parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Contouring.Text;
using App.Core;

namespace FileModels
{
  public class FolderEntry : EntityBase,
    PathNode,
    IFileEntry,
    IValued,
    TaggedPathSourceBase,
    iu,
    IResettable,
    DirectorySource,
    lO
  {
    private FolderEntry parent;
    private string name;
    private bool? isHidden;
    private bool? isReadOnly;
    private int size;
    private FileAttributes attributes;
    private DateTime creationTime;
    private DateTime lastWriteTime;
    private DateTime lastAccessTime;
    private DateTime changedTime;
    private string fullName;
    private List<object> tags = new List<object>();

    public virtual FolderEntry Parent
    {
      get => parent;
      set => parent = value;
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

    public virtual DateTime LastWriteTime
    {
      get => lastWriteTime;
      set => lastWriteTime = value;
    }

    public virtual DateTime LastAccessTime
    {
      get => lastAccessTime;
      set => lastAccessTime = value;
    }

    public virtual DateTime ChangedTime
    {
      get => changedTime;
      set => changedTime = value;
    }

    public virtual string FullName
    {
      get => fullName;
      set => fullName = value;
    }

    public virtual List<object> Tags3
    {
      get => tags;
      set => tags = value;
    }

    public static implicit operator FolderEntry(string a)
    {
      if (string.IsNullOrWhiteSpace(a))
        return null;
      var result = new FolderEntry();
      var info = new DirectoryInfo(a);
      result.Name = info.Name;
      // At a root, DirectoryInfo has no parent, so the null path converts to null and the
      // recursion ends.
      result.Parent = (FolderEntry)info.Parent?.FullName;
      return result;
    }

    /// <summary>
    /// Path.Combine rejects null arguments, so both converted parts must be non-null.
    /// </summary>
    public static implicit operator FolderEntry(DirectoryItem a) =>
      (FolderEntry)Path.Combine(
        (string)a.DirectoryName,
        (string)a.Name);
    /// <summary>
    /// For "C:\data\logs" the chain is logs, then data, then "C:\" with no parent. At the root,
    /// Path.Combine returns "C:\" whatever the fallback string is, because a rooted second argument
    /// wins. The levels above then give "C:\data" and "C:\data\logs".
    /// </summary>
    public override string ToString() =>
      Path.Combine(
        Parent?.ToString() ?? StringTable.GetString1(),
        Name ?? StringTable.GetString1());
  }
}
