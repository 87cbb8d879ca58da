using System.Collections.Generic;
using App.Contracts3;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>ElementConverters.ConvertProjectInfo (ElementConverters.Spatial) reads the site into an App.Models4.Measurement2 record.</summary>
    public class Part001ProjectInfoConversionTests
    {
        [Fact]
        public void Project_information_becomes_a_measurement_with_the_site_elevation_and_latitude_longitude_box_and_is_cached_by_id()
        {
            var document = new Document();
            document.SiteLocation = new SiteLocation { Elevation = 12, Latitude = 0.9, Longitude = 0.1, TimeZone = 1, PlaceName = "Harbour" };
            var info = document.AddElement(new ProjectInfo(document) { Name = "Depot" });
            var cache = new Dictionary<string, List<IEntity>>();

            var measurement = info.ConvertProjectInfo(null, cache);

            Assert.Equal(ElementConverters.ConvertToInternal(12, SpecTypeId.Length), measurement.Weight, 9);
            // Latitude goes to Left and longitude to Top; the other edges stay empty.
            Assert.Equal(ElementConverters.ConvertToInternal(0.9, SpecTypeId.Angle), measurement.Position.Left, 9);
            Assert.Equal(ElementConverters.ConvertToInternal(0.1, SpecTypeId.Angle), measurement.Position.Top, 9);
            Assert.Equal(0, measurement.Position.Right);
            Assert.Same(measurement, info.ConvertProjectInfo(null, cache));
        }
    }
}
