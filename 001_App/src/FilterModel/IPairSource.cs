/*
 * Exposes an enumerable sequence of IPair items.
 */
using System.Collections.Generic;

namespace FilterModel
{
  public interface IPairSource
  {
    IEnumerable<IPair> Pairs { get; }
  }
}
