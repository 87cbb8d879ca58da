/*
 * A prefixed row holding one settable fallback element filter.
 */
using App.Contracts3;
using FilterModel;

namespace Model.Rows
{
  public interface IFallbackRow : IPrefixed, IRecord
  {
    IElementFilter Fallback { get; set; }
  }
}
