/*
 * A contract for types that expose a read-only string Identifier.
 */
namespace Annotations5
{
  public interface IIdentified
  {
    string Identifier { get; }
  }
}
