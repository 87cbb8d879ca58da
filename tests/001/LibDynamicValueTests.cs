using System.Collections.Generic;
using System.Linq;
using App.Models3;
using App.Styling;
using Geometry;
using Geometry4;
using Pricing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDynamicValueTests
    {
        [Fact]
        public void AFilledCollectionIsItsMeshAreaTimesTheValueOfItsOutlineRecord()
        {
            // Three entries and one triangle over them: area 0.5; the outline is a profile record
            // valued Scale x Ratio = 6.
            var collection = new RecordCollection
            {
                Entries = new List<Route>
                {
                    new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                    new Route { Source = new Vector3D { X = 1, Y = 0, Z = 0 } },
                    new Route { Source = new Vector3D { X = 0, Y = 1, Z = 0 } },
                },
                Lines = new List<SampleBatch> { new SampleBatch { Samples = new List<int> { 0, 1, 2 } } },
                Summary = new ProfileRecord { Scale = 2, Ratio = 3 },
            };
            Assert.Equal(0.5, collection.ToDouble(), 6);
            Assert.Equal(3.0, ((IFilled)collection).Integrate(), 6);
        }

        [Fact]
        public void ARotatedMemberRecordMovesItsEndsAndKeepsItsRollAboutItsLine()
        {
            var member = new DataRecord
            {
                PrimaryKey = new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                SecondaryKey = new Route { Source = new Vector3D { X = 2, Y = 0, Z = 0 } },
                Weight = 0.3,
            };
            var quarterTurn = App.Geometry.GeometryFactory.RotationAboutAxis(new Vector3D(), Vector3.UnitZ, System.Math.PI / 2);
            var turned = member.Transform(quarterTurn);
            Assert.Equal(0, turned.SecondaryKey.Source.X, 6);
            Assert.Equal(2, turned.SecondaryKey.Source.Y, 6);
            Assert.Equal(0.3, turned.Weight, 6);
            Assert.Equal(2, member.SecondaryKey.Source.X, 6);
        }

        [Fact]
        public void AStyleRecordReachesItsOwnReportAndShowsItsNumbersOnlyWhenAnyIsSet()
        {
            Presentation.IDescribed plain = new Panel2();
            Presentation.IDescribed set = new Panel2 { Opacity = 0.5 };
            string plainText = plain.ToDynamicString();
            string setText = set.ToDynamicString();
            // The string table returns each entry's own name here (placeholders).
            Assert.NotEqual("Text010", plainText);
            Assert.Equal(plainText + "PanelFormat", setText);
        }

        [Fact]
        public void ACatalogIsASlabOfItsOutlineAsThickAsItsLayer()
        {
            // A 4 x 3 outline in four links, no openings, a layer 2 thick: two caps 2 apart and a
            // side per link.
            var corners = new[] { new Vector3D { X = 0, Y = 0 }, new Vector3D { X = 4, Y = 0 }, new Vector3D { X = 4, Y = 3 }, new Vector3D { X = 0, Y = 3 } };
            var catalog = new Catalog2
            {
                Entries = System.Linq.Enumerable.Range(0, 4).Select(i => new RecordLink { Anchor = new LineSegment { First = corners[i], Second = corners[(i + 1) % 4] } }).ToList(),
                Children = new List<Group2>(),
                Info = new MarkerStyle { Size = 2 },
            };
            var slab = (ShapeGroup)catalog.ToComponent();
            Assert.Equal(6, slab.Members.Count);
            Assert.Equal(4, slab.Members.OfType<ConstraintSample>().Count());
            var caps = slab.Members.OfType<ConstraintGroup>().Select(cap => App.Geometry.GeometryExtensions3.DynamicBounds(cap.Parent)).ToList();
            Assert.Equal(new[] { 1.0, -1.0 }, caps.Select(box => box.Max.Z).ToArray());
            Assert.Equal(4, caps[0].Max.X - caps[0].Min.X, 9);
        }

        private static List<Curve2> Square(double half) => Enumerable.Range(0, 4).Select(i =>
        {
            var c = new[] { new Vector3D { X = -half, Y = -half }, new Vector3D { X = half, Y = -half }, new Vector3D { X = half, Y = half }, new Vector3D { X = -half, Y = half } };
            return (Curve2)new LineSegment { First = c[i], Second = c[(i + 1) % 4] };
        }).ToList();

        private static DataRecord Member(List<Curve2> outline, Drawing.GroupNode bars) => new DataRecord
        {
            PrimaryKey = new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
            SecondaryKey = new Route { Source = new Vector3D { X = 2000, Y = 0, Z = 0 } },
            Schedule = new App.Quoting.ParameterSet(new App.Curves.StepBandSet(0, 0, 0, 0, 0, 0, outline), 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, bars),
        };

        [Fact]
        public void ATieSitsInsideTheDeeperOfCoverAndItsLevelPlusHalfItsWidthAndIsRepeatedAlongTheMember()
        {
            // A 300 x 300 section, cover 40, a tie 10 wide at pitch 150 over the whole member.
            var tie = new Drawing.Placement { Anchor = new App.Portfolio.Charge(30), X = 10, Y = 150, Rotation = 0, Scale9 = 1 };
            var member = Member(Square(150), new Drawing.GroupNode { Children = new List<Drawing.IDimensioned> { tie }, Weight = 40 });
            var set = (App.Quoting.ParameterSet)member.Schedule;
            // Cover 40 beats the level's 30: the tie line is 40 + 5 in from the outline (210 wide).
            var line = App.Geometry.GeometryExtensions3.DynamicBounds(set.GetLinesAt().Single());
            Assert.Equal(105, line.Max.X, 6);
            // A level 60 deep raises the cover: 65 in (170 wide).
            tie.Anchor = new App.Portfolio.Charge(60);
            Assert.Equal(85, App.Geometry.GeometryExtensions3.DynamicBounds(set.GetLinesAt().Single()).Max.X, 6);

            // Along a 2000 member at offset 45: 1900 free; 12 gaps of the nominal 150 (13 ties from 50
            // to 1850), or, spread evenly, 13 gaps of 146.15 (14 ties up to 1950).
            tie.Anchor = new App.Portfolio.Charge(30);
            var outline = App.Geometry.GeometryExtensions.MergeCloseChains(Square(150), 1e-6).Cast<Curve2>().ToList();
            var ties = tie.BuildPlacementSpacing(45, outline, new List<Curve2>(), 2000, member.GetTransform());
            Assert.Equal(13, ties.Count);
            Assert.Equal(new[] { 50.0, 200.0, 1850.0 }, new[] { ties[0], ties[1], ties[12] }.Select(t => System.Math.Round(App.Geometry.GeometryExtensions3.DynamicBounds(t).Min.X, 6)).ToArray());
            tie.Visible = true;
            ties = tie.BuildPlacementSpacing(45, outline, new List<Curve2>(), 2000, member.GetTransform());
            Assert.Equal(14, ties.Count);
            Assert.Equal(1950, App.Geometry.GeometryExtensions3.DynamicBounds(ties.Last()).Min.X, 6);
        }

        [Fact]
        public void ASnapshotsNetBalanceIsItsStrikeAreaLessItsMarketBarsPerPitchTimesItsStart()
        {
            // A 300 x 300 strike (area 90000) at Start 2 and a market bar 20 across (area 100 pi)
            // at a pitch (MinLoad) of 150: 90000 - 100 pi / 150 x 2.
            var strike = new App.Curves.StepBandSet(0, 0, 2, 0, 0, 0, App.Geometry.GeometryExtensions.MergeCloseChains(Square(150), 1e-6).Cast<Curve2>());
            var market = new App.Rates.RateSet(20, 0, 0) { MinLoad = 150, MaxLoad = 50 };
            var snapshot = new App.Quoting.GreeksSnapshot(strike, strike, market, strike, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);
            Assert.Equal(90000 - 100 * System.Math.PI / 150 * 2, snapshot.ComputeNetBalance(), 6);
        }

        [Fact]
        public void AMemberAsOneComponentIsTheOutlineOfItsSectionNotAHole()
        {
            var links = Square(50);
            links.AddRange(Square(150));
            var member = Member(links, null);
            var outline = (ConstraintSample)member.ToComponent();
            var box = App.Geometry.GeometryExtensions3.DynamicBounds(outline.Constraint);
            Assert.Equal(300, box.Max.Y - box.Min.Y, 6);
            Assert.Equal(2, ((ShapeGroup)member.ToComponent(false)).Members.Count);
        }

        [Fact]
        public void AGlobalMemberLoadIsDrawnOnlyByItsPartAcrossTheMemberWhenProjected()
        {
            // A member along X; the first load along it, the second across it.
            var member = Member(Square(150), null);
            var cell = new App.Profiles2.RangeCell
            {
                Origin12 = new Vector3 { X = 5 },
                Extent = new Vector3 { Z = -5 },
                Mode = App.Profiles2.Direction.Global,
                IsActive = true,
                Entries = new App.Contracts3.EntityList<DataRecord> { Entries = new List<DataRecord> { member } },
            };
            Assert.Empty(cell.BuildCurves(1, true, false));
            Assert.NotEmpty(cell.BuildCurves(1, false, true));
            // Not projected: the load along the member is drawn as given.
            cell.IsActive = false;
            Assert.NotEmpty(cell.BuildCurves(1, true, false));
        }

        [Fact]
        public void NewEndsGivenAsPointsFixTheCopysRulesAndLeaveTheOriginalsAlone()
        {
            var member = new DataRecord
            {
                PrimaryKey = new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                SecondaryKey = new Route { Source = new Vector3D { X = 2, Y = 0, Z = 0 } },
                Rules = ModelFactory.CreatePinPinSupport(),
            };
            var pinnedStart = member.Rules.Start2;
            var pinnedEnd = member.Rules.End;
            var moved = member.SetEndpoints(new List<Records4.IComponent> { new Vector3D { X = 1, Y = 0, Z = 0 }, new Vector3D { X = 3, Y = 0, Z = 0 } });
            Assert.Equal(3, moved.SecondaryKey.Source.X, 6);
            Assert.NotSame(pinnedStart, moved.Rules.Start2);
            Assert.Same(pinnedStart, member.Rules.Start2);
            Assert.Same(pinnedEnd, member.Rules.End);
        }

        [Fact]
        public void APlanTakesTheEndsOfACurveAndTheOriginalPlanKeepsItsOwn()
        {
            var plan = new Plan
            {
                Head = new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                Tail = new Route { Source = new Vector3D { X = 2, Y = 0, Z = 0 } },
            };
            var placed = plan.SetAngle(new LineSegment { First = new Vector3D { X = 5, Y = 5, Z = 0 }, Second = new Vector3D { X = 6, Y = 6, Z = 0 } });
            Assert.Equal(5, placed.Head.Source.X, 6);
            Assert.Equal(6, placed.Tail.Source.X, 6);
            Assert.Equal(0, plan.Head.Source.X, 6);
            Assert.Equal(2, plan.Tail.Source.X, 6);
        }
    }
}
