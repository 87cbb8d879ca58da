/*
 * An internal record holding a settable Vector3D Link, visible only inside this assembly.
 */
using Geometry;
using App.Contracts3;

namespace Model.Internals
{
  internal interface IRefHolder : IRecord
  {
    Vector3D Link { get; set; }
  }
}
