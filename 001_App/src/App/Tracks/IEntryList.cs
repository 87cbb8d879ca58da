/*
 * Holds a settable list of SeriesRecord entries.
 */
using System.Collections.Generic;

namespace App.Tracks
{
  public interface IEntryList
  {
    List<SeriesRecord> Entries { get; set; }
  }
}
