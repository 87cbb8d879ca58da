using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using RevitTagging;
using Xunit;

/// <summary>
/// The empty-text tag search on a stand-in document: the tags of the given views whose text is
/// empty are found; tags with text, tags of other views and tags of unloaded links are not.
/// </summary>
[Collection("Licence server")]
public class Part006EmptyTagTests
{
    [Fact]
    public void Tags_with_empty_text_in_the_given_views_are_found()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        var other = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.UiApplication = session.UIApplication;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        var wall = doc.AddElement(new Wall(doc));
        var unloaded = doc.AddElement(new RevitLinkInstance(doc, null, null));
        var empty = doc.AddElement(new IndependentTag(doc, view, new XYZ(0, 0, 0), new Reference(wall)));
        doc.AddElement(new IndependentTag(doc, view, new XYZ(5, 0, 0), new Reference(wall)) { TagText = "W1" });
        doc.AddElement(new IndependentTag(doc, other, new XYZ(0, 0, 0), new Reference(wall)));
        doc.AddElement(new IndependentTag(doc, view, new XYZ(9, 0, 0), new Reference(unloaded) { LinkedElementId = new ElementId(7L) }));
        var room = doc.AddElement(new RoomTag(doc, view, new XYZ(0, 5, 0), new LinkElementId(wall.Id))
            { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_RoomTags) });

        // ShowTagReview's search step (the review window it then opens is WPF).
        var found = (List<ElementId>)typeof(TagExtensions2).GetMethod("CollectOutdatedTags", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { doc, new List<ElementId> { view.Id } });

        Assert.Equal(new[] { empty.Id, room.Id }, found);
        Assert.Equal(1, Fentetor.App.GateChecks.Done);
    }
}
