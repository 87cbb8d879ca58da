using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Codes;
using App.ElementExport;
using RevitTagging;
using ScheduleModel;
using Xunit;

/// <summary>
/// The review's leader directions on a stand-in plan view: for the selected rows of the review list,
/// BuildTagAssignments reads each tag's head and leader as it stands (in a transaction it rolls
/// back) and builds a copy of its tag model whose leader is aimed in the asked direction about the
/// element's point; ApplyTagUpdates then moves the tags there in one undo step. The dialog handler
/// (TagDialogHandler, WPF) runs both with the review's filter and the direction of the review's
/// reverse button; the test calls them the same way.
/// </summary>
[Collection("Licence server")]
public class Part006ReviewLeaderDirectionTests
{
    [Fact]
    public void Reverse_direction_aims_the_leader_the_other_way_and_leaves_the_tag_as_it_was()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        Sessions.ModelRegistry.Instance.Primary = new SettingsModels.SettingsFile();
        var element = doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_Furniture),
            Location = new LocationPoint(XYZ.Zero),
        });
        var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(6, 0, 0), new Reference(element)) { HasLeader = true });

        // The review's filter and row as the tagging run leaves them (ShowTagResults).
        var settings = new ElementModel.ClashSettings();
        settings.GetContext().SetView(view);
        var item = new TagElement(new CenterBase(element, XYZ.Zero));
        var filter = new FilterSet
        {
            Criteria = settings,
            Scope = new ItemContext(settings, new List<ElementSource> { new ElementSource { Items = { item } } }),
        };
        var entries = new List<TagViewEntry> { new TagViewEntry { TagElementId = tag.Id, TagStyle = item } };

        // As the handler's reverse button calls it.
        var direction = ((ExportTransformContext)filter.Criteria.GetContext()).GetReverseDirection();
        var result = entries.BuildTagAssignments(filter, direction);

        var copy = Assert.Single(result);
        Assert.NotSame(item, copy);
        var head = copy.GetSession().GetHeadPoint();
        var oldHead = item.GetSession().GetHeadPoint();
        Assert.True(oldHead.GetX() > 1 && head.GetX() < -1);
        Assert.Equal(-oldHead.GetX(), head.GetX(), 6);
        Assert.Equal(0, head.GetY(), 6);
        // The leader runs from the head towards the element and ends between them.
        var end = copy.GetSession().GetLeaderEnd();
        Assert.True(end.GetX() < 0 && end.GetX() > head.GetX());
        Assert.Equal(end.GetX() - head.GetX(), copy.GetSession().GetLeaderLength(), 6);
        // The preview let go of the attached leader only inside the rolled-back transaction.
        Assert.Equal(LeaderEndCondition.Attached, tag.LeaderEndCondition);
        Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(6, 0, 0)));

        // The handler then applies the copies to the selected rows: the tag moves to the planned head.
        TagExtensions2.ApplyTagUpdates(entries, result, filter, true);
        Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(-6, 0, 0)));
        Assert.Same(copy, entries[0].TagStyle);
    }
}
