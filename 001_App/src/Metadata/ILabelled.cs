/*
 * A Target2 record with a settable Name.
 */
using App.Contracts3;

namespace Metadata
{
  public interface ILabelled : Target2, IRecord
  {
    string Name { get; set; }
  }
}
