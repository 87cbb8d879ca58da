using App.Contracts3;

namespace Nodes
{
  /// <summary>
  /// The placement records (BaseRecord, BaseEntry, TypedValueHolder)
  /// whose BondOps overloads are picked by runtime type.
  /// </summary>
  public interface IPlacement : IEntity, IRecord
  {
  }
}
