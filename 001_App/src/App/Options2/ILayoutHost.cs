/*
 * An options contract holding a settable Layout filter item.
 */
using App.Graph;
using App.Contracts3;

namespace App.Options2
{
  public interface ILayoutHost : ConfigOptions, IRecord
  {
    FilterItem Layout { get; set; }
  }
}
