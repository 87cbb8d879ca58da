/*
 * Timestamp stores calendar and clock parts as separate integers with unchecked setters, so any
 * value, even an impossible month, can be stored.
 */
using App.Core;
using App.Entities;

namespace App.Reporting
{
  public class Timestamp : EntityBase, IVector, Entity, IResettable, IValued
  {
    /// <summary>
    /// Month and Day start at 1 rather than 0 so a new instance is a valid calendar value; the time
    /// fields start at zero.
    /// </summary>
    private int _Month = 1;
    private int _Day = 1;
    private int _Year = 1900;
    private int _Hour;
    private int _Minute;
    private int _Second;
    private int _Millisecond;

    public virtual int Year { get => _Year; set => _Year = value; }

    public virtual int Month { get => _Month; set => _Month = value; }

    public virtual int Day { get => _Day; set => _Day = value; }

    public virtual int Hour { get => _Hour; set => _Hour = value; }

    public virtual int Minute { get => _Minute; set => _Minute = value; }

    public virtual int Second { get => _Second; set => _Second = value; }

    public virtual int Millisecond { get => _Millisecond; set => _Millisecond = value; }

    public Timestamp()
    {
    }
  }
}
