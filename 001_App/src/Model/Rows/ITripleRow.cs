/*
 * A prefixed row holding lead, body and trail element filters.
 */
using App.Contracts3;
using FilterModel;

namespace Model.Rows
{
  public interface ITripleRow : IPrefixed, IRecord
  {
    IElementFilter Lead { get; set; }

    IElementFilter Trail { get; set; }

    IElementFilter Body { get; set; }
  }
}
