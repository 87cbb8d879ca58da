/*
 * An entity carrying a settable Strength number marked with GroupEntry.
 */
using App.Settings2;
using App.Contracts3;

namespace App.Graph2
{
  public interface IStrength : Element2, IEntity, IRecord
  {
    [GroupEntry] double Strength { get; set; }
  }
}
