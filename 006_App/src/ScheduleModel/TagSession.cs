using Autodesk.Revit.DB;
using ElementHelpers;
using GeometryModel;

namespace ScheduleModel
{
    /// <summary>
    /// The geometry of one existing tag as the review works on it (TagExtensions4.ToTagSession and
    /// the review's leader directions in TagExtensions2.TagUpdates):
    /// the tag's head, the leader's elbow and end, the element's anchor point and plan outline
    /// (contour), and the leader pieces with their lengths. The leader runs from the head (first
    /// piece, to the elbow) to the end at the element (last piece). Engine units.
    /// </summary>
    public class TagSession
    {
        private Candidate head;
        private Candidate elbow;
        private Candidate leaderEnd;
        private Candidate anchor;
        private DirectionInfo direction;
        private double width;
        private double height;
        private GeometrySketch contour;
        private double contourLength;
        private double contourArea;
        private GeometryCurve headSegment;
        private GeometryCurve elbowSegment;
        private double headSegmentLength;
        private double elbowSegmentLength;
        private double leaderLength;
        private Candidate firstNearPoint;

        /// <summary>A copy whose values can change without changing this one (the points themselves do not change).</summary>
        public TagSession Copy() => (TagSession)MemberwiseClone();

        public Candidate GetHeadPoint() => head;
        public void SetHeadPoint(Candidate value) => head = value;
        public void SetHeadPosition(XYZ value) => head = value == null ? null : VectorConverter.ToCandidate(value);

        public Candidate GetElbowPoint() => elbow;
        public void SetElbowPoint(Candidate value) => elbow = value;
        public Candidate GetElbow() => elbow;

        public Candidate GetLeaderEnd() => leaderEnd;
        public void SetLeaderEnd(Candidate value) => leaderEnd = value;

        /// <summary>The element's point the leader starts from (the record's origin).</summary>
        public Candidate GetAnchorPoint() => anchor;
        public void SetAnchorPoint(Candidate value) => anchor = value;
        public void SetOrigin(Candidate value) => anchor = value;

        public DirectionInfo GetDirection() => direction;
        public void SetDirection(DirectionInfo value) => direction = value;

        public double GetWidth() => width;
        public void SetWidth(double value) => width = value;
        public double GetHeight() => height;
        public void SetHeight(double value) => height = value;

        /// <summary>The element's plan outline; unset, a box of the head's size (host lengths) around the anchor.</summary>
        public GeometrySketch GetContour() => contour ?? (anchor == null ? null : GeometrySketch.Box(anchor,
            VectorConverter.FromInternalUnits(width, SpecTypeId.Length), VectorConverter.FromInternalUnits(height, SpecTypeId.Length)));
        public void SetContour(GeometrySketch value) => contour = value;
        public double GetContourLength() => contourLength;
        public void SetContourLength(double value) => contourLength = value;
        public double GetContourArea() => contourArea;
        public void SetContourArea(double value) => contourArea = value;

        /// <summary>The leader piece at the head (to the elbow, or to the end without one).</summary>
        public GeometryCurve GetHeadSegment() => headSegment;
        public void SetHeadSegment(GeometryCurve value) => headSegment = value;
        public void SetFirstCurve(GeometryCurve value) => headSegment = value;
        public double GetHeadSegmentLength() => headSegmentLength;
        public void SetHeadSegmentLength(double value) => headSegmentLength = value;
        public void SetFirstLength(double value) => headSegmentLength = value;

        /// <summary>The far point of the first piece from the head is the elbow; its near point is kept.</summary>
        public void SetFirstFarPoint(Candidate value) => elbow = value;
        public void SetFirstNearPoint(Candidate value) => firstNearPoint = value;
        public Candidate GetFirstNearPoint() => firstNearPoint;

        /// <summary>The leader piece at the element (from the elbow, or from the head without one).</summary>
        public GeometryCurve GetElbowSegment() => elbowSegment;
        public void SetElbowSegment(GeometryCurve value) => elbowSegment = value;
        public void SetLastCurve(GeometryCurve value) => elbowSegment = value;
        public double GetElbowSegmentLength() => elbowSegmentLength;
        public void SetElbowSegmentLength(double value) => elbowSegmentLength = value;
        public void SetLastLength(double value) => elbowSegmentLength = value;

        /// <summary>The far point of the last piece from the elbow (or head) is the leader's end.</summary>
        public void SetLastFarPoint(Candidate value) => leaderEnd = value;

        public double GetLeaderLength() => leaderLength;
        public void SetLeaderLength(double value) => leaderLength = value;
    }
}
