using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElementModel;
using RevitTagging;
using Xunit;

/// <summary>
/// The review of a view's existing tags (TagExportCommand -> TagWholeDocument -> TagViewElements):
/// the view's tags of the enabled rows' tag categories are collected and each tagged element's key
/// is mapped to its tag, before the document-wide run re-plans them. TagViewElements names WPF types
/// (message boxes, the review window), which Mono cannot load, so the test makes its first steps in
/// its order on a stand-in plan view.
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
}
