/*
 * Holds a setting entry that adds recursion, inversion, case-sensitivity and depth options to the
 * fields it shares with ConfigEntry and ConfigSnapshot. It converts implicitly from either of
 * those or from a non-blank string. Each object conversion reads its source's properties directly,
 * so the source must not be null.
 */
using System.Collections.Generic;
using Contouring.Text;
using SettingBases;
using App.Core;

namespace FileModels
{
  public class ConfigOverride : lp,
    iW,
    ComponentBase,
    IValued,
    IEntryWrapper,
    lP
  {
    private string pattern = StringTable.GetString1();
    private bool isEnabled = true;
    private bool isRecursive = true;
    private bool isInverted = false;
    private bool isCaseSensitive = false;
    private int maxCount = -1;
    private int minCount = -1;
    private int depth = -1;
    private SortOrder mode;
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

    public virtual bool IsRecursive
    {
      get => isRecursive;
      set => isRecursive = value;
    }

    public virtual bool IsInverted
    {
      get => isInverted;
      set => isInverted = value;
    }

    public virtual bool IsCaseSensitive
    {
      get => isCaseSensitive;
      set => isCaseSensitive = value;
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

    public virtual int Depth
    {
      get => depth;
      set => depth = value;
    }

    public virtual List<object> Items
    {
      get => items;
      set => items = value;
    }

    public static implicit operator ConfigOverride(string a) =>
      string.IsNullOrWhiteSpace(a) ? null : new ConfigOverride {Pattern = a};

    public static implicit operator ConfigOverride(ConfigSnapshot a)
    {
      // From a snapshot, recursion is off, the result is always enabled, IsInverted takes the
      // snapshot's IsEnabled and Depth stays -1. The Items list is stored as is, not copied.
      return new ConfigOverride
      {
        Pattern = a.Pattern,
        IsRecursive = false,
        IsEnabled = true,
        IsInverted = a.IsEnabled,
        MaxCount = a.MaxCount,
        MinCount = a.MinCount,
        IsCaseSensitive = a.IsCaseSensitive,
        Items = a.Items,
        Mode = a.Mode
      };
    }

    public static implicit operator ConfigOverride(ConfigEntry a)
    {
      // From a ConfigEntry, recursion is on and the result is disabled. IsInverted comes from the
      // entry's IsEnabled and Depth from its MinCount, while MinCount stays -1 and IsCaseSensitive
      // stays false.
      return new ConfigOverride
      {
        Pattern = a.Pattern,
        IsRecursive = true,
        IsEnabled = false,
        IsInverted = a.IsEnabled,
        Depth = a.MinCount,
        MaxCount = a.MaxCount,
        Items = a.Items,
        Mode = a.Mode
      };
    }
  }
}
