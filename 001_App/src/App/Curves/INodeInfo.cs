/*
 * A node entity exposing its NodeKind and a read-only collection of linked Curve2 items.
 */
using System.Collections.ObjectModel;
using Geometry;
using App.Contracts3;

namespace App.Curves
{
  public interface INodeInfo : IEntity, IRecord
  {
    ReadOnlyCollection<global::Geometry.Curve2> Links { get; }
    NodeKind Kind { get; }
  }
}
