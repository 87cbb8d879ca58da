using System.Collections.Generic;
using App.RebarGeometry;
using App.Settings;
using Autodesk.Revit.DB;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    public class Part001TagSourceTests
    {
        /// Tag sources are the view's elements of the enabled primary-category sections, grouped by
        /// the rule each matches (GatherTagSources, GetMatchedRule): for an element classified Kind0
        /// a geometry rule whose only tag type is disabled is skipped however high it scores; an
        /// element beyond the view's faces is dropped.
        [Fact]
        public void ElementsGoToTheirRuleAndAGeometryRuleWithoutEnabledTagTypeIsSkipped()
        {
            var doc = new Document("floors");
            var phase = doc.AddElement(new Phase(doc) { Name = "New" });
            var view = doc.AddElement(new ViewPlan(doc));
            view.AddParameter("Phase", StorageType.ElementId, phase.Id, (BuiltInParameter)(-1012102));
            Element At(double x) => doc.AddElement(new Floor(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_Floors),
                BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x, 0, 0), Max = new XYZ(x + 1, 1, 1) } });
            var inside = At(0);
            At(500);
            ProjectSettings Detail(int score) => new ProjectSettings { IsEnabled = true, MaxAgeTicks = (long)BuiltInCategory.OST_Floors, MaxRetries = score };
            var plain = new ElementSettings { Detail = Detail(1) };
            var geometry = new GeometrySettings { Detail = Detail(9) };
            var reading = new Diagram.Model.Reading { IsEnabled = false };
            reading.Collection.Add(new Model.Groups.RecordEntry(size: 42));
            geometry.Payload.Render.Segments.Add(reading);
            var box = new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -100 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 100 } };
            var settings = new ElementCategoryInfo { Document = doc, Profile = new ViewExportContext { ActiveView = view, Faces = new List<Geometry.BoundingBox> { box } } };
            settings.Profile.ElementLinks[-1] = new List<long>();
            settings.RowsById[(long)BuiltInCategory.OST_Floors] = new List<SettingsBase> { plain, geometry };

            var groups = settings.GatherTagSources(new TagLists(), null, new App.Settings.ExportOptions { Sections = { plain, geometry } });

            var group = Assert.Single(groups);
            Assert.Same(plain, group.Settings);
            Assert.Equal(new[] { inside }, group.Elements);
        }
    }
}
