using System;
using App.Extensions;
using Autodesk.Revit.UI;
using LicenseServer;
using LicManager.Data.Enums;
using RevitTagging;
using Xunit;

/// <summary>
/// Part 006's licence gate, which every align-tags command passes first, on the licence context
/// its application keeps (Fentetor.App.cFe), against the refusing licence-server stand-in.
/// </summary>
[Collection("Licence server")]
public class Part006LicenseGateTests : IDisposable
{
    readonly RefusingLicenseServer server = new RefusingLicenseServer();
    readonly Host.HostSession session = new Host.HostSession();
    readonly Licensing.LicensedCommandBase context;

    public Part006LicenseGateTests()
    {
        ServerAddress.BaseAddress = server.BaseAddress;
        // The start sets the licence context; its ribbon buttons stop at their icons (hidden URI format).
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        context = Fentetor.App.cFe;
        session.OpenStandInDocument();
    }

    public void Dispose()
    {
        ServerAddress.BaseAddress = null;
        server.Dispose();
    }

    [Fact]
    public void The_gate_checks_the_licence_again_the_server_refuses_and_the_command_stops()
    {
        context.Status = LicenseStatus.NoInternet;

        var result = TagExtensions2.RunLicensedCommand(context, new ExternalCommandData(session.UIApplication));

        Assert.Equal(Result.Failed, result);
        Assert.Equal(LicenseStatus.LicenseKeyNotFound, context.GetLicenseStatus());
        Assert.Contains("POST /ipn/lic_firstRun_check_json.php", server.Requests);
    }

    [Fact]
    public void Another_host_version_stops_the_command_before_any_licence_request()
    {
        context.Status = LicenseStatus.NoInternet;
        context.RevitVersion = "2023";

        Assert.Equal(Result.Failed, TagExtensions2.RunLicensedCommand(context, new ExternalCommandData(session.UIApplication)));
        Assert.Empty(server.Requests);
    }
}
