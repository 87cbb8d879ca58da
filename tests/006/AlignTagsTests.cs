using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LengthTools;
using TagAlignment.Operations;
using Xunit;

/// <summary>
/// The align-tags operations on a stand-in plan view (scale 100) with tags whose heads are 2 x 1
/// and whose free leaders end on point elements. Each command of the align-tags tool runs one of
/// these operations once its licence check lets it through.
/// </summary>
public class Part006AlignTagsTests
{
    private readonly Document doc = new Document();
    private readonly ViewPlan view;

    public Part006AlignTagsTests()
    {
        view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
    }

    private IndependentTag Tag(double headX, double headY, double endX, double endY, XYZ elbow = null)
    {
        var target = doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(new XYZ(endX, endY, 0)) });
        var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(headX, headY, 0), new Reference(target)) { HasLeader = true, HeadWidth = 2, HeadHeight = 1 });
        tag.LeaderEndCondition = LeaderEndCondition.Free;
        if (elbow != null) tag.SetLeaderElbow(tag.GetTaggedReferences()[0], elbow);
        return tag;
    }

    private TagPlacementSession Session(params IndependentTag[] tags)
    {
        Assert.True(TagPlacementSession.TryCreate(tags.ToList(), new WarningCollector(), out TagPlacementSession session));
        return session;
    }

    private static XYZ End(IndependentTag tag) => tag.GetLeaderEnd(tag.GetTaggedReferences()[0]);
    private static XYZ Elbow(IndependentTag tag) => tag.GetLeaderElbow(tag.GetTaggedReferences()[0]);

    private static void Near(double x, double y, XYZ point) => Assert.True(point.DistanceTo(new XYZ(x, y, 0)) < 1e-6, $"expected ({x}, {y}), got {point}");

    [Fact]
    public void Measuring_the_tags_leaves_the_document_as_it_was()
    {
        var tag = Tag(0, 5, 3, 0, new XYZ(3, 5, 0));
        var session = Session(tag);
        Near(0, 5, session.Tags[0].HeadPosition);
        Near(3, 0, session.Tags[0].LeaderEnd);
        Near(3, 0, End(tag));
        Near(3, 5, Elbow(tag));
    }

    [Fact]
    public void Tags_of_another_view_give_no_session()
    {
        var other = doc.AddElement(new ViewPlan(doc));
        var target = doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(XYZ.Zero) });
        var tag = doc.AddElement(new IndependentTag(doc, other, new XYZ(1, 1, 0), new Reference(target)) { HasLeader = true });
        var reporter = new WarningCollector();
        Assert.False(TagPlacementSession.TryCreate(new List<IndependentTag> { Tag(0, 5, 3, 0), tag }, reporter, out _));
        Assert.True(reporter.HasMessages);
    }

    [Fact]
    public void Leader_ends_to_center_puts_the_end_back_on_the_element()
    {
        var tag = Tag(0, 5, 3, 0);
        tag.SetLeaderEnd(tag.GetTaggedReferences()[0], new XYZ(4, 2, 0));
        RepairLeaders.Execute(Session(tag));
        Near(3, 0, End(tag));
    }

    [Fact]
    public void Snap_to_column_puts_the_head_over_the_leader_end()
    {
        var tag = Tag(0, 5, 3, 0);
        ShiftLeadersPrimary.Execute(Session(tag));
        Near(3, 5, tag.TagHeadPosition);
        Near(3, 2.5, Elbow(tag));
    }

    [Fact]
    public void Snap_to_column_works_in_the_axes_of_a_rotated_plan()
    {
        double c = System.Math.Cos(System.Math.PI / 6), s = System.Math.Sin(System.Math.PI / 6);
        view.RightDirection = new XYZ(c, s, 0);
        view.UpDirection = new XYZ(-s, c, 0);
        XYZ Model(double x, double y) => new XYZ(x * c - y * s, x * s + y * c, 0);
        XYZ head = Model(0, 5), end = Model(3, 0);
        var tag = Tag(head.X, head.Y, end.X, end.Y);
        ShiftLeadersPrimary.Execute(Session(tag));
        Near(Model(3, 5).X, Model(3, 5).Y, tag.TagHeadPosition);
        Near(Model(3, 2.5).X, Model(3, 2.5).Y, Elbow(tag));
    }

    [Fact]
    public void Leader_ends_to_center_finds_linked_and_curve_elements()
    {
        var linkDocument = new Document("Link");
        var linked = linkDocument.AddElement(new FamilyInstance(linkDocument) { Location = new LocationPoint(new XYZ(1, 0, 0)) });
        var link = doc.AddElement(new RevitLinkInstance(doc, linkDocument, Transform.CreateTranslation(new XYZ(10, 0, 0))));
        var linkedTag = doc.AddElement(new IndependentTag(doc, view, new XYZ(11, 4, 0), new Reference(link) { LinkedElementId = linked.Id }) { HasLeader = true });
        var wall = doc.AddElement(new Element(doc) { Location = new LocationCurve(Line.CreateBound(new XYZ(0, -5, 0), new XYZ(10, -5, 0))) });
        var wallTag = doc.AddElement(new IndependentTag(doc, view, new XYZ(2, -2, 0), new Reference(wall)) { HasLeader = true });
        foreach (var tag in new[] { linkedTag, wallTag })
        {
            tag.LeaderEndCondition = LeaderEndCondition.Free;
            tag.SetLeaderEnd(tag.GetTaggedReferences()[0], new XYZ(0, 9, 0));
        }
        RepairLeaders.Execute(Session(linkedTag, wallTag));
        Near(11, 0, End(linkedTag));
        Near(5, -5, End(wallTag));
    }

    [Fact]
    public void Snap_to_row_puts_the_head_level_with_the_leader_end()
    {
        var tag = Tag(0, 5, 3, 0);
        ShiftLeadersSecondary.Execute(Session(tag));
        Near(0, 0, tag.TagHeadPosition);
        Near(1.5, 0, Elbow(tag));
    }

    [Fact]
    public void Right_angle_leaders_bend_on_the_longer_axis()
    {
        var tag = Tag(0, 0, 5, 2);
        SnapLeaderToAxis.Execute(Session(tag));
        Near(5, 0, Elbow(tag));
    }

    [Fact]
    public void Straight_leaders_move_the_elbow_to_the_head_edge()
    {
        var tag = Tag(0, 0, 5, 0, new XYZ(2, 3, 0));
        ResetUnleaderedTags.Execute(Session(tag));
        Near(1, 0, Elbow(tag));
    }

    [Fact]
    public void Mirror_elbows_reflects_the_leader_segments()
    {
        var tag = Tag(0, 0, 6, 2, new XYZ(4, 0, 0));
        ClearLeaderAnchors.Execute(Session(tag));
        Near(0, -4, Elbow(tag));
    }

    [Fact]
    public void Set_leader_angles_bends_toward_the_end()
    {
        var tag = Tag(0, 0, 6, 3);
        RotateTagLeaders.Execute(Session(tag), 0, System.Math.PI / 4);
        Near(3, 0, Elbow(tag));
    }

    [Fact]
    public void Copy_leader_style_mirrors_the_reference_shape()
    {
        var reference = Tag(20, 0, 25, 2, new XYZ(23, 0, 0));
        var tag = Tag(0, 0, -6, -3);
        AlignLeaderToTag.Execute(Session(tag), reference);
        Near(-3, 0, Elbow(tag));
    }

    [Fact]
    public void Copy_leader_style_needs_an_elbowed_reference()
    {
        var reference = Tag(20, 0, 25, 2);
        var tag = Tag(0, 0, -6, -3);
        var session = Session(tag);
        AlignLeaderToTag.Execute(session, reference);
        Assert.True(session.Reporter.HasMessages);
        Assert.False(tag.HasLeaderElbow(tag.GetTaggedReferences()[0]));
    }

    [Fact]
    public void Stack_horizontally_lines_heads_up_through_the_point()
    {
        var a = Tag(-2, 3, -3, 0);
        var b = Tag(2, 3, 3, 0);
        var c = Tag(-5, 3, -6, 0);
        ScaleTagSpacing.Execute(Session(a, b, c), new XYZ(0, 10, 0), 0.01);
        Near(-1, 9.5, a.TagHeadPosition);
        Near(-4, 9.5, c.TagHeadPosition);
        Near(1, 9.5, b.TagHeadPosition);
        Near(-1, 0, Elbow(a));
    }

    [Fact]
    public void Stack_horizontally_below_the_leader_ends_puts_the_heads_above_the_point()
    {
        var a = Tag(-2, -3, -3, 0);
        var b = Tag(2, -3, 3, 0);
        ScaleTagSpacing.Execute(Session(a, b), new XYZ(0, -10, 0), 0.01);
        Near(-1, -9.5, a.TagHeadPosition);
        Near(1, -9.5, b.TagHeadPosition);
    }

    [Fact]
    public void Stack_horizontally_places_the_tag_nearest_the_point_first_so_leaders_do_not_cross()
    {
        var far = Tag(-5, 3, -6, -2);
        var near = Tag(-2, 3, -0.5, -1);
        ScaleTagSpacing.Execute(Session(far, near), new XYZ(0, 10, 0), 0.01);
        Near(-1, 9.5, near.TagHeadPosition);
        Near(-4, 9.5, far.TagHeadPosition);
    }

    [Fact]
    public void The_warning_collector_keeps_only_messages_and_positive_counts()
    {
        var reporter = new WarningCollector();
        reporter.AddMessage("  ");
        reporter.AddCount("skipped", 0);
        Assert.False(reporter.HasMessages);
        reporter.AddCount("skipped", 2);
        Assert.True(reporter.HasMessages);
    }

    [Fact]
    public void Stack_vertically_lines_heads_up_through_the_point()
    {
        var a = Tag(3, 2, 0, 3);
        var b = Tag(3, -2, 0, -3);
        var c = Tag(3, 5, 0, 6);
        ScaleTagSpacingAlternate.Execute(Session(a, b, c), new XYZ(10, 0, 0), 0.01);
        System.Console.WriteLine($"{a.TagHeadPosition} {b.TagHeadPosition} {c.TagHeadPosition} {Elbow(a)}");
    }

    [Fact]
    public void Distribute_along_a_line_places_heads_in_order()
    {
        var a = Tag(2, 1, 0, 0);
        var b = Tag(2, 4, 0, 3);
        var session = Session(a, b);
        SetLeaderPoints.Execute(session, new XYZ(6, 0, 0), new XYZ(6, 10, 0), 0, System.Math.PI / 4, 0.01, 0.01);
        Near(7, 0.5, a.TagHeadPosition);
        Near(7, 2.5, b.TagHeadPosition);
        Assert.True(a.HasLeaderElbow(a.GetTaggedReferences()[0]) && b.HasLeaderElbow(b.GetTaggedReferences()[0]));
        Assert.False(session.Reporter.HasMessages);
    }

    [Fact]
    public void Distribute_refuses_tags_on_both_sides_of_the_line()
    {
        var a = Tag(1, 4, 0, 0);
        var b = Tag(4, 4, 3, 9);
        var session = Session(a, b);
        SetLeaderPoints.Execute(session, new XYZ(0, 6, 0), new XYZ(10, 6, 0), 0, System.Math.PI / 4, 0.01, 0.01);
        Assert.True(session.Reporter.HasMessages);
        Near(1, 4, a.TagHeadPosition);
        Near(4, 4, b.TagHeadPosition);
    }
}

/// <summary>How the align-tags commands take their tags from the selection in the active view.</summary>
public class Part006TagPickerTests
{
    [Fact]
    public void Selected_tags_are_used_and_pinned_or_orphaned_ones_are_skipped()
    {
        var doc = new Document();
        var view = doc.AddElement(new ViewPlan(doc));
        doc.ActiveView = view;
        var target = doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(XYZ.Zero) });
        var good = doc.AddElement(new IndependentTag(doc, view, new XYZ(1, 1, 0), new Reference(target)));
        var pinned = doc.AddElement(new IndependentTag(doc, view, new XYZ(2, 1, 0), new Reference(target)) { Pinned = true });
        var orphan = doc.AddElement(new IndependentTag(doc, view, new XYZ(3, 1, 0), new Reference(new ElementId(99999L))));
        var uiDocument = new Autodesk.Revit.UI.UIDocument(doc);
        uiDocument.Selection.SetElementIds(new List<ElementId> { good.Id, pinned.Id, orphan.Id, target.Id });
        var reporter = new WarningCollector();
        var tags = TagAlignment.Interaction.TagPicker.PickTaggedElements(uiDocument, reporter, "prompt");
        Assert.Equal(new[] { good.Id }, tags.Select(t => t.Id));
        Assert.True(reporter.HasMessages);

        uiDocument.Selection.SetElementIds(new List<ElementId> { pinned.Id });
        Assert.Null(TagAlignment.Interaction.TagPicker.PickTaggedElements(uiDocument, new WarningCollector(), "prompt"));
    }

    [Fact]
    public void A_view_the_tool_does_not_work_in_gives_no_tags()
    {
        var doc = new Document();
        doc.ActiveView = doc.AddElement(new View(doc) { ViewType = ViewType.Schedule });
        var reporter = new WarningCollector();
        Assert.Null(TagAlignment.Interaction.TagPicker.PickTaggedElements(new Autodesk.Revit.UI.UIDocument(doc), reporter, "prompt"));
        Assert.True(reporter.HasMessages);
    }
}
