/*
 * Extension helpers that turn Revit elements and views into the geometry the export uses:
 * projected and padded bounding boxes, crop outlines, intersects filters and checks on view state.
 * Element boxes are read in model space. Boxes from linked documents are moved through the link
 * instance transform, found by document path name. The points are then wrapped in axis-aligned
 * boxes, projected onto the view's projection line and clipped against the view boxes or the crop
 * box. The view checks only read built-in parameters, filter and category overrides and crop
 * region managers. CreateIntersectsFilter builds on MakeCornerPoints and GetViewDepth, and
 * IntersectsRoomBounds relies on the view and plan boxes held by the ExportElementRef it receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using x4e905feb18d0542b;
using Model;
using Geometry.Model;
using Geometry;
using ReportBlocks;
using RevitHelpers;
using PathPlanning;
using App.Core;
using DB = Autodesk.Revit.DB;

namespace App.Geometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Collects the corners of every element's bounding box in the groups and pads their
        /// overall box by five times the largest scale size. It then projects that box onto the
        /// view's projection line and clips it against each view box. Returns null for no groups,
        /// an empty list when no element yields a box, and otherwise one box per view box that
        /// overlaps the padded extents.
        /// </summary>
        public static List<BoundingBox> BuildScopeBoxes(
            this List<ElementGroup> groups,
            ExtractionContext context,
            List<ScaleEntry> scales)
        {
            // Empty input returns null, unlike the empty list returned later when groups exist but
            // no element has a box, so callers must handle both.
            if (!groups.Any()) return null;

            List<Point2> points = new List<Point2>();
            var projectionLine = context.ViewReference.ProjectionLine;
            foreach (ElementGroup group in groups)
            {
                foreach (var element in group.Elements)
                {
                    // Linked elements use their model-space box (null view), moved into host
                    // coordinates with the link transform. A linked element whose document path is
                    // not in LinkTransforms contributes no points.
                    if (element.Document.IsLinked)
                    {
                        DB.Transform linkTransform;
                        if (context.LinkTransforms.TryGetValue(element.Document.PathName, out linkTransform))
                        {
                            var elementBox = element.get_BoundingBox(null);
                            if (elementBox != null)
                            {
                                Point2 min = GeometryConverter.ToPoint(linkTransform.OfPoint(elementBox.Min));
                                Point2 max = GeometryConverter.ToPoint(linkTransform.OfPoint(elementBox.Max));
                                points.AddRange(PlanningExtensions.BoxCorners(min, max));
                            }
                        }
                    }
                    else
                    {
                        // Obtener bounding box en el sistema de coordenadas actual
                        var bounds = GeometryConverter.ToGeometry(element.get_BoundingBox(context.ViewReference.View));
                        // Host elements use the view-specific bounding box, and a null box adds
                        // nothing.
                        if (bounds != null) points.AddRange(PlanningExtensions.BoxCorners(bounds.Min, bounds.Max));
                    }
                }
            }

            // Expandir el bounding box según la mayor escala
            double largestSize = scales.Select(scale => scale.Size).Max();
            // The scales list must be non-empty, since Max on an empty sequence throws. Example: a
            // largest size of 2 gives a border of 10 on each axis, so a min corner at (0,0,0)
            // becomes (-10,-10,-10) and the max corner moves out by the same amount.
            var border = new Vector() { X = largestSize, Y = largestSize, Z = largestSize } * 5;
            var expanded = GeometryExtensions3.BoundingBox(points);
            // No collected points means no box, and this is reported as an empty list rather than
            // null.
            if (expanded == null) return new List<BoundingBox>();
            // Only the two padded extremes are projected, and a new axis-aligned box is built from
            // the projected pair, so the result is the box spanned by those two points.
            var expandedMin = CurveExtensions2.ProjectPointOntoLine(expanded.Min - border, projectionLine);
            var expandedMax = CurveExtensions2.ProjectPointOntoLine(expanded.Max + border, projectionLine);
            expanded = GeometryExtensions3.BoundingBox(new List<Point2> { expandedMin, expandedMax });
            // Each view box is intersected with the padded box using a 1e-6 tolerance. View boxes
            // with no overlap give null and are dropped, so the list can be shorter than
            // ViewBoxes.
            return context.ViewReference.ViewBoxes
                    .Select(box => GeometryExtensions2.IntersectAllCurves(new List<BoundingBox> { expanded, box }, 1e-06))
                    .Where(box => box != null).ToList();
        }

        /// <summary>
        /// Returns a callout's crop outline as a polyline. A reference callout reads its shape
        /// directly; any other element reads the crop of the first view that depends on it, falling
        /// back to a view found by the name stored in a parameter. Returns null when no shape
        /// manager or no curve loop is found.
        /// </summary>
        public static Polyline GetElementCropOutline(this DB.Element element, bool isReferenceCallout, Dictionary<string, DB.View> viewsByName)
        {
            var document = element.Document;
            DB.ViewCropRegionShapeManager shapeManager = null;

            // Restricts the dependent lookup to elements in the views category, so only dependent
            // views are returned.
            DB.ElementCategoryFilter viewFilter = new DB.ElementCategoryFilter(DB.BuiltInCategory.OST_Views);

            if (isReferenceCallout)
            {
                // get the crop region shape manager from the reference callout (source view)
                shapeManager = DB.View.GetCropRegionShapeManagerForReferenceCallout(document, element.Id);
            }
            else
            {
                // get the dependent view (target view)
                var dependentIds = element.GetDependentElements(viewFilter);

                // if not found using the dependent elements it is because the 'callout' does not control the visibility of the instance
                if (!dependentIds.Any())
                {
                    // use the recorded target view name to locate its corresponding view
                    string targetName = element.get_Parameter((DB.BuiltInParameter)(-1005112L))?.AsString();
                    // The fallback looks the target view up by its recorded name; a name missing
                    // from the dictionary leaves no dependent view, and no outline is returned.
                    if (targetName != null && viewsByName.TryGetValue(targetName, out var targetView)) dependentIds.Add(targetView.Id);
                }

                // exits at the first reference callout shape manager in the list
                // (in theory only one reference callout will be returned from the above statement)
                foreach (DB.ElementId dependentId in dependentIds)
                {
                    // correspondent reference callout (target view)
                    var dependentView = document.GetElement(dependentId) as DB.View;

                    // Only the first dependent id is used; the loop breaks right after it.
                    shapeManager = dependentView.GetCropRegionShapeManager();
                    break;
                }
            }
            // query for the callout/crop extents
            if (shapeManager == null) return null;
            var cropShape = shapeManager.GetCropShape();

            // since reference callouts cannot have multiple borders (and consequently multiple curve loops),
            // it is sensible to assume that the first CurveLoop returned will be the only one.

            var firstLoop = cropShape.FirstOrDefault();
            // The first curve loop is converted to library geometry and then to a polyline; an
            // empty crop shape gives null.
            return firstLoop == null ? null : CurveExtensions.ToPolyline(GeometryConverter.ToGeometry(firstLoop));
        }

        /// <summary>
        /// Returns false only when the parameter is absent and the crop region manager reports that
        /// the view cannot have an annotation crop. If either the parameter exists or the manager
        /// allows it, the result is true.
        /// </summary>
        public static bool HasAnnotationCrop(this DB.View view)
        {
            var parameter = view.get_Parameter((DB.BuiltInParameter)(-1005094L));
            return !((parameter == null) && (!view.GetCropRegionShapeManager().CanHaveAnnotationCrop));
        }

        /// <summary>
        /// A missing or read-only parameter means not aligned, and sections count as aligned
        /// without checking directions. Other views are aligned only when their up and right
        /// directions lie within an angle of 1e-6 of the Y and X basis vectors, so a slightly
        /// rotated plan fails.
        /// </summary>
        public static bool IsCropRegionAligned(this DB.View view)
        {
            var parameter = view.get_Parameter((DB.BuiltInParameter)(-1012202L));
            if (parameter == null || parameter.IsReadOnly) return false;
            if (view is DB.ViewSection) return true;
            var upAligned = GeometryExtensions3.UnsignedAngle(GeometryConverter.ToVector(view.UpDirection), Vector.BasisY) < 1e-06;
            var rightAligned = GeometryExtensions3.UnsignedAngle(GeometryConverter.ToVector(view.RightDirection), Vector.BasisX) < 1e-06;
            return rightAligned && upAligned;
        }

        /// <summary>
        /// Checks enabled view filters first, then every category whose visibility the view
        /// controls. Returns true at the first override with nonzero transparency; disabled filters
        /// are ignored.
        /// </summary>
        public static bool HasTransparentOverrides(this DB.View view)
        {
            // overrides are applied on the view filter level
            foreach (var filterId in view.GetFilters())
            {
                if (view.GetIsFilterEnabled(filterId))
                {
                    var overrides = view.GetFilterOverrides(filterId);
                    if (overrides.Transparency != 0) return true;
                }
            }

            // overrides can also be applied on an element category level
            foreach (DB.Category category in view.Document.Settings.Categories)
            {
                if (category.get_AllowsVisibilityControl(view))
                {
                    var overrides = view.GetCategoryOverrides(category.Id);
                    if (overrides.Transparency != 0) return true;
                }
            }

            return false;
        }

        // checks the view extents/axis limits to decide whether the spatial element is shown in the view
        public static bool IntersectsRoomBounds(this DB.SpatialElement spatialElement, DB.Transform transform, ExportElementRef viewRef)
        {
            // Two modes, chosen by the view reference: a plain projected box overlap test, or a
            // test that first honours the element's spatial status and then checks its boundary.
            if (viewRef.UseBoundingBoxTest)
            {
                // test the view boxes against the bounding box of the element
                var elementBox = spatialElement.get_BoundingBox(null);
                if (elementBox == null) return false;

                // Both box corners go through the given transform and are projected onto the
                // view's projection line. The result is then tested for overlap against any view
                // box with a 1e-6 tolerance.
                Point2 min = CurveExtensions2.ProjectPointOntoLine(GeometryConverter.ToPoint(transform.OfPoint(elementBox.Min)), viewRef.ProjectionLine);
                Point2 max = CurveExtensions2.ProjectPointOntoLine(GeometryConverter.ToPoint(transform.OfPoint(elementBox.Max)), viewRef.ProjectionLine);
                var bounds = GeometryExtensions3.BoundingBox(new List<Point2> { min, max });
                return viewRef.ViewBoxes.Any(box => GeometryExtensions2.IntersectAllCurves(new List<BoundingBox> { bounds, box }, 1e-06) != null);
            }
            else
            {
                // Excluded and Included settle the answer at once; any other status falls through
                // to the geometric test.
                var status = RevitExtensions.GetSpatialStatus(spatialElement);
                if (status == InclusionState.Excluded)
                {
                    return false;
                }
                else if (status == InclusionState.Included)
                {
                    return true;
                }
                else
                {
                    var elementBox = spatialElement.get_BoundingBox(null);
                    if (elementBox == null) return false;

                    List<BoundingBox> planBoxes = viewRef.PlanBoxes;
                    // PlanBoxes must be non-empty, and the mid elevation comes from the first plan
                    // box only. Example: a first plan box spanning Z 0 to 3 gives a mid elevation
                    // of 1.5, at which every boundary vertex is tested.
                    double midElevation = (planBoxes.First().Min.Z + planBoxes.First().Max.Z) / 2;
                    Point2 min = GeometryConverter.ToPoint(transform.OfPoint(elementBox.Min));
                    Point2 max = GeometryConverter.ToPoint(transform.OfPoint(elementBox.Max));
                    // X and Y come from the transformed corners, while Z is replaced by the
                    // element box's own Z converted from internal length units. The transform
                    // therefore does not affect the elevation used in the overlap test.
                    min.Z = GeometryConverter.FromInternal(elementBox.Min.Z, DB.SpecTypeId.Length);
                    max.Z = GeometryConverter.FromInternal(elementBox.Max.Z, DB.SpecTypeId.Length);
                    var bounds = GeometryExtensions3.BoundingBox(new List<Point2> { min, max });
                    // Quick rejection: if the element box overlaps no plan box, the boundary
                    // segments are never read.
                    if (planBoxes.All(box => GeometryExtensions2.IntersectAllCurves(new List<BoundingBox> { bounds, box }, 1e-06) == null)) return false;

                    // Intentar obtener segmentos de boundary
                    var options = new DB.SpatialElementBoundaryOptions()
                    {
                        SpatialElementBoundaryLocation = DB.SpatialElementBoundaryLocation.Finish
                    };

                    // Boundary curves are read at the finish face, and each curve is tessellated.
                    // Every vertex is transformed and set to the mid elevation, and the method
                    // returns true as soon as any plan box contains one.
                    foreach (var boundaryLoop in spatialElement.GetBoundarySegments(options))
                    {
                        foreach (var segment in boundaryLoop)
                        {
                            foreach (var vertex in segment.GetCurve().Tessellate())
                            {
                                Point2 point = GeometryConverter.ToPoint(transform.OfPoint(vertex));
                                point = CurveFactory.CreatePoint(point.X, point.Y, midElevation);
                                if (planBoxes.Any(box => box.Contains(point))) return true;
                            }
                        }
                    }

                    // Reached when no boundary vertex lies inside a plan box, including elements
                    // with an empty boundary, even if their boxes overlapped.
                    return false;
                }
            }
        }

        /// <summary>
        /// A missing annotation-crop parameter counts as inactive.
        /// </summary>
        public static bool HasActiveCropBox(this DB.View view) => view.CropBoxActive || view.get_Parameter((DB.BuiltInParameter)(-1005094L))?.AsInteger() == 1;

        /// <summary>
        /// Returns null for a null element, a null owner view id, or an id whose value is -1.
        /// Otherwise it looks the owner up in the element's own document, and the result is null if
        /// that element is not a view.
        /// </summary>
        public static DB.View GetOwnerView(this DB.Element element)
        {
            if (element?.OwnerViewId == null || RevitExtensions.GetIdValue(element.OwnerViewId) == -1L)
            {
                return null;
            }
            return element.Document.GetElement(element.OwnerViewId) as DB.View;
        }

        // takes care of correctly extracting the correct phase id to be used when the reporting is done to the external document
        public static DB.ElementId GetLinkedPhaseId(this DB.Document targetDocument, DB.RevitLinkInstance linkInstance, DB.View view)
        {
            var viewDocument = view.Document;
            // The phase id is read from the view before the link check, so both branches start
            // from the view's phase.
            var phaseId = view.get_Parameter((DB.BuiltInParameter)(-1012102L)).AsElementId();

            // If target document is not a link just return the phase id
            if (!targetDocument.IsLinked) return phaseId;

            // when the target document is a link we need to extract the correspondent phase
            var phaseMap = ((DB.RevitLinkType)viewDocument.GetElement(linkInstance.GetTypeId())).GetPhaseMap();
            // For a linked target, the link type of the given instance is fetched from the view's
            // document. Its phase map then translates the host phase id into the link's phase, so
            // the id must be present in that map.
            return phaseMap[phaseId];
        }

        /// <summary>
        /// Returns a BoundingBoxXYZ around the given elements, padded by 5 on each axis, projected
        /// onto a line through the view origin, and clipped to the crop box when it is active.
        /// Returns null for a null or empty list, when no element has a box, or when the padded box
        /// misses the crop box.
        /// </summary>
        public static DB.BoundingBoxXYZ GetElementsBoundingBox(this List<DB.Element> elements, DB.Document document, DB.View view)
        {
            if (elements == null || !elements.Any()) return null;

            // estimate the projection direction
            var direction = view is DB.ViewPlan ? Vector.BasisZ : CurveExtensions2.Reverse(GeometryConverter.ToVector(view.ViewDirection));
            // Plans project along the Z axis and other views along the reversed view direction,
            // with the line anchored at the view origin.
            var projectionLine = new Line2() { Origin = GeometryConverter.ToPoint(view.Origin), Direction = direction };

            // Link transforms are keyed by document path so that elements from linked documents
            // can be matched through their document's PathName.
            var linkInstances = GetLinkInstancesByPath(document, null);
            var linkTransforms = linkInstances.ToDictionary(pair => pair.Key, pair => pair.Value.GetTransform());

            // collect points from the bounding box of each element
            List<Point2> points = new List<Point2>();
            foreach (var element in elements.Where(item => item != null))
            {
                var elementBox = element.get_BoundingBox(null);
                if (elementBox == null) continue;

                // element is on a linked document
                if (element.Document.IsLinked && linkTransforms.TryGetValue(element.Document.PathName, out DB.Transform linkTransform))
                {
                    points.Add(GeometryConverter.ToPoint(linkTransform.OfPoint(elementBox.Min)));
                    points.Add(GeometryConverter.ToPoint(linkTransform.OfPoint(elementBox.Max)));
                }
                else
                {
                    // A linked element whose path has no transform also lands here and uses its
                    // coordinates untransformed.
                    points.Add(GeometryConverter.ToPoint(elementBox.Min));
                    points.Add(GeometryConverter.ToPoint(elementBox.Max));
                }
            }

            // get axis aligned bounding box for this collection
            var bounds = GeometryExtensions3.BoundingBox(points);
            if (bounds == null) return null;

            // constant border extension delta in Revit internal units (feet)
            var border = new Vector() { X = 5, Y = 5, Z = 5 };

            // Example: bounds from (0,0,0) to (10,4,3) become (-5,-5,-5) and (15,9,8) before
            // projection.
            var extendedMin = CurveExtensions2.ProjectPointOntoLine(bounds.Min - border, projectionLine);
            var extendedMax = CurveExtensions2.ProjectPointOntoLine(bounds.Max + border, projectionLine);

            // extended bounding box with 5ft border
            var extended = GeometryExtensions3.BoundingBox(new List<Point2> { extendedMin, extendedMax });

            // if crop box is active, we need to intersect the bounding box with the crop box
            if (view.CropBoxActive)
            {
                // The crop box corners are taken at local Z 0 and transformed to model space, so
                // only the crop rectangle enters the projected bounds.
                var cropBox = view.CropBox;
                var cropTransform = cropBox.Transform;
                var cropPoints = new List<Point2>
                {
                    GeometryConverter.ToPoint(cropTransform.OfPoint(new DB.XYZ(cropBox.Min.X, cropBox.Min.Y, 0))),
                    GeometryConverter.ToPoint(cropTransform.OfPoint(new DB.XYZ(cropBox.Max.X, cropBox.Min.Y, 0))),
                    GeometryConverter.ToPoint(cropTransform.OfPoint(new DB.XYZ(cropBox.Max.X, cropBox.Max.Y, 0))),
                    GeometryConverter.ToPoint(cropTransform.OfPoint(new DB.XYZ(cropBox.Min.X, cropBox.Max.Y, 0)))
                };

                // project the crop box corners onto the view projection line
                var projectedCropPoints = cropPoints
                    .Select(point => CurveExtensions2.ProjectPointOntoLine(point, projectionLine))
                    .ToList();

                var cropBounds = GeometryExtensions3.BoundingBox(projectedCropPoints);

                // compute the intersection of the crop box with the extended element bounding box
                var intersection = GeometryExtensions2.IntersectAllCurves(new List<BoundingBox> { cropBounds, extended }, 1e-6);
                // Null here means the crop region and the padded element box do not overlap.
                if (intersection == null) return null;

                // now we finally have the axis aligned bounding box of the intersection
                return new DB.BoundingBoxXYZ()
                {
                    Min = GeometryConverter.ToXYZ(intersection.Min),
                    Max = GeometryConverter.ToXYZ(intersection.Max)
                };
            }
            else
            {
                // no crop box, so we use the extended element bounding box directly
                return new DB.BoundingBoxXYZ()
                {
                    Min = GeometryConverter.ToXYZ(extended.Min),
                    Max = GeometryConverter.ToXYZ(extended.Max)
                };
            }
        }


        /// <summary>
        /// Returns the parameter's element id, or null when the parameter is missing or holds an
        /// invalid id.
        /// </summary>
        public static DB.ElementId GetViewTemplateId(this DB.View view)
        {
            var parameter = view.get_Parameter((DB.BuiltInParameter)(-1012202L));
            if (parameter == null) return null;

            var templateId = parameter.AsElementId();
            return (templateId == null || templateId == DB.ElementId.InvalidElementId) ? null : templateId;
        }

        /// <summary>
        /// Scans fill pattern elements in collector order and returns the first solid one, or null
        /// if the document has none.
        /// </summary>
        public static DB.FillPatternElement FindSolidFillPattern(this DB.Document document)
        {
            foreach (DB.FillPatternElement patternElement in new DB.FilteredElementCollector(document)
                .OfClass(typeof(DB.FillPatternElement)))
            {
                DB.FillPattern pattern = patternElement.GetFillPattern();
                if (pattern.IsSolidFill) return patternElement;
            }
            return null;
        }

        /// <summary>
        /// Only elements in the viewers category are considered. Among their dependents, the first
        /// that is a ViewSection is returned, otherwise null.
        /// </summary>
        public static DB.ViewSection FindDependentSection(this DB.Element element)
        {
            if (RevitExtensions.GetIdValue(element.Category.Id) != (long)DB.BuiltInCategory.OST_Viewers)
            {
                return null;
            }

            foreach (var dependentId in element.GetDependentElements(null))
            {
                var dependent = element.Document.GetElement(dependentId);
                if (dependent is DB.ViewSection section)
                {
                    return section;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the four corners of the rectangle spanned by min and max in the view plane. The
        /// projected min and max each get a segment along AxisU and AxisV, and the other two
        /// corners are where min's U segment meets max's V segment and min's V segment meets max's
        /// U segment. Example: with U along X, V along Y, min (0,0) and max (4,2), the corners are
        /// (4,0) and (0,2).
        /// </summary>
        public static List<Point2> MakeCornerPoints(this Point2 min, Point2 max, DocumentSettings settings)
        {
            var projectedMin = CurveExtensions2.ProjectPointOntoLine(min, settings.ProjectionLine);
            var projectedMax = CurveExtensions2.ProjectPointOntoLine(max, settings.ProjectionLine);

            // construct 4 oriented segments along the view axes
            var minAlongU = new Segment() { Start = projectedMin, End = projectedMin + settings.AxisU, Flipped = true };
            var minAlongV = new Segment() { Start = projectedMin, End = projectedMin + settings.AxisV, Flipped = true };
            var maxAlongU = new Segment() { Start = projectedMax, End = projectedMax + settings.AxisU, Flipped = true };
            var maxAlongV = new Segment() { Start = projectedMax, End = projectedMax + settings.AxisV, Flipped = true };

            var firstCorner = GeometryExtensions3.IntersectSegments(minAlongU, maxAlongV, true, 1e-06, 1e-06);
            var secondCorner = GeometryExtensions3.IntersectSegments(minAlongV, maxAlongU, true, 1e-06, 1e-06);

            // Points come back in loop order (min, corner, max, corner), with the unprojected min
            // and max placed beside corners computed from the projected points.
            return new List<Point2> { min, firstCorner, max, secondCorner };
        }

        /// <summary>
        /// Plans give the absolute distance between the two view range values, converted from
        /// internal length. Sections give the offset parameter only when the integer clipping
        /// parameter is nonzero and the offset parameter exists. Every other case returns
        /// double.MaxValue, so the depth check in CreateIntersectsFilter passes for them.
        /// </summary>
        public static double GetViewDepth(this DB.View view)
        {
            if (view is DB.ViewPlan plan)
            {
                Pair<double, double> range = RevitExtensions.GetViewRange(plan);
                return GeometryConverter.FromInternal(Math.Abs(range.First - range.Second), DB.SpecTypeId.Length);
            }
            else if (view is DB.ViewSection section)
            {
                var clippingParameter = section.get_Parameter((DB.BuiltInParameter)(-1005123L));
                if (clippingParameter != null && clippingParameter.AsInteger() != 0)
                {
                    var offsetParameter = section.get_Parameter((DB.BuiltInParameter)(-1005104L));
                    if (offsetParameter != null)
                    {
                        double offset = offsetParameter.AsDouble();
                        return GeometryConverter.FromInternal(offset, DB.SpecTypeId.Length);
                    }
                }
            }
            return double.MaxValue;
        }

        // builds a bounding box intersects filter from the extents of the exported view
        public static DB.BoundingBoxIntersectsFilter CreateIntersectsFilter(this ExportElementRef viewRef, DB.Transform transform)
        {
            var view = viewRef.View;

            // Only the first view box sets the extents, so ViewBoxes must be non-empty.
            var boxMin = viewRef.ViewBoxes.First().Min;
            var boxMax = viewRef.ViewBoxes.First().Max;
            var min = CurveFactory.CreatePoint(boxMin.X, boxMin.Y, boxMin.Z);
            var max = CurveFactory.CreatePoint(boxMax.X, boxMax.Y, boxMax.Z);

            List<DB.XYZ> points = new List<DB.XYZ>();
            if (view.CropBoxActive)
            {
                // With an active crop box the four rectangle corners are used. Views deeper than
                // the threshold also add the start point of each edge of the view solid, so the
                // outline covers the view's depth.
                points = MakeCornerPoints(min, max, viewRef)
                    .Select(point => GeometryConverter.ToXYZ(point))
                    .ToList();

                if (view.GetViewDepth() > 0.000780368637062501)
                {
                    foreach (DB.Edge edge in RevitExtensions.GetViewSolid(view, false).Edges) points.Add(edge.AsCurve().GetEndPoint(0));
                }
            }
            else
            {
                var corners = MakeCornerPoints(min, max, viewRef);
                // Without a crop box, the first two corners get the bottom and top elevations, so
                // the outline spans the view's vertical range rather than a flat rectangle.
                corners[0].Z = viewRef.BottomElevation;
                corners[1].Z = viewRef.TopElevation;

                points = corners.Select(point => GeometryConverter.ToXYZ(point)).ToList();
            }

            // A non-null transform moves every point before the outline is built; with null, the
            // points stay as computed.
            if (transform != null) points = points.Select(point => transform.OfPoint(point)).ToList();

            // The outline starts as a degenerate box at the first point and grows to contain every
            // point. MakeCornerPoints always supplies at least four points, so points[0] exists.
            var outline = new DB.Outline(points[0], points[0]);
            points.ForEach(point => outline.AddPoint(point));
            return new DB.BoundingBoxIntersectsFilter(outline);
        }
    }
}
