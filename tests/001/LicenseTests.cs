using System;
using System.Collections.Generic;
using App.Extensions;
using LicenseServer;
using LicManager.Data.Enums;
using Microsoft.Win32;
using x75fdad59d86ce68a;
using Xunit;

/// <summary>
/// The licence checks of part 001 against the licence-server stand-in, which refuses every request:
/// the setting points the licence, update and connectivity addresses at it. Each check comes out
/// refused.
/// </summary>
[Collection("Licence server")]
public class Part001LicenseTests : IDisposable
{
    readonly RefusingLicenseServer server = new RefusingLicenseServer();
    readonly string keyPath = @"Software\AppLicenceTests\" + Guid.NewGuid().ToString("N");
    readonly LicenseContext context;

    public Part001LicenseTests()
    {
        ServerAddress.BaseAddress = server.BaseAddress;
        context = new LicenseContext { ProductName = "Tools", ProductFamily = "Suite", RevitVersion = "2024", RegistryKeys = new List<string> { keyPath } };
    }

    public void Dispose()
    {
        ServerAddress.BaseAddress = null;
        server.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(keyPath, false);
    }

    [Fact]
    public void A_first_run_without_a_stored_key_is_granted_no_trial()
    {
        var result = context.CheckLicense();

        Assert.Equal(LicenseStatus.LicenseKeyNotFound, result.Status);
        Assert.Contains("POST /ipn/lic_firstRun_check_json.php", server.Requests);
        Assert.False(context.IsEnabledInRegistry());
    }

    [Fact]
    public void A_stored_key_is_checked_and_refused_and_no_seat_is_borrowed()
    {
        context.SaveLicenseKey("KEY-OF-THE-TEST");

        var result = context.CheckLicense();

        Assert.Equal(LicenseStatus.LicenseKeyNotFound, result.Status);
        Assert.Contains("POST /ipn/lic_check_json.php", server.Requests);
        Assert.DoesNotContain("POST /ipn/lic_borrow_b64_json.php", server.Requests);
        Assert.False(context.IsEnabledInRegistry());
    }

    [Fact]
    public void Returning_a_seat_leaves_the_licence_not_valid_and_the_seat_flag_off()
    {
        context.SaveLicenseKey("KEY-OF-THE-TEST");
        context.SetRegistryFlag(true);
        context.Status = LicenseStatus.ValidLicense;

        Assert.True(context.ReturnLicense(false));

        Assert.Equal(LicenseStatus.Unknown, context.Status);
        Assert.False(context.IsEnabledInRegistry());
        Assert.Contains("POST /ipn/lic_return_json.php", server.Requests);
    }

    [Fact]
    public void The_update_check_finds_no_newer_version()
    {
        Assert.Null(context.CheckForUpdate(new Version(1, 0)));
        Assert.Contains("POST /ipn/check_updates.php", server.Requests);
    }

    [Fact]
    public void Without_the_setting_no_connectivity_address_answers_and_the_check_stops_offline()
    {
        ServerAddress.BaseAddress = null;

        Assert.Equal(LicenseStatus.NoInternet, context.CheckLicense().Status);
        Assert.Empty(server.Requests);
    }
}
