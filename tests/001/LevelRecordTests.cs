using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Level and room records into host levels and rooms through ElementConverters.ToElementOrReport (.Records ResolveElement -> CreateLevel, CreateDocumentElement).</summary>
    public class Part001LevelRecordTests
    {
        [Fact]
        public void A_level_record_reuses_the_level_of_its_name_else_makes_a_named_level_at_its_elevation()
        {
            var doc = new Document("levels");
            var ground = doc.AddElement(new Level(doc) { Name = "Ground", Elevation = 0 });
            var created = new Dictionary<System.Guid, List<long>>();
            var upper = new App.Configuration.ValuedSetting { Description = "Upper", Amount = 3 };

            var level = Assert.IsType<Level>(upper.ToElementOrReport(doc, null, created));

            Assert.Equal("Upper", level.Name);
            Assert.Equal(ElementConverters.ConvertFromInternal(3.0, SpecTypeId.Length), level.Elevation, 9);
            Assert.Same(level, upper.ToElementOrReport(doc, null, created));
            Assert.Same(ground, new App.Configuration.ValuedSetting { Description = "Ground", Amount = 7 }.ToElementOrReport(doc, null, created));
            Assert.Equal(2, new FilteredElementCollector(doc).OfClass(typeof(Level)).Count());
        }

        [Fact]
        public void A_room_record_becomes_a_named_room_at_its_centre_on_the_level_below()
        {
            var doc = new Document("rooms");
            var ground = doc.AddElement(new Level(doc) { Name = "Ground", Elevation = 0 });
            doc.AddElement(new Level(doc) { Name = "Roof", Elevation = 30 });
            var record = new App.Models4.Document2 { Description = "Office", Metadata = new Geometry.Vector3D { X = 4, Y = 2, Z = 1 } };

            var room = Assert.IsType<Autodesk.Revit.DB.Architecture.Room>(record.ToElementOrReport(doc));

            Assert.Equal("Office", room.Name);
            Assert.Equal(ground.Id, room.LevelId);
            Assert.True(((LocationPoint)room.Location).Point.IsAlmostEqualTo(new XYZ(4, 2, 0).Multiply(ElementConverters.ConvertFromInternal(1.0, SpecTypeId.Length)), 1e-9));
        }
    }
}
