/*
 * A validatable command record holding a list of IPrefixed rows.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Model.Rows
{
  public interface IRowSet : Configuration.IValidatable, Command, IRecord
  {
    List<IPrefixed> Items { get; set; }
  }
}
