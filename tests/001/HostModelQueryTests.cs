using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    public class Part001HostModelQueryTests
    {
        private static Wall AddWall(Document doc, ElementId typeId, XYZ start, XYZ end)
            => doc.AddElement(new Wall(doc) { TypeId = typeId, Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(start, end)) });

        /// Ids by type name and category, by type id, and the instances of a family type; a
        /// parameter the instance lacks is read from its type.
        [Fact]
        public void InstancesAreFoundByTypeNameCategoryAndTypeId()
        {
            var doc = new Document("ids");
            var walls = Category.GetCategory(doc, BuiltInCategory.OST_Walls);
            var generic = doc.AddElement(new WallType(doc) { Name = "Generic 200", FamilyName = "Basic Wall", Category = walls });
            var brick = doc.AddElement(new WallType(doc) { Name = "Brick 300", FamilyName = "Basic Wall", Category = walls });
            var first = AddWall(doc, generic.Id, XYZ.Zero, new XYZ(10, 0, 0));
            var second = AddWall(doc, brick.Id, XYZ.Zero, new XYZ(0, 10, 0));
            brick.AddParameter("Fire Rating", StorageType.Integer, 90);
            var symbol = doc.AddElement(new FamilySymbol(doc) { Name = "Single", FamilyName = "Door", Category = Category.GetCategory(doc, BuiltInCategory.OST_Doors) });
            var door = doc.AddElement(new FamilyInstance(doc) { Symbol = symbol, TypeId = symbol.Id });

            Assert.Equal(new[] { first.Id }, doc.GetElementIdsByFamilyName("Generic 200", walls.Name).ToArray());
            Assert.Equal(new[] { second.Id }, doc.GetElementIdsByTypeId(brick.Id.Value).ToArray());
            Assert.Equal(new[] { door.Id }, doc.GetElementIdsByElementType(symbol).ToArray());
            Assert.Empty(doc.GetElementIdsByTypeId(brick.Id.Value, new List<ElementId>()));
            Assert.Equal(90, second.FindParameterOrTypeParameter("Fire Rating", true).AsInteger());
            Assert.Null(second.FindParameterOrTypeParameter("Fire Rating", false));
            Assert.Equal(-1, second.GetIntParameter("Fire Rating"));
        }

        /// The nearest element of a category to a point-based element, within the search distance.
        [Fact]
        public void NearestElementOfACategoryIsFoundWithinTheDistance()
        {
            var doc = new Document("nearest");
            var near = AddWall(doc, ElementId.InvalidElementId, new XYZ(-5, 3, 0), new XYZ(5, 3, 0));
            AddWall(doc, ElementId.InvalidElementId, new XYZ(-5, -8, 0), new XYZ(5, -8, 0));
            var door = doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(XYZ.Zero), Category = Category.GetCategory(doc, BuiltInCategory.OST_Doors) });

            Assert.Same(near, doc.FindNearestElement(door, cat: BuiltInCategory.OST_Walls));
            Assert.Null(doc.FindNearestElement(door, 2, BuiltInCategory.OST_Walls));
            Assert.Null(doc.FindNearestElement(door, 0));
            // Without a category the door itself is no candidate.
            Assert.Same(near, doc.FindNearestElement(door));
        }

        /// A floor's reference faces are its top faces; its centroid is that of its solids.
        [Fact]
        public void FloorReferenceFacesAreTopFacesAndTheCentroidIsTheSolids()
        {
            var doc = new Document("faces");
            var floor = doc.AddElement(new Floor(doc));
            var outline = new List<Curve> { Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4, 0, 0)), Line.CreateBound(new XYZ(4, 0, 0), new XYZ(4, 2, 0)), Line.CreateBound(new XYZ(4, 2, 0), new XYZ(0, 2, 0)), Line.CreateBound(new XYZ(0, 2, 0), new XYZ(0, 0, 0)) };
            floor.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 1) });

            var face = (PlanarFace)floor.GetHostReferenceFaces(null).Single();
            Assert.True(face.FaceNormal.IsAlmostEqualTo(XYZ.BasisZ));
            Assert.True(floor.GetElementCentroid(new Autodesk.Revit.DB.Options()).IsAlmostEqualTo(new XYZ(2, 1, 0.5)));
        }
    
        /// An element of a loaded link by its linked id or unique id; an unknown link gives null.
        [Fact]
        public void LinkedElementsAreFoundThroughTheirLinkInstance()
        {
            var host = new Document("Host", "host.rvt");
            var linked = new Document("Linked", "linked.rvt");
            var column = linked.AddElement(new Element(linked));
            var link = host.AddElement(new RevitLinkInstance(host, linked, Transform.Identity));

            Assert.Same(column, host.GetLinkedElement(new LinkElementId(link.Id, column.Id)));
            Assert.Same(link, host.GetLinkedElement(new LinkElementId(link.Id)));
            Assert.Same(column, host.GetElementFromLink(column.UniqueId, link.UniqueId));
            Assert.Null(host.GetElementFromLink(column.UniqueId, "no-such-link"));
        }

        /// With no spaces given, an element of a linked model is looked up among the spaces of
        /// its own model, through the link's transform.
        [Fact]
        public void AnElementOfALinkIsFoundInASpaceOfItsOwnModel()
        {
            var app = new Autodesk.Revit.ApplicationServices.Application();
            var host = new Document("Host", "host.rvt") { Application = app };
            var linked = new Document("Linked", "linked.rvt") { Application = app, IsLinked = true };
            host.AddElement(new RevitLinkInstance(host, linked, Transform.CreateTranslation(new XYZ(100, 0, 0))));
            new Autodesk.Revit.UI.UIApplication(app).OpenDocument(host);
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0) };
            var space = linked.AddElement(new Autodesk.Revit.DB.Mechanical.Space(linked));
            space.Boundary.Add(Enumerable.Range(0, 4).Select(i => new BoundarySegment(Line.CreateBound(corners[i], corners[(i + 1) % 4]))).ToList<BoundarySegment>());
            var duct = linked.AddElement(new Element(linked) { Location = new LocationPoint(new XYZ(5, 5, 1)) });

            Assert.Same(space, duct.FindContainingSpace(null));
        }
    }
}
