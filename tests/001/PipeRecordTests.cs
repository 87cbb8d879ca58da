using Core.Models;
using Extensions;
using Geometry;
using Geometry.Sections;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Pipe records of Extensions (ModelExtensions, FeatureFactory, GeometryExtensions).</summary>
    public class Part001PipeRecordTests
    {
        [Fact]
        public void ASegmentsVolumeIsItsLengthTimesTheAreasOfItsFrameSections()
        {
            // A solid round section with an inner and an outer ring; the segment is 2 long.
            var frame = FeatureFactory.CreateFrame(SectionFactory.CreateHalfCircle(0.1, 0), 0.01, 0.02);
            var band = FeatureFactory.CreateArcRecord(frame);
            var line = new LineSegment { First = new Vector3D { X = 0, Y = 0, Z = 0 }, Second = new Vector3D { X = 0, Y = 0, Z = 2 } };
            var segment = FeatureFactory.CreateMarkerRecord(line, 0, band);

            double x = frame.Xaxis.ComputeSectionArea(), y = frame.Yaxis.ComputeSectionArea(), z = frame.Zaxis.ComputeSectionArea();
            Assert.Equal(2 * (x + y + z), segment.ComputeVolume(), 9);
            var c = segment.ToCoefficients();
            Assert.Equal(2 * x, c.First, 9);
            Assert.Equal(2 * z, c.Second, 9);
            Assert.Equal(2 * y, c.Third, 9);
        }

        [Fact]
        public void ATurnedPipeMovesItsEndsKeepsItsElevationAndRefusesAScale()
        {
            var pipe = new SimplePipe { StartNode = new Vector3D { X = 0, Y = 0, Z = 0 }, EndNode = new Vector3D { X = 2, Y = 0, Z = 0 }, Elevation = 0.3 };
            var quarterTurn = App.Geometry.GeometryFactory.RotationAboutAxis(new Vector3D(), Vector3.UnitZ, System.Math.PI / 2);

            var turned = pipe.Transform(quarterTurn);
            Assert.Equal(0, turned.EndNode.X, 6);
            Assert.Equal(2, turned.EndNode.Y, 6);
            Assert.Equal(0.3, turned.Elevation, 6);
            Assert.Equal(2, pipe.EndNode.X, 6);
            Assert.Null(pipe.Transform(App.Geometry.GeometryFactory.ScalingMatrixAt(new Vector3D(), new Vector3 { X = 2, Y = 2, Z = 2 })));
        }
    }
}
