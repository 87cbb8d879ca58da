using System.Collections.Generic;
using System.Linq;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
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

        /// A note group's elements are filtered before they are grouped into runs (FilterElements
        /// through FilterElementsByLinkScope, FilterElementsByEntry, CollectMepCurveIds and
        /// ElementIdFilter): an element without a tag entry in its block is dropped; a pipe of a
        /// system shown in the view comes back only through the system's path, where an excluded
        /// key or an element already in an error group is left out; a pipe without a system stays
        /// unless it runs along the view direction (a riser in a plan).
        [Fact]
        public void NoteGroupElementsAreFilteredByBlockSystemPathAndViewDirection()
        {
            var doc = new Document("Host", "host.rvt");
            var view = doc.AddElement(new ViewPlan(doc));
            var system = doc.AddElement(new PipingSystem(doc) { BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(30, 1, 1) } });
            Pipe Run(XYZ start, XYZ end, MEPSystem of) => doc.AddElement(new Pipe(doc)
                { Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(start, end)), MEPSystem = of });
            var tagged = Run(XYZ.Zero, new XYZ(10, 0, 0), system);
            var excluded = Run(new XYZ(10, 0, 0), new XYZ(20, 0, 0), system);
            var inError = Run(new XYZ(20, 0, 0), new XYZ(30, 0, 0), system);
            var loose = Run(new XYZ(0, 5, 0), new XYZ(10, 5, 0), null);
            var riser = Run(new XYZ(0, 8, 0), new XYZ(0, 8, 10), null);
            var fixture = doc.AddElement(new FamilyInstance(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures), Location = new LocationPoint(new XYZ(5, 2, 0)) });
            var untagged = doc.AddElement(new FamilyInstance(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_PlumbingFixtures), Location = new LocationPoint(new XYZ(6, 2, 0)) });
            var elements = new List<Element> { tagged, excluded, inError, loose, riser, fixture, untagged };
            var settings = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext
                {
                    ActiveView = view,
                    Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } },
                    ElementLinks = new Dictionary<long, List<long>> { [-1] = elements.Select(e => e.Id.Value).ToList() }
                },
                ParameterPaths = new Dictionary<string, List<List<ElementId>>> { ["host.rvt"] = new List<List<ElementId>> { new List<ElementId> { tagged.Id, excluded.Id, inError.Id } } }
            };
            var blocks = elements.ToDictionary(e => e.ToIdPair(settings), e => new Block2 { Items = e == untagged ? new List<RangeSettings>() : new List<RangeSettings> { new RangeSettings() } });
            var keys = new List<ElementKey2> { excluded.ToIdPair(settings) };

            var kept = elements.FilterElements(settings, new List<Element> { inError }, keys, new App.Settings.GeometrySettings(), blocks);

            Assert.Equal(new Element[] { fixture, tagged, loose }, kept);
        }

        /// Elements seen end-on are kept one per panel (GroupElementsInPanels): two vertical runs
        /// at the same place on a plan view make one panel, of which only the lower (first along
        /// the run direction turned to the view plane's normal) is kept; a run elsewhere keeps
        /// its own panel.
        [Fact]
        public void StackedRunsOnAPlanKeepOnlyTheFirstAlongTheirDirection()
        {
            var doc = new Document("panels");
            Element Run(double x, double z) => doc.AddElement(new Element(doc)
                { Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(new XYZ(x, 0, z + 1), new XYZ(x, 0, z))) });
            var upper = Run(0, 10);
            var lower = Run(0, 0);
            var apart = Run(5, 0);
            var section = new App.Settings.TypedSettings();
            var settings = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext { Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } } }
            };

            var panels = new List<ElementGroup> { new ElementGroup { Elements = new List<Element> { upper, lower, apart }, Settings = section } }.GroupElementsInPanels(settings);

            Assert.Equal(new[] { lower, apart }, panels.Select(panel => Assert.Single(panel.Elements)));
            Assert.All(panels, panel => Assert.Same(section, panel.Settings));
        }

        /// The view's elements already tagged are left out of the collection unless the options
        /// mark them for retagging (CollectLinkedElements): of three pipes two carry a tag, one of
        /// them is to be tagged again; the untagged and the retagged one are gathered under their
        /// rule.
        [Fact]
        public void TaggedElementsAreLeftOutUnlessMarkedForRetagging()
        {
            var doc = new Document("retag");
            var view = doc.AddElement(new ViewPlan(doc));
            Element Pipe(double x) => doc.AddElement(new Element(doc)
            {
                Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves),
                Location = new LocationCurve(Line.CreateBound(new XYZ(x, 0, 0), new XYZ(x, 10, 0))),
                BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x, 0, 0), Max = new XYZ(x + 1, 10, 1) }
            });
            var tagged = Pipe(0);
            var retagged = Pipe(5);
            var untagged = Pipe(10);
            var rule = new App.Settings.ElementSettings { Detail = new App.Settings.ProjectSettings { IsEnabled = true, MaxAgeTicks = (long)BuiltInCategory.OST_PipeCurves } };
            var settings = new ElementCategoryInfo
            {
                Document = doc,
                Profile = new ViewExportContext
                {
                    ActiveView = view, Header = new Geometry.Vector3 { X = 1 }, Footer = new Geometry.Vector3 { Y = 1 }, Border = new Geometry.Vector3 { Z = 1 },
                    Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } }
                }
            };
            settings.Profile.ElementLinks[-1] = new List<long>();
            settings.Profile.Rows = new List<Geometry.BoundingBox> { new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -100 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 100 } } };
            settings.RowsById[(long)BuiltInCategory.OST_PipeCurves] = new List<App.Settings.SettingsBase> { rule };
            ElementKey2 Key(Element element) => new ElementKey2(-1, element.Id.Value);
            settings.ExistingTags[Key(tagged)] = new List<ElementId>();
            settings.ExistingTags[Key(retagged)] = new List<ElementId>();
            var options = new App.Settings.ExportOptions { Sections = { rule }, RetagKeys = { Key(retagged) } };

            var found = settings.CollectLinkedElements(new TagLists(), new List<ElementKey2> { Key(tagged), Key(retagged), Key(untagged) }, options);

            var group = Assert.Single(found.First);
            Assert.Same(rule, group.Settings);
            Assert.Equal(new[] { retagged, untagged }, group.Elements);
            Assert.Empty(found.Second);
        }
    }
}
