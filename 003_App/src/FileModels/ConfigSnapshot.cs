/*
 * Holds a setting entry as plain fields: a pattern, an enabled flag, case sensitivity, minimum and
 * maximum counts, a sort mode and an item list. ConfigOverride converts a snapshot into an
 * override that is always enabled and non-recursive, carrying this IsEnabled over as IsInverted.
 */
using System.Collections.Generic;
using Contouring.Text;
using SettingBases;
using App.Core;

namespace FileModels
{
  public class ConfigSnapshot : lp,
    iW,
    ComponentBase,
    IValued,
    IEntryWrapper
  {
    private string pattern = StringTable.GetString1();
    private bool isEnabled = false;
    private int maxCount = -1;
    private SortOrder mode;
    private int minCount = -1;
    private bool isCaseSensitive = false;
    private List<object> items = new List<object>();

    public virtual string Pattern
    {
      get => pattern;
      set => pattern = value;
    }

    public virtual bool IsEnabled
    {
      get => isEnabled;
      set => isEnabled = value;
    }

    public virtual int MaxCount
    {
      get => maxCount;
      set => maxCount = value;
    }

    public SortOrder Mode
    {
      get => mode;
      set => mode = value;
    }

    public virtual int MinCount
    {
      get => minCount;
      set => minCount = value;
    }

    public virtual bool IsCaseSensitive
    {
      get => isCaseSensitive;
      set => isCaseSensitive = value;
    }

    public virtual List<object> Items
    {
      get => items;
      set => items = value;
    }

    /// <summary>
    /// Blank or null strings yield null; any other string becomes a snapshot with that pattern and
    /// every other field at its default.
    /// </summary>
    public static implicit operator ConfigSnapshot(string a) =>
      string.IsNullOrWhiteSpace(a) ? null : new ConfigSnapshot {Pattern = a};
  }
}
