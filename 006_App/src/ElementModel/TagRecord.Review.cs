using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using ElementHelpers;
using GeometryModel;
using ScheduleModel;

namespace ElementModel
{
    // The review's records of existing tags: the members TagExtensions4.CreateTagModel/ToTagSession,
    // TagExtensions2.TagUpdates PreviewTagUpdates and TagExtensions3.CollectTagResults read.

    public partial class TagRecord
    {
        /// <summary>The tag's id under the name the review keys records by.</summary>
        public ElementId TagElementId => GetElementId();

        /// <summary>The point of the tag's first element (null without one).</summary>
        public Candidate GetOrigin()
        {
            XYZ point = GetCenters().FirstOrDefault()?.GetPoint();
            return point == null ? null : VectorConverter.ToCandidate(point);
        }

        /// <summary>The unit direction from the origin to the head (null when either is missing or they meet).</summary>
        public DirectionInfo GetDirection()
        {
            Candidate origin = GetOrigin();
            if (origin == null || GetHeadPosition() == null) return null;
            DirectionInfo along = VectorConverter.ToCandidate(GetHeadPosition()) - origin;
            return along.GetLength() == 0 ? null : CurveHelpers.CurveTransforms.Normalize(along);
        }

        /// <summary>The leader's pieces from the head: to the elbow and on to the end, or straight to the end.</summary>
        public List<GeometryCurve> GetCurves()
        {
            List<XYZ> points = new List<XYZ> { GetHeadPosition(), GetElbow(), GetLeaderEnd() }.Where(point => point != null).ToList();
            List<GeometryCurve> curves = new List<GeometryCurve>();
            if (GetHeadPosition() == null || GetLeaderEnd() == null) return curves;
            for (int i = 1; i < points.Count; i++)
            {
                GeometryCurve curve = new GeometryCurve();
                curve.SetStart(VectorConverter.ToCandidate(points[i - 1]));
                curve.SetEnd(VectorConverter.ToCandidate(points[i]));
                curves.Add(curve);
            }
            return curves;
        }
    }

    public partial class TagCollections
    {
        private List<RoomTag> roomTags = new List<RoomTag>();
        private List<SpaceTag> spaceTags = new List<SpaceTag>();

        public List<RoomTag> GetRoomTags() => roomTags;

        public List<SpaceTag> GetSpaceTags() => spaceTags;
    }
}
