// Members of GeometryExtensions.13.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;

using App.Geometry;
using Diagram.Model;
using Geometry;

namespace Routing {
public static partial class GeometryExtensions {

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

      // Pairs where both members are dirty are skipped; a pair with one dirty member can still be
      // handled when the clean one is the one that receives data.
      if ((first.IsDirty && second.IsDirty))
         continue;
      if (filter != null && (!filter.Contains(first) && !filter.Contains(second)))
         continue;
      if (!GeometryExtensions3.Intersects(first.Source, second.Source, 1e-6))
         continue;

      var firstState = GetState(first);
      var secondState = GetState(second);

      // The three-valued result selects the branch below: true means first passes into second,
      // false means second passes into first, and null means neither, so both states are updated.
      bool? negative = IsOnNegativeSide(first, second);

      // Only the receiving member's state is written in the one-way branches, so a dirty receiver
      // makes the pair useless.
      if (negative == true && second.IsDirty)
         continue;
      if (negative == false && first.IsDirty)
         continue;

      var loops = FindSharedLoops(first, second, negative);

      if (negative == true)
      {
         if (IsPassableTo(first, second))
         {
            secondState.Markers.Add(first);
            if (loops.Any())
               PathExtensions.AddRange(secondState.Entries, loops);
            // When the receiving state is a LockedSegmentList, the points owned by the passing
            // member's edges are removed so they no longer count as open.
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
      var entry = pair[0] as Connection;

      // The same skip rules as MergeSheetPairs apply, plus one more: when the connection is dirty
      // and the target is expanded, the pair is skipped.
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

      // Coverage is only checked when the connection passes into the network and has edges to
      // test.
      if (negative == true && entry.SelectedEdges.Any())
      {

         if (!target.IsDirty)
         {
            bool covered = false;
            LockedSegmentList sheet = targetState as LockedSegmentList;

            foreach (Polyline anchor in entry.SelectedEdges)
            {
               if (sheet != null)
                  RemoveNodesFromSheet(sheet, anchor, entry);

               // An edge counts as covered only when every label and every selected edge of the
               // target classifies its elevation as 1 within 1e-6; any other value leaves it
               // uncovered.
               if (target.Labels4.All(label => label.Classify(ToLength(anchor.Elevation), 1e-6) == 1) && target.SelectedEdges.All(edge => edge.Classify(anchor.Elevation, 1e-6) == 1))
               {
                  targetState.Entries.Add(anchor);
                  covered = true;
               }

            }

            // A sheet with no segments left after the removal is treated as fully covered, so no
            // shared or crossing loops are added.
            if (sheet != null && !sheet.Segments.Any())
               covered = true;

            // Shared loops, crossing loops and the marker are only recorded when no edge was
            // covered.
            if (!covered)
            {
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

      // When the network passes into the connection, the connection's state gets the intersections
      // with its end, ordered longest first. It also gets the loops shared with the target.
      if (negative == false)
      {
         var intersections = CollectIntersections(target, entry.End, tolerance);

         PathExtensions.AddRange(entryState.Items, intersections);
         entryState.Markers.Add(target);

         var loops = FindSharedLoops(entry, target, false);
         PathExtensions.AddRange(entryState.Entries, loops);
      }
      else
      {
         // The loops and the marker are only added here when at least one loop was found.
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
   // The lock guards the read and the replacement of Segments, which must happen together.
   lock (sheet.SyncRoot)
   {
      var owned = sheet.Segments.Where(point => point.OwnerId == edge.OwnerId).ToList();

      if (network != null && network.EdgeGroups.TryGetValue(edge, out var group))
      {
         // Points owned by the edge's group are spared from removal.
         var kept = owned.Where(point => point.OwnerId == group.OwnerId).ToList();
         owned = owned.Except(kept).ToList();
      }

      sheet.Segments = sheet.Segments.Except(owned).ToList();
   }
}


    }
}
