/*
 * Relates pairs of networks by the closed loops they share, and records the results in per-network
 * state objects. The merge methods walk lists of two-element network arrays and skip pairs by
 * their hidden and dirty flags and by whether their sources intersect. They then ask
 * IsOnNegativeSide which member receives and feed the results of FindSharedLoops,
 * CollectIntersections and FindCrossingLoops into the state GetState returns. GetState builds each
 * state once and keeps it in segmentCache, so later merges and UpdateWireLength work on the same
 * object. The TraceNodes overloads turn a looked-up min/max range and an axis into outline points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Geometry;
using Diagram.Model;
using Geometry;

namespace Routing {
public static partial class GeometryExtensions {

/// <summary>
/// Builds a closed <see cref="Polyline"/> from the corners of <paramref name="box"/>.
/// </summary>
/// <param name="box"> A <see cref="BoundingBox"/>, whose corners are used. </param>
public static Polyline BuildLoopFromSegment(this BoundingBox box)
{
   var min = box.Min;
   var max = box.Max;
   var root = SharedState.Instance.Root.Root;
   // The corners come from the box extremes together with the shared root object, so the loop's
   // orientation follows that root rather than the box alone.
   var corners = GetCornerPoints(min, max, root);

   // GetCornerPoints may yield null; callers such as FindCrossingLoops check the result for null.
   if (corners == null)
      return null;
   var outline = new Polyline { Corners = corners };
   return GeometryExtensions2.CloseLoop(outline, 1e-6);
}

public static Frame2 ToCell(this Vector3D start, List<Vector3D> points) {
   // The points are closed into a loop first, so the periods and bounds stored in the frame both
   // come from the closed outline.
   var outline = GeometryExtensions2.CloseLoop (new Polyline { Corners = points }, 1e-6);
   var links = GeometryExtensions3.ToPeriods (outline);
   var bounds = GeometryExtensions3.BoundsOfShapeGroupWrapper (outline);

   return new Frame2 {
      Start = start,
      Cursor = bounds,
      Root = outline,
      Links = links
   };
}

/// <summary>
/// negative picks which side may be returned whole: false favours second, true favours first, and
/// null never takes the shortcut and always clips edge pairs.
/// </summary>
public static List<Polyline> FindSharedLoops(this Network2 first, Network2 second, bool? negative)
{
   var loops = new List<Polyline>();
   // The listener stays attached for the whole call, and every return path removes it; a new early
   // return must remove it too.
   Diagnostics.Logger.AddListener(RoutingExtensions.LogWhenFiltered);

   var firstEdges = first.SelectedEdges;
   var secondEdges = second.SelectedEdges;
   var firstBounds = first.HighlightedNodes;
   var secondBounds = second.HighlightedNodes;

   if (GeometryExtensions3.Intersects(first.Source, second.Source, 1e-6))
   {
      // When the sources meet and second contains every edge point of first, second's selected
      // edges already cover the overlap and are returned without clipping; the next branch mirrors
      // this for negative true.
      if (negative == false && ContainsAllPoints(second, CollectEdges(first)))
      {
         Diagnostics.Logger.RemoveListener(RoutingExtensions.LogWhenFiltered);
         return second.SelectedEdges;
      }
      if (negative == true && ContainsAllPoints(first, CollectEdges(second)))
      {
         Diagnostics.Logger.RemoveListener(RoutingExtensions.LogWhenFiltered);
         return first.SelectedEdges;
      }
   }
   // Edges are paired with HighlightedNodes by index, so both lists must align; the cheap bounds
   // test avoids clipping edges that cannot meet.
   for (var i = 0; i < firstEdges.Count; i++)
      for (int j = 0; j < secondEdges.Count; j++)
      {
         if (!GeometryExtensions3.Intersects(firstBounds[i], secondBounds[j], 1e-6))
            continue;
         var firstEdge = firstEdges[i];
         var secondEdge = secondEdges[j];
         // Edges with fewer than three corners enclose no area and are skipped.
         if (firstEdge.Corners.Count < 3 || secondEdge.Corners.Count < 3)
            continue;

         var clipped = ClipPolygonsDefault(firstEdge, secondEdge);
         if (clipped == null) continue;
         // A single clip result equal to first's edge means that edge lies inside second's edge;
         // with negative false the whole second edge is kept instead of the overlap, mirrored for
         // negative true.
         if (clipped.Count == 1)
         {
            var single = clipped.First();
            if (IsSameShapeDefault(single, firstEdge) && negative == false)
               loops.Add(secondEdge);
            else if (IsSameShapeDefault(single, secondEdge) && negative == true)
               loops.Add(firstEdge);
            else
               loops.AddRange(clipped);
         }
         else
            loops.AddRange(clipped);
      }
   Diagnostics.Logger.RemoveListener(RoutingExtensions.LogWhenFiltered);

   // The same loop can arise from several edge pairs, so duplicates are removed before returning.
   loops = DistinctPaths(loops, false);
   return loops;
}

public static void MergeWireStates(this List<Network2[]> pairs, double tolerance)
{
   int i;
   for (i = 0; i < pairs.Count; i++)
   {
      var pair = pairs[i];
      // Both members are cast to Connection and their states to ThresholdedBag, so this method
      // expects connection pairs only.
      var first = pair[0] as Connection;
      var second = pair[1] as Connection;

      if ((first.IsHidden && second.IsHidden))
         continue;

      if (first.IsDirty && second.IsDirty)
         continue;

      if (!GeometryExtensions3.Intersects(first.Source, second.Source, 1e-6))
         continue;

      var firstState = GetState (first) as ThresholdedBag;
      var secondState = GetState (second) as ThresholdedBag;

      // true sends updates to second, false to first, and null sends loops and markers to both.
      bool? negative = IsOnNegativeSide (first, second);
      // A dirty member on the receiving side is never updated, so the pair is skipped.
      if (negative == true && second.IsDirty)
         continue;

      if (negative == false && first.IsDirty)
         continue;

      if (first.End != null && negative == false)
      {
         // The other network's edge intersections with first's end become items, which
         // UpdateWireLength later subtracts from the curvature periods.
         PathExtensions.AddRange(firstState.Items, CollectIntersections(second, first.End, tolerance));

         firstState.Markers.Add(second);
      }

      if (second.End != null && negative == true)
      {
         PathExtensions.AddRange(secondState.Items, CollectIntersections(first, second.End, tolerance));
         secondState.Markers.Add(first);
      }

      var loops = FindSharedLoops(first, second, negative);

      if (negative == true)
      {
         PathExtensions.AddRange(secondState.Entries, loops);
         secondState.Markers.Add(first);
      }
      else if (negative == false)
      {
         PathExtensions.AddRange(firstState.Entries, loops);
         firstState.Markers.Add(second);
      }
      else
      {
         PathExtensions.AddRange(firstState.Entries, loops);
         PathExtensions.AddRange(secondState.Entries, loops);
         firstState.Markers.Add(second);
         secondState.Markers.Add(first);
      }
   }
}

public static BagContainer GetState(this Network2 network)
{
   BagContainer state;
   // One state per network is kept in segmentCache; the concrete type is fixed at the first call.
   if (segmentCache.TryGetValue(network, out state))
      return state;

   // Segment3 is tested before Connection, so a type matching both gets a LockedSegmentList seeded
   // with the edge points flagged IsZero.
   if (network is Segment3)
      state = new LockedSegmentList { Segments = CollectEdges(network).Where(point => point.IsZero).ToList() };
   else if (network is Connection)
      state = new ThresholdedBag();
   else
      state = new BagContainer();

   segmentCache[network] = state;
   return state;
}
public static List<LineSegment> CollectIntersections(this Network2 network, Geometry.Curve2 curve, double tolerance)
{
   var segments = new List<LineSegment>();

   foreach (Polyline edge in network.SelectedEdges)
   {
      // Each selected edge is divided by the curve with the caller's tolerance, plus a fixed 1e-6.
      var dividing = GetDividingSegments(edge, curve, network, tolerance, true, 1e-6);
      segments.AddRange(dividing);
   }
   // Sorted longest first.
   return segments.OrderByDescending(segment => segment.Length).ToList();
}
public static List<Polyline> FindCrossingLoops(this Network2 network, Network2 other)
{
   var segments = new List<LineSegment>();
   var loops = new List<Polyline>();
   // Edges are indexed together with HighlightedNodes, and labels together with other's Nodes, so
   // each pair of lists must align.
   for (int i = 0; i < network.SelectedEdges.Count; i++)
      for (int j = 0; j < other.Labels4.Count; j++)
      {
         if (!GeometryExtensions3.Intersects(network.HighlightedNodes[i], other.Nodes[j], 1e-6))
            continue;
         var edge = network.SelectedEdges[i];
         var label = other.Labels4[j];
         segments.AddRange(GetDividingSegments(edge, label, network, 1e-6, true, 1e-6));
      }

   // With no dividing segments there is nothing to bound, and an empty list is returned.
   if (!segments.Any())
      return loops;

   // All crossing segments collapse into one bounding box, so the result holds at most one loop.
   var bounds = GeometryExtensions3.BoundsOfBoxes(segments.SelectMany(segment => segment.Points).ToList());
   var loop = BuildLoopFromSegment(bounds);
   if (loop != null)
      loops.Add(loop);

   return loops;
}

public static List<Vector3D> TraceNodes(this Cell cell, Vector3D origin, SharedKindO kind, Vector3 direction = null)
{
   var range = Lookup(cell, kind);

   // A missing range or a NaN bound yields null rather than an outline.
   if (range == null)
      return null;

   var min = range.MinValue;
   var max = range.MaxValue;

   if (double.IsNaN(min) || double.IsNaN(max))
      return null;

   var root = SharedState.Instance.Root.Root;
   var axis = direction ?? root.Header;
   axis = GeometryExtensions2.Normalize (axis);
   // The axis defaults to the root header and is normalised; the normal is its cross product with
   // the root border, so outlines follow the shared orientation.
   var normal = GeometryExtensions3.Cross(axis, root.Border);

   return GetOutlinePoints (origin, min, max, axis, normal);
}
public static List<Vector3D> TraceNodes(this PathSegment segment, Vector3D origin, SharedKindK kind = SharedKindK.Kind0, Vector3 direction = null)
{
   var range = Lookup(segment, kind);

   var min = range.MinValue;
   var max = range.MaxValue;

   if (double.IsNaN(min) || double.IsNaN(max))
      return null;

   var root = SharedState.Instance.Root.Root;
   var axis = direction ?? root.Header;
   axis = GeometryExtensions2.Normalize(axis);
   var normal = GeometryExtensions3.Cross(axis, root.Border);

   return GetOutlinePoints (origin, min, max, axis, normal);
}

public static List<Vector3D> TraceNodes(this Diagram.Model.Curve2 curve, Vector3D origin, SharedKindL kind, double offset, Vector3 direction = null)
{
   var root = SharedState.Instance.Root.Root;

   Vector3 axis = direction ?? SharedState.Instance.Root.Root.Header;
   axis = GeometryExtensions2.Normalize(axis);

   if (curve.Weight != null)
   {
      // The curve's weight replaces the axis when any clause holds: Kind1 with the block's Kind1
      // entry enabled; a kind other than Kind1 or Kind2 at zero offset with the Kind0 entry
      // enabled; or Kind4 with the Kind2 entry enabled. && binds tighter than ||, so each indented
      // pair forms one clause.
      bool useWeight =
         (kind == SharedKindL.Kind1)
         && FindByKind(curve.Block, SharedKindP.Kind1)?.Context.IsEnabled == true
      || !(kind is SharedKindL.Kind1 or SharedKindL.Kind2)
         && offset == 0d
         && FindByKind(curve.Block, SharedKindP.Kind0)?.Context.IsEnabled == true
      || kind == SharedKindL.Kind4
         && FindByKind(curve.Block, SharedKindP.Kind2)?.Context.IsEnabled == true;

      if (useWeight)
         axis = curve.Weight;
   }

   var range = Lookup(curve, kind);

   var min = range.MinValue;
   var max = range.MaxValue;

   if (double.IsNaN(min) || double.IsNaN(max))
      return null;

   var normal = GeometryExtensions3.Cross (axis, root.Border);
   return GetOutlinePoints (origin, min, max, axis, normal);
}

public static void UpdateWireLength(this Diagram.Model.Curve2 edge, Table rules)
{
   if (edge.Brush == null)
      return;

   var tension = edge.Tension;

   BagContainer hs;
   // Without a cached ThresholdedBag for the brush, which only GetState creates, the threshold is
   // left unchanged.
   if (!segmentCache.TryGetValue(edge.Brush, out hs))
      return;
   if (!(hs is ThresholdedBag curve))
      return;

   // Without curvature, the threshold is simply the tension.
   if (edge.Curvature == null)
   {
      curve.Threshold = tension;
      return;
   }

   var periods = GeometryExtensions3.ToPeriods(edge.Curvature);
   var items = curve.Items.ToList();

   // The threshold becomes the length of the curvature periods not covered by the recorded
   // intersection items, keeping only pieces within the rules; for example, a period of length 10
   // with items covering 3 of it leaves 7.
   var remaining = App.Geometry.GeometryExtensions.Difference(periods, items, 1e-6);
   remaining = remaining.Where(segment => segment.IsWithin(rules)).ToList();
   curve.Threshold = remaining.Select(segment => segment.Length).Sum();
}

/// <summary>
/// For each pair of networks, records in their states which one passes into the other and the loops they share.
/// </summary>
/// <param name="pairs"> Pairs of networks. </param>
/// <param name="filter"> When given, only pairs with at least one member in this list are handled. </param>
public static void MergeSheetPairs(this List<Network2[]> pairs, List<Network2> filter = null)
{
   int i;
   for (i = 0; i < pairs.Count; i++)
   {
      var pair = pairs[i];
      var first = pair[0];
      var second = pair[1];

      if ((first.IsDirty && second.IsDirty))
         continue;
      if (filter != null && (!filter.Contains(first) && !filter.Contains(second)))
         continue;
      if (!GeometryExtensions3.Intersects(first.Source, second.Source, 1e-6))
         continue;

      var firstState = GetState(first);
      var secondState = GetState(second);

      bool? negative = IsOnNegativeSide(first, second);

      if (negative == true && second.IsDirty)
         continue;
      if (negative == false && first.IsDirty)
         continue;

      var loops = FindSharedLoops(first, second, negative);

      if (negative == true)
      {
         // Second records first only when first can pass into it.
         if (IsPassableTo(first, second))
         {
            secondState.Markers.Add(first);
            if (loops.Any())
               PathExtensions.AddRange(secondState.Entries, loops);
            // The sheet here is second's state; points owned by first's selected edges are removed
            // from it.
            if (secondState is LockedSegmentList firstSheet)
               first.SelectedEdges.ForEach(edge => RemoveNodesFromSheet(firstSheet, edge, first));
         }
      }
      else if (negative == false)
      {
         if (IsPassableTo(second, first))
         {
            firstState.Markers.Add(second);
            if (loops.Any())
               PathExtensions.AddRange(firstState.Entries, loops);

            if (firstState is LockedSegmentList secondSheet)
               second.SelectedEdges.ForEach(edge => RemoveNodesFromSheet(secondSheet, edge, second));
         }
      }
      else
      {
         firstState.Markers.Add(second);
         secondState.Markers.Add(first);
         if (loops.Any())
         {
            PathExtensions.AddRange(firstState.Entries, loops);
            PathExtensions.AddRange(secondState.Entries, loops);
         }
      }
   }
}

/// <summary>
/// For each pair of a connection and a network, records in their states the loops of the connection that the
/// network covers, the loops they share and the intersections of the network with the connection's end.
/// </summary>
public static void MergeWirePairs(this List<Network2[]> pairs, double tolerance)
{
   int i;
   for (i = 0; i < pairs.Count; i++)
   {
      var pair = pairs[i];
      Network2 target = pair[1];
      // pair[0] must be a Connection, because its state is used as a ThresholdedBag; pair[1] may
      // be any network.
      var entry = pair[0] as Connection;

      if ((entry.IsDirty && target.IsDirty))
         continue;
      if (!GeometryExtensions3.Intersects(entry.Source, target.Source, 1e-6))
         continue;

      var targetState = GetState(target);
      var entryState = GetState(entry) as ThresholdedBag;

      var negative = IsOnNegativeSide(entry, target);
      if (negative == true && target.IsDirty)
         continue;

      if (negative == false && entry.IsDirty)
         continue;
      if (negative == false && (entry.IsDirty && target.IsExpanded))
         continue;

      if (negative == true && entry.SelectedEdges.Any())
      {

         // A dirty target receives nothing in this branch, and the later branches do not handle
         // negative true with edges either.
         if (!target.IsDirty)
         {
            bool covered = false;
            LockedSegmentList sheet = targetState as LockedSegmentList;

            foreach (Polyline anchor in entry.SelectedEdges)
            {
               // Each anchor's owned points leave the target's sheet before its coverage test.
               if (sheet != null)
                  RemoveNodesFromSheet(sheet, anchor, entry);

               // An anchor is covered when every label classifies its absolute elevation as 1 and
               // every edge classifies its signed elevation as 1; covered anchors are added
               // directly as entries.
               if (target.Labels4.All(label => label.Classify(Math.Abs(anchor.Elevation), 1e-6) == 1) && target.SelectedEdges.All(edge => edge.Classify(anchor.Elevation, 1e-6) == 1))
               {
                  targetState.Entries.Add(anchor);
                  covered = true;
               }

            }

            // An emptied sheet also counts as covered, which skips the shared and crossing loops
            // below.
            if (sheet != null && !sheet.Segments.Any())
               covered = true;

            if (!covered)
            {
               // Only when no anchor is covered are the shared and crossing loops added and the
               // connection marked.
               var shared = FindSharedLoops(entry, target, negative);

               if (shared.Any())
                  PathExtensions.AddRange(targetState.Entries, shared);

               var crossing = FindCrossingLoops(entry, target);

               if (crossing.Any())
               {
                  PathExtensions.AddRange(targetState.Entries, crossing);
               }
               targetState.Markers.Add(entry);
            }
         }
      }

      if (negative == false)
      {
         // The connection's own state takes the intersections with its end and the shared loops,
         // as in MergeWireStates.
         var intersections = CollectIntersections(target, entry.End, tolerance);

         PathExtensions.AddRange(entryState.Items, intersections);
         entryState.Markers.Add(target);

         var loops = FindSharedLoops(entry, target, false);
         PathExtensions.AddRange(entryState.Entries, loops);
      }
      else if (!(negative == true && entry.SelectedEdges.Any()))
      {
         var loops = FindSharedLoops(entry, target, negative);
         if (loops.Any())
         {
            PathExtensions.AddRange(targetState.Entries, loops);
            targetState.Markers.Add(entry);
         }
      }
   }
}


public static void RemoveNodesFromSheet(this LockedSegmentList sheet, Polyline edge, Network2 network)
{
   // The work runs under SyncRoot, and Segments is replaced by a new list rather than edited in
   // place.
   lock (sheet.SyncRoot)
   {
      var owned = sheet.Segments.Where(point => point.OwnerId == edge.OwnerId).ToList();

      if (network != null && network.EdgeGroups.TryGetValue(edge, out var group))
      {
         // Every owned point already has the edge's OwnerId, so this keeps all of them when some
         // group member has that id, and none otherwise.
         var kept = owned.Where(point => group.Any(member => point.OwnerId == member.OwnerId)).ToList();
         owned = owned.Except(kept).ToList();
      }

      sheet.Segments = sheet.Segments.Except(owned).ToList();
   }
}
}}
