using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Exporter;
using Xunit;

/// <summary>The MEP tagging run on a stand-in plan view: the commands' settings, the per-view layout,
/// the placement and the tags it leaves in the view.</summary>
public class Part007TaggingTests
{
    private readonly Document doc = new Document();
    private readonly ViewPlan view;
    private readonly FamilySymbol tagType;

    public Part007TaggingTests()
    {
        view = doc.AddElement(new ViewPlan(doc) { Name = "Level 1", Scale = 100 });
        doc.ActiveView = view;
        tagType = doc.AddElement(new FamilySymbol(doc) { Name = "Duct Tag" });
    }

    private Element Duct(double x0, double y0, double x1, double y1) => doc.AddElement(new Element(doc)
    {
        Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves),
        Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0))),
    });

    private ExportRequest Settings(int tagTypeId)
    {
        var settings = new ExportRequest { ShowSummary = false };
        settings.Filters.Add(new ExportFilter { Value = { IsEnabled = true, CategoryId = (int)BuiltInCategory.OST_DuctCurves, TagTypeId = tagTypeId } });
        return settings;
    }

    [Fact]
    public void TaggingAViewPlacesOneTagPerDuctClearOfTheDucts()
    {
        var ducts = new[] { Duct(0, 0, 10, 0), Duct(0, 20, 10, 20) };

        TaggingOrchestrator.TagViews(doc, new List<View> { view }, Settings(tagType.Id.IntegerValue), null);

        var tags = new FilteredElementCollector(doc, view.Id).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().ToList();
        Assert.Equal(2, tags.Count);
        Assert.Equal(ducts.Select(d => d.Id), tags.Select(t => t.GetTaggedLocalElement().Id).OrderBy(i => i.IntegerValue));
        Assert.All(tags, t => Assert.Equal(tagType.Id, t.GetTypeId()));
        Assert.All(tags, t => Assert.True(t.TagHeadPosition.Y > 0.0 && t.TagHeadPosition.Y != 20.0));
    }
}
