using System.Collections.Generic;
using System.Linq;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    public class Part001TagPartitionTests
    {
        /// Elements are split into tag groups (PartitionElements through Partition,
        /// PartitionByCategory and ClusterElementsByGroup): elements of a "Height" section whose
        /// settings read "Belowground" are clustered by position within the grouping distance, two
        /// near ones into a batch; a far one and an element of another category stay loose, grouped
        /// by their settings.
        [Fact]
        public void NearElementsOfAClusteredSectionMakeABatchAndTheRestStayLoose()
        {
            var doc = new Document("partition");
            Element At(BuiltInCategory category, double x) => doc.AddElement(new FamilyInstance(doc)
                { Category = Category.GetCategory(doc, category), Location = new LocationPoint(new XYZ(x, 0, 0)) });
            var near1 = At(BuiltInCategory.OST_PipeAccessory, 0);
            var near2 = At(BuiltInCategory.OST_PipeAccessory, 1);
            var far = At(BuiltInCategory.OST_PipeAccessory, 50);
            var other = At(BuiltInCategory.OST_DuctTerminal, 0.5);
            var section = new App.Settings.TypedSettings();
            section.Detail.Category = (long)BuiltInCategory.OST_PipeAccessory;
            section.Payload.Render.Segments.Add(new Reading { Name = "Height" });
            section.Payload.Render.Segments.Add(new Reading { Name = "Belowground" });
            section.Payload.Clustering.Tolerance = 5;
            var options = new App.Settings.ExportOptions { Layout = SharedKindD.Kind2, Sections = new List<App.Settings.SettingsBase> { section } };
            var settings = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext { Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } } }
            };
            var primary = new List<ElementGroup> { new ElementGroup { Elements = new List<Element> { near1, near2, far, other }, Settings = section } };

            var log = primary.PartitionElements(new List<ElementGroup>(), new TagLists(), settings, options);

            Assert.Equal(new[] { near1, near2 }, Assert.Single(log.Tertiaries).Elements);
            Assert.Equal(new[] { other, far }, Assert.Single(log.Primaries).Elements);
            Assert.Empty(log.Secondaries);
        }
    }
}
