/*
 * Maps decimal prices to colors in a SortedDictionary, so entries enumerate in ascending price
 * order.
 */
using System.Collections.Generic;
using System.Drawing;
using App.Contracts3;

namespace ChartModel
{
  public interface IPalette : IEntity, IRecord
  {
    SortedDictionary<decimal, Color> PriceColors { get; set; }
  }
}
