// GetBoundaryPoints of ElementExtensions: the space outline fitted with 005's geometry kernel
// (CurveGeometry). The space tools call the built copy, part 001's
// App.ReferenceLevels.DocumentHelpers.GetBoundaryPoints.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CurveGeometry;
using Geometry;
using RevitExtensions;

namespace FireProtection.Placement;

public static partial class ElementExtensions
{
    public static IList<XYZ> GetBoundaryPoints(this SpatialElement a, SpatialElementBoundaryOptions b)
    {
        List<Point2> mpList = new List<Point2>();
        // Every boundary loop (outer and inner) is tessellated and flattened into one point list
        // before fitting, so loop separation is not kept.
        foreach (IList<BoundarySegment> boundarySegment in a.GetBoundarySegments(b))
        {
            foreach (BoundarySegment boundarySegment1 in boundarySegment)
                mpList.AddRange(boundarySegment1.GetCurve().Tessellate().Select<XYZ, Point2>(v => ElementBuilders.xa46afe74d94e4cdc(PointExtensions.Flatten(v))));
        }
        // Points are fitted and rebuilt into a single outline with a 1e-6 tolerance, then
        // simplified with the same tolerance.
        Barrier outline = ArcFactory.x15e68967bb48d1e6(LineFitter.xc34049c3f401061f(mpList, 1E-06));
        outline = ShapeTransforms.x7d9eb7acb13e2462(outline, 1E-06);
        return GeometryExtensions.xe238b0a74689aed7((Measure)outline, 1E-06, 1E-06).Select<Point2, XYZ>(v => ElementBuilders.x1b669893080fe7f4(v)).ToList<XYZ>();
    }
}
