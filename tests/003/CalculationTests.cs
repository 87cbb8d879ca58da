using System.Collections.Generic;
using System.Linq;
using Core.Models;
using Extensions;
using Geometry;
using Xunit;

namespace Tests.Part003
{
    /// <summary>Hydraulics and heat: 003's Hydraulics/* runs through its part 001 twins.</summary>
    public class Part003HydraulicsTests
    {
        /// <summary>A pipe's section dimensions are scaled by the length between its inlet and outlet nodes.</summary>
        [Fact]
        public void PipeCoefficientsScaleTheSectionByTheLengthBetweenItsEnds()
        {
            var pipe = new ComplexPipe
            {
                InletNode = new Vector3D { X = 1, Y = 1, Z = 0 },
                OutletNode = new Vector3D { X = 1, Y = 4, Z = 4 },
                Section = new Geometry.Spline.CurveSegment(null, 0.5, 0.25, 0.2, 1, 0, 0, 0, 0),
            };

            var c = pipe.ToCoefficients();

            Assert.Equal(2.5, c.First, 9);
            Assert.Equal(1.0, c.Second, 9);
            Assert.Equal(1.25, c.Third, 9);
        }

        /// <summary>A rectangular duct's equivalent diameter (metres).</summary>
        [Fact]
        public void EquivalentDiameterOfARectangularDuct()
        {
            var duct = new App.Curves.PartialCalibration(0.3, 0.2, 0, 0, 0, new Curve2[0]);
            Assert.Equal(0.2664, duct.ToDouble(), 4);
        }

        /// <summary>Heat duty (003 Formulas2.ComputeHeatDuty = 001 Formulas.ComputeScaledDelta): the default factor applies when none is given.</summary>
        [Fact]
        public void HeatDutyUsesTheDefaultFactorWhenNoneIsGiven()
        {
            Assert.Equal(24540, Calculations.Formulas.ComputeScaledDelta(0.5, 70, 50), 6);
            Assert.Equal(20, Calculations.Formulas.ComputeScaledDelta(0.5, 70, 50, 2), 6);
            Assert.Equal(-1, Calculations.Formulas.ComputeScaledDelta(double.NaN, 70, 50));
        }
    }

    /// <summary>Offsetting: 003's Geometry/Offsetting (OffsetOps, OffsetExtensions) runs through 001's Geometry.Offsetting twin.</summary>
    public class Part003OffsettingTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };

        /// <summary>A positive distance shrinks a closed outline; with mitred corners every edge moves by the full distance.</summary>
        [Fact]
        public void ClosedOutlineShrinksByTheDistanceAtEachEdge()
        {
            var square = new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2), P(0, 2), P(0, 0) } };

            var track = Geometry.Offsetting.ShapeExtensions.ToOutline(square, 0.5, true, false);

            var xy = track.Entries2.Select(e => (System.Math.Round(e.Samples[0], 9), System.Math.Round(e.Samples[1], 9))).ToList();
            Assert.Equal(new[] { (0.5, 0.5), (1.5, 0.5), (1.5, 1.5), (0.5, 1.5) }, xy);
            Assert.Null(Geometry.Offsetting.ShapeExtensions.ToOutline(new Polyline { Corners = new List<Vector3D> { P(0, 0), P(2, 0), P(2, 2) } }, 0.5, true, false));
        }
    }

    /// <summary>Contours: 003's ContourGenerator.BuildContour runs through 001's Analysis.GridPlanner.PlanLayout.</summary>
    public class Part003ContourTests
    {
        private static Vector3D P(double x, double y) => new Vector3D { X = x, Y = y, Z = 0 };
        private static Polyline Square(double min, double max) => new Polyline { Corners = new List<Vector3D> { P(min, min), P(max, min), P(max, max), P(min, max), P(min, min) } };

        /// <summary>Grid points sit at cell centres inside the outline shrunk by the margin, skip the grown holes, rank from 1 and are lifted along the outline's normal.</summary>
        [Fact]
        public void PlanLayoutSamplesTheOutlineOutsideItsHoles()
        {
            var group = Analysis.GridPlanner.PlanLayout(Square(0, 1), new List<Polyline> { Square(0.45, 0.55) }, 7, "slab", 0.2, 0.1, 0.5);

            var xy = group.Items.Select(r => (System.Math.Round(r.Source.X, 9), System.Math.Round(r.Source.Y, 9))).ToList();
            Assert.Equal(12, xy.Count);
            Assert.Contains((0.2, 0.2), xy);
            Assert.DoesNotContain((0.4, 0.4), xy);
            Assert.All(group.Items, r => Assert.Equal(0.5, System.Math.Abs(r.Source.Z), 9));
            Assert.Equal(Enumerable.Range(1, 12), group.Items.Select(r => r.Rank));
            Assert.Equal(7, group.Depth);
        }
    }
}

namespace Tests.Part003
{
    /// <summary>Graphs and path planning: 003's Factories/GraphExtensions and PathPlanning run through their part 001 twins.</summary>
    public class Part003GraphAndPathTests
    {
        /// <summary>The search queue (003 Factories/GraphExtensions Push/Pop, 001 DataBuilders HeapPush/HeapPop) gives its entries smallest first.</summary>
        [Fact]
        public void SearchQueueGivesItsEntriesSmallestFirst()
        {
            var queue = new Analytics.Ranking<int>();
            foreach (int entry in new[] { 5, 1, 4, 2, 3, 1 })
                DataBuilders.GraphExtensions.HeapPush(queue, entry);
            var popped = Enumerable.Range(0, 6).Select(_ => DataBuilders.GraphExtensions.HeapPop(queue)).ToArray();
            Assert.Equal(new[] { 1, 1, 2, 3, 4, 5 }, popped);
            Assert.Empty(queue.Entries);
        }

        /// <summary>Route candidates meet where their directions cross (003 PathPlanning IntersectSegments/ComputeLineIntersection, 001 Routing FindIntersection/SolveIntersectionPoint); parallel runs never meet.</summary>
        [Fact]
        public void RouteRunsMeetWhereTheirDirectionsCross()
        {
            var start = new Vector3D { X = 0, Y = 0, Z = 2 };
            var other = new Vector3D { X = 5, Y = -5, Z = 0 };
            var along = new Vector3 { X = 1 };
            var up = new Vector3 { Y = 1 };

            // In 3-D the runs meet only in one plane; the plan solution keeps the first run's height.
            var met = Routing.GeometryExtensions.FindIntersection(new Vector3D { X = 0, Y = 0, Z = 0 }, other, along, up);
            Assert.Equal(5, met.X, 6);
            Assert.Equal(0, met.Y, 6);
            var solved = Routing.GeometryExtensions.SolveIntersectionPoint(start, other, along, up);
            Assert.Equal(new[] { 5.0, 0, 2 }, new[] { solved.X, solved.Y, solved.Z });
            Assert.Null(Routing.GeometryExtensions.FindIntersection(start, other, along, new Vector3 { X = 2 }));
        }
    }
}
