using System;
using System.IO;
using System.Linq;
using App.Extensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LicenseServer;
using LicManager.Data.Enums;
using Xunit;

/// <summary>
/// The host starts part 006's application from the plug-in's manifest; an align-tags command run
/// from its ribbon button checks the licence first, and the refusing licence-server stand-in stops
/// it before it touches a tag.
/// </summary>
[Collection("Licence server")]
public class Part006StartTests : IDisposable
{
    readonly RefusingLicenseServer server = new RefusingLicenseServer();
    readonly Host.HostSession session = new Host.HostSession();

    public Part006StartTests() => ServerAddress.BaseAddress = server.BaseAddress;

    public void Dispose()
    {
        ServerAddress.BaseAddress = null;
        server.Dispose();
    }

    [Fact]
    public void The_host_starts_the_part_and_a_command_from_its_button_stops_at_the_licence_check()
    {
        string folder = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(folder, "App.addin"))) folder = Path.GetDirectoryName(folder);
        var entry = Host.Program.ReadManifest(Path.Combine(folder, "App.addin")).Single(e => e.FullClassName == "Fentetor.App");
        entry.AssemblyPath = typeof(Fentetor.App).Assembly.Location;
        // The start makes the panel; its buttons stop at their icons, whose URI format is hidden.
        Record.Exception(() => session.Start(entry));
        Assert.NotNull(Fentetor.App.Instance);
        var panel = session.ControlledApplication.GetRibbonPanels().Single(p => p.Name == Fentetor.App.AlignPanelName);
        // The button the ribbon builder makes for the command, without its icons.
        var command = typeof(Fentetor.AlignTags.Commands.SnapTagsToColumn);
        panel.AddItem(new PushButtonData(command.Name, command.Name, entry.AssemblyPath, command.FullName));

        var doc = session.OpenStandInDocument();
        var view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        var target = doc.AddElement(new FamilyInstance(doc) { Location = new LocationPoint(new XYZ(3, 0, 0)) });
        var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(0, 5, 0), new Reference(target)) { HasLeader = true, HeadWidth = 2, HeadHeight = 1 });
        tag.LeaderEndCondition = LeaderEndCondition.Free;
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { tag.Id });
        // The last check found no connection, so the gate asks the licence server again.
        Fentetor.App.cFe.Status = LicenseStatus.NoInternet;

        session.Click(command.Name);

        Assert.Equal(LicenseStatus.LicenseKeyNotFound, Fentetor.App.cFe.GetLicenseStatus());
        Assert.Contains("POST /ipn/lic_firstRun_check_json.php", server.Requests);
        Assert.DoesNotContain(server.Requests, request => request.EndsWith("app_error_alert.php"));
        Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(0, 5, 0)));
    }
}
