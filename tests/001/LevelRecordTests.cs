using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A level record into a host level through ElementConverters.ToElementOrReport (.10 ResolveElement -> CreateLevel).</summary>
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
            Assert.Equal(ElementConverters.ToInternalUnits(3.0, SpecTypeId.Length), level.Elevation, 9);
            Assert.Same(level, upper.ToElementOrReport(doc, null, created));
            Assert.Same(ground, new App.Configuration.ValuedSetting { Description = "Ground", Amount = 7 }.ToElementOrReport(doc, null, created));
            Assert.Equal(2, new FilteredElementCollector(doc).OfClass(typeof(Level)).Count());
        }
    }
}
