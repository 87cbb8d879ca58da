using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Documents;
using Extraction;
using Geometry;
using Geometry.Model;
using Model;
using PathPlanning;
using RevitHelpers;
using Document = Autodesk.Revit.DB.Document;

namespace App.Geometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Merges a list of cluster data entries into a single entry.
        /// </summary>
        /// <param name="groups">The entries to merge.</param>
        /// <param name="threshold">Minimum size of the segments and polylines to keep.</param>
        /// <returns>The merged entry, or null if the list is empty.</returns>
        public static ClusterData? MergeGroups(this List<ClusterData> groups, double threshold)
        {
            // An empty list yields null rather than an empty entry, so callers must handle a
            // missing result.
            if (!groups.Any())
                return null;

            var merged = new ClusterData();
            for (int index = 0; index < groups.Count; index++)
            {
                var group = groups[index];
                // The first entry seeds bounds, center, flags and attributes; attributes of later
                // entries are never merged in.
                if (index == 0)
                {
                    // The All* flags start from the first entry; the later entries are combined
                    // in with &=.
                    merged.IsMerged = true;
                    merged.AllVisible = group.AllVisible;
                    merged.AllClosed = group.AllClosed;
                    merged.AllValid = group.AllValid;
                    merged.PrimaryBounds = group.PrimaryBounds;
                    merged.Bounds = group.Bounds;
                    merged.Center = group.Center;
                    foreach (AttributeInfo attribute in group.Attributes)
                    {
                        merged.Attributes.AddAttribute(attribute);
                    }
                }
                else
                {
                    // A null bounds value on either side is skipped instead of combined, so one
                    // entry without bounds does not clear the merged bounds.
                    if (group.PrimaryBounds != null)
                    {
                        if (merged.PrimaryBounds != null)
                            merged.PrimaryBounds += group.PrimaryBounds;
                        else
                            merged.PrimaryBounds = group.PrimaryBounds;
                    }
                    if (group.Bounds != null)
                    {
                        if (merged.Bounds != null)
                            merged.Bounds += group.Bounds;
                        else
                            merged.Bounds = group.Bounds;
                    }
                    // Each flag stays true only while every later entry also reports true; one
                    // false entry makes the merged flag false.
                    merged.AllVisible &= group.AllVisible;
                    merged.AllClosed &= group.AllClosed;
                    merged.AllValid &= group.AllValid;
                    // The center is averaged pairwise, not over all entries, so later entries
                    // weigh more. With centers 0, 0 and 6 the result is ((0+0)/2+6)/2 = 3, not 2.
                    if (merged.Center == null)
                        merged.Center = group.Center;
                    else if (group.Center != null)
                        merged.Center = (merged.Center + group.Center) / 2d;
                }

                // Segments are kept by length while the polyline lists below are kept by area, so
                // the same threshold acts on two different measures.
                merged.Segments.AddRange(group.Segments.Where(i => GeometryExtensions3.GetLength(i) >= threshold));
                merged.Outlines.AddRange(FilterByThreshold(group.Outlines, threshold));
                merged.Hatches.AddRange(FilterByThreshold(group.Hatches, threshold));
                merged.Fills.AddRange(FilterByThreshold(group.Fills, threshold));
                foreach (KeyValuePair<Polyline, List<Polyline>> pair in group.Children)
                {
                    // Child lists with the same key are concatenated; when a key is new, a copy of
                    // the group's list is stored, so later AddRange calls for that key leave the
                    // group's own list unchanged.
                    if (merged.Children.TryGetValue(pair.Key, out var children))
                        children.AddRange(pair.Value);
                    else
                        merged.Children[pair.Key] = pair.Value.ToList();
                }
            }

            // The bounds lists are built only after every group has been added, so they match the
            // filtered segments and polylines index for index.
            FillSecondaryLists(merged);
            merged.AllPolylines.AddRange(merged.Outlines);
            merged.AllPolylines.AddRange(merged.Hatches);
            merged.AllPolylines.AddRange(merged.Fills);
            // AllBounds follows the order of AllPolylines: outlines, then hatches, then fills.
            foreach (var polyline in merged.AllPolylines)
            {
                merged.AllBounds.Add(GeometryExtensions3.BoundingBox(polyline));
            }
            // Fallback when no entry had bounds: the box is computed from the points of the merged
            // geometry.
            if (merged.Bounds == null)
                merged.Bounds = GeometryExtensions3.BoundingBox(PlanningExtensions.GetPoints(merged).ToList());
            return merged;
        }

        /// <summary>
        /// Fills the bounding box lists of the entry from its segments and polylines.
        /// </summary>
        /// <param name="data">The entry to fill.</param>
        public static void FillSecondaryLists(this ClusterData data)
        {
            // Each bounds list is appended to, not replaced, so calling this twice on the same
            // entry duplicates its boxes.
            if (data.Segments.Any())
            {
                foreach (var segment in data.Segments)
                {
                    data.SegmentBounds.Add(GeometryExtensions3.BoundingBox(segment));
                }
            }
            if (data.Outlines.Any())
            {
                foreach (var polyline in data.Outlines)
                {
                    data.OutlineBounds.Add(GeometryExtensions3.BoundingBox(polyline));
                }
            }
            if (data.Hatches.Any())
            {
                foreach (var polyline in data.Hatches)
                {
                    data.HatchBounds.Add(GeometryExtensions3.BoundingBox(polyline));
                }
            }
            if (data.Fills.Any())
            {
                foreach (var polyline in data.Fills)
                {
                    data.FillBounds.Add(GeometryExtensions3.BoundingBox(polyline));
                }
            }
        }

        /// <summary>
        /// Returns an empty list for curves with fewer than two vertices, for curves not on both
        /// sides of the context plane, and when every segment is shorter than minimumVal.
        /// </summary>
        static public List<Segment> Tessellate3(this Autodesk.Revit.DB.Curve curve, ExtractionContext context, double minimumVal, Autodesk.Revit.DB.Transform? transform = null)
        {
            var triangle = curve.GetVertices();
            if (triangle == null || triangle.Points.Count < 2)
                return new List<Segment>();

            // The optional transform, such as a link transform, must be applied before the plane
            // test, because the plane is in host coordinates.
            if (transform != null)
            {
                //transform outline
                triangle = new Polyline()
                {
                    Points = triangle.Points.Select(i => TransformPoint(i, transform)).ToList()
                };
            }

            if (!OnBothSideOfPlane(triangle, context))
                return new List<Segment>();

            // Projection into the extraction matrix happens only after the plane test, since the
            // test works on model coordinates.
            triangle = new Polyline()
            {
                Points = triangle.Points.Select(i => context.Matrix.ExtractedMatrix.TransformPoint(i)).ToList()
            };

            return GeometryExtensions3.GetSegments(triangle).Where(i => GeometryExtensions3.GetLength(i) >= minimumVal).ToList();
        }
        static public List<Segment> Tessellate2(this Autodesk.Revit.DB.PolyLine curve, ExtractionContext context, double minimumVal, Autodesk.Revit.DB.Transform? transform = null)
        {
            var points = curve.GetCoordinates().Select(i => GeometryConverter.ToPoint2(i)).ToList();
            if (transform != null)
                points = points.Select(i => TransformPoint(i, transform)).ToList();

            // A polyline is dropped only when no point is in front of the plane. A curve, by
            // contrast, must lie on both sides of the plane.
            if (!points.Any(i => IsInFrontOfPlane(i, context)))
                return new List<Segment>();

            points = points.Select(i => context.Matrix.ExtractedMatrix.TransformPoint(i)).ToList();

            // Close points are removed after projection, so minimumVal is measured in projected
            // coordinates. Fewer than two points left means no segment can be formed.
            points = CollectionUtils.RemoveClosePoints(points, minimumVal);

            if (points.Count < 2)
                return new List<Segment>();

            var triangle = new Polyline()
            {
                Points = points
            };
            return GeometryExtensions3.GetSegments(triangle).Where(i => GeometryExtensions3.GetLength(i) >= minimumVal).ToList();
        }

        /// <summary>
        /// Converts a closed Revit CurveLoop to a Polyline.
        /// Applies plane clipping, coordinate transformation, and size filtering.
        /// </summary>
        /// <param name="curveLoop">The CurveLoop to convert.</param>
        /// <param name="context">Context containing the reference plane and transformation matrix.</param>
        /// <param name="minimumVal">Minimum area to keep.</param>
        /// <param name="transform">Optional global transform (e.g., link transform).</param>
        /// <returns>A Polyline, or null if invalid/too small.</returns>
        static public Polyline? ToPolygon(this CurveLoop curveLoop, ExtractionContext context, double minimumVal, Autodesk.Revit.DB.Transform? transform = null)
        {
            var matrix = context.Matrix.ExtractedMatrix;
            var coordinates = curveLoop.GetVertices();
            // A loop needs at least three vertices to enclose an area.
            if (coordinates == null || coordinates.Points.Count < 3)
                return null;

            if (transform != null)
            {
                coordinates = new Polyline()
                {
                    Points = coordinates.Points.Select(i => TransformPoint(i, transform)).ToList()
                };
            }

            if (!OnBothSideOfPlane(coordinates, context))
                return null;

            // Removing close points can collapse a thin loop below three points; that case returns
            // null.
            var triangle = new Polyline()
            {
                Points = CollectionUtils.RemoveClosePoints(coordinates.Points.Select(i => matrix.TransformPoint(i)).ToList(), minimumVal)
            };
            if (triangle.Points.Count < 3)
                return null;

            // Here minimumVal is compared with an area, although RemoveClosePoints above uses it
            // as a distance.
            if (GeometryExtensions3.GetArea(triangle) >= minimumVal)
                return triangle;

            return null;
        }

        /// <summary>
        /// Converts a triangle of a Mesh to a Polyline.
        /// </summary>
        /// <param name="mesh">The Revit Mesh.</param>
        /// <param name="index">Triangle index.</param>
        /// <param name="context">Extraction context.</param>
        /// <param name="minimumVal">Min area.</param>
        /// <param name="transform">Optional global transform.</param>
        /// <returns>The resulting Polyline, or null.</returns>
        static public Polyline? TriangleToPolygon(this Autodesk.Revit.DB.Mesh mesh, int index, ExtractionContext context, double minimumVal, Autodesk.Revit.DB.Transform? transform = null)
        {
            var matrix = context.Matrix.ExtractedMatrix;
            var triangle = mesh.get_Triangle(index);
            var points = new List<Point2>()
            {
                GeometryConverter.ToPoint2(triangle.get_Vertex(0)), GeometryConverter.ToPoint2(triangle.get_Vertex(1)), GeometryConverter.ToPoint2(triangle.get_Vertex(2))
            };
            if (transform != null)
                points = points.Select(i => TransformPoint(i, transform)).ToList();
            // The triangle is kept when at least one vertex lies in front of the plane.
            if (!points.Any(i => IsInFrontOfPlane(i, context)))
                return null;
            points = CollectionUtils.RemoveClosePoints(points.Select(i => matrix.TransformPoint(i)).ToList(), minimumVal);
            if (points.Count < 3)
                return null;

            var convertedTriangle = new Polyline()
            {
                Points = points
            };

            if (GeometryExtensions3.GetArea(convertedTriangle) >= minimumVal)
                return CurveExtensions2.ClosePolyline(convertedTriangle, 1e-06);

            return null;
        }

        static public List<Polyline> FilterByThreshold(this List<Polyline> polylines, double minimumVal)
        {
            // Polylines are kept by area, so open or degenerate polylines with zero area drop out
            // for any positive threshold.
            return polylines.Where(i => GeometryExtensions3.GetArea(i) >= minimumVal).ToList();
        }

        /// <summary>
        /// Determines whether the category of the geometry object's graphics style is hidden in a given view.
        /// </summary>
        /// <param name="element">The geometry object to check.</param>
        /// <param name="view">The view to check in.</param>
        /// <returns>True if the category is hidden in the view; false if hidden or the style is missing.</returns>
        static public bool IsGraphicsStyleHidden(this Autodesk.Revit.DB.GeometryObject element, Autodesk.Revit.DB.View view)
        {
            // A null or missing style id yields false, so geometry with no graphics style is
            // treated as visible.
            var gs = view.Document.GetElement(element.GraphicsStyleId) as Autodesk.Revit.DB.GraphicsStyle;
            if (gs == null)
                return false;


            return view.GetCategoryHidden(gs.GraphicsStyleCategory.Id);
        }

        static public bool IsGraphicsStyleHidden(this Autodesk.Revit.DB.GeometryObject element, Document session, Autodesk.Revit.DB.View view)
        {
            // Same check, but the style is looked up in the given document. Geometry from a linked
            // model has style ids that belong to that model, not to the view's document.
            var gs = session.GetElement(element.GraphicsStyleId) as Autodesk.Revit.DB.GraphicsStyle;
            if (gs == null)
                return false;


            return view.GetCategoryHidden(gs.GraphicsStyleCategory.Id);
        }

        static public Autodesk.Revit.DB.View? GetLinkedView(this Autodesk.Revit.DB.RevitLinkInstance element, Autodesk.Revit.DB.View view, Document session)
        {
            // Overrides on the instance take precedence; the link type's overrides are used only
            // when the instance has none.
            var overide = view.GetLinkOverrides(element.Id);
            if (overide == null)
            {
                if (view.Document.GetElement(element.GetTypeId()) is Autodesk.Revit.DB.RevitLinkType revitLinkType)
                {
                    overide = view.GetLinkOverrides(revitLinkType.Id);
                }

            }

            if (overide != null && overide.LinkVisibilityType == Autodesk.Revit.DB.LinkVisibility.ByLinkView && overide.LinkedViewId != Autodesk.Revit.DB.ElementId.InvalidElementId)
                return session.GetElement(overide.LinkedViewId) as Autodesk.Revit.DB.View;

            return null;
        }

        static public Autodesk.Revit.DB.LinkVisibility GetLinkVisibility(this Autodesk.Revit.DB.RevitLinkInstance element, Autodesk.Revit.DB.View view)
        {
            var overide = view.GetLinkOverrides(element.Id);
            if (overide == null)
            {
                if (view.Document.GetElement(element.GetTypeId()) is Autodesk.Revit.DB.RevitLinkType revitLinkType)
                {
                    overide = view.GetLinkOverrides(revitLinkType.Id);
                }

            }


            if (overide != null)
                return overide.LinkVisibilityType;

            // With no instance or type override, the link follows the host view.
            return Autodesk.Revit.DB.LinkVisibility.ByHostView;
        }

        /// <summary>
        /// Retrieves the middle point of the element's centerline.
        /// </summary>
        /// <param name="element">The Revit element to analyze.</param>
        /// <param name="context">Extraction context.</param>
        /// <returns>The middle point, or null if the element has no centerline.</returns>
        public static XYZ? GetLocationPoint(this Autodesk.Revit.DB.Element element, ExtractionContext context)
        {
            var centerline = GetCenterline(element, context);
            if (centerline == null)
                return null;

            var point = GeometryConverter.ToXyz(PlanningExtensions.GetMidpoint(centerline));
            return point;
        }

        /// <summary>
        /// Reads the first available built-in length parameter of the element, caching the converted value.
        /// </summary>
        /// <param name="element">The Revit element.</param>
        /// <param name="context">Extraction context holding the cache.</param>
        /// <param name="converted">If true, returns the value in length display units; otherwise in internal units.</param>
        /// <returns>The length, or 0 if the element has none of the parameters.</returns>
        static public double GetLengthParameter(this Autodesk.Revit.DB.Element element, ExtractionContext context, bool converted = true)
        {
            // The cache holds display-unit values; an unconverted request is converted back to
            // internal units from the cached value.
            var key = GetCacheKey(element, context);
            if (context.LengthCache.TryGetValue(key, out double value))
            {
                if (converted)
                    return value;
                return GeometryConverter.ToInternalUnits(value, SpecTypeId.Length);
            }

            Autodesk.Revit.DB.Parameter? parameter = null;
            // Parameters are tried in the order of LengthParameterIds, and the first one that
            // exists wins, even if its value is zero.
            foreach (BuiltInParameter builtInParameter in LengthParameterIds)
            {
                parameter = element.get_Parameter(builtInParameter);
                if (parameter != null)
                    break;
            }

            if (parameter == null)
            {
                // Zero is also cached when no parameter exists, so elements without a length are
                // not searched again.
                context.LengthCache[key] = 0d;
                return 0d;
            }

            double rawValue = parameter.AsDouble();
            value = GeometryConverter.FromInternalUnits(rawValue, SpecTypeId.Length);
            context.LengthCache[key] = value;
            if (converted)
                return value;
            return rawValue;
        }

        public static List<Autodesk.Revit.DB.Element> FilterElements(this List<Autodesk.Revit.DB.Element> elements, ExtractionContext context, List<Autodesk.Revit.DB.Element> hostElements, List<ElementCacheKey> keys, DocumentKey documentKey, Dictionary<ElementCacheKey, ScaleEntry> scales)
        {
            // Filtering applies only to a CachingContext; any other context returns the input list
            // itself unchanged.
            var cachingContext = context as CachingContext;
            if (cachingContext != null)
                return FilterCachedElements(elements, cachingContext, hostElements, keys, documentKey, scales);
            return elements;
        }
    }
}
