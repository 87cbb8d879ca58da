using System.Linq;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using ElementTagExport;
using Xunit;

namespace Tests.Part001
{
    public class Part001TagPlacementTests
    {
        private static (Document doc, View view, Wall wall) Model()
        {
            var doc = new Document("tags");
            var view = doc.AddElement(new ViewPlan(doc) { Name = "Level 1", Scale = 100 });
            var wall = doc.AddElement(new Wall(doc) { Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))) });
            return (doc, view, wall);
        }

        private static void AssertPoint(double x, double y, XYZ point)
        {
            Assert.NotNull(point);
            Assert.Equal(x, point.X, 6);
            Assert.Equal(y, point.Y, 6);
        }

        /// Scaling picks its overload at run time: geometry settings also scale their tolerance
        /// and their line length (`ScaleGeometryDynamic`).
        [Fact]
        public void GeometrySettingsScaleTheirToleranceAndLineLengthToo()
        {
            var settings = new App.Settings.GeometrySettings();
            double tolerance = settings.Tolerance, tension = settings.Payload.Tension, opacity = settings.Payload.Opacity;

            ViewTagExtensions.ScaleGeometryDynamic(settings, 2);

            Assert.Equal(tolerance * 2, settings.Tolerance, 9);
            Assert.Equal(tension * 2, settings.Payload.Tension, 9);
            Assert.Equal(opacity, settings.Payload.Opacity, 9);
        }

        /// The leader of a tag is laid out from the side of the tag head nearest its elbow (or its
        /// end when it has none) to the leader end; a tag without a leader has no layout.
        [Fact]
        public void LeaderLayoutStartsAtTheHeadSideNearestTheElbow()
        {
            var (doc, view, wall) = Model();
            var reference = new Reference(wall);
            var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(5, 3, 0), reference) { HasLeader = true });
            tag.LeaderEndCondition = LeaderEndCondition.Free;
            tag.SetLeaderEnd(reference, new XYZ(5, 0, 0));
            var placement = new PlacementInfo { SourceElement = tag, Origin = new XYZ(5, 3, 0), Scale = 2, Rotation = 1, Placement = Transform.Identity };

            var straight = placement.BuildTagLeaderLayout();
            AssertPoint(5, 2.5, straight.StartPoint);
            AssertPoint(5, 0, straight.EndPoint);

            tag.SetLeaderElbow(reference, new XYZ(7, 3.2, 0));
            AssertPoint(6, 3, placement.BuildTagLeaderLayout().StartPoint);

            tag.HasLeader = false;
            Assert.Null(placement.BuildTagLeaderLayout());
        }

        /// An attached leader meets a curve element where its elbow projects onto the curve; a free
        /// leader keeps its own end.
        [Fact]
        public void AttachedLeaderAnchorIsTheElbowProjectedOntoTheTaggedCurve()
        {
            var (doc, view, wall) = Model();
            var reference = new Reference(wall);
            var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(2, 4, 0), reference) { HasLeader = true });
            tag.SetLeaderElbow(reference, new XYZ(3, 2, 0));

            AssertPoint(3, 0, tag.GetLeaderAnchorPoint(tag.TagHeadPosition, view));
            Assert.Empty(tag.GetLeaderEnds());
            Assert.Single(tag.GetLeaderElbows());

            tag.LeaderEndCondition = LeaderEndCondition.Free;
            tag.SetLeaderEnd(reference, new XYZ(8, -1, 0));
            AssertPoint(8, -1, tag.GetLeaderAnchorPoint(tag.TagHeadPosition, view));
        }

        /// A tag is created in the view for a host element with its head where asked and the tag
        /// type as its type; a tag type that is not a family symbol gives no tag.
        [Fact]
        public void IndependentTagIsCreatedInTheViewOnlyForAFamilySymbolTagType()
        {
            var (doc, view, wall) = Model();
            var tagType = doc.AddElement(new FamilySymbol(doc) { Name = "Wall Tag" });
            using (var transaction = new Transaction(doc, "tag"))
            {
                transaction.Start();
                var tag = TagPlacer.CreateIndependentTag(wall, doc, view, tagType.Id, null, new XYZ(4, 2, 0));

                Assert.NotNull(tag);
                Assert.Equal(tagType.Id, tag.GetTypeId());
                Assert.Equal(view.Id, tag.OwnerViewId);
                Assert.Same(wall, tag.GetTaggedLocalElement());
                AssertPoint(4, 2, tag.TagHeadPosition);
                Assert.Null(TagPlacer.CreateIndependentTag(wall, doc, view, wall.Id, null, new XYZ(4, 2, 0)));
                transaction.Commit();
            }
        }

        /// Runs of tagged segments are bundled only when their projections overlap by at least half
        /// the shortest segment; candidate bundles are all combinations of at least the asked size.
        [Fact]
        public void SegmentBundlesNeedEnoughCommonProjection()
        {
            Geometry.Vector3D P(double x, double y) => new Geometry.Vector3D { X = x, Y = y };
            var a = new Geometry.LineSegment(P(0, 0), P(4, 0));
            var b = new Geometry.LineSegment(P(1, 2), P(5, 2));
            var c = new Geometry.LineSegment(P(3.5, 4), P(9, 4));

            Assert.True(new System.Collections.Generic.List<Geometry.LineSegment> { a, b }.HasSufficientSpread());
            Assert.False(new System.Collections.Generic.List<Geometry.LineSegment> { a, c }.HasSufficientSpread());
            Assert.Equal(4, new System.Collections.Generic.List<Geometry.LineSegment> { a, b, c }.GetCombinationsUpTo(2).Count);
        }
            /// The layout pass places, per element and tag kind of its settings, a temporary tag of the
        /// kind's tag type at the view's tag point, measures its text box and records it in the
        /// group's block (a Kind0 measure again as Kind3); the pass is rolled back, so no tag stays.
        [Fact]
        public void TagLayoutMeasuresTemporaryTagsIntoTheGroupBlocksAndRollsBack()
        {
            var app = (Geometry5.RevitApplication)System.Activator.CreateInstance(typeof(Geometry5.RevitApplication), true);
            typeof(Geometry5.RevitApplication).GetField("selfHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, app);
            typeof(Geometry5.RevitApplication).GetProperty(nameof(Geometry5.RevitApplication.UiApplication)).SetValue(app, new Autodesk.Revit.UI.UIApplication(new Autodesk.Revit.ApplicationServices.Application()));
            typeof(Geometry5.RevitApplication).GetProperty(nameof(Geometry5.RevitApplication.TransactionGuard)).SetValue(app, System.Activator.CreateInstance(typeof(Geometry5.ProgressTracker), true));
            var (doc, view, wall) = Model();
            doc.ActiveView = view;
            wall.Name = "W1";
            var family = doc.AddElement(new Family(doc));
            family.AddParameter("Flag", StorageType.Integer, 1, (BuiltInParameter)(-1012807));
            var tagType = doc.AddElement(new FamilySymbol(doc) { Family = family });
            var reading = new Diagram.Model.Reading { Kind = Diagram.Model.SharedKindP.Kind0 };
            reading.Collection.AddOrReplace(new Model.Groups.RecordEntry("", tagType.Id.IntegerValue));
            var settings = new App.Settings.ElementOptions();
            settings.Payload.Render.Segments.Add(reading);
            var group = new ElementGroup { Elements = new System.Collections.Generic.List<Element> { wall }, Settings = settings };
            var context = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext
                {
                    ActiveView = view, Origin6 = new XYZ(2, 3, 0), Scale = 1,
                    Header = new Geometry.Vector3 { X = 1 }, Footer = new Geometry.Vector3 { Y = 1 }, Border = new Geometry.Vector3 { Z = 1 },
                    Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } },
                    Outline = new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -100 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 100 } },
                    Boundaries = new System.Collections.Generic.List<Geometry.BoundingBox> { new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -1 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 1 } } }
                }
            };

            new System.Collections.Generic.List<ElementGroup> { group }.ApplyTagLayout(new ChangeSets(), context, new App.Settings.CompositeSettings());

            var block = Assert.Single(group.Blocks);
            Assert.Equal(new[] { Diagram.Model.SharedKindP.Kind0, Diagram.Model.SharedKindP.Kind3 }, block.Items.Select(range => range.Context.Kind).ToArray());
            Assert.All(block.Items, range => Assert.True(range.MaxValue > 0 && range.MinValue > 0));
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(IndependentTag)).ToElements());
        }

        /// An element with an error, in a group whose tag kinds have no entries, is not measured: it
        /// still gets its block, an empty one, so the blocks stay in step with the group's elements.
        [Fact]
        public void TagLayoutGivesAnErroredElementOfAGroupWithoutEntriesAnEmptyBlock()
        {
            var app = (Geometry5.RevitApplication)System.Activator.CreateInstance(typeof(Geometry5.RevitApplication), true);
            typeof(Geometry5.RevitApplication).GetField("selfHandle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, app);
            typeof(Geometry5.RevitApplication).GetProperty(nameof(Geometry5.RevitApplication.UiApplication)).SetValue(app, new Autodesk.Revit.UI.UIApplication(new Autodesk.Revit.ApplicationServices.Application()));
            typeof(Geometry5.RevitApplication).GetProperty(nameof(Geometry5.RevitApplication.TransactionGuard)).SetValue(app, System.Activator.CreateInstance(typeof(Geometry5.ProgressTracker), true));
            var (doc, view, wall) = Model();
            doc.ActiveView = view;
            var group = new ElementGroup { Elements = new System.Collections.Generic.List<Element> { wall }, Settings = new App.Settings.ElementOptions() };
            var changes = new ChangeSets();
            changes.Errors.Add(new ElementGroup { Elements = new System.Collections.Generic.List<Element> { wall } });
            var context = new BundleContext { Document = doc, Profile = new ViewExportContext { ActiveView = view, Scale = 1 } };

            new System.Collections.Generic.List<ElementGroup> { group }.ApplyTagLayout(changes, context, new App.Settings.CompositeSettings());

            Assert.Empty(Assert.Single(group.Blocks).Items);
        }

        /// Moving tags onto the layout: each tag's head goes where its node's head is (the move is
        /// the head less the exported head, both in the view plane) and its leader is freed to the
        /// node's leader end; a tag already at its node's head stays and a node without a leader
        /// end leaves its tag without a leader.
        [Fact]
        public void TagsMoveToTheirNodeHeadsWithFreeLeaders()
        {
            var (doc, view, wall) = Model();
            var tagType = doc.AddElement(new FamilySymbol(doc) { Name = "Wall Tag" });
            // The layout's points are in model units; the tags' heads in the host's feet.
            Geometry.Vector3D Point(double x, double y) => new Geometry.Vector3D { X = x, Y = y };
            XYZ Feet(double x, double y) => RevitExtensions.ElementConverters.ToXyz(Point(x, y));
            IndependentTag moved, kept;
            using (var transaction = new Transaction(doc, "tags"))
            {
                transaction.Start();
                moved = TagPlacer.CreateIndependentTag(wall, doc, view, tagType.Id, null, Feet(0, 5));
                kept = TagPlacer.CreateIndependentTag(wall, doc, view, tagType.Id, null, Feet(1, 1));
                transaction.Commit();
            }
            var nodes = new System.Collections.Generic.List<Diagram.Model.ElementNode>
            {
                new Diagram.Model.ElementNode { Owner = new Diagram.Model.Element2(), Style = new Diagram.Model.Frame2 { Start = Point(4, 5), End = Point(5, 0) } },
                new Diagram.Model.ElementNode { Owner = new Diagram.Model.Element2(), Style = new Diagram.Model.Frame2 { Start = Point(1, 1) } }
            };
            var records = new System.Collections.Generic.Dictionary<ElementId, ElementRecord>
            {
                [moved.Id] = new ElementRecord { Parent2 = Point(0, 5) },
                [kept.Id] = new ElementRecord { Parent2 = Point(1, 1) }
            };
            var context = new BundleContext { Document = doc, Profile = new ViewExportContext { ActiveView = view, Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } } } };

            var ids = nodes.MoveTagsToLeaders(new System.Collections.Generic.List<Element> { moved, kept }, records, context);

            Assert.Equal(new[] { moved.Id, kept.Id }, ids);
            AssertPoint(Feet(4, 5).X, Feet(4, 5).Y, moved.TagHeadPosition);
            Assert.True(moved.HasLeader);
            Assert.Equal(LeaderEndCondition.Free, moved.LeaderEndCondition);
            AssertPoint(Feet(1, 1).X, Feet(1, 1).Y, kept.TagHeadPosition);
            Assert.False(kept.HasLeader);
        }
            /// Tag creation for a diagram group: each node whose owner stands for an element with tag
        /// settings gets a tag of its block's tag type at the node's head, with a free leader to the
        /// node's leader end; the tags are committed and returned.
        [Fact]
        public void CreateTagsPlacesATagOfTheBlockTypeAtEachNodeHead()
        {
            var (doc, view, wall) = Model();
            wall.Name = "W1";
            var family = doc.AddElement(new Family(doc));
            family.AddParameter("Flag", StorageType.Integer, 1, (BuiltInParameter)(-1012807));
            var tagType = doc.AddElement(new FamilySymbol(doc) { Name = "Wall Tag", Family = family });
            Geometry.Vector3D Point(double x, double y) => new Geometry.Vector3D { X = x, Y = y };
            XYZ Feet(double x, double y) => RevitExtensions.ElementConverters.ToXyz(Point(x, y));
            var reading = new Diagram.Model.Reading { Kind = Diagram.Model.SharedKindP.Kind0 };
            reading.Collection.AddOrReplace(new Model.Groups.RecordEntry("", tagType.Id.IntegerValue));
            var block = new Diagram.Model.Block2();
            block.Items.Add(new Diagram.Model.RangeSettings { Context = reading });
            var owner = new Diagram.Model.Element2 { Block = block };
            owner.Collection.AddOrReplace(new ElementHandle { ElementIdValue = wall.Id.IntegerValue, LinkId = -1 });
            var node = new Diagram.Model.ElementNode { Owner = owner, Style = new Diagram.Model.Frame2 { Start = Point(4, 5), End = Point(5, 0) } };
            var group = new Diagram.Model.Group2();
            group.Nodes.Add(node);
            var settings = new App.Settings.ElementOptions();
            settings.Payload.Render.Width = 0;
            var changeSets = new ChangeSets();
            changeSets.Tags.Add(new ElementGroup { Elements = new System.Collections.Generic.List<Element> { wall }, Settings = settings });
            var context = new BundleContext
            {
                Document = doc,
                Profile = new ViewExportContext
                {
                    ActiveView = view, Scale = 1,
                    Header = new Geometry.Vector3 { X = 1 }, Footer = new Geometry.Vector3 { Y = 1 }, Border = new Geometry.Vector3 { Z = 1 },
                    Left = new Geometry.Pose { Location = new Geometry.Vector3D(), Normal = new Geometry.Vector3 { Z = 1 } },
                    Outline = new Geometry.BoundingBox { Min = new Geometry.Vector3D { X = -100, Y = -100, Z = -100 }, Max = new Geometry.Vector3D { X = 100, Y = 100, Z = 100 } }
                }
            };

            var tags = TagPlacer.CreateTags(group, context, changeSets, new App.Settings.CompositeSettings());

            var tag = Assert.IsType<IndependentTag>(Assert.Single(tags));
            Assert.Same(tag, doc.GetElement(tag.Id));
            Assert.Equal(tagType.Id, tag.GetTypeId());
            Assert.Same(wall, tag.GetTaggedLocalElement());
            AssertPoint(Feet(4, 5).X, Feet(4, 5).Y, tag.TagHeadPosition);
            Assert.True(tag.HasLeader);
            Assert.Equal(LeaderEndCondition.Free, tag.LeaderEndCondition);
            AssertPoint(Feet(5, 0).X, Feet(5, 0).Y, tag.GetLeaderEnd(new Reference(wall)));
        }
    }
}
