/*
 * Supplies extension helpers for Revit views and elements that an export pipeline uses to decide
 * which views, elements and spaces take part and where their bounds lie. Sheets are expanded into
 * their placed views, and each view yields a rotation transform, its owned or dependent views, and
 * a phase id that can be mapped into a linked model. Element membership is found either by running
 * a custom exporter over one view or by testing bounding boxes and space boundaries against the
 * faces and rows held in a ViewExportContext. Linked-model geometry is moved into host coordinates
 * with a supplied Transform before any comparison.
 */
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Routing;
using Shared.Codes;
using RevitElementExtensions = RevitExtensions.ElementExtensions;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    /// These extension methods are used in data structures principally during various collection manipulation steps. 
    /// 
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Parameters are addressed by raw enum values cast to BuiltInParameter; get_Parameter
        /// returns null when a view lacks one.
        /// </summary>
        private const BuiltInParameter ReferenceNameParameter = (BuiltInParameter)(-1005112);
        private const BuiltInParameter CropActiveParameter = (BuiltInParameter)(-1005094);
        private const BuiltInParameter ViewPhaseParameter = (BuiltInParameter)(-1012102);








        public static bool IsCropActive(this View view)
        {
            // The crop counts as active if either the view flag or the parameter value is 1. A
            // missing parameter counts as inactive.
            return view.CropBoxActive || view.get_Parameter(CropActiveParameter)?.AsInteger() == 1;
        }

        /// <summary>
        /// Finds the view that owns the element.
        /// </summary>
        public static View GetOwnerView(this Element element)
        {
            // Null is returned for a null element, a null owner id, or the integer id -1, which
            // Revit gives to elements that no view owns; the final 'as' cast also yields null when
            // the owner is not a View.
            if (element?.OwnerViewId == null ||
                RevitElementExtensions.GetIntegerId(element.OwnerViewId) == -1)
            {
                return null;
            }

            return element.Document.GetElement(element.OwnerViewId) as View;
        }

        public static ElementId GetLinkedPhaseId(this Document document, RevitLinkInstance linkInstance, View view)
        {
            Document viewDocument = view.Document;
            // The phase always comes from the view, so the same view phase is either returned
            // directly or translated for the link.
            ElementId phaseId = view.get_Parameter(ViewPhaseParameter).AsElementId();
            if (!document.IsLinked)
            {
                return phaseId;
            }

            // The link type is fetched from the view's document through the instance's type id,
            // and its phase map translates host phase ids into the linked document's phase ids;
            // the dictionary indexer throws if the view's phase has no entry.
            IDictionary<ElementId, ElementId> phaseMap = ((RevitLinkType)viewDocument.GetElement(linkInstance.GetTypeId())).GetPhaseMap();
            return phaseMap[phaseId];
        }

        /// <summary>
        /// This gets the fillpattern that matches a solid pattern.
        /// </summary>
        public static FillPatternElement FindSolidFillPattern(this Document document)
        {
            // The first solid pattern in collector order is returned, whichever target it has;
            // null means the document holds no solid fill pattern.
            foreach (FillPatternElement fillPatternElem in new FilteredElementCollector(document).OfClass(typeof(FillPatternElement)))
            {
                FillPattern pattern = fillPatternElem.GetFillPattern();
                if (pattern.IsSolidFill)
                    return fillPatternElem;
            }

            return null;
        }

        /// <summary>
        /// This checks if the element is a section marker and returns its section view
        /// </summary>
        public static ViewSection GetOwnerSection(this Element element)
        {
            // Only elements whose category integer id equals this fixed value go on; all others
            // return null at once.
            if (!(RevitElementExtensions.GetIntegerId(element.Category.Id) == -2000278)) { return null; }

            // A null filter asks for every dependent element, and the first one that is a
            // ViewSection is returned.
            ICollection<ElementId> depIds = element.GetDependentElements(null);
            foreach (ElementId depId in depIds)
            {
                Element depElem = element.Document.GetElement(depId);
                if (depElem is ViewSection asVSection)
                {
                    return asVSection;
                }
            }

            return null;
        }



        /// <summary>
        /// Expansion is one level deep: each sheet is replaced by the views in its viewports, other
        /// views keep their place, and a view both listed and placed on a listed sheet appears
        /// twice.
        /// </summary>
        public static List<View> FlattenViews(this List<View> views)
        {
            var result = new List<View>();
            foreach (View view in views)
            {
                if (view is ViewSheet sheet)
                {
                    result.AddRange(FlattenViews(sheet));
                }
                else
                {
                    result.Add(view);
                }
            }
            return result;
        }

        public static List<View> FlattenViews(this ViewSheet sheet)
        {
            Document document = sheet.Document;
            var result = new List<View>();
            foreach (ElementId viewportId in sheet.GetAllViewports())
            {
                var viewport = document.GetElement(viewportId) as Viewport;
                // Viewports whose view id does not resolve to a View are dropped rather than added
                // as null.
                var placedView = document.GetElement(viewport.ViewId) as View;
                if (placedView != null)
                {
                    result.Add(placedView);
                }
            }
            return result;
        }

        public static Transform GetViewTransform(this View view)
        {
            if (view is ViewPlan)
            {
                // AngleOnPlaneTo measures counterclockwise about Z from 0 to 2π, so a plan whose
                // right direction is (0,1,0) gives π/2 and a 90° rotation.
                double angle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
                return Transform.CreateRotation(XYZ.BasisZ, angle);
            }

            if (view is ViewSection || view is View3D)
            {
                double angle = XYZ.BasisX.AngleOnPlaneTo(view.RightDirection, XYZ.BasisZ);
                Transform rotation = Transform.CreateRotation(XYZ.BasisZ, angle);
                // Undoing the rotation first puts the up direction in the YZ plane, so the tilt is
                // measured about X; a section with right (1,0,0) and up (0,0,1) gives rotation 0
                // and tilt π/2.
                double tiltAngle = XYZ.BasisY.AngleOnPlaneTo(rotation.Inverse.OfVector(view.UpDirection), XYZ.BasisX);
                Transform tilt = Transform.CreateRotation(XYZ.BasisX, tiltAngle);
                // The product applies the tilt first and the rotation second; any view type other
                // than plan, section or 3D yields null.
                return rotation * tilt;
            }

            return null;
        }

        public static Dictionary<Document, HashSet<ElementId>> ExportElementMap(this Document document, IExportSettings settings, View view)
        {
            // The export context gathers the elements the exporter visits, so
            // GetDocumentElementMap is only meaningful after Export has returned.
            var exportContext = new SingleViewExport(document, null, view);
            // Geometric objects are skipped because only element identity per document is wanted,
            // annotation objects are included so 2D content is counted, and errors do not end the
            // run.
            var exporter = new CustomExporter(document, exportContext)
            {
                ShouldStopOnError = false,
                IncludeGeometricObjects = false,
                Export2DIncludingAnnotationObjects = true
            };
            exporter.Export(new List<ElementId> { view.Id });
            return exportContext.GetDocumentElementMap();
        }


        /// <summary>
        /// Tests whether a spatial element belongs to the view. When the element is transformed (intended for the
        /// geometry of spaces in linked models) then the boundaries are transformed as well.
        /// </summary>
        public static bool IntersectsSpace(this SpatialElement spatialElement, Transform transform, ViewExportContext viewData)
        {
            if (viewData.IsVisible)
            {
                var boxFilter = new BoxFilterBuilder();
                var box = spatialElement.get_BoundingBox(null);
                if (box == null)
                    return false;

                // Both transformed box corners are projected onto the plane of viewData.Left and
                // re-bounded, since projection can swap which corner is smallest.
                Vector3D lower = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(transform.OfPoint(box.Min)), viewData.Left);
                Vector3D upper = GeometryExtensions2.ProjectPointOntoPlane(ElementConverters.XyzToPointData(transform.OfPoint(box.Max)), viewData.Left);
                boxFilter.Reference = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { lower, upper });
                return viewData.Rows.Any(boxFilter.MatchesReference);
            }

            {
                var boundsChecker = new SpaceBoundsChecker();
                // Code1 and Code2 settle the result without any geometry test; any other status
                // falls through to the box and boundary checks.
                CodeA status = RevitElementExtensions.GetSpatialStatus(spatialElement);
                if (status == CodeA.Code1)
                    return false;
                if (status == CodeA.Code2)
                    return true;

                var assocBox = spatialElement.get_BoundingBox(null);
                if (assocBox == null)
                    return false;

                List<BoundingBox> faces = viewData.Faces;
                // Boundary probes are flattened to the middle height of the first face, so the
                // face list must not be empty.
                var levelHeight = (faces.First().Min.Z + faces.First().Max.Z) / 2d;

                var lowerPoint = ElementConverters.XyzToPointData(transform.OfPoint(assocBox.Min));
                var upperPoint = ElementConverters.XyzToPointData(transform.OfPoint(assocBox.Max));
                // X and Y come from the transformed corners, while Z is taken from the
                // untransformed box and converted to internal length units.
                lowerPoint.Z = ElementConverters.ConvertToInternal(assocBox.Min.Z, SpecTypeId.Length);
                upperPoint.Z = ElementConverters.ConvertToInternal(assocBox.Max.Z, SpecTypeId.Length);

                boundsChecker.Reference = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { lowerPoint, upperPoint });
                // A cheap rejection: if the space's box lies outside every face, no boundary point
                // can match, so the tessellation below is skipped.
                if (faces.All(boundsChecker.IsOutsideReference))
                    return false;

                SpatialElementBoundaryOptions boundaryOptions = new SpatialElementBoundaryOptions
                {
                    SpatialElementBoundaryLocation = SpatialElementBoundaryLocation.Finish
                };
                // The boundary loops will be offset to the inside surface of
                // the surrounding walls and columns.

                foreach (var loop in spatialElement.GetBoundarySegments(boundaryOptions))
                {
                    foreach (var segment in loop)
                    {
                        Curve curve = segment.GetCurve();
                        var curvePoints = curve.Tessellate();
                        foreach (var spacePoint in curvePoints)
                        {
                            var probe = new PointProbe();
                            probe.Reference = ElementConverters.XyzToPointData(transform.OfPoint(spacePoint));
                            // The probe is rebuilt with the level height so only its plan position
                            // decides the match; the first matching point ends the search with
                            // true.
                            probe.Reference = GeometryFactory.CreatePoint(probe.Reference.X, probe.Reference.Y, levelHeight);
                            if (faces.Any(probe.MatchesReverseReference))
                            {
                                return true;
                            }
                        }
                    }
                }

                return false;
            }
        }
        static public bool HasTransparentOverrides(this View referenceView)
        {
            // Enabled view filters are checked before category overrides; any nonzero transparency
            // on either returns true at once.
            foreach (ElementId elemId in referenceView.GetFilters())
            {
                if (referenceView.GetIsFilterEnabled(elemId))
                {
                    OverrideGraphicSettings ogs = referenceView.GetFilterOverrides(elemId);
                    if (ogs.Transparency != 0)
                    {
                        return true;
                    }
                }
            }

            foreach (Category cat in referenceView.Document.Settings.Categories)
            {
                // Categories that do not allow visibility control in this view are skipped before
                // their overrides are read.
                if (cat.get_AllowsVisibilityControl(referenceView))
                {
                    OverrideGraphicSettings ogs = referenceView.GetCategoryOverrides(cat.Id);
                    if (ogs.Transparency != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        public static BoundingBoxIntersectsFilter CreateBoxFilter(this ViewExportContext context, Transform transform)
        {
            var state = new BoxFilterState();
            state.Transform = transform;
            View view = context.ActiveView;
            // Only the first row's min and max are used as the base box for the filter.
            Vector3D min = context.Rows.First().Min;
            Vector3D max = context.Rows.First().Max;
            Vector3D lower = GeometryFactory.CreatePoint(min.X, min.Y, min.Z);
            Vector3D upper = GeometryFactory.CreatePoint(max.X, max.Y, max.Z);
            List<XYZ> points;
            if (view.CropBoxActive)
            {
                // With an active crop, the quad corners are joined by the start point of every
                // edge of the view solid, so the outline covers the crop volume.
                points = BuildFaceQuad(lower, upper, context).Select(DelegateCache.Instance.ToPointFromLine).ToList();
                foreach (Edge edge in RevitElementExtensions.GetViewSolid(view, false).Edges)
                {
                    points.Add(edge.AsCurve().GetEndPoint(0));
                }
            }
            else
            {
                List<Vector3D> corners = BuildFaceQuad(lower, upper, context);
                // Without a crop, the Z of the first two corners is set from MinimumX and MaximumX
                // to give the box its depth range.
                corners[0].Z = context.MinimumX;
                corners[1].Z = context.MaximumX;
                points = corners.Select(DelegateCache.Instance.ToEndPointFromLine).ToList();
            }

            if (state.Transform != null)
            {
                points = points.Select(state.TransformPoint).ToList();
            }

            // The outline starts as a single point at the first entry and grows by each point
            // added, yielding the smallest box that holds them all.
            state.Outline = new Outline(points[0], points[0]);
            points.ForEach(state.AddPointToOutline);
            return new BoundingBoxIntersectsFilter(state.Outline);
        }
        public static List<BoundingBox> ComputeBoundingOutlines(this List<ElementGroup> groups, IExportSettings settings, List<Block2> blocks)
        {
            var collector = new ElementCollector();
            // An empty group list gives null, while groups that yield no usable bounds give an
            // empty list.
            if (!groups.Any())
            {
                return null;
            }

            var points = new List<Vector3D>();
            Pose pose = settings.Profile.Left;
            foreach (ElementGroup group in groups)
            {
                foreach (Element element in group.Elements)
                {
                    if (element.Document.IsLinked)
                    {
                        // Linked elements are placed with the transform stored under their
                        // document's path name; those with no stored transform or no bounding box
                        // add no points.
                        if (settings.TransformsByName.TryGetValue(element.Document.PathName, out Transform linkTransform))
                        {
                            BoundingBoxXYZ box = element.get_BoundingBox(null);
                            if (box != null)
                            {
                                Vector3D min = ElementConverters.XyzToPointData(linkTransform.OfPoint(box.Min));
                                Vector3D max = ElementConverters.XyzToPointData(linkTransform.OfPoint(box.Max));
                                points.AddRange(GeometryExtensions.GetBoxCorners(min, max));
                            }
                        }
                    }
                    else
                    {
                        // Host elements use their bounding box in the profile's active view, and a
                        // null conversion adds no points.
                        BoundingBox bounds = ElementConverters.ToBoundsData(element.get_BoundingBox(settings.Profile.ActiveView));
                        if (bounds != null)
                        {
                            points.AddRange(GeometryExtensions.GetBoxCorners(bounds.Min, bounds.Max));
                        }
                    }
                }
            }

            // The margin is five times the largest block scale on every axis, for example a
            // largest scale of 2 widens each side by 10.
            double scale = blocks.Select(DelegateCache.Instance.MeasureMatrixScale).Max();
            Vector3 margin = new Vector3 { X = scale, Y = scale, Z = scale } * 5d;
            collector.Other = GeometryExtensions3.BoundsOfBoxes(points);
            if (collector.Other == null) return new List<BoundingBox>();
            // The widened corners are projected onto the profile's Left pose plane and bounded
            // again before each profile row is mapped through ComputeMidpoint.
            Vector3D lower = GeometryExtensions2.ProjectPointOntoPlane(collector.Other.Min - margin, pose);
            Vector3D upper = GeometryExtensions2.ProjectPointOntoPlane(collector.Other.Max + margin, pose);
            collector.Other = GeometryExtensions3.BoundsOfBoxes(new List<Vector3D> { lower, upper });
            return settings.Profile.Rows.Select(collector.ComputeMidpoint).ToList();
        }
    }
}
