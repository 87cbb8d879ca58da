using System.Collections.Generic;
using System.Linq;
using Annotations2;
using Autodesk.Revit.DB;
using Exporter;
using System.Reflection;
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

    [Fact]
    public void TheTaggingCommandsCarryTheStartsCommandAttributes()
    {
        MethodInfo tagView = typeof(TaggingOrchestrator).GetMethod(nameof(TaggingOrchestrator.TagActiveMepView));
        MethodInfo structure = typeof(TaggingOrchestrator).GetMethod(nameof(TaggingOrchestrator.TagActiveStructuralView));

        Assert.NotNull(tagView.GetCustomAttribute<Annotations5.MarkerAttribute>());
        Assert.Equal("Annotation", tagView.GetCustomAttribute<Annotations5.LabelAttribute>().Title);
        Assert.Equal("TagActiveView.png", tagView.GetCustomAttribute<Annotations5.LabelAttribute2>().Label);
        Assert.Equal(new[] { Model.Options.Layer.FloorPlan, Model.Options.Layer.Section }, tagView.GetCustomAttribute<Annotations5.DisciplineAttribute>().Disciplines);
        Assert.Equal(new[] { Model.Options.Layer.ModelView }, structure.GetCustomAttribute<Annotations5.DisciplineAttribute>().Disciplines);
        // The settings commands are no ribbon commands of their own: they carry no marker.
        Assert.Null(typeof(TaggingOrchestrator).GetMethod(nameof(TaggingOrchestrator.IsMepTaggingAvailable)).GetCustomAttribute<Annotations5.MarkerAttribute>());
    }

    [Fact]
    public void TheSummaryGivesEachNodeOfATaggedElementItsFirstReason()
    {
        var duct = Duct(0, 0, 10, 0);
        var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(5, 1, 0), new Reference(duct)));
        var item = new Model.RangedItem { Owner = new ElementOwners.OwnerInfo { Keys = { new ElementKey(duct.Id, -1) } } };
        var record = new Model.Sample { Parent = item };
        var crowded = new Model.Node { Owner = record };
        crowded.Transform.Height = 1;
        crowded.Transform.Speed = 1;
        var placed = new Model.Node { Owner = new Model.Sample { Parent = item } };
        var report = new TaggingReports.ViewTagReport { ViewName = view.Name, ViewId = view.Id.IntegerValue, Nodes = { crowded, placed } };

        var rows = new List<TaggingReports.ViewTagReport> { report }.BuildSummaryRows(new List<List<Element>> { new List<Element> { tag } });

        // The crowded node gets the reason of its first positive counter. The placed one gets the
        // default note, which is listed because the hidden table's default text is not empty here.
        Assert.Equal(new[] { "CachedString2165", "TextEntry10" }, rows.Select(r => r.Reason));
        Assert.All(rows, r => Assert.Equal(tag.Id, r.TagId));
        Assert.All(rows, r => Assert.Equal(duct.Id, r.ElementId));
        Assert.All(rows, r => Assert.Equal("Level 1", r.ViewName));
    }
}
