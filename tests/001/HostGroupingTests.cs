using System.Collections.Generic;
using System.Linq;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    public class Part001HostGroupingTests
    {
        /// Elements are grouped by the room of the view's phase that holds them (PartitionElements
        /// through GroupByHost, the rooms read by BuildRoomPlacements, FindContainingSpace): two
        /// elements in one room make a group, an element in no room stays single.
        [Fact]
        public void ElementsInOneRoomMakeAGroupAndAnElementOutsideStaysSingle()
        {
            var doc = new Document("rooms");
            var phase = doc.AddElement(new Phase(doc) { Name = "New" });
            var level = doc.AddElement(new Level(doc));
            var view = doc.AddElement(new ViewPlan(doc) { GenLevel = level });
            view.AddParameter("Phase", StorageType.ElementId, phase.Id, (BuiltInParameter)(-1012102));
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0) };
            var room = doc.AddElement(new Room(doc) { LevelId = level.Id, Location = new LocationPoint(new XYZ(5, 5, 0)), Category = Category.GetCategory(doc, BuiltInCategory.OST_Rooms),
                BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(10, 10, 10) } });
            room.AddParameter("Phase", StorageType.ElementId, phase.Id, (BuiltInParameter)(-1012113));
            room.Boundary.Add(Enumerable.Range(0, 4).Select(i => new BoundarySegment(Line.CreateBound(corners[i], corners[(i + 1) % 4]))).ToList<BoundarySegment>());
            Element At(double x, double y) => doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(new XYZ(x, y, 0)) });
            var elements = new List<Element> { At(2, 2), At(8, 7), At(20, 20) };
            var settings = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext
                {
                    ActiveView = view,
                    Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } },
                    Faces = new List<Geometry.BoundingBox> { new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -100 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 100 } } }
                }
            };

            var parts = elements.PartitionElements(settings, new App.Settings.ExportOptions { Layout = Diagram.Model.SharedKindD.Kind0 });

            Assert.Equal(new[] { elements[0], elements[1] }, Assert.Single(parts.First));
            Assert.Equal(new[] { elements[2] }, parts.Second.Distinct());
            Assert.Single(parts.Second);
        }
    }
}
