using App.Contracts3;

namespace App.Portfolio
{
  /// <summary>
  /// The records that give levels (LevelSet, Charge), whose offsets
  /// ShapeExtensions.OffsetEdgesDynamic picks by runtime type.
  /// </summary>
  public interface ILevelSource : IEntity, IRecord
  {
  }

  /// <summary>
  /// The records that give positions (Ledger2, Position2, Order, Toggle),
  /// which ShapeExtensions.DiscretizeDynamic picks by runtime type.
  /// </summary>
  public interface IPositionSource : IEntity, IRecord
  {
  }
}
