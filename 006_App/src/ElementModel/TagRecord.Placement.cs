using System.Collections.Generic;
using Autodesk.Revit.DB;
using ScheduleModel;

namespace ElementModel
{
    /// <summary>
    /// What a tagging run keeps of a placed tag: the tag (the record's
    /// element id), its head, leader end and elbow, the size of its head box in the view, and the
    /// elements it points at.
    /// </summary>
    public partial class TagRecord
    {
        private XYZ headPosition;
        private XYZ leaderEnd;
        private XYZ elbow;
        private double width;
        private double height;
        private List<CenterBase> centers = new List<CenterBase>();

        public XYZ GetHeadPosition() => headPosition;
        public void SetHeadPosition(XYZ value) => headPosition = value;

        public XYZ GetLeaderEnd() => leaderEnd;
        public void SetLeaderEnd(XYZ value) => leaderEnd = value;

        public XYZ GetElbow() => elbow;
        public void SetElbow(XYZ value) => elbow = value;

        /// <summary>The head box's extent along the view's right and up directions.</summary>
        public double GetWidth() => width;
        public double GetHeight() => height;
        public void SetSize(double boxWidth, double boxHeight)
        {
            width = boxWidth;
            height = boxHeight;
        }

        public List<CenterBase> GetCenters() => centers;
        public void SetCenters(List<CenterBase> value) => centers = value;

    }
}
