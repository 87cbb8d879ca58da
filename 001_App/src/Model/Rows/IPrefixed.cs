/*
 * A row record with settable prefix and suffix strings, which the fallback, paired and triple rows
 * extend.
 */
using App.Contracts3;

namespace Model.Rows
{
  public interface IPrefixed : IRecord
  {
    string Suffix { get; set; }

    string Prefix { get; set; }
  }
}
