/*
 * A record with a settable double Weight.
 */
using App.Contracts3;

namespace Measurements3
{
  public interface IWeighted : IRecord
  {
    double Weight { get; set; }
  }
}
