using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElementModel;
using KeyHelpers;
using RevitTagging;
using ScheduleModel;
using Xunit;

/// <summary>
/// The auto-tagging tool's tag placement on a stand-in plan view: each element of a run gets a tag
/// of its setting row's tag category at its point, and tags whose boxes overlap are moved along
/// their row, with a leader back to their element. It runs behind the licence check, on the host
/// objects the check binds.
/// </summary>
[Collection("Licence server")]
public class Part006TaggingTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;
    private readonly ViewPlan view;

    public Part006TaggingTests()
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

    [Fact]
    public void Each_element_gets_a_tag_at_its_point_and_overlapping_tags_move_along_their_row()
    {
        var tagType = doc.AddElement(new FamilySymbol(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_MultiCategoryTags) });
        doc.SetDefaultFamilyTypeId(new ElementId(BuiltInCategory.OST_MultiCategoryTags), tagType.Id);
        var near = AddFurniture(new XYZ(0, 0, 0));
        var close = AddFurniture(new XYZ(0.3, 0, 0));
        var apart = AddFurniture(new XYZ(0, 5, 0));
        var settings = new ClashSettings();
        settings.GetContext().SetView(view);
        var row = new LayoutModel.FilterElement();
        row.GetScope().SetEnabled(true);
        row.GetScope().SetCategoryId((long)BuiltInCategory.OST_Furniture);
        row.GetScope().SetTagCategoryId((int)BuiltInCategory.OST_MultiCategoryTags);
        var placement = new TagPlacement();
        placement.GetFilters().Add(row);
        var group = new TagGroup();
        group.SetElements(new[] { near, close, apart }
            .Select(e => new TagElement(new CenterBase(e, ((LocationPoint)e.Location).Point))).ToList());

        List<TagElement> placed = TagHelpers.PlaceTags(group, settings, placement, new SettingsModels.LayoutRules());

        Assert.Equal(3, placed.Count);
        var tags = placed.Select(p => (IndependentTag)doc.GetElement(p.GetLinks().Single().TargetId)).ToList();
        Assert.Equal(new[] { near.Id, close.Id, apart.Id }, tags.Select(t => t.GetTaggedLocalElement().Id));
        Assert.All(tags, t => Assert.Equal(tagType.Id, t.GetTypeId()));
        // The first tag and the one far away stay at their element; the second clashed and moved right.
        Assert.True(tags[0].TagHeadPosition.IsAlmostEqualTo(XYZ.Zero));
        Assert.True(tags[2].TagHeadPosition.IsAlmostEqualTo(new XYZ(0, 5, 0)));
        Assert.True(tags[1].TagHeadPosition.X >= tags[0].TagHeadPosition.X + tags[0].HeadWidth - 1e-9);
        Assert.True(tags[1].HasLeader);
        Assert.False(tags[0].HasLeader);
        Assert.Equal(tags[1].Id, placed[1].GetLinks().Single().Target.GetElementId());
    }
}


/// <summary>
/// The tag review's rearranging on a stand-in plan view: the selected review rows' tags that overlap
/// are moved apart along their row in one undo step, and the rows' clash counts are read again.
/// </summary>
[Collection("Licence server")]
public class Part006TagRearrangeTests
{
    [Fact]
    public void Overlapping_tags_of_the_selected_rows_are_moved_apart_and_their_clash_counts_cleared()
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
        var points = new[] { new XYZ(0, 0, 0), new XYZ(0.4, 0, 0), new XYZ(0, 5, 0) };
        var elements = points.Select(p => doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
            Location = new LocationPoint(p),
        })).ToList();
        List<IndependentTag> tags;
        using (var t = new Transaction(doc, "tags"))
        {
            t.Start();
            tags = elements.Select(e => IndependentTag.Create(doc, ElementId.InvalidElementId, view.Id, new Reference(e), false, TagOrientation.Horizontal, ((LocationPoint)e.Location).Point)).ToList();
            t.Commit();
        }
        var filter = new App.Codes.FilterSet();
        ActiveViewAccessor.Initialize(filter.Criteria, new SettingsModels.LayoutRules(), doc, view);
        var records = ActiveViewAccessor.CreateTagRecords(tags.Select(t => t.Id).ToList(), filter.Criteria, null);
        var styles = elements.Select(e => new TagElement(new CenterBase(e, ((LocationPoint)e.Location).Point))).ToList();
        var entries = tags.Select((t, i) => new App.ElementExport.TagViewEntry { TagElementId = t.Id, LeaderSettings = records[t.Id], IsSelected = true }).ToList();

        TagExtensions2.ApplyTagUpdates(entries, styles, filter, false);

        Assert.True(tags[0].TagHeadPosition.IsAlmostEqualTo(XYZ.Zero));
        Assert.True(tags[2].TagHeadPosition.IsAlmostEqualTo(new XYZ(0, 5, 0)));
        Assert.True(tags[1].TagHeadPosition.X >= tags[0].HeadWidth - 1e-9);
        Assert.True(tags[1].HasLeader);
        Assert.All(entries, e => Assert.Equal(0, e.TagClashCount));
        Assert.Same(styles[1], entries[1].TagStyle);
        Assert.True(entries[1].LeaderSettings.GetHeadPosition().IsAlmostEqualTo(tags[1].TagHeadPosition));
    }
}
