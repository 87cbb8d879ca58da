// The project extraction: ToExtractionResult, FillExtraction, CreateViewState and their steps.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Resources;
using Routing;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;
using LineSegment = Geometry.LineSegment;
using ElementSet = Autodesk.Revit.UI.ElementSet;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static ElementCategoryInfo ToExtractionResult(this App.Settings.ExportOptions options, Document document, View view)
        {
            switch (options)
            {
                case CompositeSettings composite:
                    return BuildProjectExtraction(composite, document, view);
                case SettingsProvider provider:
                    return BuildLinkExtraction(provider, document, view);
                default:
                    throw new ArgumentException("Unsupported export options type.", nameof(options));
            }
        }
        public static ElementCategoryInfo BuildProjectExtraction(this CompositeSettings settings, Document document, View view)
        {
            BundleContext result = new BundleContext();
            ViewTagExtensions.ResolveFamilySymbols(settings.Sections, document, view);
            FillExtraction(result, settings, document, view);
            return result;
        }
        public static ElementCategoryInfo BuildLinkExtraction(this SettingsProvider settings, Document document, View view)
        {
            SelectionState result = new SelectionState();
            ViewTagExtensions.ResolveFamilySymbols(settings.Sections, document, view);
            FillExtraction(result, settings, document, view);
            return result;
        }
        public static void FillExtraction(this ElementCategoryInfo info, App.Settings.ExportOptions options, Document document, View view)
        {
            // Only sections hosted on a real level, with a positive id, are grouped by level.
            // Within each level they are ordered by the host level's project elevation.
            info.SectionsByLevel = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue > 0).GroupBy(s => s.Target.Host.LevelId.IntegerValue).ToDictionary(g => (long)g.Key, g => g.OrderBy(s => s.Target.Host.Level.ProjectElevation).ToList());
            // The visible-element map is built first because the link instances depend on it, and
            // the element map stored on ViewState is then rebuilt from that same map.
            Dictionary<Document, HashSet<ElementId>> visibleIds = ExportElementMap(document, (IExportSettings)info, view);
            info.LinksByName = document.GetLinkInstances(visibleIds);
            info.TransformsByName = info.LinksByName.ToDictionary(link => link.Key, link => link.Value.GetTotalTransform());
            info.Document = document;
            // ViewState must exist before ElementMap is assigned, and before AddLevelRecords,
            // which reads its ViewDirection.
            info.Profile = CreateViewState(document, view, options);
            info.Profile.ElementMap = ExportElementMap(document, (IExportSettings)info, visibleIds);
            // Extraction categories are resolved before element categories, following the same
            // order as the settings were filled.
            info.IncludedCategories = options.GetExtractionCategories(info);
            info.ExcludedCategories = info.GetElementCategories(options);
            // Parameter filters are keyed by name, and only the first filter with a given name is
            // kept, so duplicate names cannot make ToDictionary throw.
            info.FiltersByName = new FilteredElementCollector(document).OfClass(typeof(ParameterFilterElement)).GroupBy(x => x.Name).Select(x => x.First()).ToDictionary(x => x.Name, x => x as ParameterFilterElement);
            PairHolder<List<ElementKey2>, List<ElementKey2>> comparison = CompareElementsAfterDelete(document, info);
            info.Families = comparison.First;
            info.SecondaryKeys = comparison.Second;
            // Level records and floor faces come last because they rely on Document, ViewState and
            // LinkTransforms, all of which are set above.
            info.AddLevelRecords(options);
            info.AddFloorFaces(options);
        }
        public static void AddLevelRecords(this ElementCategoryInfo info, App.Settings.ExportOptions options)
        {
            // Nothing is added unless at least one section is hosted on a real level.
            if (!options.Sections.Any(x => x.Target.Host.LevelId.IntegerValue > 0)) return;
            foreach (Level level in new FilteredElementCollector(info.Document).OfClass(typeof(Level)))
            {
                // Levels whose flag parameter reads zero are skipped.
                if (level.get_Parameter((BuiltInParameter)(-1007111)).AsInteger() == 0) continue;
                double elevation = ElementConverters.ConvertToInternal(level.ProjectElevation, SpecTypeId.Length);
                // Each pose carries only the converted elevation as Z, with X and Y left at their
                // defaults, and the view direction as its direction.
                info.Sheets.Add(new Pose { Location = new Vector3D { Z = elevation }, Direction = info.Profile.ViewDirection });
            }
        }
        public static void AddFloorFaces(this ElementCategoryInfo info, App.Settings.ExportOptions options)
        {
            // Floor faces are collected only when some level-hosted section has a level whose
            // datum text is missing or does not contain both "WOOD" and "ALIGN".
            if (!options.Sections.Any(x => x.Target.Host.LevelId.IntegerValue > 0 && (x.Target.Host.Level.get_Parameter(BuiltInParameter.DATUM_TEXT).AsValueString() is not string s || (s.IndexOf("WOOD", StringComparison.OrdinalIgnoreCase) < 0 || s.IndexOf("ALIGN", StringComparison.OrdinalIgnoreCase) < 0)))) return;
            Document doc = info.Document;
            List<Document> documents = GetAllLinkedDocuments(doc);
            foreach (Document mdoc in documents)
            {
                Transform trans = null;
                // Find if the document is linked, if so, get its transform.
                if (mdoc.IsLinked) info.TransformsByName.TryGetValue(mdoc.PathName, out trans);
                Matrix4x4 transform = trans != null ? ElementConverters.ToMatrixData(trans) : null;
                var floors = new FilteredElementCollector(mdoc).OfClass(typeof(Floor)).OfCategory(BuiltInCategory.OST_Floors).WhereElementIsNotElementType();
                foreach (var item in floors)
                {
                    Floor floor = (Floor)item;
                    // Floors whose flag parameter reads zero are skipped.
                    if (floor.get_Parameter((BuiltInParameter)(-1001954)).AsInteger() == 0) continue;
                    // The largest top face and the largest bottom face are taken. First() throws
                    // if the floor yields no top or bottom face references.
                    Face topFace = HostObjectUtils.GetTopFaces(floor).Select(r => floor.GetGeometryObjectFromReference(r) as Face).OrderByDescending(x => x.Area).First();
                    Face bottomFace = HostObjectUtils.GetBottomFaces(floor).Select(r => floor.GetGeometryObjectFromReference(r) as Face).OrderByDescending(x => x.Area).First();
                    foreach (Face face in new Face[] { topFace, bottomFace })
                    {
                        if (!(face is PlanarFace planarFace)) continue;
                        ConstraintGroup convertedFace = ElementConverters.ToPlanarFaceData(planarFace);
                        // Any conversion that fails or comes back partial is skipped rather than
                        // added.
                        if (convertedFace is null || convertedFace.Parent is null || convertedFace.Children.Contains(null)) continue;
                        if (transform != null) convertedFace = GeometryExtensions2.TransformBy(convertedFace, transform);
                        info.Views.Add(convertedFace);
                    }
                }
            }
        }
        public static List<BuiltInCategory> GetElementCategories(this IExportSettings settings, App.Settings.ExportOptions options)
        {
            List<BuiltInCategory> categories;
            // A copy of the preset list is returned, so the Remove call below leaves the shared
            // preset whole for every later caller.
            if (settings.Profile.IsPlumbing) categories = new List<BuiltInCategory>(CategoryPresets.PlumbingCategories);
            else categories = new List<BuiltInCategory>(CategoryPresets.MechanicalCategories);
            BuiltInCategory[] filterCategories = options.Filters.Select(f => f.Category).ToArray();
            if (filterCategories.Contains((BuiltInCategory)(-2000190))) categories.Remove((BuiltInCategory)(-2000190));
            return categories;
        }
        public static Dictionary<string, RevitLinkInstance> GetLinkInstances(this Document document, Dictionary<Document, HashSet<ElementId>> availableLinks = null)
        {
            HashSet<ElementId> availableIds = null;
            // The indexer throws if a map is passed that has no entry for this document.
            if (availableLinks != null) availableIds = availableLinks[document];
            Dictionary<string, List<RevitLinkInstance>> links = new Dictionary<string, List<RevitLinkInstance>>();
            foreach (RevitLinkInstance link in new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)))
            {
                if (availableIds != null && !availableIds.Contains(link.Id)) continue;
                Document typeDoc = link.GetLinkDocument();
                // Link instances whose linked document is not loaded are skipped.
                if (typeDoc == null)
                {
                    continue;
                }
                PathExtensions.AddToListDictionary(links, typeDoc.PathName, link);
            }
            Dictionary<string, RevitLinkInstance> renderedLinks = new Dictionary<string, RevitLinkInstance>();
            foreach (var entry in links)
            {
                // For each linked document path, an instance whose type is a nested overlay is
                // preferred. Otherwise the first instance found is used.
                RevitLinkInstance firstLink = entry.Value.FirstOrDefault(x => ((RevitLinkType)x.Document.GetElement(x.GetTypeId())).IsNestedOverlay());
                if (firstLink == null) firstLink = entry.Value.First();
                renderedLinks[entry.Key] = firstLink;
            }
            return renderedLinks;
        }
        public static List<BuiltInCategory> GetExtractionCategories(this App.Settings.ExportOptions options, IExportSettings settings)
        {
            HashSet<BuiltInCategory> taggables = options.Filters.Select(f => f.Category).ToHashSet();
            // Categories of sections not hosted on a level, with a negative level id, are dropped
            // from the taggable set.
            List<BuiltInCategory> sectionCategories = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue < 0).Select(s => s.Target.Category).ToList();
            sectionCategories.ForEach(c => taggables.Remove(c));
            // Either of these two categories pulls in a third one as well.
            if (taggables.Contains((BuiltInCategory)(-2000200)) || taggables.Contains((BuiltInCategory)(-2000279)))
            {
                taggables.Add((BuiltInCategory)(-2000278));
            }
            // Excluded categories are removed after that addition, so they can still remove the
            // added category. The addition further down happens after the exclusions, so it is not
            // subject to them.
            settings.ExcludedCategories.ForEach(c => taggables.Remove(c));
            if (taggables.Contains((BuiltInCategory)(-2000190))) taggables.Add((BuiltInCategory)(-2002000));
            List<BuiltInCategory> alternateCategories = GetAlternateCategories(settings);
            List<BuiltInCategory> primaryCategories = GetPrimaryCategories(settings);
            // Host categories are the non-level section categories that are neither primary nor
            // alternate. Those categories, along with alternate ones, are removed from the result.
            List<BuiltInCategory> hostCategories = options.Sections.Where(s => s.Target.Host.LevelId.IntegerValue < 0).Select(s => s.Target.Category).Except(primaryCategories).Except(alternateCategories).ToList();
            List<BuiltInCategory> tagCategories = taggables.Except(alternateCategories).Except(hostCategories).ToList();
            return tagCategories;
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
                var points = GeometryExtensions3.SamplePoints(ElementConverters.ToCompositeCurve(curveLoop));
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

                var points = GeometryExtensions3.SamplePoints(ElementConverters.ToCompositeCurve(curveLoop));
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
                    ElementConverters.ToCompositeCurve(manager.GetAnnotationCropShape())));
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
        /// <summary>
        /// Collects the crop outlines of the section and callout markers shown in the view.
        /// </summary>
        public static void ComputeViewBounds(this ViewExportContext data, ExportOptions migrationData)
        {
            var viewL = data.ActiveView;
            var refDoc = data.ActiveView.Document;
            if (migrationData.Primary.IsEnabled)
            {
                var scope = new DependencyFilterScope();
                scope.ViewsByName = new Dictionary<string, View>();
                List<Element> viewPorts;
                // Views can share a name, so the first one enumerated is kept and later ones are
                // skipped; the name map then points at a single view.
                foreach (View elem in new FilteredElementCollector(refDoc).OfClass(typeof(View)))
                {
                    if (!scope.ViewsByName.ContainsKey(elem.Name))
                    {
                        scope.ViewsByName[elem.Name] = elem;
                    }
                }
                scope.VisibleIds = viewL.GetReferenceCallouts();

                // The active view goes first, followed by every section view, and viewer markers
                // are kept only when they pass the dependent check against this list.
                scope.AllowedIds = new List<ElementId> { viewL.Id };
                scope.AllowedIds.AddRange(new FilteredElementCollector(refDoc).OfClass(typeof(ViewSection)).ToElementIds());

                viewPorts = new FilteredElementCollector(refDoc, viewL.Id)
                        .OfCategory(BuiltInCategory.OST_Viewers)
                        .Where(scope.HasNoDependentAllowed)
                        .ToList();

                // Records that resolve to a null point are dropped before normalising, so Notes
                // and Columns stay the same length and in the same order.
                data.Notes = viewPorts.Select(scope.CreateVisibilityRecord).Where(DelegateCache.Instance.IsNotNullPoint).Select(DelegateCache.Instance.NormalizeCurvePoint).ToList();
                data.Columns = data.Notes.Select(DelegateCache.Instance.ToLoopHandle).ToList();
            }
        }
        public static Vector3 GetSplitOffset(this ViewCropRegionShapeManager manager, int index)
        {
            return ElementConverters.ToVectorData(manager.GetSplitRegionOffset(index));
        }
        public static SharedKindI ToOrientation(this Vector3 direction)
        {
            if (GeometryExtensions.IsParallel(direction, Vector3.UnitZ, 1e-06))
            {
                return SharedKindI.Kind1;
            }
            if (GeometryExtensions.IsParallel(direction, Vector3.UnitX, 1e-06))
            {
                return SharedKindI.Kind3;
            }
            if (GeometryExtensions.IsParallel(direction, Vector3.UnitY, 1e-06))
            {
                return SharedKindI.Kind2;
            }
            return SharedKindI.Kind0;
        }
        public static List<Vector3D> BuildFaceQuad(this Vector3D first, Vector3D second, Table table)
        {
            Vector3D start = GeometryExtensions2.ProjectPointOntoPlane(first, table.Left);
            Vector3D end = GeometryExtensions2.ProjectPointOntoPlane(second, table.Left);
            var startHeader = new LineSegment { First = start, Second = start + table.Header, IsClosed = true };
            var startFooter = new LineSegment { First = start, Second = start + table.Footer, IsClosed = true };
            var endHeader = new LineSegment { First = end, Second = end + table.Header, IsClosed = true };
            var endFooter = new LineSegment { First = end, Second = end + table.Footer, IsClosed = true };
            // The two corners opposite first and second come from crossing the header line through
            // one end with the footer line through the other, which gives the four points of a
            // face in the Left plane.
            Vector3D firstCorner = GeometryExtensions3.IntersectionPoint(startHeader, endFooter, true, 1e-06, 1e-06);
            Vector3D secondCorner = GeometryExtensions3.IntersectionPoint(startFooter, endHeader, true, 1e-06, 1e-06);
            // The points are ordered first, corner, second, corner, so they go around the quad
            // instead of crossing it.
            return new List<Vector3D> { first, firstCorner, second, secondCorner };
        }
        public static Dictionary<long, List<long>> ExportElementMap(this Document document, IExportSettings settings, Dictionary<Document, HashSet<ElementId>> elementsByDocument)
        {
            var result = new Dictionary<long, List<long>>();
            foreach (KeyValuePair<Document, HashSet<ElementId>> entry in elementsByDocument)
            {
                Document entryDocument = entry.Key;
                long linkId = GetLinkInstanceId(entryDocument, settings);
                // A linked document with no link instance id is left out. The host keeps -1 as its
                // key.
                if (linkId == -1 && entryDocument.IsLinked)
                {
                    continue;
                }

                List<ElementId> ids = entry.Value.ToList();
                // The id list is extended with intersecting elements before it is converted to raw
                // values, so the map holds more than the view-exported ids.
                AddIntersectingElementIds(ids, entryDocument, settings);
                result[linkId] = ids.Select(DelegateCache.Instance.GetElementIdValue).ToList();
            }
            return result;
        }
        public static List<BuiltInCategory> GetPrimaryCategories(this IExportSettings settings)
        {
            var dissolutionLevelCats = new List<BuiltInCategory>(CategoryPresets.StructuralCategories);
            // Floor categories join the primary list only when IncludeFloors is set.
            // GetAlternateCategories adds space categories only when it is not set, so the two
            // lists switch together.
            if (settings.Profile.IncludeFloors)
            {
                dissolutionLevelCats.AddRange(CategoryPresets.FloorCategories);
            }

            return dissolutionLevelCats;
        }
        public static List<BuiltInCategory> GetAlternateCategories(this IExportSettings settings)
        {
            var elementCats = new List<BuiltInCategory>(CategoryPresets.ArchitecturalCategories);
            if (!settings.Profile.IncludeFloors)
            {
                elementCats.AddRange(CategoryPresets.SpaceCategories);
            }
            return elementCats;
        }
        static public Polyline GetCropOutline(this Element element, bool referenceCallout, Dictionary<string, View> allViews)
        {
            Document refDoc = element.Document;
            ViewCropRegionShapeManager regionShapeManager = null;
            var referenceCalloutFilter = new ElementCategoryFilter(BuiltInCategory.OST_ReferenceViewer);
            IList<CurveLoop> loopList;
            Element callout;

            if (referenceCallout)
            {
                regionShapeManager = View.GetCropRegionShapeManagerForReferenceCallout(refDoc, element.Id);
            }
            else
            {
                var dependents = element.GetDependentElements(referenceCalloutFilter);
                if (!dependents.Any())
                {
                    var stringName = element.get_Parameter(ReferenceNameParameter)?.AsString();
                    // With no dependent reference callout, the view is looked up by the name
                    // stored on the element. The callout is used only if it has exactly that name.
                    if (stringName != null && allViews.TryGetValue(stringName, out View callout2))
                        dependents.Add(callout2.Id);
                }
                // Only the first dependent is used; the loop breaks after one pass, so when there
                // are several dependents, which one wins depends on enumeration order.
                foreach (ElementId depId in dependents)
                {
                    callout = refDoc.GetElement(depId) as View;
                    regionShapeManager = (callout as View).GetCropRegionShapeManager();
                    break;
                }
            }

            // If no dependent callout was found and no view matched the name, there is no manager
            // and no outline is returned; a dependent that is not a View throws one step earlier.
            if (regionShapeManager == null) return null;
            loopList = regionShapeManager.GetCropShape();
            // Only the first crop loop is converted, so a split crop region gives only its first
            // piece; an empty shape returns null.
            var crv = loopList.FirstOrDefault();
            if (crv == null)
            {
                return null;
            }
            return CurveConversions.ToPolyline(ElementConverters.ToCompositeCurve(crv));
        }

        /// <summary>
        /// Adds the elements joined to the node's connectors in the current system as its
        /// children, ordered by element id.
        /// </summary>
        public static void AddConnectedNodes(this ConnectorTree cq, ConnectorNode d)
        {
            var element = currentDocument.GetElement(d.NodeId);
            var connectors = element.GetConnectorManager()?.Connectors;
            if (connectors == null) return;

            foreach (Connector connector in connectors)
            {
                var connectorSystem = connector.MEPSystem;
                // When checkElementsDownstream is set, connectors with no system are ignored.
                // Otherwise they are still followed.
                if (connectorSystem == null && parameterIdsLoaded) continue;

                // This filters out from downstream-series the large first-level that branches out
                // So that the search is only limited to downstream-series from the selected
                if (connectorSystem != null && connectorSystem.Id != currentSystem.Id)
                {
                    continue;
                }

                if (connectorSystem is ElectricalSystem && (connectorSystem as ElectricalSystem).IsMultipleNetwork)
                { continue; }

                var found = FindOppositeConnector(connector);
                if (found == null) continue;

                var downstreamElement = found.Owner;
                // With viewOnly set, the walk stays inside the element set gathered by
                // GetSystemMembers.
                if (elementsLoaded && !elements.Contains(downstreamElement)) continue;

                // Without the downstream check, the walk stops before system elements such as duct
                // systems, piping systems and circuits.
                if (!parameterIdsLoaded && elementFilter.PassesFilter(downstreamElement)) continue;

                var connectorNode = new ConnectorNode() { NodeId = downstreamElement.Id, ConnectorPort = connector, Parent = d };
                d.Children.Add(connectorNode);
            }
            // Children are ordered by element id so the paths from AddPaths come out in a
            // repeatable order.
            d.Children.Sort((ii, jj) =>
            {
                return ii.NodeId.IntegerValue.CompareTo(jj.NodeId.IntegerValue);
            });
        }
        /// <summary>
        /// Collects the starting elements: base equipment, mechanical or electrical equipment in
        /// the system, and the boundary element reached from each other member. Duplicates are
        /// removed at the end.
        /// </summary>
        public static List<Element> CollectSystemElements(this MEPSystem ms)
        {
            var elements = new List<Element>();
            if (ms.BaseEquipment != null) elements.Add(ms.BaseEquipment);

            foreach (object obj in ms.Elements)
            {
                if (obj is FamilyInstance famInst)
                {
                    var famSys = famInst.MEPModel;
                    if (famSys != null && (famSys is Autodesk.Revit.DB.Mechanical.MechanicalEquipment || famSys is ElectricalEquipment))
                    {
                        elements.Add(famInst);
                    }
                }
            }

            Element separateEquipmentInSystem;
            foreach (FamilyInstance equipment in ms.Elements)
            {
                if (equipment == null) continue;
                separateEquipmentInSystem = equipment;
                if (!elements.Contains(separateEquipmentInSystem))
                {
                    var el = FindBoundaryElement(separateEquipmentInSystem, null);
                    if (el != null) elements.Add(el);
                }
            }

            // Without the downstream check, members that touch a system element also add their
            // boundary element as a start.
            if (!parameterIdsLoaded)
            {
                foreach (var el in ElementExtensions.elements)
                {
                    if (el == null) continue;

                    var elCon = el.GetConnectorManager();
                    foreach (Connector connector in elCon.Connectors)
                    {
                        foreach (Connector other in connector.AllRefs)
                        {
                            if (elementFilter.PassesFilter(other.Owner))
                            {
                                var hostEl = FindBoundaryElement(el, null);
                                if (hostEl != null) elements.Add(hostEl);
                            }
                        }
                    }
                }
            }

            return elements.Distinct().ToList();
        }
        /// <summary>
        /// Walks outward through connected elements on the current system, never going back through
        /// exceptConnector. It returns the first owner of an open connector or of a connector on a
        /// system element. If a neighbour is a system element, input itself is returned.
        /// </summary>
        public static Element FindBoundaryElement(this Element input, Connector exceptConnector)
        {
            var connectorSet = input.GetConnectorManager()?.Connectors;
            if (connectorSet == null) return null;

            Element result = null;
            foreach (Connector contor in connectorSet)
            {
                if (contor.MEPSystem == null || contor.MEPSystem.Id != currentSystem.Id) continue;

                if (exceptConnector != null && contor.IsConnectedTo(exceptConnector))
                {
                    continue;
                }

                if (contor.IsConnected == false || elementFilter.PassesFilter(contor.Owner))
                {
                    result = contor.Owner;
                    break;
                }
                else
                {
                    foreach (Connector other in contor.AllRefs)
                    {
                        // Only End and Reference connectors lead to a neighbouring element. Other
                        // connector types are passed over.
                        if (other.ConnectorType != ConnectorType.End && other.ConnectorType != ConnectorType.Reference) continue;
                        var parent = other.Owner;
                        if (parent.Id == contor.Owner.Id) continue;
                        if (exceptConnector != null && parent.Id == exceptConnector.Owner.Id) continue;

                        if (elementFilter.PassesFilter(parent)) return input;

                        result = FindBoundaryElement(parent, contor);
                        if (result != null) return result;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// For electrical systems, wires listed under the system id in multipleNetWork are added to
        /// the members.
        /// </summary>
        public static List<Element> GetSystemMembers(this MEPSystem ms, Dictionary<ElementId, List<Autodesk.Revit.DB.Electrical.Wire>> multipleNetWork)
        {
            ElementSet elementSet = null;
            List<Wire> wires = null;
            if (ms is Autodesk.Revit.DB.Mechanical.MechanicalSystem ductSystem)
            {
                elementSet = ductSystem.DuctNetwork;
            }
            else if (ms is Autodesk.Revit.DB.Plumbing.PipingSystem pipeSystem)
            {
                elementSet = pipeSystem.PipingNetwork;
            }
            else if (ms is Autodesk.Revit.DB.Electrical.ElectricalSystem electSystem)
            {
                elementSet = electSystem.Elements;
                multipleNetWork.TryGetValue(electSystem.Id, out wires);
            }
            var resultList = new List<Element>();
            if (elementSet != null)
            {
                foreach (Element element in elementSet) resultList.Add(element);
            }
            if (wires != null) resultList.AddRange(wires);

            return resultList;
        }
        public static ConnectorTree BuildSystemTree(this MEPSystem ms, bool checkElementsDownstream, bool viewOnly, Dictionary<ElementId, List<Autodesk.Revit.DB.Electrical.Wire>> multipleNetWork)
        {
            // These fields are shared static state read by VisitNode, AddConnectedNodes,
            // ShouldStopAt, CollectSystemElements and FindBoundaryElement, so only one tree can be
            // built at a time. They must all be set before CollectSystemElements runs, because it
            // reads parameterIdsLoaded, elements and elementFilter.
            currentSystem = ms;
            currentDocument = ms.Document;
            elementsLoaded = viewOnly;
            elements = GetSystemMembers(ms, multipleNetWork);
            parameterIdsLoaded = checkElementsDownstream;
            // A fresh cache per build keeps nodes from an earlier system from suppressing nodes of
            // this one.
            elementCache = new Dictionary<ElementId, ConnectorNode>();
            elementFilter = new LogicalOrFilter(new List<ElementFilter>() { new ElementCategoryFilter(BuiltInCategory.OST_DuctSystem), new ElementCategoryFilter(BuiltInCategory.OST_PipingSystem), new ElementCategoryFilter(BuiltInCategory.OST_ElectricalCircuit) });
            // These are the family part type values that make ShouldStopAt keep a single-path
            // fitting inside its run instead of ending the run there.
            allowedParameterValues = new List<int> { 6, 7, 11, 10 };

            var result = new ConnectorTree();
            var systemElements = ms.CollectSystemElements();
            foreach (var element in systemElements)
            {
                // A start element already reached while walking from an earlier start is skipped,
                // so each element belongs to only one root.
                if (elementCache.ContainsKey(element.Id)) continue;

                var connectorNode = new ConnectorNode() { NodeId = element.Id };
                result.Nodes.Add(connectorNode);
                result.VisitNode(connectorNode);
            }

            if (result.Nodes == null)
            {
                Logger.Fail(String.Format(StringTable.NoElementsInSystem(), RevitElementExtensions.GetIntegerId(ms.Id)));
            }
            return result;
        }
        public static void VisitNode(this ConnectorTree results, ConnectorNode cq)
        {

            var elementId = cq.NodeId;
            // The cache check is the only cycle guard in the recursive walk, so a node must be
            // cached before its children are visited.
            var containsKey = elementCache.ContainsKey(elementId);
            if (containsKey) return;

            elementCache[elementId] = cq;
            results.AddConnectedNodes(cq);

            cq.Children.ForEach(dinst =>
            {
                results.VisitNode(dinst);
            });
        }
        public static List<List<ElementId>> GetSystemPaths(this MEPSystem ms, bool checkElementsDownstream, bool viewOnly, Dictionary<ElementId, List<Wire>> multipleNetwork = null)
        {
            // Electrical systems are refused here, even though the tree builder can handle them.
            if (ms is ElectricalSystem)
            {
                Logger.Fail(StringTable.ElectricalSystemsNotSupported());
                return null;
            }
            var ducts = BuildSystemTree(ms, checkElementsDownstream, viewOnly, multipleNetwork);
            if (ducts.Nodes == null) return null;

            var resultss = new List<List<ElementId>>();
            foreach (var cq in ducts.Nodes)
            {
                resultss.AddPaths(cq);
            }
            return resultss;
        }
        public static List<List<ElementId>> GetMepSystemGroups(this Document document, View view, List<MEPCurve> curves)
        {
            // Only system types that actually occur on the given curves are collected, and curves
            // without a system are ignored. When none of the curves has a system, no type filter
            // is added and every MEPSystem in the document is considered.
            var systemTypes = curves.Select(c => c.MEPSystem?.GetType()).Where(t => t != null).ToHashSet();
            List<ElementFilter> filters = systemTypes.Select(t => new ElementClassFilter(t)).Cast<ElementFilter>().ToList();
            FilteredElementCollector collector = new FilteredElementCollector(document).OfClass(typeof(MEPSystem));
            if (filters.Any()) collector.WherePasses(new LogicalOrFilter(filters));
            List<Element> systems = new List<Element>();
            foreach (Element element in collector)
            {
                // A bounding box in the view is used as the visibility test, but only for the host
                // document. Systems in a linked document are all kept, because view-specific
                // bounding boxes do not apply to them.
                if (document.IsLinked || element.get_BoundingBox(view) != null) systems.Add(element);
            }
            Dictionary<ElementId, List<Wire>> wireMap = new Dictionary<ElementId, List<Wire>>();
            // The wire map is built only when at least one electrical system type is present, and
            // it stays empty otherwise.
            if (systemTypes.Contains(typeof(ElectricalSystem))) wireMap = GetWiresByMepSystem(document);
            List<List<ElementId>> systemComponentGroups = new List<List<ElementId>>();
            foreach (MEPSystem system in systems)
            {
                // Electrical systems are grouped by their unconnected wires. Every other system is
                // split into paths, and each path becomes its own group.
                if (system is ElectricalSystem electricalSystem)
                {
                    List<ElementId> systemComponents = GetUnconnectedWireIds(electricalSystem, wireMap);
                    // Empty wire groups are dropped so that callers never receive an empty group
                    // from an electrical system.
                    if (systemComponents.Any()) systemComponentGroups.Add(systemComponents);
                }
                else
                {
                    List<List<ElementId>> paths = GetSystemPaths(system, false, false, wireMap);
                    // A null result from GetSystemPaths means the system contributes nothing; it
                    // is not treated as an error.
                    if (paths != null) systemComponentGroups.AddRange(paths);
                }
            }
            return systemComponentGroups;
        }

        /// <summary>The wires of each electrical system, by the system's id (for GetMepSystemGroups).</summary>
        public static Dictionary<ElementId, List<Wire>> GetWiresByMepSystem(this Document document)
        {
            var wires = new Dictionary<ElementId, List<Wire>>();
            foreach (Wire wire in new FilteredElementCollector(document).OfClass(typeof(Wire)))
            {
                if (wire.MEPSystem is ElectricalSystem) PathExtensions.AddToListDictionary(wires, wire.MEPSystem.Id, wire);
            }
            return wires;
        }

        /// <summary>The ids of the system's wires (from the map) with an end joined to nothing.</summary>
        public static List<ElementId> GetUnconnectedWireIds(this ElectricalSystem system, Dictionary<ElementId, List<Wire>> wireMap)
        {
            if (!wireMap.TryGetValue(system.Id, out List<Wire> wires)) return new List<ElementId>();
            return wires.Where(w => GetConnectorManager(w)?.Connectors.Cast<Connector>().Any(c => !c.IsConnected) ?? true).Select(w => w.Id).ToList();
        }

        private sealed partial class DelegateCache
        {
            /// <summary>The single shared target of the cached delegates (callers use DelegateCache.Instance).</summary>
            internal static readonly DelegateCache Instance = new DelegateCache();
        }

        private sealed class DependencyFilterScope
        {
            public Dictionary<string, View> ViewsByName;
            public IList<ElementId> VisibleIds;
            public List<ElementId> AllowedIds;

            /// <summary>A marker passes when none of the elements that depend on it is an allowed view.</summary>
            public bool HasNoDependentAllowed(Element marker) => !marker.GetDependentElements(null).Any(AllowedIds.Contains);

            /// <summary>The crop outline of the marker's view (a reference callout's through its own crop).</summary>
            public Polyline CreateVisibilityRecord(Element marker) => GetCropOutline(marker, VisibleIds.Contains(marker.Id), ViewsByName);
        }
    }
}
