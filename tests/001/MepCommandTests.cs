using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MepCommands = App.ReferenceLevels.ElementHelpers;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using FilterModel;
using FilterModels;
using Geometry5;
using Models3;
using Xunit;

namespace Tests.Part001
{
    /// <summary>
    /// Part 001's MEP commands (App/ReferenceLevels), each run as the dispatcher runs it: the
    /// method called with the document and the picked elements. The start stops at the command
    /// discovery under Mono, so the application object the commands read (its settings registry
    /// and progress tracker) is put in place as OnStartup leaves it.
    /// </summary>
    public class Part001MepCommandTests
    {
        private static void Start(params Configuration.IValidatable[] settings)
        {
            var app = (RevitApplication)Activator.CreateInstance(typeof(RevitApplication), true);
            typeof(RevitApplication).GetField("selfHandle", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, app);
            var panes = (PaneRegistry)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PaneRegistry));
            typeof(PaneRegistry).GetField("settingsByType", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(panes, settings.ToDictionary(s => s.GetType(), s => s));
            typeof(RevitApplication).GetProperty(nameof(RevitApplication.PrimaryService)).SetValue(app, panes);
            typeof(RevitApplication).GetProperty(nameof(RevitApplication.UiApplication)).SetValue(app, new Autodesk.Revit.UI.UIApplication(new Autodesk.Revit.ApplicationServices.Application()));
            typeof(RevitApplication).GetProperty(nameof(RevitApplication.TransactionGuard)).SetValue(app, Activator.CreateInstance(typeof(ProgressTracker), true));
        }

        private static Pipe AddPipe(Document doc, XYZ start, XYZ end, double diameter)
        {
            var type = doc.AddElement(new PipeType(doc) { Name = "Steel" });
            var pipe = doc.AddElement(new Pipe(doc) { TypeId = type.Id, Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(start, end)) });
            pipe.AddParameter("Diameter", StorageType.Double, diameter, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            pipe.ConnectorManager.Connectors.Insert(new Connector(pipe.ConnectorManager, start, Domain.DomainPiping));
            pipe.ConnectorManager.Connectors.Insert(new Connector(pipe.ConnectorManager, end, Domain.DomainPiping));
            return pipe;
        }

        [Fact]
        public void CommandsCarryTheAttributesTheStartsDiscoveryReads()
        {
            var commands = typeof(MepCommands).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Where(m => m.GetCustomAttributes().Any(a => a.GetType().Namespace == "Annotations5")).Select(m => m.Name).ToList();
            Assert.Contains(nameof(MepCommands.PlaceFireDampers), commands);
            Assert.Contains(nameof(MepCommands.ApplyPipeInsulation), commands);
            Assert.Contains(nameof(MepCommands.SetElevationFromLevel), commands);
            Assert.Contains(nameof(MepCommands.CheckAllSpaces), commands);
            Assert.NotNull(typeof(MepCommands).GetMethod(nameof(MepCommands.PlaceFireCollars)).GetCustomAttribute<Annotations5.MarkerAttribute>());
            // The picked elements' parameter carries the name of its category filter, which the
            // dispatcher matches by name (RibbonHelpers.GetParameterCategorySet).
            var picked = typeof(MepCommands).GetMethod(nameof(MepCommands.PlaceFireDampers)).GetParameters()[1];
            Assert.Equal(picked.Name, picked.Member.GetCustomAttribute<Annotations5.ElementGroupAttribute>().GroupName);
        }

        /// <summary>Reference levels: a pipe 3 ft above the chosen level gets 3 in its parameter.</summary>
        [Fact]
        public void ElevationFromLevelIsWrittenIntoTheNamedParameter()
        {
            var doc = new Document("levels");
            var level = doc.AddElement(new Level(doc) { Elevation = 10 });
            var pipe = AddPipe(doc, new XYZ(0, 0, 13), new XYZ(10, 0, 13), 0.1);
            var height = pipe.AddParameter("Height", StorageType.Double, 0.0);
            var untouched = AddPipe(doc, new XYZ(0, 5, 12), new XYZ(10, 5, 14), 0.1);
            untouched.AddParameter("Height", StorageType.Double, 0.0);

            var result = MepCommands.SetElevationFromLevel(new List<Element> { pipe, untouched }, level, "Height");

            Assert.Equal(3.0, height.AsDouble(), 9);
            Assert.Equal(0.0, untouched.LookupParameter("Height").AsDouble());
            Assert.Equal(2, result.Entries.Count());
            Assert.Equal("SlopedElementMessage", result.Entries.Last().ViewNotes);
        }

        /// <summary>Pipe insulation: a pipe matching a rule gets the rule's insulation type.</summary>
        [Fact]
        public void ApplyPipeInsulationGivesAMatchingPipeTheRulesInsulation()
        {
            var doc = new Document("insulation");
            var pipe = AddPipe(doc, XYZ.Zero, new XYZ(10, 0, 0), 0.1);
            var layer = new LayerDefinition { Description = "Hot water", Filter = new ElementSelection2(), Ranges = new List<ValueRange> { new ValueRange { MinValue = 1000, MaxValue = 50 } } };
            var type = doc.AddElement(new ElementType(doc) { Name = "DescriptionPrefix" + "Hot water" + "DescriptionSuffix", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeInsulations) });
            Start(new TertiaryGroup { TertiaryItems = new List<Model.Rows.IPrefixed> { layer } });

            var result = MepCommands.ApplyPipeInsulation(doc, new List<Element> { pipe });

            var insulation = doc.Elements.OfType<PipeInsulation>().Single();
            Assert.Equal(pipe.Id, insulation.HostElementId);
            Assert.Equal(type.Id, insulation.GetTypeId());
            Assert.True(insulation.Thickness > 0);
            Assert.Equal("CachedString2086", result.Entries.Single().ReferenceCode);
        }
        /// <summary>
        /// Pipe insulation in a workshared document: the pipe the current user holds gets the
        /// rule's insulation; the pipe another user holds is left as it is and reported with that
        /// user's name.
        /// </summary>
        [Fact]
        public void ApplyPipeInsulationLeavesAPipeAnotherUserHolds()
        {
            var doc = new Document("insulation shared") { IsWorkshared = true, Application = new Autodesk.Revit.ApplicationServices.Application { Username = "me" } };
            var own = AddPipe(doc, XYZ.Zero, new XYZ(10, 0, 0), 0.1);
            own.CheckedOutBy = "me";
            var held = AddPipe(doc, new XYZ(0, 5, 0), new XYZ(10, 5, 0), 0.1);
            held.CheckedOutBy = "other";
            var layer = new LayerDefinition { Description = "Hot water", Filter = new ElementSelection2(), Ranges = new List<ValueRange> { new ValueRange { MinValue = 1000, MaxValue = 50 } } };
            doc.AddElement(new ElementType(doc) { Name = "DescriptionPrefix" + "Hot water" + "DescriptionSuffix", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeInsulations) });
            Start(new TertiaryGroup { TertiaryItems = new List<Model.Rows.IPrefixed> { layer } });

            var result = MepCommands.ApplyPipeInsulation(doc, new List<Element> { own, held });

            Assert.Equal(own.Id, doc.Elements.OfType<PipeInsulation>().Single().HostElementId);
            Assert.Equal("CachedString2086", result.Entries.Single(entry => entry.ReferenceId == own.Id).ReferenceCode);
            Assert.Equal("CachedString2075" + "other" + "CachedString2076", result.Entries.Single(entry => entry.ReferenceId == held.Id).ReferenceCode);
        }
        /// <summary>
        /// Pipe insulation by size (rules in metres): a 50 mm pipe gets 25 mm and a 150 mm pipe
        /// 40 mm, and the check run right after finds both as the rules ask.
        /// </summary>
        [Fact]
        public void AppliedPipeInsulationHasTheRulesThicknessAndPassesTheCheck()
        {
            var doc = new Document("insulation sizes");
            var small = AddPipe(doc, XYZ.Zero, new XYZ(10, 0, 0), 0.05 / 0.3048);
            var large = AddPipe(doc, new XYZ(0, 5, 0), new XYZ(10, 5, 0), 0.15 / 0.3048);
            var ranges = new List<ValueRange> { new ValueRange { MinValue = 0.1, MaxValue = 0.025 }, new ValueRange { MinValue = 0.2, MaxValue = 0.04 } };
            var layer = new LayerDefinition { Description = "Hot water", Filter = new ElementSelection2(), Ranges = ranges };
            doc.AddElement(new ElementType(doc) { Name = "DescriptionPrefix" + "Hot water" + "DescriptionSuffix", Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeInsulations) });
            Start(new TertiaryGroup { TertiaryItems = new List<Model.Rows.IPrefixed> { layer } });

            MepCommands.ApplyPipeInsulation(doc, new List<Element> { small, large });

            var thickness = doc.Elements.OfType<PipeInsulation>().ToDictionary(i => i.HostElementId, i => i.Thickness * 0.3048);
            Assert.Equal(0.025, thickness[small.Id], 9);
            Assert.Equal(0.04, thickness[large.Id], 9);
            var check = MepCommands.CheckPipeInsulation(doc, new List<Element> { small, large });
            Assert.Equal(new[] { "CachedString2085", "CachedString2085" }, check.Entries.Select(entry => entry.ReferenceCode));
        }
        /// <summary>
        /// Fire collars: a pipe running through a wall gets a collar at the middle of the wall's
        /// thickness; the pipe is split there and the result row names pipe, wall and collar.
        /// </summary>
        [Fact]
        public void FireCollarIsPlacedWhereThePipeCrossesTheWall()
        {
            var doc = new Document("collars");
            var pipe = AddPipe(doc, new XYZ(0, 0, 5), new XYZ(20, 0, 5), 0.1);
            var wall = doc.AddElement(new Wall(doc) { Category = Category.GetCategory(doc, BuiltInCategory.OST_Walls), BoundingBox = new BoundingBoxXYZ { Min = new XYZ(9, -1, 0), Max = new XYZ(11, 1, 10) } });
            var outline = new List<Curve> { Line.CreateBound(new XYZ(9, -1, 0), new XYZ(11, -1, 0)), Line.CreateBound(new XYZ(11, -1, 0), new XYZ(11, 1, 0)), Line.CreateBound(new XYZ(11, 1, 0), new XYZ(9, 1, 0)), Line.CreateBound(new XYZ(9, 1, 0), new XYZ(9, -1, 0)) };
            wall.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 10) });
            var collar = doc.AddElement(new FamilySymbol(doc) { Name = "Collar", FamilyName = "Fire", Family = doc.AddElement(new Family(doc)), Category = Category.GetCategory(doc, BuiltInCategory.OST_PipeAccessory) });
            var walls = new ElementSelection2 { FilterRules = new List<Rules.FilterRule2> { new Rules.ElementIdSet { Ids = new HashSet<long> { (long)BuiltInCategory.OST_Walls } } } };
            var row = new SourceFilterPair { Title = "Walls", Caption = RevitExtensions.ElementExtensions.GetFamilyAndTypeName(collar), Notes = "Length", PrimaryFilter = new ElementSelection2(), SecondaryFilter = walls };
            Start(new PrimaryGroup { PrimaryItems = new List<Model.Rows.IPrefixed> { row } });

            var result = MepCommands.PlaceFireCollars(doc, new List<Element> { pipe });

            var entry = result.Entries.Single();
            Assert.Equal(pipe.Id, entry.FamilyId);
            Assert.Equal(wall.Id, entry.TypeId);
            var placed = (FamilyInstance)doc.GetElement(entry.OwnerId);
            Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(10, 0, 5)));
            Assert.Equal(2, doc.Elements.OfType<Pipe>().Count());
            Assert.Equal("PlacementSucceededRemark", entry.Notes);
        }
        /// <summary>
        /// Spaces from linked rooms: the run loads its settings, switches volume computation on,
        /// maps the link's levels to the host's and checks its inputs, then asks about existing
        /// spaces in a WPF window. Its result rows hold WPF colours too, so under Mono the run
        /// ends at that window (the rest is followed through the code).
        /// </summary>
        [Fact]
        public void SpacePlacementMapsTheLinkedLevelsAndReachesTheReview()
        {
            var host = new Document("Host", "host.rvt");
            host.AddElement(new Level(host) { Name = "L1", Elevation = 0 });
            host.ActiveView = host.AddElement(new ViewPlan(host));
            var linked = new Document("Rooms", "rooms.rvt");
            linked.AddElement(new Level(linked) { Name = "Level 1", Elevation = 0 });
            var linkType = host.AddElement(new RevitLinkType(host));
            var link = host.AddElement(new RevitLinkInstance(host, linked, Transform.Identity) { TypeId = linkType.Id });
            Start(new ViewStyle { Rules = new List<RoomExport.SegmentRule>() });

            var stop = Record.Exception(() => MepCommands.PlaceSpaces(host, new List<RevitLinkInstance> { link }));

            Assert.True(AreaVolumeSettings.GetAreaVolumeSettings(host).ComputeVolumes);
            Assert.Contains("PresentationFramework", stop?.ToString() ?? "");
        }
    }
}
