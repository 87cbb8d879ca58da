/*
 * A serializable struct holding a grid column, row and depth, head and tail ends, and a capacity.
 * Here SegmentEnd and SegmentSize are aliases for Model.Segments.Offset and Model.Segments.Bounds.
 */
using System;
using SegmentEnd = Model.Segments.Offset;
using SegmentSize = Model.Segments.Bounds;

namespace Model.Segments
{
  [Serializable]
  public struct Segment
  {
    public int Column;
    public int Row;
    public int Depth;
    public SegmentEnd Head;
    public SegmentEnd Tail;
    public SegmentSize Capacity;
  }
}
