/*
 * Exposes one read-only object Payload alongside Attribute2 and IRecord.
 */
namespace App.Contracts3
{
  public interface IPayload : Attribute2, IRecord
  {
    object Payload { get; }
  }
}
