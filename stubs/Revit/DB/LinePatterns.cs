// Stand-in for the host's API: the segments of a line pattern (dash, gap, dot and their length).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum LinePatternSegmentType
    {
        Dash,
        Space,
        Dot
    }

    public class LinePatternSegment
    {
        public LinePatternSegment(LinePatternSegmentType type, double length) { Type = type; Length = length; }

        public LinePatternSegmentType Type { get; set; }

        public double Length { get; set; }
    }

    /// <summary>A line pattern: its segments in order.</summary>
    public class LinePattern
    {
        public List<LinePatternSegment> Segments { get; } = new List<LinePatternSegment>();
        public IList<LinePatternSegment> GetSegments() => Segments;
    }
}
