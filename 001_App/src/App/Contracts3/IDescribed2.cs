/*
 * Adds a read-only Description string on top of Attribute2 and IRecord.
 */
namespace App.Contracts3
{
  public interface IDescribed2 : Attribute2, IRecord
  {
    string Description { get; }
  }
}
