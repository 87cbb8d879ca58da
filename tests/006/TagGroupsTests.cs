using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.ElementExport;
using RevitTagging;
using Xunit;

/// <summary>
/// The review window's rearranging of picked tags (PageSelectionWindow, "arrange" and "next"): the
/// dialog handler applies the saved settings to the setting rows, refreshes the review's filter and
/// then builds the aligned tag groups of the picked tags (TagExtensions2.BuildTagGroups). The
/// handler's base and BuildTagGroups name WPF types (message boxes), which Mono cannot load, so the
/// test makes the handler's first two calls in its order on a stand-in plan view.
/// </summary>
[Collection("Licence server")]
public class Part006TagGroupsTests
{
    [Fact]
    public void Before_arranging_the_settings_are_applied_and_the_filter_drops_deleted_tags_and_follows_the_active_view()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.Application = session.UIApplication.Application;
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        var settings = new SettingsModels.SettingsFile();
        Sessions.ModelRegistry.Instance.Primary = settings;
        settings.Catalog.Rows.Add(new SettingsModels.RowSettings { Entries = { new SettingsModels.TagEntry { Placement = new PlacementKind { MyEnum = Fentetor.Data.EnumParameter.TagNestedComponents }, TagText = "No" } } });
        settings.Catalog.Dimensions.Add(new SettingsModels.DimensionSettings { Entries =
        {
            new SettingsModels.TagEntry { Placement = new PlacementKind { TextParameter = Fentetor.Data.TextParameter.MinLength }, TagText = "2" },
            new SettingsModels.TagEntry { Placement = new PlacementKind { MyEnum = Fentetor.Data.EnumParameter.AngleInView }, TagText = "At90Degrees" },
        } });
        settings.Catalog.Leaders.Add(new SettingsModels.AlignmentSettings());
        var furniture = new[] { new XYZ(0, 0, 0), new XYZ(1, 0, 0) }.Select(point => doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
            Location = new LocationPoint(point),
        })).ToList();
        var tags = furniture.Select(element => doc.AddElement(new IndependentTag(doc, view, ((LocationPoint)element.Location).Point, new Reference(element)))).ToList();
        // The review's filter, as the tagging run hands it to the window.
        var criteria = new ElementModel.TagSettings();
        KeyHelpers.ActiveViewAccessor.Initialize(criteria, settings.Catalog.Layout, doc, view);
        var filter = new App.Codes.FilterSet { Criteria = criteria, Appearance = KeyHelpers.ActiveViewAccessor.CollectTags(settings.Catalog.Layout, criteria) };
        using (var t = new Transaction(doc, "delete"))
        {
            t.Start();
            doc.Delete(tags[1].Id);
            t.Commit();
        }
        var other = doc.AddElement(new ViewPlan(doc) { Scale = 50 });
        doc.ActiveView = other;

        TagExtensions5.ApplyTagSettings(settings);
        TagExtensions5.ApplyViewTagFilters(filter);

        Assert.Equal(new[] { tags[0].Id }, filter.Appearance.GetTags().Select(tag => tag.Id));
        Assert.Same(other, criteria.GetContext().GetView());
    }
}
