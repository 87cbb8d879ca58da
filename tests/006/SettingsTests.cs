using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CategoryEditor;
using RevitTagging;
using SettingsModels;
using Xunit;

/// <summary>
/// The auto-tagging tool's settings as its option windows edit them: the column dimension options
/// go into the options window's view model (offset in millimetres, dimension type picked from the
/// document's types by name) and come back as the dialog handler turns them into the options again.
/// </summary>
[Collection("Licence server")]
public class Part006SettingsTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;

    public Part006SettingsTests()
    {
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        doc = session.OpenStandInDocument();
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
    }

    [Fact]
    public void Column_dimension_options_round_trip_through_the_options_window_and_lose_a_type_the_document_lacks()
    {
        var type = doc.AddElement(new DimensionType(doc) { FamilyName = "Linear Dimension Style", Name = "Grid dimension" });
        // The window lists each type under its family and type name (a hidden format here).
        string listed = TagExtensions3.GetTypeName(type);
        var options = new DimensionOptions { Spacing = 1.0, Prefix = listed, ShowPrimary = true, ShowSecondary = false, IsHidden = true };

        SettingsViewModel window = options.ToDimensionModel();

        Assert.Equal(304.8, window.OffsetFromHost, 6);
        Assert.Equal(listed, window.SelectedDimensionType.Name);
        Assert.True(window.AnnotateTop);
        Assert.True(window.AnnotateBottom);
        Assert.False(window.AnnotateLeft);

        window.OffsetFromHost = 609.6;
        DimensionOptions back = window.ToDimensionSettings();
        Assert.Equal(2.0, back.Spacing, 6);
        Assert.Equal(listed, back.Prefix);
        Assert.True(back.ShowPrimary);
        Assert.True(back.IsHidden);

        // A type the document does not have is not selected, so the options come back without one.
        SettingsViewModel other = new DimensionOptions { Prefix = "Missing" }.ToDimensionModel();
        Assert.Null(other.SelectedDimensionType);
        Assert.Null(other.ToDimensionSettings().Prefix);
    }

    [Fact]
    public void Settings_file_load_stops_at_the_hidden_cipher_key()
    {
        // What the settings editor's Load button reads: the file is decrypted with the hidden key
        // and salt (string-table placeholders here, not base64), so the load stops there.
        string path = System.IO.Path.GetTempFileName();
        try
        {
            System.IO.File.WriteAllBytes(path, new byte[32]);
            Assert.Throws<System.FormatException>(() => SettingsFile.LoadFromFile(path));
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }
}
