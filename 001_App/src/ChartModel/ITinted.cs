/*
 * A record with a settable System.Drawing Color tint.
 */
using System.Drawing;
using App.Contracts3;

namespace ChartModel
{
  public interface ITinted : IRecord
  {
    Color Tint { get; set; }
  }
}
