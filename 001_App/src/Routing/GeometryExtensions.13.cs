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
   var corners = GetCornerPoints(min, max, root);

   // A null corner list yields null, and callers check for it.
   if (corners == null)
      return null;
   var outline = new Polyline { Corners = corners };
   return GeometryExtensions2.CloseLoop(outline, 1e-6);
}

public static Frame2 ToCell(this Vector3D start, List<Vector3D> points) {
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

public static List<Polyline> FindSharedLoops(this Network2 first, Network2 second, bool? negative)
{
   var loops = new List<Polyline>();
   // The listener is added for the duration of the search and removed before the dedup. An
   // exception in the loop would leave it attached.
   Diagnostics.Logger.AddListener(RoutingExtensions.LogWhenFiltered);

   var firstEdges = first.SelectedEdges;
   var secondEdges = second.SelectedEdges;
   var firstBounds = first.HighlightedNodes;
   var secondBounds = second.HighlightedNodes;

   if (GeometryExtensions3.Intersects(first.Source, second.Source, 1e-6))
   {
      // When one member's edge points all lie inside the other, the other's whole edge list is
      // returned as is and the pairwise clipping is skipped. This returned list is the member's
      // own SelectedEdges, not a copy.
      if (negative == false && ContainsAllPoints(second, CollectEdges(first)))
         return second.SelectedEdges;
      if (negative == true && ContainsAllPoints(first, CollectEdges(second)))
         return first.SelectedEdges;
   }
   for (var i = 0; i < firstEdges.Count; i++)
      for (int j = 0; j < secondEdges.Count; j++)
      {
         // HighlightedNodes are indexed in step with SelectedEdges, so index i bounds edge i;
         // pairs whose bounds miss each other are not clipped.
         if (!GeometryExtensions3.Intersects(firstBounds[i], secondBounds[j], 1e-6))
            continue;
         var firstEdge = firstEdges[i];
         var secondEdge = secondEdges[j];
         // Edges with fewer than three corners cannot enclose an area and are skipped.
         if (firstEdge.Corners.Count < 3 || secondEdge.Corners.Count < 3)
            continue;

         var clipped = ClipPolygonsDefault(firstEdge, secondEdge);
         if (clipped == null) continue;
         // A single clipped piece equal to one input means that input lies inside the other, so
         // the containing edge is kept whole for the given side.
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

   // The same loop can come from several edge pairs, so duplicates are dropped before returning.
   loops = DistinctPaths(loops, false);
   return loops;
}
}}
