using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitTagging;
using Sessions;
using SettingsModels;
using Xunit;

/// <summary>
/// The settings a dialog request runs on (TagDialogHandler -> GetCachedConfig): the primary settings
/// when they ask for defaults; a document counts as configured when its cached settings ask for
/// defaults, else its settings stored in the model are read, which needs the hidden schema id and
/// stops here. Opening the session itself (StartTagSession) ends
/// in the settings editor or the start dialog, which are WPF.
/// </summary>
[Collection("Licence server")]
public class Part006SettingsSessionTests
{
    [Fact]
    public void The_primary_settings_serve_requests_and_cached_defaults_configure_a_document()
    {
        var session = new Host.HostSession();
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        var doc = session.OpenStandInDocument();
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
        ModelRegistry.Instance.Lookup.Clear();

        var primary = new SettingsFile { UseDefaults = true };
        ModelRegistry.Instance.Primary = primary;
        Assert.Same(primary, TagExtensions3.GetCachedConfig(doc));

        ModelRegistry.Instance.Lookup[TagExtensions3.GetDocumentTitle(doc)] = primary;
        Assert.True(TagExtensions3.HasConfiguration(doc));
        // Cached settings that do not ask for defaults send it to the model storage: its schema id
        // is a hidden string of a set form, so that lookup stops here.
        ModelRegistry.Instance.Lookup[TagExtensions3.GetDocumentTitle(doc)] = new SettingsFile { UseDefaults = false };
        Assert.Throws<System.TypeInitializationException>(() => TagExtensions3.HasConfiguration(doc));
        ModelRegistry.Instance.Lookup.Clear();
        ModelRegistry.Instance.Primary = null;
    }
}
