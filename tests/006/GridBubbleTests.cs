using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitTagging;
using Xunit;

/// <summary>
/// The auto-tagging tool's grid bubble command on a stand-in plan view: the grids selected in the
/// active view get the bubbles the tool's settings choose, one end each way. It runs behind the
/// licence check, on the host objects the check binds to the licence context.
/// </summary>
[Collection("Licence server")]
public class Part006GridBubbleTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;
    private readonly ViewPlan view;

    public Part006GridBubbleTests()
    {
        // The start stops at the ribbon icons (hidden URI format) after making the licence context.
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        doc = session.OpenStandInDocument();
        view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
    }

    [Fact]
    public void Selected_grids_show_the_right_and_bottom_bubbles_and_hide_the_left_and_top_ones()
    {
        var horizontal = Grid.Create(doc, Line.CreateBound(new XYZ(10, 0, 0), new XYZ(0, 0, 0)));
        var vertical = Grid.Create(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0)));
        var other = Grid.Create(doc, Line.CreateBound(new XYZ(0, 5, 0), new XYZ(10, 5, 0)));
        other.HideBubbleInView(DatumEnds.End1, view);
        horizontal.HideBubbleInView(DatumEnds.End0, view);
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { horizontal.Id, vertical.Id });

        TagExtensions2.ShowGridBubbles(doc);

        // Default settings: left and top off, right and bottom on. The horizontal grid runs right
        // to left, so its start is the right end.
        Assert.True(horizontal.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(horizontal.IsBubbleVisibleInView(DatumEnds.End1, view));
        Assert.True(vertical.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(vertical.IsBubbleVisibleInView(DatumEnds.End1, view));
        // A grid that is not selected keeps its bubbles.
        Assert.False(other.IsBubbleVisibleInView(DatumEnds.End1, view));
        Assert.True(other.IsBubbleVisibleInView(DatumEnds.End0, view));
    }

    [Fact]
    public void A_multi_segment_grid_takes_the_settings_on_its_end_segments_and_a_drafting_view_is_refused()
    {
        var loop = new CurveLoop();
        loop.Append(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(5, 0, 0)));
        loop.Append(Line.CreateBound(new XYZ(5, 0, 0), new XYZ(10, 2, 0)));
        var multi = (MultiSegmentGrid)doc.GetElement(MultiSegmentGrid.Create(doc, ElementId.InvalidElementId, loop, ElementId.InvalidElementId));
        var ids = new System.Collections.Generic.List<ElementId>(multi.GetGridIds());
        var first = (Grid)doc.GetElement(ids[0]);
        var last = (Grid)doc.GetElement(ids[1]);
        Fentetor.App.AnnotationSettings = new SettingsModels.DisplayFlags { ShowFooters = true, AllowResize = false };
        try
        {
            session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { multi.Id });
            TagExtensions2.ShowGridBubbles(doc);
        }
        finally
        {
            Fentetor.App.AnnotationSettings = new SettingsModels.DisplayFlags();
        }

        // Left end shown, right end hidden, on both end segments.
        Assert.True(first.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(first.IsBubbleVisibleInView(DatumEnds.End1, view));
        Assert.True(last.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(last.IsBubbleVisibleInView(DatumEnds.End1, view));

        var drafting = doc.AddElement(new ViewDrafting(doc));
        doc.ActiveView = drafting;
        TagExtensions2.ShowGridBubbles(doc);
        Assert.True(first.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(first.IsBubbleVisibleInView(DatumEnds.End1, view));
    }
}
