using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Routing;
using Xunit;

namespace Tests.Part001
{
    public class Part001RoutingBuilderTests
    {
        static Table PlanTable() => new Table { Header = Vector3.UnitX, Footer = Vector3.UnitY, Border = Vector3.UnitZ, Left = GeometryFactory.CreatePlaneRay(new Vector3D(), Vector3.UnitZ) };

        [Fact]
        public void ColumnTagSitsBesideTheSearchLineWithALeaderToItsAnchor()
        {
            SharedState.Instance.Root = new Document2 { Root = PlanTable() };
            // A left tag 2 wide, 1 high (the cell's Kind4 range).
            var cell = new Cell { Anchor = new Vector3D(), Block = new Block2 { Items = new List<RangeSettings> { new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind4 }, MinValue = 2, MaxValue = 1 } } } };

            Cell2 tag = cell.BuildSegment(new Vector3D { X = 10 }, Vector3.UnitX, 1, 0, 1, cell.Anchor, new FlagOptions(), Vector3.UnitY);

            // Centred half its height up the column, then moved half its width along the normal.
            Assert.Equal(SharedKindO.Kind6, tag.Profile);
            Assert.Equal(10, tag.Style.Cursor.Min.X, 9);
            Assert.Equal(12, tag.Style.Cursor.Max.X, 9);
            Assert.Equal(0, tag.Style.Cursor.Min.Y, 9);
            Assert.Equal(1, tag.Style.Cursor.Max.Y, 9);
            // No bend (deviation 0): one leader segment from the anchor to the tag's near side.
            Assert.Same(cell.Anchor, tag.Style.Edge.First);
            Assert.Equal(10, tag.Style.Edge.Second.X, 9);
            Assert.Null(tag.Style.Connector);

            // A cell without a tag range gives none.
            Assert.Null(new Cell { Block = new Block2() }.BuildSegment(new Vector3D(), Vector3.UnitX, 1, 0, 1, new Vector3D(), new FlagOptions(), Vector3.UnitY));
        }

        static Polyline Square(double x0, double y0, double x1, double y1) => new Polyline { Corners = new List<Vector3D> { new Vector3D { X = x0, Y = y0 }, new Vector3D { X = x1, Y = y0 }, new Vector3D { X = x1, Y = y1 }, new Vector3D { X = x0, Y = y1 }, new Vector3D { X = x0, Y = y0 } } };

        [Fact]
        public void FallbackTagIsPlacedWhereTheRayFromTheAnchorMeetsTheOffsetOutline()
        {
            Table table = PlanTable();
            table.Rules = new List<Polyline> { Square(-10, -10, 10, 10) };
            SharedState.Instance.Root = new Document2 { Root = table };
            SharedState.Instance.Config = new Viewport2();
            SharedState.Instance.Nodes = new List<Diagram.Model.ShapeGroup>();
            // A 2 x 2 cell outline around its anchor; its Kind2 tag is 2 wide, 1 high and points -X.
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind2 }, MinValue = 2, MaxValue = 1, Target = -Vector3.UnitX };
            Polyline outline = Square(-1, -1, 1, 1);
            var cell = new Cell { Anchor = new Vector3D(), Tags6 = GeometryExtensions3.ToPeriods(outline), Block = new Block2 { Items = new List<RangeSettings> { range } } };
            var options = new FlagOptions();
            options.Render.Depth = 0.5;
            options.Render.UseRay = true;

            // Offsets 1.5 / 1 (half size + spacing): the ray along +X meets the right side moved to x = 2.
            List<Cell2> sections = cell.GenerateFallbackSections(options, 10);
            Cell2 tag = Assert.Single(sections);
            Assert.Equal(SharedKindO.Kind5, tag.Profile);
            Assert.Equal(2, tag.Style.Start.X, 9);
            Assert.Equal(0, tag.Style.Start.Y, 9);

            // Outside every rule the tag is not covered and none is placed.
            table.Rules = new List<Polyline> { Square(-10, -10, 2.5, 10) };
            Assert.Empty(cell.GenerateFallbackSections(options, 10));
        }

        [Fact]
        public void TurnCandidateOfAPathSegmentIsTheFallbackTagAsAKind3Leg()
        {
            Table table = PlanTable();
            table.Rules = new List<Polyline> { Square(-10, -10, 10, 10) };
            // The covered area ends at x = 3, inside the tag.
            table.Rows = new List<BoundingBox> { GeometryExtensions3.BoundsOfShapeGroupWrapper(Square(-10, -10, 3, 10)) };
            SharedState.Instance.Root = new Document2 { Root = table };
            SharedState.Instance.Config = new Viewport2 { Source = SharedKindJ.Kind0.CreateSettingsFor() };
            SharedState.Instance.Nodes = new List<Diagram.Model.ShapeGroup>();
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind2 }, MinValue = 2, MaxValue = 1, Target = -Vector3.UnitX };
            // A segment at the origin in a 2 x 2 box, with one marker region around it.
            var segment = new PathSegment { Anchor = new Vector3D(), Brush = new Network2 { Source = GeometryExtensions3.BoundsOfShapeGroupWrapper(Square(-1, -1, 1, 1)) }, Block = new Block2 { Items = new List<RangeSettings> { range } } };
            segment.Markers.Add(new ConstraintGroup(Square(-1, -1, 1, 1), new List<Geometry.Curve2>()));
            var options = new DefaultOptions();
            options.Render.Depth = 0.5;
            options.Render.UseRay = true;

            Transform2 leg = Assert.Single(segment.GenerateTurnCandidates(options, new List<Polyline>(), new List<BoundingBox>()));
            Assert.Equal(SharedKindK.Kind3, leg.Placement);
            // The ray along +X meets the box side moved out by 1.5 (the first offset falls on it).
            Assert.Equal(2.5, leg.Style.Start.X, 9);
            Assert.Equal(1, leg.Rotation, 9);
            // Its two corners past x = 3 are outside the covered rows: 2 each.
            Assert.Equal(4, leg.Pitch, 9);

            // A blocked box over the tag drops it.
            Assert.Empty(segment.GenerateTurnCandidates(options, new List<Polyline>(), new List<BoundingBox> { leg.Style.Cursor }));
        }

        [Fact]
        public void AllRoutesOfADocumentAreTheTurnCandidatesOfItsMarkedSegments()
        {
            Table table = PlanTable();
            table.Rules = new List<Polyline> { Square(-10, -10, 10, 10) };
            table.Rows = new List<BoundingBox> { GeometryExtensions3.BoundsOfShapeGroupWrapper(Square(-10, -10, 3, 10)) };
            var document = new Document2 { Root = table };
            SharedState.Instance.Root = document;
            SharedState.Instance.Config = new Viewport2 { Source = SharedKindJ.Kind0.CreateSettingsFor() };
            SharedState.Instance.Nodes = new List<Diagram.Model.ShapeGroup>();
            // The segment's brush has no owner entry, so its marker corners are not reachable yet.
            SharedState.Instance.Owners = new Dictionary<Network2, BagContainer>();
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind2 }, MinValue = 2, MaxValue = 1, Target = -Vector3.UnitX };
            var segment = new PathSegment { Anchor = new Vector3D(), Brush = new Network2 { Source = GeometryExtensions3.BoundsOfShapeGroupWrapper(Square(-1, -1, 1, 1)) }, Block = new Block2 { Items = new List<RangeSettings> { range } } };
            segment.Markers.Add(new ConstraintGroup(Square(-1, -1, 1, 1), new List<Geometry.Curve2>()));
            var options = new DefaultOptions();
            options.Render.Depth = 0.5;
            options.Render.UseRay = true;
            document.Segments = new List<Segment2> { new Segment2 { Source = options, Items2 = new List<PathSegment> { segment } } };

            // No turn (Kind2) reading in the render options: no candidate, no entry.
            Assert.Empty(document.ComputeAllRoutes(false));

            // With one, the segment's routes are its turn candidate (the fallback tag as a Kind3 leg).
            options.Render.Segments.Add(new Reading { Kind = SharedKindP.Kind2 });
            List<ElementNode> routes = Assert.Single(document.ComputeAllRoutes(false));
            Transform2 leg = Assert.IsType<Transform2>(Assert.Single(routes));
            Assert.Equal(SharedKindK.Kind3, leg.Placement);
            Assert.Equal(2.5, leg.Style.Start.X, 9);
        }

        [Fact]
        public void CellSectionsAreTheFallbackTagUnlessASheetHoldsTheAnchor()
        {
            Table table = PlanTable();
            table.Rules = new List<Polyline> { Square(-10, -10, 10, 10) };
            var root = new Document2 { Root = table };
            SharedState.Instance.Root = root;
            SharedState.Instance.Config = new Viewport2 { Source = SharedKindJ.Kind0.CreateSettingsFor() };
            SharedState.Instance.Nodes = new List<Diagram.Model.ShapeGroup>();
            // The cell's brush has no owner entry, so its anchor is not reachable.
            SharedState.Instance.Owners = new Dictionary<Network2, BagContainer>();
            // Its tag reading is negative, so no layer takes the straight routes.
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind2, Value = -1 }, MinValue = 2, MaxValue = 1, Target = -Vector3.UnitX };
            var cell = new Cell { Anchor = new Vector3D(), Brush = new Network2(), Tags6 = GeometryExtensions3.ToPeriods(Square(-1, -1, 1, 1)), Block = new Block2 { Items = new List<RangeSettings> { range } } };
            var options = new FlagOptions();
            options.Render.Depth = 0.5;
            options.Render.UseRay = true;

            var pair = cell.GenerateSegments(options, SharedKindO.Kind0);
            Cell2 tag = Assert.Single(pair.First);
            Assert.Equal(SharedKindO.Kind5, tag.Profile);
            Assert.Equal(2, tag.Style.Start.X, 9);
            Assert.Empty(pair.Second);

            // A sheet whose outline holds the anchor: nothing is generated.
            root.Sheets = new List<Diagram.Model.ShapeGroup> { new Diagram.Model.ShapeGroup { Parent = Square(-0.5, -0.5, 0.5, 0.5) } };
            pair = cell.GenerateSegments(options, SharedKindO.Kind0);
            Assert.Empty(pair.First);
            Assert.Empty(pair.Second);
        }

        [Fact]
        public void LateralLimitMovesAColumnsTagsAlongTheirPathByWhatTheSpreadAllows()
        {
            SharedState.Instance.Root = new Document2 { Root = PlanTable() };
            var anchor = new Vector3D { Y = 12 };
            ElementNode Tag(double y) => new ElementNode { Style = new Frame2 { Start = new Vector3D { Y = y }, End = anchor, Root = new Polyline { Corners = new List<Vector3D> { new Vector3D { Y = y }, new Vector3D { X = 1, Y = y } } }, Edge = new LineSegment { First = anchor, Second = new Vector3D { Y = y } } } };
            ElementNode previous = Tag(0), last = Tag(2);
            var options = new FlagOptions();
            options.Render.Spread = 1;

            new List<Cell2> { new Cell2 { Children = new List<ElementNode> { previous, last } } }.ApplyLateralLimit(options);

            // Spread 1 over the tags' distance 2, 10 up to the anchor: 5 along the path (+X), both tags.
            Assert.Equal(5, previous.Style.Start.X, 9);
            Assert.Equal(5, last.Style.Start.X, 9);
            Assert.Equal(2, last.Style.Start.Y, 9);
            // The leader is set again from the anchor.
            Assert.Same(anchor, last.Style.Edge.First);
        }

        [Fact]
        public void NoCutIsPlannedWhenNeitherSideOfTheCurvesHasARoute()
        {
            SharedState.Instance.Root = new Document2 { Root = PlanTable() };
            // Readings of the straight kind only: the Kind2 search from either side finds none.
            Diagram.Model.Curve2 Curve(double y) => new Diagram.Model.Curve2
            {
                Curvature = new Polyline { Corners = new List<Vector3D> { new Vector3D { Y = y }, new Vector3D { X = 4, Y = y } } },
                Block = new Block2 { Items = new List<RangeSettings> { new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind1 } } } },
            };

            Assert.Null(new List<Diagram.Model.Curve2> { Curve(0), Curve(1) }.PlanCuts(new LineOptions()));
        }

        [Fact]
        public void NinetyDegreeColumnsStartPastTheCellsBoxAlongFooter()
        {
            Table table = PlanTable();
            table.Rules = new List<Polyline> { Square(-20, -20, 20, 20) };
            SharedState.Instance.Root = new Document2 { Root = table };
            SharedState.Instance.Config = new Viewport2 { Source = SharedKindJ.Kind0.CreateSettingsFor() };
            SharedState.Instance.Config.Source.Limits.MaxSegmentCount = 2;
            SharedState.Instance.Config.Source.Limits.MaxSegmentsReturned = 10;
            SharedState.Instance.Nodes = new List<Diagram.Model.ShapeGroup>();
            var range = new RangeSettings { Context = new Reading { Kind = SharedKindP.Kind4 }, MinValue = 2, MaxValue = 1 };
            var cell = new Cell { Anchor = new Vector3D(), Label = GeometryExtensions3.BoundsOfShapeGroupWrapper(Square(-1, -1, 1, 1)), Block = new Block2 { Items = new List<RangeSettings> { range } } };
            var options = new FlagOptions();
            options.Render.AllowableAngleDeviation = 90;

            List<Cell2> columns = new List<Cell> { cell }.CreateRouteCandidates(options);

            // The default ratio (one reading of 0) leaves no extra clearance: the columns start
            // anywhere past the cell's box along Footer, with a leader to the anchor.
            Assert.NotEmpty(columns);
            Assert.All(columns.SelectMany(column => column.Children), tag =>
            {
                Assert.True(System.Math.Abs(tag.Style.Start.Y) > 1);
                Assert.Equal(0, tag.Style.End.Y, 9);
            });
        }
    }
}
