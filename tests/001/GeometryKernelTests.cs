using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001GeometryKernelTests
    {
        private static Vector3D P(double x, double y, double z = 0) => new Vector3D { X = x, Y = y, Z = z };

        private static Polyline Square(double x, double y, double size) => new Polyline { Corners = new List<Vector3D> { P(x, y), P(x + size, y), P(x + size, y + size), P(x, y + size), P(x, y) } };

        [Fact]
        public void CurvesMeasureEvaluateTransformAndProjectPoints()
        {
            var square = Square(0, 0, 2);
            Assert.Equal(4.0, square.Area(), 9);
            // As a polygon, the area goes through its pieces, picked by run-time type.
            Assert.Equal(4.0, GeometryExtensions3.Area((Polygon)square, 1e-6), 9);
            Assert.Equal(8.0, GeometryExtensions3.LengthDynamic(square), 9);

            var segment = new LineSegment(P(0, 0), P(4, 0));
            // The near end is GetValue, the far end EndPoint.
            Assert.Equal(0.0, GeometryExtensions3.GetValue(segment).X, 9);
            Assert.Equal(4.0, GeometryExtensions3.EndPoint((Curve2)segment).X, 9);
            Assert.Equal(2.0, GeometryExtensions3.PointAt(segment, 0.5).X, 9);
            Assert.Equal(3.0, GeometryExtensions3.Length(P(1, 3), (Curve2)segment), 9);

            // A quarter arc of radius 1 about Z: length pi/2, end at (0, 1).
            var arc = new CircularArc { Frame = new Mechanics.Frame2(P(0, 0), Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ), Radius = 1, StartAngle = 0, EndAngle = Math.PI / 2 };
            Assert.Equal(Math.PI / 2, GeometryExtensions3.LengthDynamic(arc), 9);
            Vector3D end = GeometryExtensions3.EndPoint(arc);
            Assert.Equal(0.0, end.X, 9);
            Assert.Equal(1.0, end.Y, 9);

            // Translation by a matrix moves every corner; the box of the result follows.
            var moved = GeometryExtensions2.TransformBy(square, GeometryFactory.TranslationMatrix(new Vector3 { X = 10, Y = 0, Z = 5 }));
            BoundingBox box = GeometryExtensions3.DynamicBounds(moved);
            Assert.Equal(10.0, box.Min.X, 9);
            Assert.Equal(12.0, box.Max.X, 9);
            Assert.Equal(5.0, box.Min.Z, 9);
        }

        [Fact]
        public void AHorizontalPlaneIsBoundedAtItsHeightAndUnboundedAcrossIt()
        {
            BoundingBox box = GeometryExtensions3.DynamicBounds(new Pose { Location = P(1, 2, 5), Normal = Vector3.UnitZ });

            Assert.Equal(5.0, box.Min.Z, 9);
            Assert.Equal(5.0, box.Max.Z, 9);
            Assert.Equal(-double.MaxValue, box.Min.X);
            Assert.Equal(double.MaxValue, box.Max.Y);
        }

        [Fact]
        public void CopiedTransformMovesPointsLikeTheOriginal()
        {
            var move = GeometryFactory.TranslationMatrix(new Vector3 { X = 10, Y = 0, Z = 5 });
            var copy = GeometryExtensions2.CopyTransform(move);

            Assert.Equal(move.Elements.Cast<double>(), copy.Elements.Cast<double>());
            Vector3D moved = GeometryExtensions2.TransformBy(P(1, 2, 3), copy);
            Assert.Equal(11.0, moved.X, 9);
            Assert.Equal(2.0, moved.Y, 9);
            Assert.Equal(8.0, moved.Z, 9);
        }

        [Fact]
        public void AShellKeepsItsVolumeWhenTurnedButNotWhenStretched()
        {
            var outline = new CompositeCurve { Curves = new List<Curve2> { new LineSegment(P(0, 0), P(1, 0)), new LineSegment(P(1, 0), P(1, 1)), new LineSegment(P(1, 1), P(0, 0)) } };
            var shell = new SampledCurve(new Element2[] { new ConstraintGroup(outline, new List<Curve2>()) }, 6);

            var turned = GeometryExtensions2.TransformBy(shell, GeometryFactory.RotationAboutAxis(P(0, 0), Vector3.UnitZ, Math.PI / 2));
            Assert.Equal(6.0, turned.Period, 9);

            var stretched = GeometryExtensions2.TransformBy(shell, GeometryFactory.ScalingMatrixAt(P(0, 0), new Vector3 { X = 2, Y = 1, Z = 1 }));
            Assert.True(double.IsNaN(stretched.Period));
        }

        [Fact]
        public void AScaledIdentityHasItsScaleAsEveryEigenvalue()
        {
            var scaled = new Matrix4x4 { Elements = new double[,] { { 2, 0, 0 }, { 0, 2, 0 }, { 0, 0, 2 } } };

            double[] eigenvalues = GeometryExtensions.Eigenvalues(scaled);
            Assert.Equal(3, eigenvalues.Length);
            Assert.All(eigenvalues, value => Assert.Equal(2.0, value, 9));
        }

        [Fact]
        public void OverlappingOutlinesIntersectToTheirCommonRegion()
        {
            // Two 2x2 squares offset by (1, 1) share a 1x1 square.
            List<Polyline> common = Square(0, 0, 2).Intersection(Square(1, 1, 2));
            Assert.Single(common);
            Assert.Equal(1.0, Math.Abs(common[0].Area()), 6);

            // Outlines apart share nothing.
            Assert.Empty(Square(0, 0, 1).Intersection(Square(5, 5, 1)));
        }

        [Fact]
        public void ClosestPointsOfTwoArcsKeepFirstOnTheFirstArc()
        {
            var frameA = new Mechanics.Frame2(P(0, 0), Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ);
            var frameB = new Mechanics.Frame2(P(5, 0), Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ);
            var first = new CircularArc { Frame = frameA, Radius = 1, StartAngle = 0, EndAngle = Math.PI / 2 };
            var second = new CircularArc { Frame = frameB, Radius = 1, StartAngle = Math.PI / 2, EndAngle = Math.PI };

            var pair = GeometryExtensions.ClosestPoints(first, second);
            Assert.Equal(1.0, pair.First.X, 6);
            Assert.Equal(0.0, pair.First.Y, 6);
            Assert.Equal(4.0, pair.Second.X, 6);
            Assert.Equal(0.0, pair.Second.Y, 6);
        }

        [Fact]
        public void AnEdgeLyingFlatOnALevelGivesFiniteIsoLinePoints()
        {
            var mesh = new PointIndexSet { Positions = new List<Vector3D> { P(0, 0), P(1, 0), P(0, 1) }, Ranges = new List<IndexRange> { new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2 } } };

            List<LineSegment> lines = mesh.ExtractIsoLines(new List<double> { 1, 1, 0 }, new List<double> { 1 })[0];
            Assert.NotEmpty(lines);
            Assert.All(lines, line => Assert.False(double.IsNaN(line.First.X) || double.IsNaN(line.Second.X)));
        }

        [Fact]
        public void ASegmentEndingAboveAFaceDoesNotHitIt()
        {
            var mesh = new PointIndexSet { Positions = new List<Vector3D> { P(0, 0), P(2, 0), P(0, 2) }, Ranges = new List<IndexRange> { new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2 } } };

            Assert.Empty(GeometryExtensions3.CastSegment(new LineSegment(P(0.5, 0.5, 5), P(0.5, 0.5, 1)), mesh));
            Assert.Single(GeometryExtensions3.CastSegment(new LineSegment(P(0.5, 0.5, 1), P(0.5, 0.5, -1)), mesh));
        }

        [Fact]
        public void ACutAcrossAnOutlineMeasuresTheSameLengthForEitherNormalSense()
        {
            var sides = new List<Curve2> { new LineSegment(P(0, 0), P(2, 0)), new LineSegment(P(2, 0), P(2, 2)), new LineSegment(P(2, 2), P(0, 2)), new LineSegment(P(0, 2), P(0, 0)) };

            var forward = GeometryExtensions3.IntersectCurves(sides, 1, 1, new Pose { Location = P(0, 0), Normal = new Vector3 { X = 1 } });
            var backward = GeometryExtensions3.IntersectCurves(sides, -1, 1, new Pose { Location = P(0, 0), Normal = new Vector3 { X = -1 } });
            Assert.Equal(2.0, forward.Scale, 6);
            Assert.Equal(2.0, backward.Scale, 6);
        }

        [Fact]
        public void ACutSkipsACurveTheSlicerCannotCut()
        {
            var sides = new List<Curve2> { new LineSegment(P(0, 0), P(2, 0)), new LineSegment(P(2, 0), P(2, 2)), new LineSegment(P(2, 2), P(0, 2)), new LineSegment(P(0, 2), P(0, 0)), new ParametricCurve() };

            Assert.Equal(2.0, GeometryExtensions3.IntersectCurves(sides, 1, 1, new Pose { Location = P(0, 0), Normal = new Vector3 { X = 1 } }).Scale, 6);
        }

        [Fact]
        public void AnOpenPathOfOneEdgeGivesNoOffsetWhenNoNormalIsGiven()
        {
            // Two corners are collinear, so no normal can be found and no offset is made.
            var edge = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0) } };

            Assert.Null(edge.BuildOffsetPaths(new List<double> { 1 }));
        }

        [Fact]
        public void ExcludedSegmentsAddNothingToTheValuesOfACompositeCurve()
        {
            var arc = new CircularArc { Frame = new Mechanics.Frame2(P(2, 0), Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ), Radius = 1, StartAngle = Math.PI, EndAngle = 2 * Math.PI };
            var config = new App.Contracts3.DefaultQuery { EntityTypes = new List<Type> { typeof(LineSegment) } };

            double[] values = GeometryExtensions3.ExtractValues(new CompositeCurve { Curves = new List<Curve2> { new LineSegment(P(0, 0), P(1, 0)), arc } }, config);
            Assert.Equal(GeometryExtensions3.ExtractValues(new CompositeCurve { Curves = new List<Curve2> { arc } }, config), values);
        }

        [Fact]
        public void AnOpenSampleGetsAnEdgeAtEachEndAndAClosedOneNone()
        {
            var open = new ConstraintSample { Constraint = new LineSegment(P(0, 0), P(1, 0)), Enabled = false };
            var closed = new ConstraintSample { Constraint = Square(0, 0, 1), Enabled = false };

            Assert.Equal(new[] { 0.0, 1.0 }, open.GetCurveSegments().Cast<LineSegment>().Select(s => s.First.X));
            Assert.Empty(closed.GetCurveSegments());
        }

        [Fact]
        public void ExcludedCurvesAddNothingToTheValuesOfAConstraintGroupOrSample()
        {
            var config = new App.Contracts3.DefaultQuery { EntityTypes = new List<Type> { typeof(Curve2) } };
            var group = new ConstraintGroup(new LineSegment(P(0, 0), P(1, 0)), new List<Curve2> { new LineSegment(P(0, 1), P(1, 1)) });
            var sample = new ConstraintSample { Constraint = new LineSegment(P(0, 0), P(1, 0)) };

            Assert.Empty(GeometryExtensions3.ExtractValues(group, config));
            Assert.Empty(GeometryExtensions3.ExtractValues(sample, config));
        }

        [Fact]
        public void ChainsMeetingStartToStartOrEndToEndMergeIntoOneJoinedLoop()
        {
            // A 2 x 2 outline with a half arc across the top: the arc and the left edge end at
            // the same corner, and the left and bottom edges start at the same corner.
            var arc = new CircularArc { Frame = new Mechanics.Frame2(P(1, 2), Vector3.UnitX, Vector3.UnitY, Vector3.UnitZ), Radius = 1, StartAngle = 0, EndAngle = Math.PI };
            var pieces = new List<Curve2> { arc, new LineSegment(P(0, 0), P(0, 2)), new LineSegment(P(0, 0), P(2, 0)), new LineSegment(P(2, 0), P(2, 2)) };

            var chain = Assert.Single(GeometryExtensions.MergeCloseChains(pieces, 1e-6));

            Assert.Equal(4, chain.Curves.Count);
            for (int i = 0; i < chain.Curves.Count; i++)
            {
                Vector3D end = GeometryExtensions3.EndPoint(chain.Curves[i]);
                Vector3D next = GeometryExtensions3.GetValue(chain.Curves[(i + 1) % chain.Curves.Count]);
                Assert.Equal(0.0, GeometryExtensions3.Distance(end, next), 9);
            }
        }
    }
}
