using System;
using CurveHelpers;
using GeometryModel;
using ScheduleModel;

namespace ItemOperations
{
    /// <summary>Side and direction tests of the tagging run.</summary>
    public static partial class Geometry
    {
        /// <summary>True for a side at an edge of the element (any set side).</summary>
        public static bool IsEdgeSide(AttachmentPoint side) => side != AttachmentPoint.None;

        public static bool HasAttachment(TagElement element, AttachmentPoint side) => element.GetSide() == side;

        /// <summary>True when the directions are parallel (either way) within the tolerance.</summary>
        public static bool IsSameDirection(DirectionInfo first, DirectionInfo second, double tolerance)
        {
            double lengths = first.GetLength() * second.GetLength();
            if (lengths < tolerance) return false;
            return Math.Abs(Math.Abs(CurveMeasures.Dot(first, second)) / lengths - 1) <= tolerance;
        }
    }
}
