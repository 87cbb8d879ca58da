using System.Linq;
using App.FileModels;
using Autodesk.Revit.DB;
using DetailCurves;
using Geometry.Extensions;
using ShapeModels;
using Segment = ShapeModels.Segment;
using Xunit;

/// <summary>The part's pure geometry (intersections and distances of the geometry model) and its path models.</summary>
public class Part007GeometryTests
{
    private static Caption P(double x, double y) => new Caption { X = x, Y = y };

    [Fact]
    public void CrossingSegmentsMeetOnceAndDistancesRespectTheSegmentEnds()
    {
        var first = new Segment { Start = P(0, 0), End = P(2, 2) };
        var second = new Segment { Start = P(0, 2), End = P(2, 0) };

        var points = first.FindIntersections(second);

        Assert.Single(points);
        Assert.Equal(1.0, points[0].X, 9);
        Assert.Equal(1.0, points[0].Y, 9);
        // Beyond the end of the piece the bounded distance is to the end point, the unbounded one to the line.
        Assert.Equal(System.Math.Sqrt(2.0), P(3, 3).Distance(new Segment { Start = P(0, 0), End = P(2, 2) }, true), 9);
        Assert.Equal(0.0, P(3, 3).Distance(new Segment { Start = P(0, 0), End = P(2, 2) }, false), 9);
    }

    [Fact]
    public void APolylineDropsItsStraightVertices()
    {
        var polyline = new Polyline();
        polyline.Vertices.AddRange(new[] { P(0, 0), P(1, 0), P(2, 0), P(2, 1) });

        var corners = ((CurveSegment)polyline).GetPoints();

        Assert.Equal(new[] { 0.0, 2.0, 2.0 }, corners.Select(c => c.X));
        Assert.Equal(new[] { 0.0, 0.0, 1.0 }, corners.Select(c => c.Y));
    }

    [Fact]
    public void FlatteningALineDropsItOntoTheGroundAndAVerticalLineVanishes()
    {
        ProgressTracing.TraceHost.Current = new Autodesk.Revit.UI.UIDocument(new Document { Application = new Autodesk.Revit.ApplicationServices.Application { ShortCurveTolerance = 0.01 } });

        Line flat = Line.CreateBound(new XYZ(0, 0, 1), new XYZ(3, 4, 5)).Flatten();

        Assert.Equal(0.0, flat.GetEndPoint(0).Z);
        Assert.Equal(0.0, flat.GetEndPoint(1).Z);
        Assert.Equal(5.0, flat.Length, 9);
        Assert.Null(Line.CreateBound(new XYZ(1, 1, 0), new XYZ(1, 1, 3)).Flatten());
    }

    [Fact]
    public void ABoxIsDrawnAsFourDetailLinesOnThePlanViewPlane()
    {
        var doc = new Document();
        var view = doc.AddElement(new ViewPlan(doc) { Name = "Level 1", Origin = new XYZ(0, 0, 1) });
        var box = new Anchor { Min = new Caption { X = 0, Y = 0, Z = 3 }, Max = new Caption { X = 2, Y = 1, Z = 3 } };

        DetailCurveArray curves = doc.CreateRectangleCurves(box, view);

        var lines = curves.Cast<DetailCurve>().Select(c => c.GeometryCurve).ToList();
        Assert.Equal(4, lines.Count);
        Assert.All(curves.Cast<DetailCurve>(), c => Assert.Equal(view.Id, c.OwnerViewId));
        // Corners at Z = 3 and Z = 0 alike are projected onto the view plane (Z = 1).
        Assert.All(lines, l => { Assert.Equal(1.0, l.GetEndPoint(0).Z, 9); Assert.Equal(1.0, l.GetEndPoint(1).Z, 9); });
        Assert.Equal(6.0, lines.Sum(l => l.Length), 9);
        // Nothing to draw gives null, and a line along the view direction is dropped.
        Assert.Null(doc.CreateFromLines(new System.Collections.Generic.List<Line>(), view));
        Assert.Equal(1, doc.CreateFromLines(new System.Collections.Generic.List<Line> { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 0, 2)), Line.CreateBound(XYZ.Zero, XYZ.BasisX) }, view).Size);
    }

    [Fact]
    public void ARationalQuarterCircleHasItsPointAndTangentOnTheCircle()
    {
        double w = System.Math.Sqrt(0.5);
        var arc = new Spline { Knots = { 0, 0, 1, 1 }, ControlPoints = { P(1, 0), P(1, 1), P(0, 1) }, Weights = { 1, w, 1 } };

        DirectionVector point = arc.IntegrateMoment(0.25, 0);
        DirectionVector tangent = arc.IntegrateMoment(0.25, 1);

        Assert.Equal(1.0, point.Length, 9);
        // The first derivative (with the weight term, not zero off the middle) is square to the radius.
        Assert.Equal(0.0, tangent.X * point.X + tangent.Y * point.Y, 9);
        Assert.True(tangent.Length > 0);
    }

    [Fact]
    public void AFilePathBuildsItsFolderChain()
    {
        FileNode file = "/data/library/ducts/elbow.rfa";

        Assert.Equal("elbow.rfa", file.Name);
        Assert.Equal("ducts", file.Parent.Name);
        Assert.Equal("library", file.Parent.Parent.Name);
    }
}
