using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

/// <summary>
/// The auto-tagging tool's string-keyed host event (TagCommands.TagExportCommand): raised with a
/// command key, the host runs it and it dispatches on the key. No code of the part creates or
/// raises it; the test does, as a window would. The keys are hidden strings, here their
/// placeholders (the accessor's name). The grid bubble key runs before the stored settings are read;
/// the other keys read them first (GetCachedConfig), which without settings opens the settings
/// session (WPF), and their runs (tagging, review) name WPF, so they are followed through the code.
/// </summary>
[Collection("Licence server")]
public class Part006TagExportCommandTests
{
    [Fact]
    public void The_grid_bubble_key_shows_the_selected_grids_bubbles_without_reading_the_settings()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        Sessions.ModelRegistry.Instance.Primary = null;
        var grid = Grid.Create(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0)));
        grid.HideBubbleInView(DatumEnds.End0, view);
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { grid.Id });

        new TagCommands.TagExportCommand().Raise("LazyString87");
        session.UIApplication.RaiseIdling();

        // Default settings: the bottom bubble on, the top one off.
        Assert.True(grid.IsBubbleVisibleInView(DatumEnds.End0, view));
        Assert.False(grid.IsBubbleVisibleInView(DatumEnds.End1, view));
        Assert.Null(Sessions.ModelRegistry.Instance.Primary);
    }
}
