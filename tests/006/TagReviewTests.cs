using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElementModel;
using RevitTagging;
using ScheduleModel;
using Xunit;

/// <summary>
/// The review of a view's existing tags (TagExportCommand -> TagWholeDocument -> TagViewElements):
/// the view's tags of the enabled rows' tag categories are collected and each tagged element's key
/// is mapped to its tag, before the document-wide run re-plans them. TagViewElements names WPF types
/// (message boxes, the review window), which Mono cannot load, so the test makes its first steps in
/// its order on a stand-in plan view, then its last step: the review rows of the run's tag models.
/// </summary>
[Collection("Licence server")]
public class Part006TagReviewTests
{
    private static object Call(string name, params object[] args) =>
        typeof(TagExtensions2).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

    [Fact]
    public void Reviewing_a_view_keys_each_tagged_element_of_an_enabled_row_to_its_tag()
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
        Sessions.ModelRegistry.Instance.Primary = new SettingsModels.SettingsFile();
        var row = new LayoutModel.FilterElement();
        row.SetEnabled(true);
        row.SetCategoryId((long)BuiltInCategory.OST_Furniture);
        row.SetTagCategoryId((int)BuiltInCategory.OST_MultiCategoryTags);
        Sessions.ModelRegistry.Instance.Primary.Catalog.Layout.GetFilters().Add(row);
        var furniture = Enumerable.Range(0, 3).Select(i => doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
            Location = new LocationPoint(new XYZ(i * 5, 0, 0)),
        })).ToList();
        IndependentTag AddTag(View owner, params Element[] elements) => doc.AddElement(new IndependentTag(doc, owner, XYZ.Zero, elements.Select(e => new Reference(e)).ToArray())
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_MultiCategoryTags),
        });
        var single = AddTag(view, furniture[0]);
        var multi = AddTag(view, furniture[1], furniture[2]);
        AddTag(doc.AddElement(new ViewPlan(doc)), furniture[0]);

        var tags = (List<Element>)Call("CollectTaggableElements", doc, null);
        var lookup = (Dictionary<ElementKey, ElementId>)Call("BuildTagLookup", tags);

        Assert.Equal(new[] { single.Id, multi.Id }, tags.Select(t => t.Id));
        Assert.Equal(single.Id, lookup[new ElementKey(furniture[0].Id.Value)]);
        Assert.Equal(multi.Id, lookup[new ElementKey(furniture[1].Id.Value)]);
        Assert.Equal(multi.Id, lookup[new ElementKey(furniture[2].Id.Value)]);
        Assert.Equal(3, lookup.Count);
    }

    [Fact]
    public void The_review_rows_carry_each_tag_with_its_element_key_clashes_and_measured_length()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        var furniture = Enumerable.Range(0, 2).Select(i => doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
            Location = new LocationPoint(new XYZ(i, 0, 0)),
        })).ToList();
        // Overlapping heads: each tag clashes with the other.
        var tagType = doc.AddElement(new FamilySymbol(doc) { FamilyName = "Furniture Tag", Name = "Small" });
        var tags = furniture.Select((e, i) => doc.AddElement(new IndependentTag(doc, view, new XYZ(i * 0.5, 3, 0), new Reference(e)) { TypeId = tagType.Id })).ToList();
        // The filter and records as the document run leaves them; the tag models and clashes as TagViewElements makes them.
        var settings = new ClashSettings();
        settings.GetContext().SetView(view);
        var centers = furniture.Select(e => new CenterBase(e, ((LocationPoint)e.Location).Point)).ToList();
        var source = new ElementSource();
        centers.ForEach(center => source.Items.Add(new TagElement(center)));
        var filter = new App.Codes.FilterSet { Criteria = settings, Scope = new ItemContext(settings, new List<ElementSource> { source }) };
        var records = KeyHelpers.ActiveViewAccessor.GetTagRecords(tags.Select(t => t.Id).ToList(), settings, null, null,
            Enumerable.Range(0, 2).ToDictionary(i => tags[i].Id, i => new List<CenterBase> { centers[i] })).Values.ToList();
        var models = records.ToTagModels(filter);
        Call("ArrangeTagGroup", models);

        var rows = models.BuildTagRecords(records, filter, new Dictionary<ElementId, double> { [tags[0].Id] = 0.75 });

        Assert.Equal(tags.Select(t => t.Id), rows.Select(r => r.TagElementId));
        Assert.Equal(furniture.Select(e => new ElementKey(e.Id.Value)), rows.Select(r => r.Hosts.Single()));
        Assert.Equal(new[] { 1, 1 }, rows.Select(r => r.TagClashCount));
        Assert.Equal(new[] { 0.75, 0d }, rows.Select(r => r.Offset));
    }
}
