using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitTagging;
using Xunit;

/// <summary>
/// The auto-tagging tool's run over the active view on a stand-in plan view: the elements of the
/// settings' enabled rows that the view shows get a tag each, in one undo step, and elements that
/// have a tag already are left out. It runs behind the licence check, on the host objects the check
/// binds. The commands (TagActiveView, ...) and PlaceTags name WPF types (message boxes, the result
/// window), which Mono cannot load, so the test starts the run where PlaceTags hands the active view
/// to it (TagViews, private). After the last view the run opens the review window (WPF) when it placed
/// tags there: the active view and selection runs here queue a next view whose elements have their
/// tags already, so that they end without it.
/// </summary>
[Collection("Licence server")]
public class Part006TagViewsTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;
    private readonly ViewPlan view;

    public Part006TagViewsTests()
    {
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        doc = session.OpenStandInDocument();
        view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.Application = session.UIApplication.Application;
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
    }

    private FamilyInstance AddFurniture(XYZ point) => doc.AddElement(new FamilyInstance(doc)
    {
        Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
        Location = new LocationPoint(point),
    });

    private static readonly MethodInfo tagViews = typeof(TagExtensions2).GetMethod("TagViews", BindingFlags.NonPublic | BindingFlags.Static);

    private FamilySymbol AddTagType()
    {
        var tagType = doc.AddElement(new FamilySymbol(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_MultiCategoryTags) });
        doc.SetDefaultFamilyTypeId(new ElementId(BuiltInCategory.OST_MultiCategoryTags), tagType.Id);
        Sessions.ModelRegistry.Instance.Primary = new SettingsModels.SettingsFile();
        var row = new LayoutModel.FilterElement();
        row.SetName("Furniture");
        row.SetEnabled(true);
        row.SetCategoryId((long)BuiltInCategory.OST_Furniture);
        row.SetTagCategoryId((int)BuiltInCategory.OST_MultiCategoryTags);
        Sessions.ModelRegistry.Instance.Primary.Catalog.Layout.GetFilters().Add(row);
        return tagType;
    }

    private ViewPlan NextViewTagging(params Element[] tagged)
    {
        var next = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        foreach (var element in tagged) doc.AddElement(new IndependentTag(doc, next, XYZ.Zero, new Reference(element)));
        return next;
    }

    private List<IndependentTag> TagsIn(View owner) => new FilteredElementCollector(doc, owner.Id).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().ToList();

    [Fact]
    public void Tagging_the_active_view_tags_each_untagged_element_of_an_enabled_row()
    {
        var tagType = AddTagType();
        var first = AddFurniture(new XYZ(0, 0, 0));
        var second = AddFurniture(new XYZ(0, 5, 0));
        var tagged = AddFurniture(new XYZ(8, 0, 0));
        var existing = doc.AddElement(new IndependentTag(doc, view, new XYZ(8, 1, 0), new Reference(tagged)));

        // As PlaceTags calls it, with a next view queued that has nothing left to tag: after a
        // last view with new tags the run opens the review window (PageSelectionWindow, WPF),
        // which Mono cannot load.
        var next = NextViewTagging(first, second, tagged);
        tagViews.Invoke(null, new object[] { doc, new List<View> { view, next }, Sessions.ModelRegistry.Instance.Primary.Catalog, null, 2, true, false });

        var tags = TagsIn(view).Where(t => t.Id != existing.Id).ToList();
        Assert.Equal(new[] { first.Id, second.Id }, tags.Select(t => t.GetTaggedLocalElement().Id).OrderBy(id => id.Value));
        Assert.All(tags, t => Assert.Equal(tagType.Id, t.GetTypeId()));
        Assert.Contains(tags, t => t.TagHeadPosition.IsAlmostEqualTo(new XYZ(0, 5, 0)));
    }

    [Fact]
    public void Tagging_a_selection_tags_only_the_selected_elements()
    {
        AddTagType();
        var picked = AddFurniture(new XYZ(0, 0, 0));
        AddFurniture(new XYZ(0, 5, 0));

        // As TagPickedElements -> PlaceTags(document, elements, [view], 2) calls it, with a next view
        // queued that has nothing left to tag, so that the run ends without the review window (WPF,
        // which Mono cannot load).
        var next = NextViewTagging(picked);
        tagViews.Invoke(null, new object[] { doc, new List<View> { view, next }, Sessions.ModelRegistry.Instance.Primary.Catalog, new List<Element> { picked }, 2, true, false });

        Assert.Equal(new[] { picked.Id }, TagsIn(view).Select(t => t.GetTaggedLocalElement().Id));
    }

    [Fact]
    public void Tagging_a_sheet_tags_its_placed_view_and_returns_to_the_sheet()
    {
        AddTagType();
        var furniture = AddFurniture(new XYZ(2, 3, 0));
        var sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
        Viewport.Create(doc, sheet.Id, view.Id, XYZ.Zero);
        doc.ActiveView = sheet;

        // What TagSheetViews keeps for the run, and TagRemainingViews -> PlaceTags(document, null, views, 4, true, true).
        TagExtensions2.ActiveSheet = sheet;
        TagExtensions2.TaggedElementIds = KeyHelpers.ActiveViewAccessor.GetPlacedViews(sheet).Select(v => v.Id).ToList();
        tagViews.Invoke(null, new object[] { doc, new List<View> { view }, Sessions.ModelRegistry.Instance.Primary.Catalog, null, 4, true, true });

        Assert.Equal(new[] { furniture.Id }, TagsIn(view).Select(t => t.GetTaggedLocalElement().Id));
        Assert.Same(sheet, doc.ActiveView);
        Assert.Null(TagExtensions2.ActiveSheet);
        Assert.Empty(TagExtensions2.TaggedElementIds);
    }

    [Fact]
    public void Tagging_a_sheet_tags_each_of_its_placed_views_and_returns_to_the_sheet()
    {
        AddTagType();
        var furniture = AddFurniture(new XYZ(2, 3, 0));
        var second = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        var sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
        Viewport.Create(doc, sheet.Id, view.Id, XYZ.Zero);
        Viewport.Create(doc, sheet.Id, second.Id, new XYZ(1, 0, 0));
        doc.ActiveView = sheet;

        // What TagSheetViews keeps for the run, and TagRemainingViews -> PlaceTags(document, null, views, 4, true, true).
        TagExtensions2.ActiveSheet = sheet;
        TagExtensions2.TaggedElementIds = KeyHelpers.ActiveViewAccessor.GetPlacedViews(sheet).Select(v => v.Id).ToList();
        tagViews.Invoke(null, new object[] { doc, new List<View> { view, second }, Sessions.ModelRegistry.Instance.Primary.Catalog, null, 4, true, true });

        Assert.Equal(new[] { furniture.Id }, TagsIn(view).Select(t => t.GetTaggedLocalElement().Id));
        Assert.Equal(new[] { furniture.Id }, TagsIn(second).Select(t => t.GetTaggedLocalElement().Id));
        Assert.Same(sheet, doc.ActiveView);
        Assert.Null(TagExtensions2.ActiveSheet);
        Assert.Empty(TagExtensions2.TaggedElementIds);
    }
}
