/*
 * Computes geometric properties of points (IComponent), segments (Contact), regions
 * (IPersistable), sections (INodeInfo) and nested groups of them. Each "Dynamic" method switches
 * on the runtime type and forwards to the method for that kind. Regions and segments are read
 * through Logger.InvokeMember, using member names held in StringTable, and most region methods
 * start from the CompositeCurve that ToContourOfRegion builds from the leaf segments. A second
 * group builds outlines and section areas from ILoadRange parameters and repeats an outline along
 * an edge. A third group turns IPositionSource settings into point lists over outer curves with
 * openings, using DistributeCounts to share a count by curve length and FindPlacementSegments to
 * cut a line into the pieces that lie inside the shape. Unsupported kinds either throw
 * NotSupportedException or log an error and return a neutral value such as 0, false, NaN or an
 * empty list, depending on the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Configuration;
using App.Curves;
using App.Geometry;
using App.Portfolio;
using App.Rates;
using Diagnostics;
using Geometry;
using Records4;
using Resources;

namespace Geometry.Sections
{
  /// <summary>
  /// Holds no state. Tolerance is the only shared value: it is the default tolerance, and it is
  /// also passed directly to many inner calls even when a caller supplies its own tolerance, as in
  /// ContainsPointOfSegment and FindPlacementSegments.
  /// </summary>
  public static class ShapeExtensions
  {
    /// <summary>
    /// Default geometric tolerance, used both as a distance threshold and as the sampling tolerance
    /// for inner geometry calls.
    /// </summary>
    private const double Tolerance = 1e-06;

    /// <summary>
    /// Takes the area of the outer contour and subtracts the area of every hole that BuildRegions
    /// forms from the direct sub-region contours. For example, an outer area of 100 with holes of
    /// 10 and 5 gives 85.
    /// </summary>
    public static double ComputeRegionArea(this IPersistable region)
    {
      var area = GeometryExtensions3.Area((Polygon)ToContourOfRegion(region), Tolerance);

      // GetSubPaths goes only one level down, so sub-regions nested inside sub-regions never reach
      // this subtraction.
      var holes = GeometryExtensions.BuildRegions(GetSubPaths(region), Tolerance);
      foreach (var hole in holes) area -= GeometryExtensions3.Area((Polygon)hole, Tolerance);

      return area;
    }

    /// <summary>
    /// Lookup sets are integrated over their keys. Any other section has its links chained into
    /// closed regions, and each region's area is signed by how deeply it is nested.
    /// </summary>
    public static double ComputeSectionArea(this INodeInfo section)
    {
      if (section is IndexedLookupSet lookupSet)
      {
        Logger.Warn(StringTable.AreaLookupWarning());
        double sum = 0.0;
        // Trapezoidal rule over neighbouring entries in the Lookup's enumeration order. For keys 0
        // and 10 with areas 4 and 6, the result is (4+6)/2*10 = 50. With fewer than two entries
        // the loop does not run and the result is 0. ElementAt re-walks the lookup on each access,
        // and each entry's area is recomputed for both pairs it belongs to.
        for (int i = 0; i < lookupSet.Lookup.Count - 1; i++)
        {
          var average = (ComputeSectionArea(lookupSet.Lookup.ElementAt(i).Value) + ComputeSectionArea(lookupSet.Lookup.ElementAt(i + 1).Value)) / 2;
          sum += average * Convert.ToDouble(lookupSet.Lookup.ElementAt(i + 1).Key - lookupSet.Lookup.ElementAt(i).Key);
        }
        return sum;
      }

      // Joins links whose ends lie within Tolerance of each other into region curves, so a section
      // made of loose links becomes one curve per loop.
      var regions = GeometryExtensions.MergeCloseChains(section.Links.ToList(), Tolerance);

      // depths[inner] counts how many other regions contain the start point (GetValue) of region
      // inner. Only that single point is tested. With a single region the count stays 0.
      var depths = new int[regions.Count];
      if (regions.Count > 1)
        for (var outer = 0; outer < regions.Count; outer++)
        for (var inner = 0; inner < regions.Count; inner++)
        if (outer != inner)
        if (GeometryExtensions3.IsWithinRegion(regions[outer], new List<Vector3D> {GeometryExtensions3.GetValue(regions[inner])}, true, Tolerance))
          depths[inner]++;

      // Even nesting means solid (+1) and odd nesting means hole (−1). An outer loop at depth 0
      // adds, a hole inside it at depth 1 subtracts, and an island inside that hole at depth 2
      // adds again.
      depths = depths.Select(depth => depth % 2 == 0 ? 1 : -1).ToArray();

      // Math.Abs makes each region's zero-order moment independent of winding direction before the
      // sign is applied. An outer loop of 100 with a hole of 20 yields 80.
      return regions.Select((region, i) => Math.Abs(GeometryExtensions.IntegrateMoment(region, 0, Tolerance)) * depths[i]).Sum();
    }

    /// <summary>
    /// The region case is tested before the section case, so an object that implements both
    /// interfaces is measured as a region. Any other kind logs an error and yields 0.
    /// </summary>
    public static double ComputeAreaDynamic(this IDescribable shape)
    {
      switch (shape)
      {
        case IPersistable region:
          return ComputeRegionArea(region);
        case INodeInfo section:
          return ComputeSectionArea(section);
        default:
          return ComputeUnsupportedArea(shape);
      }
    }

    /// <summary>
    /// Logs the full type name and returns 0.0 instead of throwing, unlike the bounding-box and
    /// point dispatchers.
    /// </summary>
    private static double ComputeUnsupportedArea(object shape)
    {
      Logger.Error(StringTable.AreaUnsupportedPrefix() + shape.GetType().FullName + StringTable.Text166());
      return 0.0;
    }

    /// <summary>
    /// Points and segments are unwrapped through AsPoint and AsSegment before the bounds are
    /// computed. If that reflective read yields null, the geometry call receives null.
    /// </summary>
    public static BoundingBox GetBoundingBoxOfPoint(this IComponent point) => GeometryExtensions3.BoundsOfPoint(AsPoint(point));

    public static BoundingBox GetBoundingBoxOfSegment(this Contact segment) => GeometryExtensions3.DynamicBounds(AsSegment(segment));

    /// <summary>
    /// Unions the boxes of every expanded segment of the region and of all its sub-regions,
    /// recursively. Returns null when there are no segments, so callers such as IsOnLevelOfRegion
    /// must handle null.
    /// </summary>
    public static BoundingBox GetBoundingBoxOfRegion(this IPersistable region)
    {
      var segments = CollectSegments(region, true);
      if (segments.Count == 0) return null;

      // Seeds the union with the first segment's own box, then adds each remaining segment's box.
      var box = GeometryExtensions3.DynamicBounds(segments[0]);

      for (var i = 1; i < segments.Count; i++)
        box += GeometryExtensions3.DynamicBounds(segments[i]);

      return box;
    }

    /// <summary>
    /// Returns null for an empty sequence. Count(), First() and Skip() each enumerate the sequence
    /// again, so a lazily built sequence is evaluated several times. Every element goes through
    /// BoundingBoxDynamic and throws if its kind is unsupported.
    /// </summary>
    public static BoundingBox GetBoundingBoxOfShapes(this IEnumerable<IDescribable> shapes)
    {
      if (shapes.Count() == 0) return null;

      var box = BoundingBoxDynamic(shapes.First());
      foreach (var shape in shapes.Skip(1)) box += BoundingBoxDynamic(shape);

      return box;
    }

    /// <summary>
    /// Cases are tried in order, so an object matching several interfaces takes the first one that
    /// fits. The IEnumerable case lets nested groups recurse. A null shape reaches the default case
    /// and throws NotSupportedException with a null message.
    /// </summary>
    public static BoundingBox BoundingBoxDynamic(this IDescribable shape)
    {
      switch (shape)
      {
        case IComponent point:
          return GetBoundingBoxOfPoint(point);
        case Contact segment:
          return GetBoundingBoxOfSegment(segment);
        case IPersistable region:
          return GetBoundingBoxOfRegion(region);
        case INodeInfo section:
          return GetBoundingBoxOfSection(section);
        case IEnumerable<IDescribable> shapes:
          return GetBoundingBoxOfShapes(shapes);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    /// <summary>
    /// Returns null when the section or its Links is null, or when there are no links. Otherwise
    /// each link's box is added to a fresh BoundingBox.
    /// </summary>
    public static BoundingBox GetBoundingBoxOfSection(this INodeInfo section)
    {
      if (section?.Links == null || !section.Links.Any()) return null;

      var box = new BoundingBox();
      // Links are dispatched through BoundingBoxDynamic, so a link of an unsupported kind throws
      // here.
      foreach (var link in section.Links) box += BoundingBoxDynamic(link);

      return box;
    }

    /// <summary>
    /// The tolerance is accepted for a uniform signature but not used. A point's nearest point is
    /// itself.
    /// </summary>
    public static Vector3D NearestPointOfPoint(this IComponent point, double tolerance = Tolerance) => AsPoint(point);

    /// <summary>
    /// Uses RelativeCentroid of the outer contour together with the contours of the direct
    /// sub-regions, which are passed as the inner set.
    /// </summary>
    public static Vector3D NearestPointOfRegion(this IPersistable region, double tolerance = Tolerance) =>
      GeometryExtensions3.RelativeCentroid(new List<Curve2> {ToContourOfRegion(region)}, GetSubPaths(region), tolerance);

    /// <summary>
    /// Handles only points and regions. Segments, sections and groups throw.
    /// </summary>
    public static Vector3D NearestPointDynamic(this IDescribable shape, double tolerance = Tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return NearestPointOfPoint(point, tolerance);
        case IPersistable region:
          return NearestPointOfRegion(region, tolerance);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    public static List<Vector3D> CollectPointOfPoint(this IComponent point) => new List<Vector3D> {AsPoint(point)};

    /// <summary>
    /// Converts the unwrapped curve with AsPointList. Unlike GatherPointsOfSegment, this does no
    /// de-duplication of joints or closing points.
    /// </summary>
    public static List<Vector3D> CollectPointOfSegment(this Contact segment) => GeometryExtensions3.AsPointList(AsSegment(segment));

    /// <summary>
    /// Samples the outer contour. Unless outerOnly is set, it appends the samples of every
    /// sub-region at all depths, because the recursive call always passes false. Points come out in
    /// depth-first order.
    /// </summary>
    public static List<Vector3D> CollectPointsOfRegion(this IPersistable region, bool outerOnly = false)
    {
      var points = GeometryExtensions3.SamplePoints(ToContourOfRegion(region));
      if (!outerOnly)
        foreach (var subRegion in GetSubRegions(region))
          points.AddRange(CollectPointsOfRegion(subRegion, false));

      return points;
    }

    /// <summary>
    /// Sections and groups are not handled here and throw.
    /// </summary>
    public static List<Vector3D> CollectPointsDynamic(this IDescribable shape)
    {
      switch (shape)
      {
        case IComponent point:
          return CollectPointOfPoint(point);
        case Contact segment:
          return CollectPointOfSegment(segment);
        case IPersistable region:
          return CollectPointsOfRegion(region);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    /// <summary>
    /// The offset distance is Amount, raised to at least minimumOffset. For example, Amount 5 with
    /// minimumOffset 8 gives 8. Outer curves are offset by −8 and inner curves by +8. The result
    /// holds one curve per input, outer curves first, and a null inner list counts as empty.
    /// </summary>
    public static List<Curve2> OffsetEdgesBoth(this Charge charge, IEnumerable<Curve2> outer,
      IEnumerable<Curve2> inner = null, double minimumOffset = 0)
    {
      var result = new List<Curve2>();
      var offset = Math.Max(charge.Amount, minimumOffset);

      foreach (var curve in outer)
        result.Add(GeometryExtensions2.OffsetPoint(curve, -offset, null, false, Tolerance, Tolerance));
      foreach (var curve in inner ?? Enumerable.Empty<Curve2>())
        result.Add(GeometryExtensions2.OffsetPoint(curve, offset, null, false, Tolerance, Tolerance));

      return result;
    }

    /// <summary>
    /// Ignores the given curves and the minimum offset and returns a new list of the level set's
    /// own Items.
    /// </summary>
    public static List<Curve2> CopyEdges(this LevelSet levelSet, IEnumerable<Curve2> outer, IEnumerable<Curve2> inner = null,
      double minimumOffset = 0) =>
      levelSet.Items.ToList();

    /// <summary>
    /// A null source reaches the default case and throws NotSupportedException with a null message.
    /// </summary>
    public static List<Curve2> OffsetEdgesDynamic(this ILevelSource source, IEnumerable<Curve2> outer, IEnumerable<Curve2> inner = null,
      double minimumOffset = 0)
    {
      switch (source)
      {
        case Charge charge:
          return OffsetEdgesBoth(charge, outer, inner, minimumOffset);
        case LevelSet levelSet:
          return CopyEdges(levelSet, outer, inner, minimumOffset);
        default:
          throw new NotSupportedException(source?.GetType().Name);
      }
    }

    /// <summary>
    /// Places copies of the range's outline along an edge, evenly spaced at MinLoad and centred on
    /// the edge's midpoint. The outline is moved into a frame whose origin is the edge's start
    /// point.
    /// </summary>
    public static List<Curve2> SplitAtBoundary(this ILoadRange range, LineSegment edge, Vector3 normal,
      double tolerance = Tolerance)
    {
      // A missing range, edge or normal is logged and yields null rather than an exception.
      if (!(range != null && edge != null) || normal == null)
      {
        Logger.Error(StringTable.SplitInputMissing());
        return null;
      }

      // Builds the outline around the origin. BuildOutlineDynamic throws for a range kind it does
      // not know.
      var outline = BuildOutlineDynamic(range);

      var direction = GeometryExtensions3.UnitEdgeVector(edge, tolerance);

      // The plane is anchored at the edge's start point and spanned by the edge direction and the
      // given normal. Its matrix carries the origin-centred outline onto that start point.
      var frame = GeometryFactory.PlaneFromPoints(edge.First, direction, normal);
      var matrix = GeometryFactory.FrameToMatrix(frame);

      var placed = GeometryExtensions2.TransformItem(outline, matrix);

      var length = GetLength(edge);

      // Usable length is the edge length minus MaxLoad, and the count is how many MinLoad pitches
      // fit into it. Adding tolerance keeps an exact fit from being lost to rounding. For length
      // 10, MaxLoad 2 and MinLoad 3: usable is 8 and the count is floor(8.000001/3) = 2. A
      // negative usable length gives a negative count and an empty result.
      var usable = length - range.MaxLoad;
      var count = (int)Math.Floor((usable + tolerance) / range.MinLoad);

      // Continuing the example: usable becomes 6 and the margin is (10−6)/2 = 2. The first copy
      // sits at 2+1.5 = 3.5 and the second at 6.5, symmetric about the midpoint 5.
      usable = count * range.MinLoad;
      var margin = (length - usable) / 2;
      var position = margin + range.MinLoad / 2;

      var result = new List<Curve2>();
      for (var i = 0; i < count; i++)
      {
        // Each copy is the placed outline translated along the edge direction by the current
        // position.
        result.Add(GeometryExtensions2.TranslatePrimitive(placed, direction * position));
        position += range.MinLoad;
      }

      return result;
    }

    /// <summary>
    /// Expands the curve into parts and turns each part into a chord vector. Parallel chords are
    /// grouped, and the direction of the group with the largest total chord length wins. With
    /// preferAxis set, the first group that HasNonZeroComponent accepts can replace it, depending
    /// on ratio.
    /// </summary>
    public static Vector3 FindDominantDirection(this Contact segment, bool preferAxis = true, double ratio = 0.5,
      double tolerance = Tolerance)
    {
      if (segment == null)
      {
        Logger.Error(StringTable.CachedString953());
        return null;
      }

      var curves = GeometryExtensions3.ExpandInstrument(AsSegment(segment)).ToList();
      // An open curve only triggers a warning; the calculation continues.
      if (!curves.Any(curve => GeometryExtensions3.IsClosedDynamic(curve, Tolerance)))
        Logger.Warn(StringTable.DirectionNoClosedWarning());
      // Each vector is GetValue minus EndPoint, so its magnitude is the chord length of that part.
      var directions = curves.Select(curve => GeometryExtensions3.GetValue(curve) - GeometryExtensions3.EndPoint(curve)).ToList();

      var groups = GroupByDirection(directions, tolerance);
      // Groups are ordered by total chord length, largest first. If the curve expands to no parts,
      // groups is empty and groups[0] throws.
      groups = groups.OrderByDescending(group => group.Sum(vector => GeometryExtensions3.Magnitude(vector))).ToList();
      var dominant = groups[0];

      // dominant[0] is the group's seed, which is the longest vector in that group.
      var result = GeometryExtensions2.Normalize(dominant[0]);

      if (!preferAxis) return result;

      // Takes the first group in the sorted order whose seed passes HasNonZeroComponent. This may
      // be the dominant group itself.
      var axisGroup = groups.FirstOrDefault(group => GeometryExtensions3.HasNonZeroComponent(group.First(), tolerance));
      if (axisGroup != null)
      {
        // With ratio 0.5 and a dominant total of 10, an axis group totalling 4 loses (5 > 4): a
        // warning is logged and the dominant direction stays. An axis group totalling 6 replaces
        // it.
        if (dominant.Sum(vector => GeometryExtensions3.Magnitude(vector)) * ratio > axisGroup.Sum(vector => GeometryExtensions3.Magnitude(vector)))
          Logger.Warn(StringTable.DirectionRatioWarning());
        else
          result = GeometryExtensions2.Normalize(axisGroup[0]);
      }

      return result;
    }

    /// <summary>
    /// Chains the region's leaf segments into one loop with CreateLoop and reuses
    /// FindDominantDirection. A null region logs an error and returns null.
    /// </summary>
    public static Vector3 FindDominantRegionDirection(this IPersistable region, bool preferAxis = true, double ratio = 0.5,
      double tolerance = Tolerance)
    {
      if (region == null)
      {
        Logger.Error(StringTable.CachedString953());
        return null;
      }

      var loop = GeometryFactory.CreateLoop(GetLeafNodes(region).Select(leaf => AsSegment(leaf)));
      return FindDominantDirection(loop, preferAxis, ratio, tolerance);
    }

    /// <summary>
    /// Clusters vectors greedily. The longest remaining vector seeds a group, and every other
    /// remaining vector for which CompareDirection against the seed is non-zero joins that group.
    /// Each vector ends up in exactly one group.
    /// </summary>
    private static List<List<Vector3>> GroupByDirection(List<Vector3> directions, double tolerance)
    {
      var groups = new List<List<Vector3>>();
      var remaining = directions.OrderByDescending(vector => GeometryExtensions3.Magnitude(vector)).ToList();
      while (remaining.Count != 0)
      {
        var group = new List<Vector3>();
        group.Add(remaining[0]);
        // Walks backwards so that RemoveAt does not shift indices that are still to be visited. As
        // a result, members follow the seed in ascending magnitude.
        for (var i = remaining.Count - 1; i > 0; i--)
          if (GeometryExtensions3.CompareDirection(remaining[0], remaining[i], tolerance) != 0)
          {
            group.Add(remaining[i]);
            remaining.RemoveAt(i);
          }
        // The seed is removed only after the scan, because index 0 is the reference for every
        // comparison.
        remaining.RemoveAt(0);
        groups.Add(group);
      }

      return groups;
    }

    /// <summary>
    /// A point has no segments; expand is ignored.
    /// </summary>
    public static List<Curve2> CollectNoSegments(this IComponent point, bool expand = true) => new List<Curve2>();

    /// <summary>
    /// expand is ignored, so the segment is returned whole even if it could be expanded.
    /// </summary>
    public static List<Curve2> CollectSelfSegment(this Contact segment, bool expand = true) => new List<Curve2> {AsSegment(segment)};

    /// <summary>
    /// Returns the region's own contour edges, expanded into parts by ExpandInstrument when expand
    /// is set, followed by the segments of every sub-region at all depths.
    /// </summary>
    public static List<Curve2> CollectSegments(this IPersistable region, bool expand = true)
    {
      var result = new List<Curve2>();
      var contour = ToContourOfRegion(region);
      foreach (var edge in contour.Curves)
      {
        if (expand) result.AddRange(GeometryExtensions3.ExpandInstrument(edge));
        else result.Add(edge);
      }

      foreach (var subRegion in GetSubRegions(region))
        result.AddRange(CollectSegments(subRegion, expand));
      return result;
    }

    /// <summary>
    /// Only the region's own contour. For regions without null sub-regions, this list followed by
    /// CollectDescendantSegments gives the same list as CollectSegments.
    /// </summary>
    public static List<Curve2> CollectOwnSegments(this IPersistable region, bool expand = true)
    {
      var result = new List<Curve2>();
      var contour = ToContourOfRegion(region);
      foreach (var edge in contour.Curves)
        if (expand) result.AddRange(GeometryExtensions3.ExpandInstrument(edge));
        else result.Add(edge);

      return result;
    }

    /// <summary>
    /// Skips null sub-regions. Each non-null sub-region contributes its own contour plus everything
    /// below it.
    /// </summary>
    public static List<Curve2> CollectDescendantSegments(this IPersistable region, bool expand = true)
    {
      return GetSubRegions(region)
        .Where(subRegion => subRegion != null)
        .SelectMany(subRegion => CollectSegments(subRegion, expand)).ToList();
    }

    public static List<Curve2> CollectSegmentsOfShapes(this IEnumerable<IDescribable> shapes, bool expand = true)
    {
      var result = new List<Curve2>();
      foreach (var shape in shapes)
        result.AddRange(CollectSegmentsDynamic(shape, expand));

      return result;
    }

    /// <summary>
    /// Sections are not handled and throw. Groups recurse through CollectSegmentsOfShapes.
    /// </summary>
    public static List<Curve2> CollectSegmentsDynamic(this IDescribable shape, bool expand = true)
    {
      switch (shape)
      {
        case IComponent point:
          return CollectNoSegments(point, expand);
        case Contact segment:
          return CollectSelfSegment(segment, expand);
        case IPersistable region:
          return CollectSegments(region, expand);
        case IEnumerable<IDescribable> shapes:
          return CollectSegmentsOfShapes(shapes, expand);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    /// <summary>
    /// Reads a member by reflection. The result is null whenever that member does not return a
    /// List&lt;IComponent&gt;.
    /// </summary>
    public static List<IComponent> GetChildren(this Contact segment)
    {
      return Logger.InvokeMember(segment, StringTable.ChildrenMemberName()) as List<IComponent>;
    }

    public static List<Vector3D> GatherPointOfPoint(this IComponent point) => new List<Vector3D> {AsPoint(point)};

    /// <summary>
    /// Returns no points when the curve expands to nothing or only to circles. Otherwise it lists
    /// the start point, then each part's samples without the part's first sample, so shared joints
    /// appear once. If each line part samples to its two ends, A→B→C gives [A,B,C], and a closed
    /// A→B→C→A gives [A,B,C,A] before the closing duplicate is dropped.
    /// </summary>
    public static List<Vector3D> GatherPointsOfSegment(this Contact segment)
    {
      var curve = AsSegment(segment);
      var points = new List<Vector3D>();
      var parts = GeometryExtensions3.ExpandInstrument(curve).ToList();
      if (parts.Count == 0 || parts.All(part => part is Circle))
        return new List<Vector3D>();
      points.Add(GeometryExtensions3.GetValue(curve));
      foreach (var part in parts)
      {
        var sampled = GeometryExtensions3.ToPointsDispatch(part, Tolerance, Tolerance);
        if (sampled.Count != 0)
          points.AddRange(sampled.Skip(1));
      }
      // For a closed curve the last sample repeats the start point, so it is removed.
      if (GeometryExtensions3.IsClosedLoop(curve, Tolerance))
        points.RemoveAt(points.Count - 1);
      return points;
    }

    /// <summary>
    /// The outer contour is cast to Contact so that it can go through GatherPointsOfSegment. The
    /// points of each sub-region are then appended recursively.
    /// </summary>
    public static List<Vector3D> GatherPointsOfRegion(this IPersistable region)
    {
      var points = new List<Vector3D>();
      points.AddRange(GatherPointsOfSegment((Contact)ToContourOfRegion(region)));
      foreach (var subRegion in GetSubRegions(region)) points.AddRange(GatherPointsOfRegion(subRegion));
      return points;
    }

    public static List<Vector3D> GatherPointsOfShapes(this IEnumerable<IDescribable> shapes)
    {
      var points = new List<Vector3D>();
      foreach (var shape in shapes) points.AddRange(GatherPointsDynamic(shape));
      return points;
    }

    public static List<Vector3D> GatherPointsDynamic(this IDescribable shape)
    {
      switch (shape)
      {
        case IComponent point:
          return GatherPointOfPoint(point);
        case Contact segment:
          return GatherPointsOfSegment(segment);
        case IPersistable region:
          return GatherPointsOfRegion(region);
        case IEnumerable<IDescribable> shapes:
          return GatherPointsOfShapes(shapes);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    /// <summary>
    /// Returns null for a null setting instead of throwing.
    /// </summary>
    public static Curve2 GetTipNode(this SettingEntry setting) => setting?.Target;

    /// <summary>
    /// Returns null if the section or its Links is null. Cast&lt;Component&gt; throws
    /// InvalidCastException when ToList reaches a link that is not a Component.
    /// </summary>
    public static ShapeGroup ToPathInfo(this INodeInfo section)
    {
      if (section?.Links == null) return null;
      return new ShapeGroup
      {
        Members = section.Links.Cast<Component>().ToList()
      };
    }

    /// <summary>
    /// AsPoint and AsSegment read the same member name by reflection. The result is null when that
    /// value is not of the expected type.
    /// </summary>
    public static Vector3D AsPoint(this IComponent point) => Logger.InvokeMember(point, StringTable.Text356()) as Vector3D;

    public static Curve2 AsSegment(this Contact segment) => Logger.InvokeMember(segment, StringTable.Text356()) as Curve2;

    public static bool SameShapeOfPoints(this IComponent first, IComponent second) => HaveSameShape(first, second);

    public static bool SameShapeOfSegments(this Contact first, Contact second) => HaveSameShape(first, second);

    public static bool SameShapeOfRegions(this IPersistable first, IPersistable second) => HaveSameShape(first, second);

    /// <summary>
    /// Two Component instances always count as the same shape. Other pairs must have exactly the
    /// same runtime type, so a subclass never matches its base. After that, a comparison member on
    /// first is invoked with second. A null first or second throws NullReferenceException from
    /// GetType.
    /// </summary>
    private static bool HaveSameShape(this IDescribable first, IDescribable second)
    {
      if (typeof(Component).IsAssignableFrom(first.GetType()) && typeof(Component).IsAssignableFrom(second.GetType())) return true;

      if (first.GetType() != second.GetType()) return false;

      var result = Logger.InvokeMember(first, StringTable.SameShapeMemberName(), new object[] {second});
      // A null or non-bool result from the reflective call is treated as "not the same", with a
      // warning.
      if (result == null || !result.GetType().IsAssignableFrom(typeof(bool)))
      {
        Logger.Warn(StringTable.SameShapeFailedWarning());
        return false;
      }

      return (bool)result;
    }

    /// <summary>
    /// Never returns null. A missing or mistyped member result becomes an empty list, so callers
    /// can iterate directly.
    /// </summary>
    public static List<IPersistable> GetSubRegions(this IPersistable region)
    {
      var subRegions = Logger.InvokeMember(region, StringTable.SubRegionsMemberName()) as List<IPersistable>;
      return subRegions ?? new List<IPersistable>();
    }

    /// <summary>
    /// Contours of the direct sub-regions only, one per sub-region, in GetSubRegions order.
    /// </summary>
    public static List<CompositeCurve> GetSubPaths(this IPersistable region) =>
      GetSubRegions(region).Select(subRegion => ToContourOfRegion(subRegion)).ToList();

    /// <summary>
    /// Projects the point onto the Pose.Forward plane and rebases the target loop into that plane.
    /// It is true when GeometryExtensions3.Length between them is at most tolerance. A null setting
    /// throws.
    /// </summary>
    public static bool ContainsPointOfPoint(this IComponent point, SettingEntry setting, double tolerance = Tolerance)
    {
      var projected = GeometryExtensions2.ProjectPointOntoPlane(AsPoint(point), Pose.Forward);
      var target = GeometryExtensions2.RebaseLoop(setting.Target, Pose.Forward);
      return GeometryExtensions3.Length(projected, target) <= tolerance;
    }

    /// <summary>
    /// The target must be closed, checked with the fixed Tolerance; otherwise an error is logged
    /// and the result is false. Nested curves only cause a warning. Every collected point must pass
    /// ContainsPointOfPoint, and an empty point list yields true.
    /// </summary>
    public static bool ContainsPointOfSegment(this Contact segment, SettingEntry setting, double tolerance = Tolerance)
    {
      var curve = AsSegment(segment);
      var points = CollectPointOfSegment((Contact)curve);

      if (!GeometryExtensions3.IsClosedDynamic(setting.Target, Tolerance))
      {
        Logger.Error(StringTable.ContainsPointInvalidTarget());
        return false;
      }

      if (GeometryExtensions3.HasNested(curve)) Logger.Warn(StringTable.ContainsPointNestedWarning());

      foreach (var point in points)
        if (!ContainsPointOfPoint((IComponent)point, setting, tolerance))
          return false;

      return true;
    }

    /// <summary>
    /// Every leaf segment must pass. A region with no leaves yields true, and a null leaf list
    /// throws in foreach.
    /// </summary>
    public static bool ContainsPointOfRegion(this IPersistable region, SettingEntry setting, double tolerance = Tolerance)
    {
      foreach (var leaf in GetLeafNodes(region))
        if (!ContainsPointOfSegment(leaf, setting, tolerance))
          return false;

      return true;
    }

    /// <summary>
    /// Unsupported kinds log an error and yield false rather than throwing.
    /// </summary>
    public static bool ContainsPointDynamic(this IDescribable shape, SettingEntry setting, double tolerance = Tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return ContainsPointOfPoint(point, setting, tolerance);
        case Contact segment:
          return ContainsPointOfSegment(segment, setting, tolerance);
        case IPersistable region:
          return ContainsPointOfRegion(region, setting, tolerance);
        default:
          return ContainsPointUnsupported(shape, setting, tolerance);
      }
    }

    private static bool ContainsPointUnsupported(this IDescribable shape, SettingEntry setting, double tolerance = Tolerance)
    {
      Logger.Error(StringTable.ContainsPointUnsupportedPrefix() + shape.GetType().Name + StringTable.Text166());
      return false;
    }

    /// <summary>
    /// For level 3.0 and Z 3.0000005 the difference is 5e-7, which is within the default tolerance,
    /// so the result is true.
    /// </summary>
    public static bool IsOnLevelOfPoint(this IComponent point, ValuedSetting level, double tolerance = Tolerance)
    {
      var position = AsPoint(point);

      return Math.Abs(level.Amount - position.Z) <= tolerance;
    }

    /// <summary>
    /// The whole Z extent of the segment's box must lie within the band from level−tolerance to
    /// level+tolerance, so the segment must be flat at that level. At level 2, a segment spanning Z
    /// 1.9 to 2.1 fails.
    /// </summary>
    public static bool IsOnLevelOfSegment(this Contact segment, ValuedSetting level, double tolerance = Tolerance)
    {
      var box = GetBoundingBoxOfSegment(segment);

      return level.Amount - tolerance <= box.Min.Z && box.Max.Z <= level.Amount + tolerance;
    }

    /// <summary>
    /// Uses the box of the region and all its sub-regions. A region with no segments gets a null
    /// box, and reading Min throws.
    /// </summary>
    public static bool IsOnLevelOfRegion(this IPersistable region, ValuedSetting level, double tolerance = Tolerance)
    {
      var box = GetBoundingBoxOfRegion(region);

      return level.Amount - tolerance <= box.Min.Z && box.Max.Z <= level.Amount + tolerance;
    }

    public static bool IsOnLevelDynamic(this IDescribable shape, ValuedSetting level, double tolerance = Tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return IsOnLevelOfPoint(point, level, tolerance);
        case Contact segment:
          return IsOnLevelOfSegment(segment, level, tolerance);
        case IPersistable region:
          return IsOnLevelOfRegion(region, level, tolerance);
        default:
          return IsOnLevelUnsupported(shape, level, tolerance);
      }
    }

    private static bool IsOnLevelUnsupported(this IDescribable shape, ValuedSetting level, double tolerance = Tolerance)
    {
      Logger.Error(StringTable.IsOnLevelUnsupportedPrefix() + shape.GetType().Name + StringTable.Text166());
      return false;
    }

    /// <summary>
    /// The same projected test as ContainsPointOfPoint, with distance as the threshold instead of
    /// tolerance.
    /// </summary>
    public static bool IsWithinDistanceOfPoint(this IComponent point, SettingEntry setting, double distance)
    {
      var projected = GeometryExtensions2.ProjectPointOntoPlane(AsPoint(point), Pose.Forward);
      var target = GeometryExtensions2.RebaseLoop(setting.Target, Pose.Forward);
      return GeometryExtensions3.Length(projected, target) <= distance;
    }

    /// <summary>
    /// Both curves are rebased into the Pose.Forward plane before measuring. The fixed Tolerance
    /// controls the measurement, not the threshold.
    /// </summary>
    public static bool IsWithinDistanceOfSegment(this Contact segment, SettingEntry setting, double distance)
    {
      var projected = GeometryExtensions2.RebaseLoop(AsSegment(segment), Pose.Forward);
      var target = GeometryExtensions2.RebaseLoop(setting.Target, Pose.Forward);
      return GeometryExtensions3.Length(projected, target, Tolerance) <= distance;
    }

    /// <summary>
    /// Unlike ContainsPointOfRegion, one leaf within distance is enough. A region with no leaves
    /// yields false.
    /// </summary>
    public static bool IsWithinDistanceOfRegion(this IPersistable region, SettingEntry setting, double distance)
    {
      var leaves = GetLeafNodes(region);

      return leaves.Any(leaf => IsWithinDistanceOfSegment(leaf, setting, distance));
    }

    public static bool IsWithinDistanceDynamic(this IDescribable shape, SettingEntry setting, double distance)
    {
      switch (shape)
      {
        case IComponent point:
          return IsWithinDistanceOfPoint(point, setting, distance);
        case Contact segment:
          return IsWithinDistanceOfSegment(segment, setting, distance);
        case IPersistable region:
          return IsWithinDistanceOfRegion(region, setting, distance);
        default:
          return IsWithinDistanceUnsupported(shape, setting, distance);
      }
    }

    private static bool IsWithinDistanceUnsupported(this IDescribable shape, SettingEntry setting, double distance)
    {
      Logger.Error(StringTable.IsWithinDistanceUnsupportedPrefix() + shape.GetType().Name + StringTable.Text166());
      return false;
    }

    /// <summary>
    /// The same test as IsOnLevelOfPoint, but the tolerance must be given.
    /// </summary>
    public static bool IsWithinSpanOfPoint(this IComponent point, ValuedSetting level, double tolerance)
    {
      var position = AsPoint(point);

      return Math.Abs(level.Amount - position.Z) <= tolerance;
    }

    /// <summary>
    /// The opposite of IsOnLevelOfSegment: the level must fall inside the segment's Z range,
    /// widened by tolerance. A box spanning Z 1 to 4 is within span of level 3, although it is not
    /// on that level.
    /// </summary>
    public static bool IsWithinSpanOfSegment(this Contact segment, ValuedSetting level, double tolerance)
    {
      var curve = AsSegment(segment);

      // The unwrapped curve itself goes through BoundingBoxDynamic, so its runtime type selects
      // the case.
      var box = BoundingBoxDynamic(curve);

      return box.Min.Z - tolerance <= level.Amount && level.Amount <= box.Max.Z + tolerance;
    }

    /// <summary>
    /// True as soon as one leaf spans the level. No leaves gives false.
    /// </summary>
    public static bool IsWithinSpanOfRegion(this IPersistable region, ValuedSetting level, double tolerance)
    {
      var leaves = GetLeafNodes(region);
      foreach (var leaf in leaves)
        if (IsWithinSpanOfSegment(leaf, level, tolerance))
          return true;

      return false;
    }

    public static bool IsWithinSpanDynamic(this IDescribable shape, ValuedSetting level, double tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return IsWithinSpanOfPoint(point, level, tolerance);
        case Contact segment:
          return IsWithinSpanOfSegment(segment, level, tolerance);
        case IPersistable region:
          return IsWithinSpanOfRegion(region, level, tolerance);
        default:
          return IsWithinSpanUnsupported(shape, level, tolerance);
      }
    }

    private static bool IsWithinSpanUnsupported(this IDescribable shape, ValuedSetting level, double tolerance)
    {
      Logger.Error(StringTable.IsWithinSpanUnsupportedPrefix() + shape.GetType().Name + StringTable.Text166());
      return false;
    }

    /// <summary>
    /// Returns true and logs when the section is null, so a caller can return early.
    /// CallerMemberName fills methodName with the caller's name, and an empty name is replaced with
    /// fixed text. A non-null section logs nothing and returns false.
    /// </summary>
    public static bool CheckNullSection(this INodeInfo section, string detail = "",
      [CallerMemberName] string methodName = "")
    {
      if (section == null)
      {
        if (string.IsNullOrEmpty(methodName)) methodName = StringTable.Text382();
        Logger.Error(StringTable.Text383() + methodName + StringTable.CheckNullSectionSuffix() + detail);
        return true;
      }

      return false;
    }

    /// <summary>
    /// The same null guard for position sources, differing only in the message suffix.
    /// </summary>
    public static bool CheckNullPosition(this IPositionSource source, string detail = "",
      [CallerMemberName] string methodName = "")
    {
      if (source == null)
      {
        if (string.IsNullOrEmpty(methodName)) methodName = StringTable.Text382();
        Logger.Error(StringTable.Text383() + methodName + StringTable.CheckNullPositionSuffix() + detail);
        return true;
      }

      return false;
    }

    /// <summary>
    /// The same null guard for level sources.
    /// </summary>
    public static bool CheckNullLevel(this ILevelSource source, string detail = "",
      [CallerMemberName] string methodName = "")
    {
      if (source == null)
      {
        if (string.IsNullOrEmpty(methodName)) methodName = StringTable.Text382();
        Logger.Error(StringTable.Text383() + methodName + StringTable.CheckNullLevelSuffix() + detail);
        return true;
      }

      return false;
    }

    /// <summary>
    /// A point always counts as closed.
    /// </summary>
    public static bool IsClosedLoopOfPoint(this IComponent point, double tolerance = Tolerance) => true;

    /// <summary>
    /// Delegates to IsValidDynamic on the unwrapped curve.
    /// </summary>
    public static bool IsClosedLoopOfSegment(this Contact segment, double tolerance = Tolerance) =>
      GeometryExtensions3.IsValidDynamic(AsSegment(segment), tolerance);

    /// <summary>
    /// Applies HasValidPoints to the region's sampled points, restricted to the outer contour when
    /// outerOnly is set.
    /// </summary>
    public static bool IsClosedLoopOfRegion(this IPersistable region, bool outerOnly = false,
      double tolerance = Tolerance) =>
      GeometryExtensions3.HasValidPoints(CollectPointsOfRegion(region, outerOnly), tolerance);

    /// <summary>
    /// Calls the private overloads so that all three kinds share the (outerOnly, tolerance)
    /// signature.
    /// </summary>
    public static bool IsClosedLoopDynamic(this IDescribable shape, bool outerOnly = false, double tolerance = Tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return IsClosedLoopOfPoint(point, outerOnly, tolerance);
        case Contact segment:
          return IsClosedLoopOfSegment(segment, outerOnly, tolerance);
        case IPersistable region:
          return IsClosedLoopOfRegion(region, outerOnly, tolerance);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    /// <summary>
    /// Passing tolerance as the second argument resolves to the public (IComponent, double)
    /// overload, because a double does not convert to bool. The call therefore does not recurse,
    /// and outerOnly is dropped.
    /// </summary>
    private static bool IsClosedLoopOfPoint(this IComponent point, bool outerOnly = false, double tolerance = Tolerance) =>
      IsClosedLoopOfPoint(point, tolerance);

    private static bool IsClosedLoopOfSegment(this Contact segment, bool outerOnly = false,
      double tolerance = Tolerance)
    {
      return IsClosedLoopOfSegment(segment, tolerance);
    }

    /// <summary>
    /// A point is never reported as zero-length.
    /// </summary>
    public static bool HasZeroLengthOfPoint(this IComponent point, double tolerance = Tolerance) => false;

    /// <summary>
    /// Delegates to IsSelfIntersectingDynamic on the unwrapped curve.
    /// </summary>
    public static bool HasZeroLengthOfSegment(this Contact segment, double tolerance = Tolerance) =>
      GeometryExtensions3.IsSelfIntersectingDynamic(AsSegment(segment), tolerance);

    /// <summary>
    /// True if the outer contour or any direct sub-region contour passes IsSelfIntersectingDynamic.
    /// Deeper sub-regions are not checked.
    /// </summary>
    public static bool HasZeroLengthOfRegion(this IPersistable region, double tolerance = Tolerance)
    {
      if (GeometryExtensions3.IsSelfIntersectingDynamic(ToContourOfRegion(region), tolerance)) return true;

      foreach (var path in GetSubPaths(region))
        if (GeometryExtensions3.IsSelfIntersectingDynamic(path, tolerance))
          return true;

      return false;
    }

    public static bool HasZeroLengthDynamic(this IDescribable shape, double tolerance = Tolerance)
    {
      switch (shape)
      {
        case IComponent point:
          return HasZeroLengthOfPoint(point, tolerance);
        case Contact segment:
          return HasZeroLengthOfSegment(segment, tolerance);
        case IPersistable region:
          return HasZeroLengthOfRegion(region, tolerance);
        default:
          throw new NotSupportedException(shape?.GetType().Name);
      }
    }

    public static double GetLength(this Contact segment) => GeometryExtensions3.LengthDynamic(AsSegment(segment));

    /// <summary>
    /// Reflective read; null when the member does not return an IPersistable.
    /// </summary>
    public static IPersistable AsRegion(this IPersistable region) => Logger.InvokeMember(region, StringTable.AsRegionMemberName()) as IPersistable;

    /// <summary>
    /// Returns the ComputeCentroid of the outer contour as a Vector3.
    /// </summary>
    public static Vector3 GetDirection(this IPersistable region) => GeometryExtensions3.ComputeCentroid((Polygon)ToContourOfRegion(region), Tolerance);

    /// <summary>
    /// RateA is treated as a diameter. For RateA 10 the radius is 5 and the area is 25π ≈ 78.54. A
    /// null input logs an error and yields NaN.
    /// </summary>
    public static double SectionAreaOfCircle(this RateSet rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.SectionAreaNullInput());
        return double.NaN;
      }
      var radius = rates.RateA / 2;
      return radius * radius * Math.PI;
    }

    /// <summary>
    /// Matches the outline from BuildRectangleOutline: a middle band of width RateB and height
    /// RateD, plus two trapezoids of height RateA/2 with parallel sides RateB and RateC. For A=4,
    /// B=6, C=2 and D=1 this gives 4*8/2 + 1*6 = 22.
    /// </summary>
    public static double SectionAreaOfRectangle(this RateBlock rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.SectionAreaNullInput());
        return double.NaN;
      }
      return rates.RateA * (rates.RateB + rates.RateC) / 2 + rates.RateD * rates.RateB;
    }

    /// <summary>
    /// Evaluates RateA*(RateC+RateD). For A=2, C=3 and D=4 the result is 14.
    /// </summary>
    public static double SectionAreaOfPolygon(this RatePoints rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.SectionAreaNullInput());
        return double.NaN;
      }
      return rates.RateA * (rates.RateC + rates.RateD);
    }

    /// <summary>
    /// A null range is caught before the switch, so the default case can safely use range.GetType()
    /// for its message.
    /// </summary>
    public static double SectionAreaDynamic(this ILoadRange range)
    {
      if (range == null)
      {
        Logger.Error(StringTable.SectionAreaNullInput());
        return double.NaN;
      }

      switch (range)
      {
        case RateSet rateSet:
          return SectionAreaOfCircle(rateSet);
        case RateBlock rateBlock:
          return SectionAreaOfRectangle(rateBlock);
        case RatePoints ratePoints:
          return SectionAreaOfPolygon(ratePoints);
        default:
          throw new NotSupportedException(range.GetType().Name);
      }
    }

    /// <summary>
    /// Centred at the origin with its axis along Z. The radius, RateA/2, is stored in the Angle
    /// property.
    /// </summary>
    public static Curve2 BuildCircleOutline(this RateSet rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.OutlineNullInput());
        return null;
      }
      var radius = rates.RateA / 2;
      return new Circle {Origin = Vector3D.Zero, Axis = Vector3.UnitZ, Angle = radius};
    }

    /// <summary>
    /// Builds an outline symmetric about both axes, starting and ending at the same point. With
    /// RateD zero it is a hexagon with points at ±RateB/2 on the X axis. For A=4, B=6 and C=2 the
    /// corners are (1,−2), (3,0), (1,2), (−1,2), (−3,0), (−1,−2) and back to (1,−2).
    /// </summary>
    public static Polyline BuildRectangleOutline(this RateBlock rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.OutlineNullInput());
        return null;
      }

      List<Vector3D> corners;
      if (rates.RateD == 0)
        corners = new List<Vector3D>
        {
          new Vector3D {X = rates.RateC / 2, Y = -rates.RateA / 2},
          new Vector3D {X = rates.RateB / 2},
          new Vector3D {X = rates.RateC / 2, Y = rates.RateA / 2},
          new Vector3D {X = -rates.RateC / 2, Y = rates.RateA / 2},
          new Vector3D {X = -rates.RateB / 2},
          new Vector3D {X = -rates.RateC / 2, Y = -rates.RateA / 2},
          new Vector3D {X = rates.RateC / 2, Y = -rates.RateA / 2}
        };
      else
      {
        // A non-zero RateD inserts vertical edges of length RateD at X = ±RateB/2. The total
        // height grows to RateA+RateD, which gives the eight-corner outline.
        var height = rates.RateA + rates.RateD;
        corners = new List<Vector3D>
        {
          new Vector3D {X = rates.RateC / 2, Y = -height / 2},
          new Vector3D {X = rates.RateB / 2, Y = -rates.RateD / 2},
          new Vector3D {X = rates.RateB / 2, Y = rates.RateD / 2},
          new Vector3D {X = rates.RateC / 2, Y = height / 2},
          new Vector3D {X = -rates.RateC / 2, Y = height / 2},
          new Vector3D {X = -rates.RateB / 2, Y = rates.RateD / 2},
          new Vector3D {X = -rates.RateB / 2, Y = -rates.RateD / 2},
          new Vector3D {X = -rates.RateC / 2, Y = -height / 2},
          new Vector3D {X = rates.RateC / 2, Y = -height / 2}
        };
      }

      return new Polyline {Corners = corners};
    }

    /// <summary>
    /// Builds a closed composite curve from four corner curves and two straight bridges. The first
    /// corner starts at (RateD/2, −RateA/2) and rises RateA/2 over a width of RateC. Each following
    /// quarter is the previous one reflected across a Pose plane and then reversed.
    /// </summary>
    public static CompositeCurve BuildPolygonOutline(this RatePoints rates)
    {
      if (rates == null)
      {
        Logger.Error(StringTable.OutlineNullInput());
        return null;
      }
      var start = new Vector3D {X = rates.RateD / 2, Y = -rates.RateA / 2};
      var first = BuildCornerCurve(start, rates.RateA / 2, rates.RateC);
      var second = GeometryExtensions2.Reverse(GeometryExtensions2.Reflect(first, Pose.Lateral));
      var third = GeometryExtensions2.Reverse(GeometryExtensions2.Reflect(second, Pose.Reverse));
      var fourth = GeometryExtensions2.Reverse(GeometryExtensions2.Reflect(third, Pose.Lateral));
      // The curve order gives one continuous loop. One bridge runs from the end of the second
      // corner to the start of the third, and the other runs from the end of the fourth back to
      // the start of the first.
      return new CompositeCurve
      {
        Curves = new List<Curve2>
        {
          first,
          second,
          new LineSegment
          {
            First = GeometryExtensions3.EndPoint(second),
            Second = GeometryExtensions3.OptionValue(third)
          },
          third,
          fourth,
          new LineSegment
          {
            First = GeometryExtensions3.EndPoint(fourth),
            Second = GeometryExtensions3.OptionValue(first)
          }
        }
      };
    }

    /// <summary>
    /// Null input logs an error and returns null, and an unknown range kind throws. SplitAtBoundary
    /// relies on this to build its outline.
    /// </summary>
    public static Curve2 BuildOutlineDynamic(this ILoadRange range)
    {
      if (range == null)
      {
        Logger.Error(StringTable.OutlineNullInput());
        return null;
      }

      switch (range)
      {
        case RateSet rateSet:
          return BuildCircleOutline(rateSet);
        case RateBlock rateBlock:
          return BuildRectangleOutline(rateBlock);
        case RatePoints ratePoints:
          return BuildPolygonOutline(ratePoints);
        default:
          throw new NotSupportedException(range.GetType().Name);
      }
    }

    /// <summary>
    /// The five control points run from start to start+(width, height). The inner points sit at
    /// fractions q and 1−q of the width, and the middle point is at half width and half height.
    /// This makes the control polygon point-symmetric about its centre. All weights are 1.0.
    /// </summary>
    private static ParametricCurve BuildCornerCurve(Vector3D start, double height, double width)
    {
      var q = 0.18217;
      var r = Vector3.UnitX;
      var s = Vector3.UnitY;

      var points = new List<Vector3D>
      {
        start,
        start + r * q * width,
        start + r * width * 0.5 + s * height * 0.5,
        start + r * (1 - q) * width + s * height,
        start + r * width + s * height
      };

      return new ParametricCurve
      {
        Points = points,
        Parameters = new List<double> {0.0, 0.0, 0.0, 0.5, 1.0, 1.0, 1.0},
        Weights = new List<double> {1.0, 1.0, 1.0, 1.0, 1.0}
      };
    }

    /// <summary>
    /// Only the region's own leaf segments, in GetLeafNodes order. A null leaf list makes Select
    /// throw ArgumentNullException.
    /// </summary>
    public static CompositeCurve ToContourOfRegion(this IPersistable region) =>
      new CompositeCurve {Curves = GetLeafNodes(region).Select(leaf => AsSegment(leaf)).ToList()};

    public static CompositeCurve ToContourOfSegments(this List<Contact> segments) =>
      new CompositeCurve {Curves = segments.Select(segment => AsSegment(segment)).ToList()};

    /// <summary>
    /// Unlike GetSubRegions, this can return null when the reflective result is not a
    /// List&lt;Contact&gt;.
    /// </summary>
    public static List<Contact> GetLeafNodes(this IPersistable region) =>
      Logger.InvokeMember(region, StringTable.LeafNodesMemberName()) as List<Contact>;

    /// <summary>
    /// Wraps a single outer curve in a list for DiscretizeDynamic.
    /// </summary>
    public static List<Vector3D> DiscretizeSingle(this IPositionSource source, Curve2 outer,
      IEnumerable<Curve2> openings = null) => DiscretizeDynamic(source, new List<Curve2> {outer}, openings);

    /// <summary>
    /// Returns the ledger's stored entries and ignores all curves.
    /// </summary>
    public static List<Vector3D> DiscretizeNone(this Ledger2 ledger, IEnumerable<Curve2> outer = null,
      IEnumerable<Curve2> openings = null) => ledger.Entries.ToList();

    /// <summary>
    /// Places toggle.Count points over the outer curves, shared by length when there is more than
    /// one curve. Openings are ignored.
    /// </summary>
    public static List<Vector3D> DiscretizeByCount(this Toggle toggle, IEnumerable<Curve2> outer,
      IEnumerable<Curve2> openings = null)
    {
      var curves = outer.ToList();
      var counts = new List<int>();
      if (curves.Count == 1)
        counts.Add(toggle.Count);
      else
        counts = DistributeCounts(curves, toggle.Count);

      var result = new List<Vector3D>();
      for (var i = 0; i < curves.Count; i++)
      {
        var curve = curves[i];
        var count = counts[i];

        var parts = GeometryExtensions3.ExpandInstrument(curve).ToList();

        // When Enabled is set and the curve expands into other than one part, its corner points
        // are kept first. Any remaining count is spread over the parts as interior points.
        if (toggle.Enabled && parts.Count != 1)
        {
          var points = GeometryExtensions3.ToPointsDispatch(curve, Tolerance, Tolerance);
          points.Add(GeometryExtensions3.GetValue(curve));
          points.Add(GeometryExtensions3.EndPoint(curve));
          // 重複削除
          points = GeometryExtensions.CollapseClusters(points, Tolerance);

          // A shortfall is spread over the parts by length. If the corners already reach or exceed
          // the count, none are dropped.
          var remaining = count - points.Count;
          if (remaining > 0)
          {
            var extra = DistributeCounts(parts, remaining);
            for (var j = 0; j < parts.Count; j++)
            {
              if (extra[j] == 0) continue;

              // Each part is sampled with extra+1 as the argument. Both end samples are then
              // removed, so only interior points are added and the corners are not repeated.
              var sampled = GeometryExtensions3.SampleAtCount(parts[j], extra[j] + 1);
              //始点終点を削除して挿入
              sampled.RemoveAt(sampled.Count - 1);
              sampled.RemoveAt(0);
              points.AddRange(sampled);
            }
          }

          // DispatchSort orders the points along the curve and can return more points than it
          // receives. Exactly one extra point that closes onto the first is dropped; any other
          // growth is collapsed again.
          var before = points.Count;
          points = GeometryExtensions.DispatchSort(points, curve, Tolerance, Tolerance);
          if (points.Count == before + 1 &&
              GeometryExtensions3.Distance(points[0], points[points.Count - 1]) < Tolerance)
          {
            points.RemoveAt(points.Count - 1);
          }
          else if (points.Count > before)
            points = GeometryExtensions.CollapseClusters(points, Tolerance);

          result.AddRange(points);
        }
        else
        {
          // A count of 0 places nothing, and a count of 1 places the single point at parameter
          // 0.5.
          if (count == 0) continue;
          if (count == 1)
          {
            result.Add(GeometryExtensions3.PointAtParameterDynamic(curve, 0.5));
            continue;
          }

          // Closed curves pass count and drop their last sample; open curves pass count−1. A count
          // of 4 requests 4 on a closed curve and then removes one, but requests 3 on an open
          // curve.
          var divisions = count;
          var closed = GeometryExtensions3.IsClosedLoop(curve, Tolerance);
          if (!closed)
            divisions--;

          var sampled = GeometryExtensions3.SampleAtCount(curve, divisions);
          if (closed) sampled.RemoveAt(sampled.Count - 1);
          result.AddRange(sampled);
        }
      }
      return result;
    }

    /// <summary>
    /// Offsets the start point by Price toward the shape's centre, perpendicular to Side. It then
    /// lays one line along Side and spreads Quantity points over the parts of that line that lie
    /// inside the shape.
    /// </summary>
    public static List<Vector3D> DiscretizeByRadius(this Position2 position, IEnumerable<Curve2> outer, IEnumerable<Curve2> openings = null)
    {
      var start = GetStartPoint(outer, openings, position.Holder);
      var bounds = GeometryExtensions3.BoundsOfBoxes(outer.Select(curve => BoundingBoxDynamic(curve)).ToList());

      // Z × Side is perpendicular to Side in the XY plane. OrientTowards flips it when needed so
      // that it points toward the centre of the outer bounding box.
      start += position.Price * OrientTowards(GeometryExtensions3.Cross(Vector3.UnitZ, position.Side), start, GeometryExtensions3.CenterOfBox(bounds));

      var area = new LineSegment {First = start, Second = start + position.Side, IsClosed = true};

      // A minimum gap of −1 turns off the gap adjustment in FindPlacementSegments.
      var segments = FindPlacementSegments(outer, openings, area, -1, Tolerance);
      if (segments.Count == 0)
      {
        Logger.Error(StringTable.NoPlacementArea());
        return new List<Vector3D>();
      }

      return PlacePoints(segments, position.Quantity);
    }

    /// <summary>
    /// Places points in parallel rows. Each row is a line along Side, and successive rows move by
    /// Stop perpendicular to Side toward the centre, until Quantity points are placed.
    /// </summary>
    public static List<Vector3D> DiscretizeByPitch(this Order order, IEnumerable<Curve2> outer, IEnumerable<Curve2> openings = null)
    {
      var start = GetStartPoint(outer, openings, order.Holder);
      var bounds = GeometryExtensions3.BoundsOfBoxes(outer.Select(curve => BoundingBoxDynamic(curve)).ToList());
      var step = OrientTowards(GeometryExtensions3.Cross(Vector3.UnitZ, order.Side), start,
        GeometryExtensions3.CenterOfBox(bounds));
      // Fee scales step before step is normalized, so the first row's offset depends on the length
      // of Z × Side.
      start += order.Fee * step;

      var remaining = order.Quantity;
      var result = new List<Vector3D>();
      step = GeometryExtensions2.Normalize(step) * order.Stop;
      // Each pass handles one row. The loop ends when remaining reaches zero.
      while (remaining > 0)
      {
        var area = new LineSegment {First = start, Second = start + order.Side, IsClosed = true};

        var segments = FindPlacementSegments(outer, openings, area, order.Limit, Tolerance);
        if (segments.Count == 0)
        {
          // A row that misses the shape but still crosses the bounding box is skipped, as long as
          // step is non-zero. Otherwise an error is logged and remaining is set to 0, which ends
          // the loop after this pass.
          if (GeometryExtensions3.Intersects(area, bounds, Tolerance) &&
              GeometryExtensions3.SquaredMagnitude(step) != 0)
          {
            Logger.Info(StringTable.PlacementAreaSkipped());
            start += step;
            continue;
          }

          Logger.Error(StringTable.NoPlacementAreaForOrder());
          remaining = 0;
        }

        // Each piece gets ceil(length/Limit) points. For pieces of 5 and 2.5 with Limit 2 this is
        // 3+2 = 5, capped by remaining; with 4 left, 4 points are placed.
        var count = 0;
        for (var i = 0; i < segments.Count; i++)
        {
          var needed = (int)Math.Ceiling(GeometryExtensions3.LengthDynamic(segments[i]) / order.Limit);
          count += needed;
        }

        count = Math.Min(count, remaining);

        result.AddRange(PlacePoints(segments, count));

        remaining -= count;
        start += step;
      }

      return result;
    }

    /// <summary>
    /// Unsupported sources log an error and yield an empty list.
    /// </summary>
    public static List<Vector3D> DiscretizeDynamic(this IPositionSource source, IEnumerable<Curve2> outer, IEnumerable<Curve2> openings = null)
    {
      switch (source)
      {
        case Ledger2 ledger:
          return DiscretizeNone(ledger, outer, openings);
        case Toggle toggle:
          return DiscretizeByCount(toggle, outer, openings);
        case Position2 position:
          return DiscretizeByRadius(position, outer, openings);
        case Order order:
          return DiscretizeByPitch(order, outer, openings);
        default:
          return DiscretizeUnsupported(source, outer, openings);
      }
    }

    private static List<Vector3D> DiscretizeUnsupported(this IPositionSource source, IEnumerable<Curve2> outer, IEnumerable<Curve2> openings = null)
    {
      Logger.Error(StringTable.DiscretizeUnsupportedPrefix() + source.GetType().Name + StringTable.CachedString866());

      return new List<Vector3D>();
    }

    /// <summary>
    /// Gives each curve ceil(share of total length × total). For lengths 9 and 1 with a total of 5
    /// this is ceil(4.5)=5 and ceil(0.5)=1, with spacings 9/4 and 1/1.
    /// </summary>
    private static List<int> DistributeCounts(IEnumerable<Curve2> curves, int total)
    {
      var lengths = curves.Select(curve => GeometryExtensions3.LengthDynamic(curve)).ToList();
      double totalLength = lengths.Sum();
      var counts = new List<int>();
      var spacings = new List<double>();
      for (var i = 0; i < lengths.Count; i++)
      {
        var count = (int)Math.Ceiling(lengths[i] / totalLength * total);
        // A count of 1 or less divides by 1, so spacing is the full length.
        var spacing = lengths[i] / Math.Max((double)(count - 1), 1d);
        counts.Add(count);
        spacings.Add(spacing);
      }

      // Each ceiling adds less than one, so the excess is smaller than the number of curves.
      // Resetting a trimmed curve's spacing to MaxValue means each curve loses at most one point.
      // In the example, the excess of 1 comes off the second curve, whose spacing of 1 is
      // smallest, giving [5, 0].
      var excess = counts.Sum() - total;

      while (excess > 0)
      {
        var index = spacings.IndexOf(spacings.Min());
        counts[index]--;
        spacings[index] = double.MaxValue;

        excess--;
      }

      return counts;
    }

    /// <summary>
    /// Shares the total among the pieces by length. A piece with one point gets its midpoint, and a
    /// piece with n points passes n−1 to SampleAtCount.
    /// </summary>
    private static List<Vector3D> PlacePoints(List<LineSegment> segments, int total)
    {
      var counts = DistributeCounts(segments, total);

      var points = new List<Vector3D>();

      for (var i = 0; i < counts.Count; i++)
      {
        if (counts[i] == 0) continue;
        if (counts[i] == 1)
          points.Add(GeometryExtensions3.PointAtParameterDynamic(segments[i], 0.5));
        else
          points.AddRange(GeometryExtensions3.SampleAtCount(segments[i], counts[i] - 1));
      }

      return points;
    }

    /// <summary>
    /// 点を配置するときの始点を定めるメソッド
    /// パラメータで設定された配置位置に始点を引いてくる。
    /// </summary>
    private static Vector3D GetStartPoint(IEnumerable<Curve2> outer, IEnumerable<Curve2> openings, Region holder)
    {
      // openings is only used by the weighted centroid. The other holder values use the corners,
      // edge midpoints or centre of the combined XY bounding box of the outer curves.
      openings = openings ?? new List<Curve2>();

      if (holder == Region.Weighted)
      {
        return WeightedCentroid(outer.ToList(), openings.ToList());
      }

      var bounds = GeometryExtensions3.BoundsOfBoxes(outer.Select(curve => BoundingBoxDynamic(curve)).ToList());

      switch (holder)
      {
        case Region.BottomLeft:
          return new Vector3D {X = bounds.Min.X, Y = bounds.Min.Y};
        case Region.BottomCenter:
          return new Vector3D {X = (bounds.Min.X + bounds.Max.X) / 2, Y = bounds.Min.Y};
        case Region.BottomRight:
          return new Vector3D {X = bounds.Max.X, Y = bounds.Min.Y};
        case Region.MiddleLeft:
          return new Vector3D {X = bounds.Min.X, Y = (bounds.Min.Y + bounds.Max.Y) / 2};
        case Region.Center:
          return GeometryExtensions3.CenterOfBox(bounds);
        case Region.MiddleRight:
          return new Vector3D {X = bounds.Max.X, Y = (bounds.Min.Y + bounds.Max.Y) / 2};
        case Region.TopLeft:
          return new Vector3D {X = bounds.Min.X, Y = bounds.Max.Y};
        case Region.TopCenter:
          return new Vector3D {X = (bounds.Min.X + bounds.Max.X) / 2, Y = bounds.Max.Y};
        case Region.TopRight:
          return new Vector3D {X = bounds.Max.X, Y = bounds.Max.Y};
      }

      // Any holder value not listed in the switch falls back to the weighted centroid.
      return WeightedCentroid(outer.ToList(), openings.ToList());
    }

    /// <summary>
    /// A single outer curve without openings uses its centroid directly. Otherwise regions add and
    /// holes subtract their area-weighted centroids. A region of area 10 at (0,0) with a hole of
    /// area 2 at (1,0) gives X = (0−2)/(10−2) = −0.25. A net area of zero produces non-finite
    /// coordinates.
    /// </summary>
    private static Vector3D WeightedCentroid(List<Curve2> outer, List<Curve2> openings)
    {
      if (outer.Count == 1 && (openings == null || openings.Count == 0))
      {
        return GeometryExtensions3.CentroidDynamic(outer[0], Tolerance);
      }

      double sumX = 0;
      double sumY = 0;
      double sumZ = 0;
      double weight = 0;

      var regions = GeometryExtensions.BuildRegions(outer, Tolerance);
      foreach (var region in regions)
      {
        var centroid = GeometryExtensions3.CentroidDynamic(region, Tolerance);
        var area = GeometryExtensions3.LoopArea(region, Tolerance);

        sumX += centroid.X * area;
        sumY += centroid.Y * area;
        sumZ += centroid.Z * area;
        weight += area;
      }

      var holes = GeometryExtensions.BuildRegions(openings, Tolerance);

      foreach (var hole in holes)
      {
        var centroid = GeometryExtensions3.CentroidDynamic(hole, Tolerance);
        var area = GeometryExtensions3.LoopArea(hole, Tolerance);

        sumX -= centroid.X * area;
        sumY -= centroid.Y * area;
        sumZ -= centroid.Z * area;
        weight -= area;
      }

      return new Vector3D {X = sumX / weight, Y = sumY / weight, Z = sumZ / weight};
    }

    /// <summary>
    /// Works on a deep clone of direction. The clone is negated when its angle to from→to exceeds
    /// 90°, so the result never points away from the target.
    /// </summary>
    private static Vector3 OrientTowards(Vector3 direction, Vector3D from, Vector3D to)
    {
      var result = Cloner.DeepClone(direction);
      Vector3 toTarget = to - from;

      if (GeometryExtensions3.VectorAngle(result, toTarget) > Math.PI / 2)
        result = GeometryExtensions2.NegateVector(result);

      return result;
    }

    /// <summary>
    /// Intersects the line with every outer curve and opening, removes duplicate hits and sorts
    /// them along the dominant axis. A span between neighbouring hits is kept when its midpoint
    /// lies inside an outer curve and not inside any opening. Touching spans are then merged into
    /// single segments.
    /// </summary>
    private static List<LineSegment> FindPlacementSegments(this IEnumerable<Curve2> outer, IEnumerable<Curve2> openings, LineSegment area,
      double minimumGap = -1, double tolerance = Tolerance)
    {
      openings = openings ?? new List<Curve2>();

      var points = outer.SelectMany(curve => GeometryExtensions3.IntersectFace(curve, area, true, Tolerance)).ToList();
      points.AddRange(openings.SelectMany(curve => GeometryExtensions3.IntersectFace(curve, area, true, Tolerance)));

      points = GeometryExtensions.CollapseClusters(points, tolerance);
      points = GeometryExtensions.SortByDominantAxis(points, tolerance);

      var segments = new List<LineSegment>();

      for (var i = 0; i < points.Count - 1; i++)
      {
        var probe = new List<Vector3D> {GeometryExtensions3.PointCentroid(points.Skip(i).Take(2))};

        if (outer.Any(curve => GeometryExtensions3.InvokeIsWithinRegion(curve, probe, true, tolerance))
            && !openings.Any(curve => GeometryExtensions3.InvokeIsWithinRegion(curve, probe, false, tolerance)))
          segments.Add(new LineSegment {First = points[i], Second = points[i + 1]});
      }

      // Each merged chain becomes one open segment from its first point to its last.
      segments = GeometryExtensions.MergeChains(segments, Tolerance).Select(chain => new LineSegment
      {
        First = GeometryExtensions3.GetValue(chain),
        Second = GeometryExtensions3.EndPoint(chain),
        IsClosed = false
      }).ToList();

      // Gaps narrower than minimumGap are widened symmetrically. With a gap of 1 and a minimum of
      // 3 the shortage is 2, so each neighbour is pulled back by 1. Adjustments run in order, so a
      // segment shortened at its start is measured at that shorter length when its end gap is
      // checked.
      if (minimumGap > 0 && segments.Count > 1)
      {
        var axis = GeometryExtensions2.Normalize(area.Second - area.First);
        for (var i = 0; i < segments.Count - 1; i++)
        {
          var gap = GeometryExtensions3.Distance(segments[i].Second, segments[i + 1].First);
          if (gap < minimumGap)
          {
            var shortage = minimumGap - gap;
            // Both neighbours must be longer than half the shortage. Otherwise the gap is left as
            // it is and a warning is logged.
            if (GetLength(segments[i]) > shortage / 2 &&
                GetLength(segments[i + 1]) > shortage / 2)
            {
              segments[i].Second -= axis * shortage / 2;
              segments[i + 1].First += axis * shortage / 2;
            }
            else
            {
              Logger.Warn(StringTable.GapIgnoredWarning());
            }
          }
        }
      }

      return segments;
    }

    /// <summary>
    /// A null section logs an error and yields None before any type dispatch.
    /// </summary>
    public static NodeRole ClassifyShape(this INodeInfo section, double tolerance = Tolerance)
    {
      if (CheckNullSection(section, StringTable.Text010())) return NodeRole.None;

      return ClassifyNodeDynamic(section, tolerance);
    }

    /// <summary>
    /// Known section types map to fixed roles or, for lookup sets, to a combined role. Cases are
    /// tried in order. Any other type is classified geometrically by the INodeInfo overload.
    /// </summary>
    private static NodeRole ClassifyNodeDynamic(INodeInfo section, double tolerance)
    {
      switch (section)
      {
        case FullCalibration full:
          return ClassifyNode(full, tolerance);
        case PartialCalibration partial:
          return ClassifyNode(partial, tolerance);
        case FlaggedCalibration flagged:
          return ClassifyNode(flagged, tolerance);
        case SingleCalibration single:
          return ClassifyNode(single, tolerance);
        case ThreeValueSet threeValues:
          return ClassifyNode(threeValues, tolerance);
        case ThreeValueIndexedSet threeIndexed:
          return ClassifyNode(threeIndexed, tolerance);
        case IndexedLookupSet lookupSet:
          return ClassifyNode(lookupSet, tolerance);
        case ToleranceBandSet toleranceBand:
          return ClassifyNode(toleranceBand, tolerance);
        case TwoValueSet twoValues:
          return ClassifyNode(twoValues, tolerance);
        case FlaggedCurve flaggedCurve:
          return ClassifyNode(flaggedCurve, tolerance);
        default:
          return ClassifyNode(section, tolerance);
      }
    }

    /// <summary>
    /// Gathers every link's points, casting each link to Contact, and removes clusters. It then
    /// tests coplanarity with the Pose.Reverse and Pose.Lateral planes; lying in both gives Both. A
    /// null Links throws.
    /// </summary>
    private static NodeRole ClassifyNode(this INodeInfo section, double tolerance = Tolerance)
    {
      var lateral = Pose.Lateral;
      var reverse = Pose.Reverse;
      var points = GeometryExtensions.CollapseClusters(section.Links.SelectMany(link => CollectPointOfSegment((Contact)link)).ToList(), tolerance);
      var onReverse = GeometryExtensions3.IsCoplanar(points, reverse, tolerance);
      var onLateral = GeometryExtensions3.IsCoplanar(points, lateral, tolerance);
      if (onReverse && onLateral) return NodeRole.Both;
      if (onReverse && !onLateral) return NodeRole.ReverseOnly;
      if (!onReverse && onLateral) return NodeRole.LateralOnly;
      return NodeRole.None;
    }

    /// <summary>
    /// The following overloads return a fixed role for each type and ignore tolerance.
    /// </summary>
    private static NodeRole ClassifyNode(this FullCalibration section, double tolerance = Tolerance) => NodeRole.None;

    private static NodeRole ClassifyNode(this PartialCalibration section, double tolerance = Tolerance) => NodeRole.Both;

    private static NodeRole ClassifyNode(this FlaggedCalibration section, double tolerance = Tolerance) => NodeRole.LateralOnly;

    private static NodeRole ClassifyNode(this SingleCalibration section, double tolerance = Tolerance) => NodeRole.Both;

    private static NodeRole ClassifyNode(this ThreeValueSet section, double tolerance = Tolerance) => NodeRole.ReverseOnly;

    private static NodeRole ClassifyNode(this ThreeValueIndexedSet section, double tolerance = Tolerance) => NodeRole.Both;

    /// <summary>
    /// Classifies each member recursively. If all members agree, their shared role is returned; any
    /// disagreement yields None. An empty lookup has no distinct roles, so First() throws
    /// InvalidOperationException.
    /// </summary>
    private static NodeRole ClassifyNode(this IndexedLookupSet section, double tolerance = Tolerance)
    {
      var roles = new List<NodeRole>();
      foreach (var node in section.Lookup.Values)
        roles.Add(ClassifyNodeDynamic(node, tolerance));

      var distinct = roles.Distinct().ToList();
      if (distinct.Count() > 1) return NodeRole.None;
      if (distinct.First() == NodeRole.None) return NodeRole.None;
      if (distinct.First() == NodeRole.ReverseOnly) return NodeRole.ReverseOnly;
      if (distinct.First() == NodeRole.LateralOnly) return NodeRole.LateralOnly;
      return NodeRole.Both;
    }

    private static NodeRole ClassifyNode(this ToleranceBandSet section, double tolerance = Tolerance) => NodeRole.ReverseOnly;

    private static NodeRole ClassifyNode(this TwoValueSet section, double tolerance = Tolerance) => NodeRole.Both;

    private static NodeRole ClassifyNode(this FlaggedCurve section, double tolerance = Tolerance) => NodeRole.None;

    /// <summary>
    /// Each supported type exposes its magnitude through a different property.
    /// </summary>
    public static double GetMagnitudeOfPartial(this PartialCalibration section) => section.Tertiary;

    public static double GetMagnitudeOfThreeValues(this ThreeValueSet section) => section.Step;

    public static double GetMagnitudeOfTwoValues(this TwoValueSet section) => section.Second;

    public static double GetMagnitudeDynamic(this INodeInfo section)
    {
      switch (section)
      {
        case PartialCalibration partial:
          return GetMagnitudeOfPartial(partial);
        case ThreeValueSet threeValues:
          return GetMagnitudeOfThreeValues(threeValues);
        case TwoValueSet twoValues:
          return GetMagnitudeOfTwoValues(twoValues);
        default:
          return GetMagnitudeUnsupported(section);
      }
    }

    /// <summary>
    /// Logs the type name and returns NaN rather than throwing.
    /// </summary>
    private static double GetMagnitudeUnsupported(this INodeInfo section)
    {
      Logger.Error(StringTable.MagnitudeUnsupportedPrefix() + section.GetType().Name + StringTable.Text166());
      return double.NaN;
    }

    /// <summary>
    /// Uses the same lookup integration and nesting count as ComputeSectionArea. Regions with depth
    /// 0 are then dropped, and the sign rule is flipped: odd depth adds and even non-zero depth
    /// subtracts. Depths 0, 1 and 2 give: dropped, +1 and −1.
    /// </summary>
    public static double ComputeInertia(this INodeInfo section)
    {
      if (section is IndexedLookupSet lookupSet)
      {
        Logger.Warn(StringTable.InertiaLookupWarning());
        double sum = 0.0;
        for (int i = 0; i < lookupSet.Lookup.Count - 1; i++)
        {
          var average = (ComputeInertia(lookupSet.Lookup.ElementAt(i).Value) + ComputeInertia(lookupSet.Lookup.ElementAt(i + 1).Value)) / 2;
          sum += average * Convert.ToDouble(lookupSet.Lookup.ElementAt(i + 1).Key - lookupSet.Lookup.ElementAt(i).Key);
        }
        return sum;
      }

      var regions = GeometryExtensions.MergeCloseChains(section.Links.ToList(), Tolerance);

      var depths = new int[regions.Count];
      if (regions.Count > 1)
        for (var outer = 0; outer < regions.Count; outer++)
        for (var inner = 0; inner < regions.Count; inner++)
        if (outer != inner)
        if (GeometryExtensions3.IsWithinRegion(regions[outer], new List<Vector3D> {GeometryExtensions3.GetValue(regions[inner])}, true, Tolerance))
          depths[inner]++;

      // Regions must be filtered before depths, because the lambda looks up depths by each
      // region's original index. Filtering depths first would misalign the two lists.
      regions = regions.Where((region, i) => depths[i] != 0).ToList();
      depths = depths.Where(depth => depth != 0).ToArray();
      // After the filter every depth is at least 1, so depth 1 counts positively and depth 2
      // negatively.
      depths = depths.Select(depth => depth % 2 != 0 ? 1 : -1).ToArray();

      return regions.Select((region, i) => Math.Abs(GeometryExtensions.IntegrateMoment(region, 0, Tolerance)) * depths[i]).Sum();
    }
  }
}
