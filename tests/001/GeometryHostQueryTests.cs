using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    public class Part001GeometryHostQueryTests
    {
        [Fact]
        public void QueriesReadTypeIdsParametersAndTheLinkedElementsAViewShows()
        {
            var host = new Document("Host", "host.rvt");
            var type = host.AddElement(new WallType(host) { Name = "Generic 200", FamilyName = "Basic Wall" });
            var first = host.AddElement(new Wall(host) { TypeId = type.Id });
            first.AddParameter("Mark", StorageType.String, "W1");
            var second = host.AddElement(new Wall(host) { TypeId = type.Id });
            var untyped = host.AddElement(new Element(host));
            Assert.Equal(new[] { type.Id.Value }, new Element[] { first, second, untyped }.GetTypeIds());
            Assert.Equal("W1", ElementExtensions.GetStringParameter(first, "Mark"));
            Assert.Null(ElementExtensions.GetStringParameter(second, "Mark"));

            // A link moved 100 ft along X; the 3-D view's section box covers the link's origin only.
            var linked = new Document("Linked", "linked.rvt");
            var near = linked.AddElement(new Element(linked) { Location = new LocationPoint(new XYZ(1, 1, 1)) });
            var far = linked.AddElement(new Element(linked) { Location = new LocationPoint(new XYZ(50, 50, 1)) });
            var linkType = host.AddElement(new RevitLinkType(host));
            var link = host.AddElement(new RevitLinkInstance(host, linked, Transform.CreateTranslation(new XYZ(100, 0, 0))) { TypeId = linkType.Id });
            var view = host.AddElement(new View3D(host));
            view.SetSectionBox(new BoundingBoxXYZ { Min = new XYZ(95, -5, -5), Max = new XYZ(110, 10, 10) });

            List<ElementId> shown = view.GetLinkedElementIdsInView(link).ToList();
            Assert.Contains(near.Id, shown);
            Assert.DoesNotContain(far.Id, shown);
            Assert.Equal("Linked", link.GetLinkDisplayName());
            Assert.Same(link, linked.FindLinkInstanceTo(host));
        }

        [Fact]
        public void ATemplateKeepsAClosingBraceBeforeItsFirstPlaceholderAsText()
        {
            var document = new Document("Host", "host.rvt");
            var wall = document.AddElement(new Wall(document));
            wall.AddParameter("Mark", StorageType.String, "W1");
            Assert.Equal("}W1", RevitHelpers.RevitExtensions2.FormatTemplate(wall, "}{Mark}"));
        }

        [Fact]
        public void UnitNamesAndDisplayScalesFollowTheSupportedUnits()
        {
            Assert.Equal(UnitTypeId.Meters, SpecTypeId.Length.GetDefaultUnit());
            Assert.Equal(UnitTypeId.Meters, "Meters".ToForgeTypeId2());
            Assert.Equal("Meters", UnitTypeId.Meters.GetUnitTypeName());
            Assert.Null("NoSuchUnit".ToForgeTypeId2());
            // A length in feet reads in metres; the sentinels pass through unscaled.
            Assert.Equal(0.6096, 2.0.ConvertToInternal(SpecTypeId.Length), 9);
            Assert.True(double.IsNaN(double.NaN.ConvertToInternal(SpecTypeId.Length)));
            Assert.Equal(double.MaxValue, double.MaxValue.ConvertToInternal(SpecTypeId.Length));
        }
        private static Pipe AddPipe(Document document, XYZ start, XYZ end, Domain domain = Domain.DomainPiping)
        {
            var pipe = Pipe.Create(document, ElementId.InvalidElementId, ElementId.InvalidElementId, ElementId.InvalidElementId, start, end);
            pipe.ConnectorManager.Connectors.Insert(new Connector(pipe.ConnectorManager, start, domain));
            pipe.ConnectorManager.Connectors.Insert(new Connector(pipe.ConnectorManager, end, domain));
            return pipe;
        }

        private static void Join(MEPCurve a, MEPCurve b, XYZ at)
            => a.ConnectorManager.Connectors.First(c => c.Origin.IsAlmostEqualTo(at)).ConnectTo(b.ConnectorManager.Connectors.First(c => c.Origin.IsAlmostEqualTo(at)));

        [Fact]
        public void ConnectionPathLeavesDeadEndBranchesOutAndNeedsASharedDomain()
        {
            var doc = new Document("Host", "host.rvt");
            // a - b, then b branches to c (on to the target f) and to d, a dead end nearer to f.
            var a = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            var b = AddPipe(doc, new XYZ(10, 0, 0), new XYZ(20, 0, 0));
            var c = AddPipe(doc, new XYZ(20, 0, 0), new XYZ(20, -30, 0));
            var d = AddPipe(doc, new XYZ(20, 0, 0), new XYZ(40, -40, 0));
            var f = AddPipe(doc, new XYZ(20, -30, 0), new XYZ(40, -30, 0));
            Join(a, b, new XYZ(10, 0, 0));
            Join(b, c, new XYZ(20, 0, 0));
            Join(b, d, new XYZ(20, 0, 0));
            Join(c, f, new XYZ(20, -30, 0));
            Assert.True(d.GetDistanceTo(f) < c.GetDistanceTo(f));

            Assert.Equal(new[] { a.Id, b.Id, c.Id, f.Id }, a.FindConnectionPath(f));
            Assert.Null(d.FindConnectionPath(new Wall(doc)));
            var duct = AddPipe(doc, new XYZ(0, 5, 0), new XYZ(10, 5, 0), Domain.DomainHvac);
            Assert.Null(a.FindConnectionPath(duct));
        }

        [Fact]
        public void BoxesOverlapInModelCoordinatesWithinTheTolerance()
        {
            var box = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(1, 1, 1) };
            var moved = new BoundingBoxXYZ { Min = new XYZ(0, 0, 0), Max = new XYZ(1, 1, 1), Transform = Transform.CreateTranslation(new XYZ(1.5, 0, 0)) };
            Assert.False(box.BoxesOverlap(moved));
            Assert.True(box.BoxesOverlap(moved, 0.6));
            moved.Transform = Transform.CreateRotation(XYZ.BasisZ, 0.5);
            Assert.False(box.BoxesOverlap(moved, 10));
        }

        [Fact]
        public void ElementsByGuidAreFoundOnlyWhenTheGuidNamesOneElement()
        {
            var doc = new Document("Host", "host.rvt");
            var wall = doc.AddElement(new Wall(doc));
            var other = doc.AddElement(new Wall(doc));
            System.Guid one = System.Guid.NewGuid(), two = System.Guid.NewGuid();
            var source = new Dictionary<System.Guid, List<long>> { [one] = new List<long> { wall.Id.Value }, [two] = new List<long> { wall.Id.Value, other.Id.Value } };
            Assert.Same(wall, source.GetSingleElementByGuid<Wall>(doc, one));
            Assert.Null(source.GetSingleElementByGuid<Wall>(doc, two));
            Assert.Equal(2, source.GetElementsByGuid<Wall>(doc, two).Count);
            Assert.Null(source.GetElementsByGuid<Wall>(doc, System.Guid.NewGuid()));
        }

        /// <summary>A curve onto which no point projects, so the host finds no closest pair.</summary>
        private sealed class UnprojectableCurve : Curve
        {
            public UnprojectableCurve() { MakeBound(0, 1); }
            public override XYZ EvaluateRaw(double parameter) => new XYZ(parameter, 5, 0);
            public override double Length => 1;
            public override Curve CreateTransformed(Transform transform) => this;
            public override Curve CreateReversed() => this;
            public override IntersectionResult Project(XYZ point) => null;
        }

        [Fact]
        public void ClosestPointsOfCurvesAreNullWhenTheHostFindsNoPair()
        {
            var arc = Arc.Create(XYZ.Zero, 1, 0, System.Math.PI, XYZ.BasisX, XYZ.BasisY);
            Assert.Null(arc.GetClosestPointsBetweenCurves(new UnprojectableCurve()));
        }
    }
}
