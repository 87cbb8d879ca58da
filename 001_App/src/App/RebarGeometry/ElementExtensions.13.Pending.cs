// Members of ElementExtensions.13.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementNode = Diagram.Model.ElementNode;
using ElementTagExport;
using Geometry;
using Model.Groups;
using RevitExtensions;
using Routing;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static ElementId[] CollectElementIds(this ExportOptions options)
        {
            // A set is used so that a type id shared by several sections is only returned once.
            var elementIds = new HashSet<ElementId>();

            foreach (var section in options.Sections)
            {
                var detail = section.Detail;
                if (!detail.IsEnabled) continue;
                var sectionSettings = section;
                foreach (var elementId in sectionSettings.CollectElementIds())
                {
                    elementIds.Add(elementId);
                }
            }

            return elementIds.ToArray();
        }
        public static ViewExportContext CreateViewState(this Document document, View view, ExportOptions options)
        {
            // IsEnabled is true only when the view has no active crop box. IsVisible marks section
            // views, which BuildCropRegions uses to pick how the crop boxes get their depth.
            var wkp = new ViewExportContext
            {
                ActiveView = view,
                Scale = view.Scale,
                SourceId = view.Id.GetIntegerId(),
                IsEnabled = !view.CropBoxActive,
                IsVisible = view is ViewSection,
                Header = GeometryExtensions2.Normalize(ElementConverters.ToVectorData(view.RightDirection)),
                Footer = GeometryExtensions2.Normalize(ElementConverters.ToVectorData(view.UpDirection))
            };
            // Plan views always use the world Z axis as their depth direction, whatever the view
            // direction reports.
            if (view is ViewPlan)
                wkp.Border = Vector3.UnitZ;
            else
                wkp.Border = GeometryExtensions2.Normalize(ElementConverters.ToVectorData(view.ViewDirection));
            var origin = ElementConverters.XyzToPointData(view.Origin);
            wkp.Right = new Pose
            {
                Location = origin, Normal = wkp.Footer
            };
            wkp.Center = new Pose
            {
                Location = origin, Normal = wkp.Header
            };
            wkp.Left = new Pose
            {
                Location = origin, Normal = wkp.Border
            };
            // Border has to be set before this line, and before the Left pose is built from it.
            wkp.Alignment = ToOrientation(wkp.Border);
            // These are the four in-plane directions of the view: right, left, up and down.
            wkp.Items = new[] { wkp.Header, -wkp.Header, wkp.Footer, -wkp.Footer };
            wkp.Summary = ElementConverters.ToMatrixData(view.CropBox.Transform);
            // The steps must run in this order. ComputeViewBounds sets Outline, MinimumX and
            // MaximumX, which BuildCropRegions reads. The outline regions fall back to Faces, the
            // plan polygons are built from Rows, and ApplyAnnotationCrop reads Cells and Summary.
            wkp.ComputeViewBounds();
            wkp.Faces = wkp.BuildCropRegions();
            wkp.Rows = wkp.GetOutlineRegions();
            wkp.Cells = wkp.BuildPlanPolygons();
            // Any crop polygon without corners marks the context as locked.
            wkp.IsLocked = wkp.Cells.Any(
                polyline => polyline.Corners == null || polyline.Corners.Count == 0
            );

            // Rows is never empty here: with no active crop box it copies Faces, which always
            // holds one large box, and with a crop box it has one entry per crop loop.
            var firstRow = wkp.Rows.First();
            // The point used is halfway between the centre and the maximum corner of the first
            // outline box, projected onto the view plane. For a box from (0,0,0) to (4,2,0), the
            // centre is (2,1,0) and the point is (3,1.5,0).
            wkp.Origin6 = ElementConverters.ToXyz(
                GeometryExtensions2.ProjectPointOntoPlane(
                    (GeometryExtensions3.CenterOfBox(firstRow) + firstRow.Max) / 2d, wkp.Left));
            wkp.ApplyAnnotationCrop();
            // This is a second bounds step that also takes the export options. It runs after the
            // annotation crop, so it can see the final Rules.
            ComputeViewBounds(wkp, options);
            return wkp;
        }

        public static bool AllEntriesMatch(this GeometrySettings settings)
        {
            return settings.Primary.Options.Segments.All(
                reading => reading.Collection.Where(
                    attribute => attribute.Kind == AttributeKind.TypeId && attribute.IsEnabled
                ).All(attribute => ((RecordEntry)attribute).Size is double &&
                                   Math.Abs((double)((RecordEntry)attribute).Size) > 1e-6));
        }
        public static List<ElementId> CollectElementIds(this SettingsBase settings)
        {
            var elementIds = new List<ElementId>();
            var detail = settings.Detail;
            // A disabled section gives an empty list, not null.
            if (!detail.IsEnabled) return elementIds;
            var source = GetSourceKey(settings);
            var segments = source.Options.Segments;

            foreach (var reading in segments)
            {
                var tagTypeId = reading.GetTagTypeId();

                if (tagTypeId != null)
                    elementIds.Add(tagTypeId);
            }

            return elementIds;
        }
        public static ElementId GetTagTypeId(this Reading reading)
        {
            // Only the first enabled TypeId attribute is used. A reading without one gives no id.
            var handle = reading.Collection
                .FirstOrDefault(
                    attribute => attribute.Kind == AttributeKind.TypeId &&
                                 attribute.IsEnabled
                );
            if (handle != null)
                return ElementConverters.ToElementId(((RecordEntry)handle).Size);
            return null;
        }
        public static List<List<Vector3D>> GetCropLoops(this ViewCropRegionShapeManager manager, ViewExportContext context)
        {
            var cropShape = manager.GetCropShape();

            var loops = new List<List<Vector3D>>();
            for (var index = 0; index < cropShape.Count; index++)
            {
                // Each loop is shifted by its split offset, so that loops of a split crop region
                // line up with their real model position.
                var offset = GetSplitOffset(manager, index);

                var curveLoop = cropShape[index];
                var points = GeometryExtensions3.SamplePoints(ElementConverters.ToLoopData(curveLoop));
                var loop = points.Select(
                                     point =>
                                     {
                                         return point + offset;
                                     }
                                 )
                                 .ToList();
                loops.Add(loop);
            }

            return loops;
        }
        public static List<List<Vector3D>> GetCropLoopCurves(this ViewCropRegionShapeManager manager,
            ViewExportContext context)
        {
            var cropShape = manager.GetCropShape();

            var loops = new List<List<Vector3D>>();
            for (var index = 0; index < cropShape.Count; index++)
            {
                var offset = GetSplitOffset(manager, index);
                var curveLoop = cropShape[index];

                var points = GeometryExtensions3.SamplePoints(ElementConverters.ToLoopData(curveLoop));
                var loop = points.Select(
                                     point =>
                                     {
                                         var shifted = point + offset;
                                         // The outline points are flattened onto the view plane,
                                         // unlike the points in GetCropLoops.
                                         return GeometryExtensions2.ProjectPointOntoPlane(shifted, context.Left);
                                     }
                                 )
                                 .ToList();
                loops.Add(loop);
            }

            return loops;
        }
        public static void ApplyAnnotationCrop(this ViewExportContext context)
        {
            var view = context.ActiveView;
            // With no crop, the annotation regions are the same as the crop polygons.
            if (!IsCropActive(view))
            {
                context.Rules = context.Cells;
                return;
            }

            var polygons = new List<Polyline>();
            var manager = view.GetCropRegionShapeManager();
            // With a single crop loop, the API's own annotation crop shape is used as it is. With
            // several loops, each loop is offset separately.
            if (context.Cells.Count == 1)
            {
                polygons.Add(CurveConversions.ToPolyline(
                    ElementConverters.ToLoopData(manager.GetAnnotationCropShape())));
            }
            else
            {
                // The annotation crop offsets are in paper units. Multiplying by the view scale
                // turns them into model length, so at scale 100 an offset of 0.01 becomes 1. They
                // are listed in the order bottom, right, top, left so that rotating the list
                // follows the crop's rotation.
                var offsets = new List<double>
                {
                    (ElementConverters.ConvertToInternal(manager.BottomAnnotationCropOffset, SpecTypeId.Length) *
                     view.Scale),
                    (ElementConverters.ConvertToInternal(manager.RightAnnotationCropOffset, SpecTypeId.Length) *
                     view.Scale),
                    (ElementConverters.ConvertToInternal(manager.TopAnnotationCropOffset, SpecTypeId.Length) * view.Scale),
                    (ElementConverters.ConvertToInternal(manager.LeftAnnotationCropOffset, SpecTypeId.Length) * view.Scale)
                };

                var rotation = GetRotationAngle(context.Summary);
                // The rotation is rounded down to whole quarter turns. For example, an angle of
                // 1.7 rad is more than π/2 (about 1.57) but less than π, so it counts as 1 turn,
                // and the offsets shift one place.
                var quarterTurns = Convert.ToInt32(Math.Floor(rotation / (Math.PI / 2)));
                offsets = ObjectExtensions.RotateList(offsets, quarterTurns);

                foreach (var cell in context.Cells)
                {
                    var polyline = cell;
                    // A closed rectangle has 5 corners, because the first point is repeated. Any
                    // other shape is replaced by its bounding rectangle before it is offset.
                    if (polyline.Corners.Count != 5)
                    {
                        var bounds = GeometryExtensions3.BoundsOfShapeGroupWrapper(polyline);
                        polyline = new Polyline
                        {
                            Corners = GeometryExtensions.GetCornerPoints(bounds.Min, bounds.Max, context)
                        }.CloseLoop(1e-6); //rectangle
                    }

                    polygons.Add(PathExtensions.OffsetRing(polyline, offsets, null, 1e-6));
                }
            }

            context.Rules = polygons;
        }

        public static List<BoundingBox> BuildCropRegions(this ViewExportContext context)
        {
            var view = context.ActiveView;
            var regions = new List<BoundingBox>();
            // With no active crop, a cube that reaches 10000 internal units from the origin in
            // every direction stands in for the crop region.
            var extent = ElementConverters.ConvertFromInternal(10000d, SpecTypeId.Length);
            if (view.CropBoxActive)
            {
                var cropLoops =
                    view.GetCropRegionShapeManager().GetCropLoops(context);

                foreach (var loop in cropLoops)
                {
                    var bounds = GeometryExtensions3.BoundsOfBoxes(loop);

                    if (context.IsVisible)
                    {
                        // For section views, the loop box is joined with the whole view outline.
                        bounds += context.Outline;
                    }
                    else
                    {
                        // For views other than sections, the crop loops are flat. Their depth is
                        // taken from the Z range of the view bounding box.
                        bounds.Min.Z = context.MinimumX;
                        bounds.Max.Z = context.MaximumX;
                    }

                    regions.Add(
                        bounds
                    );
                }
            }
            else
            {
                var minimum = new XYZ(-extent, -extent,
                    -extent);
                var maximum = new XYZ(extent, extent, extent);
                regions.Add(
                    new BoundingBox
                    {
                        Min = ElementConverters.XyzToPointData(minimum), Max = ElementConverters.XyzToPointData(maximum)
                    }
                );
            }

            return regions;
        }
        public static List<BoundingBox> GetOutlineRegions(this ViewExportContext context)
        {
            var view = context.ActiveView;
            var regions = new List<BoundingBox>();

            if (context.ActiveView.CropBoxActive)
            {
                var cropLoops =
                    view.GetCropRegionShapeManager().GetCropLoopCurves(context);
                foreach (var loop in cropLoops)
                {
                    var bounds = GeometryExtensions3.BoundsOfBoxes(loop);
                    regions.Add(
                        bounds
                    );
                }
            }
            else
            {
                // With no crop, the outline regions are a copy of the crop regions.
                regions = context.Faces.Select(face => face).ToList();
            }

            return regions;
        }
        public static List<Polyline> BuildPlanPolygons(this ViewExportContext context)
        {
            var view = context.ActiveView;

            var polygons = new List<Polyline>();

            if (context.ActiveView.CropBoxActive)
            {
                var cropLoops =
                    view.GetCropRegionShapeManager().GetCropLoopCurves(context);

                foreach (var loop in cropLoops)
                {
                    // Each loop is closed with a tolerance of 1e-6. Endpoints that lie closer
                    // together than this are treated as already joined.
                    polygons.Add(new Polyline {Corners = loop}.CloseLoop(1e-6));
                }
            }
            else
            {
                foreach (var row in context.Rows)
                {
                    var corners = BuildFaceQuad(row.Min, row.Max, context);
                    polygons.Add(new Polyline {Corners = corners}.CloseLoop(1e-6));
                }
            }

            return polygons;
        }
}
}
