/*
 * Holds an on/off flag, a double level and an int count as plain properties; the fields have no
 * initializers, so a new instance starts at false, 0 and 0.
 */
using System.Diagnostics;
using ModelBases;

#nullable disable
namespace Defaults;

public class ToggleSettings : ModelBase
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private bool isEnabled;

  public virtual bool IsEnabled
  {
    get => isEnabled;
    set => isEnabled = value;
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private double level;

  public virtual double Level
  {
    get => level;
    set => level = value;
  }

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private int count;

  public virtual int Count
  {
    get => count;
    set => count = value;
  }
}
