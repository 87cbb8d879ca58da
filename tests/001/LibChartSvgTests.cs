using System.Collections.Generic;
using System.Drawing;
using ChartModel;
using ChartSvgExport;
using Geometry;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibChartSvgTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y };

        [Fact]
        public void ShapesBecomeSvgLayersAreBoundedAndPalettesBlendStops()
        {
            // Each shape is written through the overload of its runtime type; a layer's bounds
            // cover all its members.
            Component segment = new LineSegment(P(1, 2), P(5, 4));
            Assert.Equal("<polygon points=\"1,2 5,4\" fill=\"url(#lg-0)\" stroke-width=\"1\" />", segment.ConvertElementToSvg());
            Component square = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(3, 0), P(3, 7) } };
            Assert.StartsWith("M0", square.ConvertElementToSvg());
            var group = PaletteBuilder.CreateShapeGroup(new List<Component> { segment, square }, PaletteBuilder.CreateShapeStyle());
            BoundingBox bounds = new List<GroupItem2> { group }.ToLayer().ToBounds();
            Assert.Equal(5.0, bounds.Max.X - bounds.Min.X, 9);
            Assert.Equal(7.0, bounds.Max.Y - bounds.Min.Y, 9);
            // The layer's view box is its minimum corner, width and height; each item closes its
            // animate tag.
            string layer = new List<GroupItem2> { group }.ToLayer().ToSvg();
            Assert.Contains("viewBox=\"0 0 5 7\">", layer);
            Assert.Contains("\"></animate></path>", layer);

            // Stops 0.2 (alpha 0) and 0.6 (alpha 200): 0.5 lies three quarters of the way up;
            // fractions outside the stops take the nearest stop.
            var scale = PaletteBuilder.CreateColorScale(new[] { Color.FromArgb(0, 10, 10, 10), Color.FromArgb(200, 10, 10, 10) }, new[] { 0.2m, 0.6m });
            Assert.Equal(150, scale.SampleColor(0.5).A);
            Assert.Equal(0, scale.SampleColor(0.1).A);
            Assert.Equal(200, scale.SampleColor(2).A);
        }
    }
}
