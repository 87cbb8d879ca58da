using System.Collections.Generic;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    public class Part001TagSectionCollectionTests
    {
        /// The view's elements of the enabled sections' categories are gathered (CollectSchedulableElements
        /// through GetFilteredCollector and WherePasses): a fixture of an enabled section is kept, a
        /// railing gives its hand rail in its place, an element of a disabled section is left out.
        [Fact]
        public void EnabledSectionsAreCollectedAndARailingGivesItsHandRail()
        {
            var doc = new Document("sections");
            var view = doc.AddElement(new ViewPlan(doc));
            T Add<T>(T element, BuiltInCategory category) where T : Element
            {
                element.Category = Category.GetCategory(doc, category);
                element.BoundingBox = new BoundingBoxXYZ { Min = XYZ.Zero, Max = new XYZ(1, 1, 1) };
                return doc.AddElement(element);
            }
            var fixture = Add(new Element(doc), BuiltInCategory.OST_PlumbingFixtures);
            var lamp = Add(new Element(doc), BuiltInCategory.OST_LightingFixtures);
            var handRail = Add(new Element(doc), BuiltInCategory.OST_StairsRailing);
            var railing = Add(new Railing(doc), BuiltInCategory.OST_StairsRailing);
            railing.HandRailIds.Add(handRail.Id);
            App.Settings.SettingsBase Section(BuiltInCategory category, bool enabled) =>
                new App.Settings.DefaultSettings { Detail = new App.Settings.ProjectSettings { IsEnabled = enabled, CategoryId = (long)category } };
            var settings = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext { ActiveView = view, ElementLinks = new Dictionary<long, List<long>> { [-1] = new List<long> { fixture.Id.Value, lamp.Id.Value, railing.Id.Value } } }
            };
            var options = new App.Settings.ExportOptions { Filters = new List<ExportOptions>() };
            options.Sections.AddRange(new[] { Section(BuiltInCategory.OST_PlumbingFixtures, true), Section(BuiltInCategory.OST_StairsRailing, true), Section(BuiltInCategory.OST_LightingFixtures, false) });

            var found = doc.CollectSchedulableElements(new List<Element>(), new List<BuiltInCategory>(), settings, new Dictionary<string, List<ElementId>>(), options);

            Assert.Equal(new[] { fixture, handRail }, found);
        }
    }
}
