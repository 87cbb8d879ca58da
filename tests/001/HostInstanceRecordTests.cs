using System.Collections.Generic;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A family instance as a model record (ElementConverters GetOrCreateFamilyInstanceModel, Autodesk.Revit.DB.MEP.cs) on a stand-in document.</summary>
    public class Part001HostInstanceRecordTests
    {
        [Fact]
        public void A_curve_based_instance_becomes_a_record_of_its_axis_and_type_that_is_built_once_per_map()
        {
            var document = new Document("instances");
            var family = document.AddElement(new Family(document) { Name = "Column" });
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "300x300", Family = family, Category = Category.GetCategory(document, BuiltInCategory.OST_StructuralFraming) });
            var instance = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category, Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))) });
            var map = new Dictionary<string, List<App.Contracts3.IEntity>>();

            var record = instance.GetOrCreateFamilyInstanceModel(modelMap: map);

            var axis = Assert.IsType<Geometry.LineSegment>(record.Header);
            Assert.Equal(3.048, GeometryLength(axis), 6); // 10 ft in metres
            Assert.IsType<Loading.PriceQuote>(record.Footer); // the type model of the instance (GetOrCreateInstanceModel)
            Assert.Same(record, instance.GetOrCreateFamilyInstanceModel(modelMap: map));
        }

        private static double GeometryLength(Geometry.LineSegment line) => App.Geometry.GeometryExtensions3.LengthDynamic(line);
    }
}
