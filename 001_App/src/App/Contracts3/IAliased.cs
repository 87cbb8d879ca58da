/*
 * Adds a read-only Alias string to the IDescribed and IRecord contracts.
 */
namespace App.Contracts3
{
  public interface IAliased : IDescribed, IRecord
  {
    string Alias { get; }
  }
}
