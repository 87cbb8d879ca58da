using System;
using System.Collections.Generic;
using System.Linq;
using App.RebarGeometry;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Xunit;
using BoundingBox = Geometry.BoundingBox;
using ElementExtensions = App.RebarGeometry.ElementExtensions;

namespace Tests.Part001
{
    /// <summary>
    /// The 2-D export of a plan view through the host's custom exporter: the outlines of elements
    /// (GeometryExportContext, host faces into own outlines) and of tags (PlanExportContext).
    /// </summary>
    public class Part001ViewExportTests
    {
        // Model lengths are in the display unit of lengths (metres); the host's are internal feet.
        private const double Metre = 1 / 0.3048;

        private static Vector3D Point(double x, double y, double z) => new Vector3D { X = x, Y = y, Z = z };

        /// <summary>A plan view's export state: looking down Z, drawn on the plane z = 0, 100 m each way.</summary>
        private static BundleContext PlanSettings(Document document, View view) => new BundleContext
        {
            Document = document,
            Profile = new ViewExportContext
            {
                ActiveView = view,
                Scale = 1,
                Header = new Vector3 { X = 1 },
                Footer = new Vector3 { Y = 1 },
                Border = new Vector3 { Z = 1 },
                Left = new Pose { Location = Point(0, 0, 0), Normal = new Vector3 { Z = 1 } },
                Alignment = SharedKindI.Kind1,
                Outline = new BoundingBox { Min = Point(-100, -100, -100), Max = Point(100, 100, 100) },
                Boundaries = new List<BoundingBox> { new BoundingBox { Min = Point(-100, -100, -1), Max = Point(100, 100, 1) } }
            }
        };

        [Fact]
        public void A_floor_in_a_plan_view_is_exported_as_its_outline_seen_from_above()
        {
            var doc = new Document("Host", "host.rvt") { Application = new Autodesk.Revit.ApplicationServices.Application() };
            var view = doc.AddElement(new ViewPlan(doc));
            doc.ActiveView = view;
            var outline = new List<Curve>
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4 * Metre, 0, 0)),
                Line.CreateBound(new XYZ(4 * Metre, 0, 0), new XYZ(4 * Metre, 2 * Metre, 0)),
                Line.CreateBound(new XYZ(4 * Metre, 2 * Metre, 0), new XYZ(0, 2 * Metre, 0)),
                Line.CreateBound(new XYZ(0, 2 * Metre, 0), new XYZ(0, 0, 0))
            };
            var floor = doc.AddElement(new Floor(doc) { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors) });
            floor.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(outline) }, XYZ.BasisZ, 0.3 * Metre) });
            var settings = PlanSettings(doc, view);
            var cache = new ExportCache { Settings = settings, LinearTolerance = 0.001, FaceCategoryIds = new List<long> { (long)BuiltInCategory.OST_Floors } };

            ModelGroups groups = new List<Element> { floor }.ExportGroupedElements(cache, new List<ElementKey2>(), settings,
                new Dictionary<ElementId, SharedKindG> { [floor.Id] = SharedKindG.Kind0 });

            Segment3 record = Assert.Single(groups.Markers);
            Assert.Empty(groups.Sections);
            // The faces seen edge-on (the sides) are left out; the top and bottom give the 4 m x 2 m outline on the view plane.
            Assert.NotEmpty(record.Edges);
            foreach (Polyline loop in record.Edges)
            {
                Assert.Equal(0, loop.Corners.Min(p => p.X), 6);
                Assert.Equal(4, loop.Corners.Max(p => p.X), 6);
                Assert.Equal(0, loop.Corners.Min(p => p.Y), 6);
                Assert.Equal(2, loop.Corners.Max(p => p.Y), 6);
                Assert.All(loop.Corners, p => Assert.Equal(0, p.Z, 6));
            }
            Assert.NotNull(record.Terminal);
        }

        [Fact]
        public void A_tag_in_a_plan_view_is_exported_as_the_box_of_its_text_around_the_head()
        {
            var doc = new Document("Host", "host.rvt");
            var view = doc.AddElement(new ViewPlan(doc));
            doc.ActiveView = view;
            var wall = doc.AddElement(new Wall(doc));
            Category tags = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MultiCategoryTags);
            // A tag family whose flag parameter (the one IsSymbolEnabled reads) is on.
            var family = doc.AddElement(new Family(doc));
            family.AddParameter("Flag", StorageType.Integer, 1, (BuiltInParameter)(-1012807));
            var tagType = doc.AddElement(new FamilySymbol(doc) { Family = family });
            var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(10 * Metre, 5 * Metre, 0), new Reference(wall))
                { TagText = "W1", HeadWidth = 2 * Metre, HeadHeight = Metre, Category = tags, TypeId = tagType.Id });
            doc.AddElement(new IndependentTag(doc, view, new XYZ(-10 * Metre, 0, 0), new Reference(wall))
                { TagText = "W2", Category = tags, TypeId = tagType.Id });

            Dictionary<ElementId, ElementRecord> records = ElementExtensions.ExportElementGeometry(new List<ElementId> { tag.Id }, PlanSettings(doc, view));

            // Only the listed tag is exported: its text, and the 2 m x 1 m box centred on the head.
            ElementRecord record = Assert.Single(records.Values);
            Assert.Equal(tag.Id, records.Keys.Single());
            Assert.Equal("W1", record.Name6);
            Assert.Equal(2, record.StartOffset, 6);
            Assert.Equal(1, record.EndOffset, 6);
            Assert.Equal(10, record.Parent2.X, 6);
            Assert.Equal(5, record.Parent2.Y, 6);
            Assert.Equal(9, record.Parent.Corners.Min(p => p.X), 6);
            Assert.Equal(11, record.Parent.Corners.Max(p => p.X), 6);
            Assert.Equal(4.5, record.Parent.Corners.Min(p => p.Y), 6);
            Assert.Equal(5.5, record.Parent.Corners.Max(p => p.Y), 6);
        }

        [Fact]
        public void A_tag_whose_shapes_mix_a_curve_with_a_cell_keeps_its_line()
        {
            var doc = new Document("Host", "host.rvt");
            var view = doc.AddElement(new ViewPlan(doc));
            doc.ActiveView = view;
            var wall = doc.AddElement(new Wall(doc));
            var family = doc.AddElement(new Family(doc));
            family.AddParameter("Flag", StorageType.Integer, 1, (BuiltInParameter)(-1012807));
            var tagType = doc.AddElement(new FamilySymbol(doc) { Family = family });
            var tag = doc.AddElement(new IndependentTag(doc, view, new XYZ(10 * Metre, 5 * Metre, 0), new Reference(wall))
                { TagText = "W1", HeadWidth = 2 * Metre, HeadHeight = Metre, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MultiCategoryTags), TypeId = tagType.Id });
            // The tag draws one line under its text.
            tag.Geometry = new GeometryElement(new GeometryObject[] { Line.CreateBound(new XYZ(9 * Metre, 4 * Metre, 0), new XYZ(11 * Metre, 4 * Metre, 0)) });
            // The shapes of the tag's record from an earlier export: a curve far from the box, and a cell.
            var shapes = new Dictionary<ElementId, List<ISharedSettings>>
            {
                [tag.Id] = new List<ISharedSettings> { new Diagram.Model.Curve2 { Curvature = new Polyline { Corners = new List<Vector3D> { Point(50, 50, 0), Point(60, 50, 0) } } }, new Cell() }
            };

            Dictionary<ElementId, ElementRecord> records = ElementExtensions.ExportElementGeometry(new List<ElementId> { tag.Id }, PlanSettings(doc, view), null, null, shapes);

            // The line is kept, as it lies on neither the curve nor a leader: the box of the kept
            // points reaches down to it.
            ElementRecord record = Assert.Single(records.Values);
            Assert.Equal(4, record.Pivot.Min.Y, 6);
            Assert.Same(shapes[tag.Id], record.Shapes);
        }
    }
}
