using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.ElementExport;
using App.Model;
using RevitTagging;
using Xunit;

/// <summary>
/// The review windows' select and show steps on a stand-in document: the rows the user picks in the
/// empty-tag list are selected, or shown and selected, in the host, as the window's handler asks.
/// </summary>
[Collection("Licence server")]
public class Part006ReviewSelectionTests
{
    [Fact]
    public void Picked_rows_are_selected_and_shown_and_rows_whose_element_is_gone_are_left_out()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        doc.ActiveView = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.UiApplication = session.UIApplication;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        var first = doc.AddElement(new Wall(doc));
        var second = doc.AddElement(new Wall(doc));
        var gone = doc.AddElement(new Wall(doc));
        var rows = new List<FamilyViewInfo>
        {
            new FamilyViewInfo { ElementKey = first.Id, IsSelected = true },
            new FamilyViewInfo { ElementKey = second.Id },
            new FamilyViewInfo { ElementKey = gone.Id, IsSelected = true },
        };
        var selection = session.UIApplication.ActiveUIDocument.Selection;

        TagExtensions2.SelectElements(rows.Take(2).Cast<ISourceElement>().ToList());
        Assert.Equal(new[] { first.Id, second.Id }, selection.GetElementIds());

        using (var t = new Transaction(doc, "delete"))
        {
            t.Start();
            doc.Delete(gone.Id);
            t.Commit();
        }
        TagExtensions2.ShowElements(rows.Where(row => row.IsSelected).Cast<ISourceElement>().ToList());
        Assert.Equal(new[] { first.Id }, selection.GetElementIds());
    }
}
