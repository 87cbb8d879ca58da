/*
 * A prefixed row holding primary and secondary element filters.
 */
using App.Contracts3;
using FilterModel;

namespace Model.Rows
{
  public interface IPairedRow : IPrefixed, IRecord
  {
    IElementFilter Primary { get; set; }

    IElementFilter Secondary { get; set; }
  }
}
