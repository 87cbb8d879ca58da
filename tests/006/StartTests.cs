using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using Xunit;

/// <summary>The host starts part 006's application from the plug-in's manifest.</summary>
public class Part006StartTests
{
    [Fact]
    public void The_manifest_names_the_part_application_and_the_host_starts_it()
    {
        string folder = Directory.GetCurrentDirectory();
        while (!File.Exists(Path.Combine(folder, "App.addin"))) folder = Path.GetDirectoryName(folder);
        var entry = Host.Program.ReadManifest(Path.Combine(folder, "App.addin")).Single(e => e.FullClassName == "Fentetor.App");
        entry.AssemblyPath = typeof(Fentetor.App).Assembly.Location;
        Assert.Equal(Result.Succeeded, new Host.HostSession().Start(entry));
        Assert.NotNull(Fentetor.App.Instance);
    }
}
