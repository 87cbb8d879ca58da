/*
 * An internal record holding a settable LineSegment Sink, visible only inside this assembly.
 */
using Geometry;
using App.Contracts3;

namespace Model.Internals
{
  internal interface ISeqHolder : IRecord
  {
    LineSegment Sink { get; set; }
  }
}
