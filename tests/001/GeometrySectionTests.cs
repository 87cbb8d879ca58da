using System.Collections.Generic;
using System.Linq;
using App.Curves;
using App.Rates;
using Geometry;
using Geometry.Sections;
using Xunit;
using Curve2 = Geometry.Curve2;

namespace Tests.Part001
{
    public class Part001GeometrySectionTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y };

        private static Polyline Square(double x, double y, double size) => new Polyline { Corners = new List<Vector3D> { P(x, y), P(x + size, y), P(x + size, y + size), P(x, y + size), P(x, y) } };

        [Fact]
        public void SectionAreaSubtractsHolesIntegratesLookupsAndNormalizesStations()
        {
            // A 10 x 10 outline around a 4 x 4 hole: the hole lies inside the outline, so it counts
            // negative.
            var section = new TwoValueSet(1, 2, new Curve2[] { Square(0, 0, 10), Square(3, 3, 4) });
            Assert.Equal(84.0, section.ComputeSectionArea(), 6);
            Assert.Equal(NodeRole.Both, section.ClassifyShape());

            // Stations 2 and 6: the area is integrated with the trapezoid rule over the keys, and
            // Normalize rescales the keys to 0 and 1 through the section factory.
            var lookup = new IndexedLookupSet(new Dictionary<double, INodeInfo> { { 2, section }, { 6, section } }, new List<int> { 0, 1 }, NodeKind.TwoValue);
            Assert.Equal(336.0, lookup.ComputeSectionArea(), 6);
            var normalized = lookup.Normalize();
            Assert.Equal(new[] { 0.0, 1.0 }, normalized.Lookup.Keys.ToArray());
            Assert.Equal(NodeKind.TwoValue, normalized.Mode);
            Assert.Equal(336.0 / 4, normalized.ComputeSectionArea(), 6);

            // A range record stores its third and fourth arguments crosswise (RateD, then RateC):
            // 2 * (4 + 3) / 2 + 1 * 4.
            Assert.Equal(11.0, ShapeExtensions.SectionAreaDynamic(new RateBlock(2, 4, 1, 3, 0)), 9);
        }
        [Fact]
        public void SectionPropertiesOfARectangleFromItsSampledProfiles()
        {
            // A 2 wide, 4 high rectangle: area 8, centroid (1, 2), second moments b h^3 / 12 about
            // each centroidal axis. The dictionary keys are hidden strings (here their placeholders).
            var properties = DynamicBinding.SectionCalculator.ComputeSectionProperties(new List<Curve2> { new LineSegment(P(0, 0), P(2, 0)), new LineSegment(P(2, 0), P(2, 4)), new LineSegment(P(2, 4), P(0, 4)), new LineSegment(P(0, 4), P(0, 0)) });
            Assert.Equal(8.0, (double)properties["AreaKey"], 2);
            Assert.Equal(1.0, (double)properties["CentroidXKey"], 2);
            Assert.Equal(2.0, (double)properties["CentroidYKey"], 2);
            Assert.Equal(2.0 * 64 / 12, (double)properties["SecondMomentYKey"], 1);
            Assert.Equal(4.0 * 8 / 12, (double)properties["SecondMomentXKey"], 1);
        }

        [Fact]
        public void AnEmptySectionGivesZeroPropertiesReadAsNumbers()
        {
            // No curves: every property is a zero double, as the sampled route gives doubles.
            var empty = DynamicBinding.SectionCalculator.ComputeSectionProperties(new List<Curve2>());
            Assert.Equal(0.0, (double)empty["AreaKey"]);
            Assert.Equal(0.0, (double)empty["SecondMomentXKey"]);
        }

        [Fact]
        public void ATeeWarpsAboutItsStemBelowHalfTheFlange()
        {
            // Tee of depth 5, flange 3 wide and 2 thick, stem 1 thick: b^3 tf^3 / 144 plus
            // (d - tf / 2)^3 tw^3 / 36 = 27 * 8 / 144 + 4^3 / 36.
            var tee = new ToleranceBandSet(5, 2, 1, 3, 0, 0, true, new List<Curve2>());
            Assert.Equal(1.5 + 64.0 / 36, Geometry4.DynamicBindingHelpers.ComputePolarInertia(tee), 9);
        }

        [Fact]
        public void AClosedPolylineHasTheSectionPropertiesOfItsSegments()
        {
            // A 3 x 6 rectangle given as four segments and as one closed polyline: area 18,
            // centroid (1.5, 3) and the same second moments either way.
            var segments = DynamicBinding.SectionCalculator.ComputeSectionProperties(new List<Curve2> { new LineSegment(P(0, 0), P(3, 0)), new LineSegment(P(3, 0), P(3, 6)), new LineSegment(P(3, 6), P(0, 6)), new LineSegment(P(0, 6), P(0, 0)) });
            var polyline = DynamicBinding.SectionCalculator.ComputeSectionProperties(new List<Curve2> { new Polyline { Corners = new List<Vector3D> { P(0, 0), P(3, 0), P(3, 6), P(0, 6), P(0, 0) } } });
            Assert.Equal(18.0, (double)polyline["AreaKey"], 2);
            Assert.Equal(1.5, (double)polyline["CentroidXKey"], 2);
            Assert.Equal(3.0, (double)polyline["CentroidYKey"], 2);
            foreach (string key in new[] { "AreaKey", "SecondMomentXKey", "SecondMomentYKey" })
                Assert.Equal((double)segments[key], (double)polyline[key], 6);
        }

        [Fact]
        public void ATaperedScheduleSplitsAlongItsMembersWithBlendedSectionsAtTheirEnds()
        {
            // Two members in a chain from x = 0 to 2 under a round bar growing from 10 to 20
            // (linear, power 1): each member gets the sections at its own ends, the joint at 15.
            App.Models3.Route At(double x) => new App.Models3.Route { Source = P(x, 0) };
            var records = new List<App.Models3.DataRecord>
            {
                new App.Models3.DataRecord { PrimaryKey = At(0), SecondaryKey = At(1) },
                new App.Models3.DataRecord { PrimaryKey = At(1), SecondaryKey = At(2) },
            };
            var taper = new IndexedLookupSet(new Dictionary<double, INodeInfo> { { 0, SectionFactory.CreateRoundBar(10) }, { 1, SectionFactory.CreateRoundBar(20) } }, new List<int> { 1 }, NodeKind.OS);
            var split = (List<IndexedLookupSet>)typeof(DynamicBinding.SectionCalculator)
                .GetMethod("ResolveGroups", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static, null, new[] { records.GetType(), typeof(IndexedLookupSet) }, null)
                .Invoke(null, new object[] { records, taper });
            Assert.Equal(new[] { 0.0, 0.5 }, split[0].Lookup.Keys.ToArray());
            Assert.Equal(15.0, ((SingleCalibration)split[0].Lookup[0.5]).Primary, 9);
            Assert.Equal(15.0, ((SingleCalibration)split[1].Lookup[0.5]).Primary, 9);
            Assert.Equal(20.0, ((SingleCalibration)split[1].Lookup[1]).Primary, 9);
        }

        [Fact]
        public void BarCrossSectionsTakeTheBarsTheirAreaNeedsAndCountThemByTheirPattern()
        {
            var steel = new Annotations3.ScoreRecord();
            // Area 1000 with 20 mm bars (314.16 each) needs 3.18, so 4 bars, laid on a grid whose
            // pitch is the clear spacing plus one diameter; the span is clamped and kept in order.
            Drawing.ElementNode layered = Geometry4.ModelFactory.CreateCircularCrossSection(20, 1000, 30, 0.1, 0.9, steel);
            var grid = (App.Portfolio.Order)layered.Style;
            Assert.Equal(4, Geometry4.DynamicBindingHelpers.CountItems(layered));
            Assert.Equal(50, grid.Limit);
            Assert.Equal(50, grid.Stop);
            Assert.Equal(App.Portfolio.Region.Filled, grid.Holder);
            Assert.Equal(20, layered.Opacity);
            Assert.Same(steel, layered.Bounds);
            // Six bars round the section; a tube of the same area rings its bars.
            Drawing.ElementNode radial = Geometry4.ModelFactory.CreateGeneralCrossSection(16, 6, Vector3.UnitY, 0.5, App.Portfolio.Region.Filled, 0, 1, steel);
            Assert.Equal(6, Geometry4.DynamicBindingHelpers.CountItems(radial));
            Assert.Equal(App.Portfolio.Region.Ring, ((App.Portfolio.Order)Geometry4.ModelFactory.CreateTubularSection(20, 1000, 30, 0, 1, steel).Style).Holder);
            // A diameter or count of zero is refused.
            Assert.Null(Geometry4.ModelFactory.CreateGeneralCrossSection(0, 6, material: steel));
            Assert.Null(Geometry4.ModelFactory.CreateCrossSectionFromCount(16, 0, material: steel));
        }
    }
}
