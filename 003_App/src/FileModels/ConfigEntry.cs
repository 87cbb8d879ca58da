/*
 * Holds one setting entry as plain fields: a pattern, an enabled flag, minimum and maximum counts,
 * a sort mode and an item list. A non-blank string converts implicitly to an entry with that
 * pattern, and ConfigOverride's conversion maps this entry's values onto its own fields.
 */
using System.Collections.Generic;
using Contouring.Text;
using SettingBases;
using App.Core;

namespace FileModels
{
  public class ConfigEntry : lP,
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

    public virtual List<object> Items
    {
      get => items;
      set => items = value;
    }

    /// <summary>
    /// Null, empty or whitespace-only strings convert to null rather than to an entry.
    /// </summary>
    public static implicit operator ConfigEntry(string a) =>
      string.IsNullOrWhiteSpace(a) ? null : new ConfigEntry {Pattern = a};
  }
}
