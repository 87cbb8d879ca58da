using App.Configuration;
using App.Contracts3;
using App.Geometry;
using App.Graph2;
using App.Model.Records;
using App.Models4;
using App.Profiles;
using Diagnostics;
using Elements2;
using Geometry;
using Model;
using Model.Nodes;
using Records4;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Valuation;
using EntryList = Models.EntryList;
using Sample = Models.Sample;

namespace Analysis
{

    public static partial class GeometryExtensions
    {
        public static List<Curve2> GetInlierArcs(this Container aa, double tolerance = 0.000001, double boundary = 0.000001, double angleTolerance = 0.000001)
        {
            if (aa == null) return null;
            // compute direction.
            double theta = aa.ComputeAngle(tolerance, boundary);
            // Angles within angleTolerance of 0 or 180 degrees mean the outline is axis-aligned;
            // the method then alerts and returns null instead of an empty list. A -1 from
            // ComputeAngle falls outside both bands and is not caught here.
            if ((theta >= 0.0 - angleTolerance && theta <= 0.0 + angleTolerance)
                || (theta >= 180.0 - angleTolerance && theta <= 180.0 + angleTolerance))
            {
                Logger.Alert(StringTable.AxisAlignedText());
                return null;
            }

            Polyline ccol = aa.ToProfileCurveLoops();
            if (ccol == null) return null;

            ArcBuilder sides = new ArcBuilder();
            // The two maxima are read from a fresh sampling of the same outline each time; both
            // must come from ccol so the equality tests below compare against points that actually
            // lie on it.
            sides.FirstValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadDgy).Max();
            sides.SecondValue = GeometryExtensions3.SamplePoints(ccol).Select(DelegateCache.Instance.ReadDgyB).Max();

            List<Curve2> rstLineToLine = new List<Curve2>();
            // Only pieces that touch the largest first value exactly once and the largest second
            // value exactly once are kept, so a piece running along one of those extremes (two or
            // more hits) is dropped.
            foreach (Curve2 temp in GeometryExtensions2.SplitAtIntersections(ccol, GeometryExtensions3.ToVertexList((Contour)ccol, 0.000001, 0.000001), 0.000001))
            {
                if (GeometryExtensions3.AsPointList(temp).Count(sides.EqualsFirstValue) == 1
                    && GeometryExtensions3.AsPointList(temp).Count(sides.EqualsSecondValue) == 1)
                {
                    rstLineToLine.Add(temp);
                }
            }

            return rstLineToLine;
        }

}
}
