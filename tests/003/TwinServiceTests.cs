using System.Collections.Generic;
using System.Linq;
using App.Queries;
using DataBuilders;
using ObjectDiffing;
using Autodesk.Revit.UI;
using Xunit;

namespace Tests.Part003
{
    /// <summary>Part 003's host requests, view export, search pop-up, plug-in menus, path masks and plug-in registry, run through the twins parts 001 and 005 build.</summary>
    public class Part003TwinServiceTests
    {
        private class Request : Model.Segments.ExternalEventRequest<string>
        {
            public readonly List<string> Runs = new List<string>();
            public override void Execute(UIApplication app, string args) => Runs.Add(args);
        }

        // FailureLogger.OnFailuresProcessing cannot run here: the method shows a WPF
        // message box, and Mono cannot compile a method that names PresentationFramework.

        /// <summary>Requests raised before the host's idle run once on the API thread, with the last arguments.</summary>
        [Fact]
        public void ExternalEventRequestRunsOnIdleWithTheLastArguments()
        {
            var request = new Request();
            var ui = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            request.Raise("first");
            request.Raise("second");
            ui.RaiseIdling();
            ui.RaiseIdling();
            Assert.Equal(new[] { "second" }, request.Runs);
        }

        /// <summary>The view-filtered 2-D export walks only the chosen view (the base context walks the active one) and maps its elements to the document.</summary>
        [Fact]
        public void SingleViewExportRecordsTheElementsOfTheChosenView()
        {
            var doc = new Autodesk.Revit.DB.Document("Plans", "plans.rvt");
            var active = doc.AddElement(new Autodesk.Revit.DB.ViewPlan(doc));
            var chosen = doc.AddElement(new Autodesk.Revit.DB.ViewPlan(doc));
            doc.ActiveView = active;
            var model = doc.AddElement(new Autodesk.Revit.DB.Element(doc));
            var note = doc.AddElement(new Autodesk.Revit.DB.Element(doc) { OwnerViewId = chosen.Id });
            var other = doc.AddElement(new Autodesk.Revit.DB.Element(doc) { OwnerViewId = active.Id });
            var context = new App.RebarGeometry.SingleViewExport(doc, null, chosen);
            new Autodesk.Revit.DB.CustomExporter(doc, context) { IncludeGeometricObjects = false }.Export(new List<Autodesk.Revit.DB.ElementId> { active.Id, chosen.Id });
            var ids = context.GetDocumentElementMap()[doc];
            Assert.Equal(new[] { model.Id, note.Id }, ids.OrderBy(id => id.Value));
            Assert.DoesNotContain(other.Id, ids);
        }

        static ImageItem Item(string label, double scale = 1) => new ImageItem { Label = label, Payload = label, Scale = scale };

        /// <summary>The search pop-up ranks by keyword score (an exact scope first), drops items without every word and caps the list.</summary>
        [Fact]
        public void SearchPopupRanksCandidatesByKeywords()
        {
            var items = new List<ImageItem> { Item("App.WallTool"), Item("Door"), Item("Walls.Height"), Item("wall.Join"), Item("wall.Split", 0) };
            var found = items.SearchRanked("Wall ", 2);
            Assert.Equal(new[] { "wall.Join", "Walls.Height" }, found.Select(i => i.Label));
            Assert.Empty(items.SearchRanked(" "));
        }

        /// <summary>For methods every word must be in the label; the class name and the method name as scope add to the score.</summary>
        [Fact]
        public void SearchPopupScoresMethodsByClassAndName()
        {
            ImageItem Method(System.Type type) => new ImageItem { Label = type.Name + ".Exists", Payload = type.GetMethod("Exists") };
            var items = new List<ImageItem> { Method(typeof(System.IO.File)), Method(typeof(System.IO.Directory)) };
            Assert.Equal(new[] { "File.Exists" }, items.SearchRanked("file exists").Select(i => i.Label));
            Assert.Equal(new[] { 29d, 0d }, items.Select(i => i.ScoreByKeywords(new[] { "file", "exists" })));
            Assert.Equal(new[] { "Directory.Exists", "File.Exists" }, items.SearchRanked("exists").Select(i => i.Label));
        }

        /// <summary>The plug-in menus' tree is built from the item paths, and overloads are grouped under their name.</summary>
        [Fact]
        public void PluginMenuTreeGroupsOverloadsUnderTheirName()
        {
            var root = DataBuilders.Builders.CreateTreeNode(new List<string> { "m1", "m2", "r1" },
                new List<List<string>> { new List<string> { "Geo", "Move(a)" }, new List<string> { "Geo", "Move(b)" }, new List<string> { "Geo", "Rotate(a)" } }, "root").MergeOverloads();
            var geo = root.ChildrenByKey["Geo"];
            Assert.Equal(new[] { "Move", "Rotate" }, geo.ChildrenByKey.Keys.OrderBy(k => k));
            Assert.Equal(new[] { "m1", "m2" }, geo.ChildrenByKey["Move"].ChildrenByKey.Values.Select(n => n.Payload).OrderBy(p => p));
            Assert.Equal("r1", geo.ChildrenByKey["Rotate"].Payload);
        }

        /// <summary>A path mask (003 FileOps/PathMask, built as 001's PathExtensions) becomes a pattern only when the name holds more than an extension dot.</summary>
        [Fact]
        public void PathMaskParsesPatternsButNotPlainFileNames()
        {
            Assert.False(App.FileExtensions.PathExtensions.TryParseWildcard("report.txt", out var none));
            Assert.Null(none);
            Assert.True(App.FileExtensions.PathExtensions.TryParseWildcard("rep[0-9].txt", out var mask));
            Assert.Matches(mask, "rep5.txt");
            Assert.DoesNotMatch(mask, "repX.txt");
        }

        /// <summary>A path whose wildcard sits in a folder, not in the file name, resolves to the folder above that segment.</summary>
        [Fact]
        public void PathWithAWildcardFolderResolvesToTheFolderAboveIt()
        {
            string root = System.IO.Path.GetTempPath();
            Assert.Equal(new System.IO.DirectoryInfo(root).FullName,
                App.FileExtensions.PathExtensions.ConvertToString(System.IO.Path.Combine(root, "logs*", "run.txt")));
        }

        /// <summary>A text file (003 FileOps/FileExtensions, built as 001's PathExtensions) is read without its byte-order mark, and a missing bare file name resolves to the current folder.</summary>
        [Fact]
        public void TextIsReadWithoutItsByteOrderMarkAndABareMissingNameResolvesToTheCurrentFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Part003Bom.txt");
            System.IO.File.WriteAllText(path, "pipe", new System.Text.UTF8Encoding(true));
            Assert.Equal("pipe", App.FileExtensions.PathExtensions.ReadText(new App.FileModel.FileNode { FullPath = path }));
            System.IO.File.Delete(path);
            Assert.Equal(System.IO.Directory.GetCurrentDirectory(), App.FileExtensions.PathExtensions.ConvertToString("Part003Missing.txt"));
        }

        /// <summary>The plug-in registry (005's twin of PluginManager) reads its cache into menu entries keyed by kind; bad lines are skipped.</summary>
        [Fact]
        public void PluginRegistryBuildsMenuEntriesFromItsCache()
        {
            string cache = System.IO.Path.GetTempFileName();
            string before = App.ActivityReport.Registry.FilePath;
            long time = new System.DateTime(2020, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).ToFileTimeUtc();
            System.IO.File.WriteAllLines(cache, new[]
            {
                "Tools.Cache.Rebuild()\tValue1\tToolsAsm\t{}\t" + time,
                "Tools.Misc.Free()\tValue5\tToolsAsm\t{}\t" + time,
                "too\tshort",
                "Tools.Bad()\tNoRole\tToolsAsm\t{}\t" + time,
            });
            try
            {
                App.ActivityReport.Registry.FilePath = cache;
                try
                {
                    // No plug-in folder exists here, so the last step fails; the menu entries are built all the same.
                    Assert.False(App.ActivityReport.Registry.Refresh());
                    var cached = App.ActivityReport.Registry.Entries.Single(e => e.DisplayName == "Tools.Cache.Rebuild()");
                    Assert.Equal(typeof(Plugin.CachePlugin), cached.ItemType);
                    Assert.Null(App.ActivityReport.Registry.Entries.Single(e => e.DisplayName == "Tools.Misc.Free()").ItemType);
                }
                catch (System.IO.FileNotFoundException)
                {
                    // Mono: the library scan after the cache stops at the first method that names a WPF type.
                }
                // The cache is read first: the two good lines, by role, assembly and time.
                var records = App.ActivityReport.Registry.Records;
                Assert.Equal(new[] { Documents.ItemRole.Value1, Documents.ItemRole.Value5 }, records.Select(r => r.Role).ToArray());
                Assert.Equal("ToolsAsm", records[0].Value);
                Assert.Equal(2020, records[0].TimestampUtc.Year);
            }
            finally
            {
                App.ActivityReport.Registry.FilePath = before;
                System.IO.File.Delete(cache);
            }
        }
    }
}
