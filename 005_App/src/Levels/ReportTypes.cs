/*
 * Report records: ReportSettings holds a report's descriptive text fields and format, ReportEntry
 * links one settings object to a timestamp and attachments, and TagSet collects distinct tag
 * strings. All state is exposed through virtual get/set properties with no validation, so any
 * field can be replaced, including with null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Strings;
using Core;

namespace Levels
{
  public class ReportEntry : RecordBase
  {
    /// <summary>
    /// The settings object is referenced, not copied, so changes made through Source show in every
    /// entry sharing it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ReportSettings source;
    /// <summary>
    /// Left at default(DateTime), which is DateTime.MinValue, until assigned; no clock is read
    /// here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime timestamp;
    /// <summary>
    /// Null until assigned, unlike the list fields of the other types, so readers must check it
    /// before iterating.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private List<IProperties> attachments;

    public virtual ReportSettings Source
    {
      get => this.source;
      set => this.source = value;
    }

    public virtual DateTime Timestamp
    {
      get => this.timestamp;
      set => this.timestamp = value;
    }

    public virtual List<IProperties> Attachments
    {
      get => this.attachments;
      set => this.attachments = value;
    }
  }

  /// <summary>
  /// Adding a tag already present leaves the set unchanged; the default string comparer is ordinal
  /// and case-sensitive, so "A" and "a" count as two tags.
  /// </summary>
  public class TagSet : IStringSet, IDescribable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private HashSet<string> tags = new HashSet<string>();

    public virtual HashSet<string> Tags
    {
      get => this.tags;
      set => this.tags = value;
    }
  }

  /// <summary>
  /// Eleven text fields each start from their own StringTable.Text9() call made for every new
  /// instance, and Format starts at Kind.Default.
  /// </summary>
  public class ReportSettings : RecordBase
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string title = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string author = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string description = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string notes = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string status = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string category = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string code = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string region = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string owner = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string reference = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string comment = StringTable.Text9();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Kind format = Kind.Default;

    public virtual string Title
    {
      get => this.title;
      set => this.title = value;
    }

    public virtual string Author
    {
      get => this.author;
      set => this.author = value;
    }

    public virtual string Description
    {
      get => this.description;
      set => this.description = value;
    }

    public virtual string Notes
    {
      get => this.notes;
      set => this.notes = value;
    }

    public virtual string Status
    {
      get => this.status;
      set => this.status = value;
    }

    public virtual string Category
    {
      get => this.category;
      set => this.category = value;
    }

    public virtual string Code
    {
      get => this.code;
      set => this.code = value;
    }

    public virtual string Region
    {
      get => this.region;
      set => this.region = value;
    }

    public virtual string Owner
    {
      get => this.owner;
      set => this.owner = value;
    }

    public virtual string Reference
    {
      get => this.reference;
      set => this.reference = value;
    }

    public virtual string Comment
    {
      get => this.comment;
      set => this.comment = value;
    }

    public virtual Kind Format
    {
      get => this.format;
      set => this.format = value;
    }
  }
}
