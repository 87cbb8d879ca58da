/*
 * An entity linked by Guid to a parent and a reference, with a registry source, a ratio and a
 * Curve2 box.
 */
using System;
using Geometry;
using App.Contracts3;

namespace Model.Tracks
{
  public interface ILinkedItem : IEntity, IRecord
  {
    Guid ParentId { get; set; }

    EntityRegistry Source2 { get; set; }

    Guid ReferenceId { get; set; }

    double Ratio { get; set; }

    Curve2 Box { get; set; }
  }
}
