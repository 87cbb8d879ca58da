/*
 * Geometry and routing helpers that produce candidate placements for path segments.
 * FilterAndLinkRoutes gathers each segment's bounds or marker outlines, asks
 * GenerateStraightCandidates, GenerateTurnCandidates and the marker-based expansions for
 * candidates, and stores non-empty lists in the static routeCache. ComputeAllRoutes resets that
 * cache, runs the work over the document's segments in parallel chunks and returns the cached
 * lists. Straight candidates come from a grid of sampled coordinates, filtered by coverage, region
 * and crossing tests, scored by CountPenalty and wrapped by CreateOutcome. Much of the work reads
 * SharedState.Instance, so its root, config and node list must be set up before these calls.
 * Smaller helpers intersect 2D lines, take a median, test kinds and build preset settings per
 * mode.
 */
using App.Geometry;
using App.Contracts3;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// Returns null when the directions are parallel within 1e-6. Otherwise each point and
        /// direction becomes a closed segment reaching 1000 direction lengths from its start, and
        /// the intersection of those two segments is taken with 1e-6 tolerances.
        /// </summary>
        public static Vector3D FindIntersection(this Vector3D ba, Vector3D bb, Vector3 bc, Vector3 bd)
        {
            if (bc.IsParallel(bd, 0.000001)) return null;

            var be = new LineSegment { First = ba, Second = ba + bc * 1000, IsClosed = true };
            var bf = new LineSegment { First = bb, Second = bb + bd * 1000, IsClosed = true };

            return be.IntersectionPoint(bf, true, 0.000001, 0.000001);
        }

        /// <summary>
        /// Intersects two lines in the XY plane, each given by a point and a direction, and keeps
        /// the first point's Z. A direction whose X is near zero is treated as vertical: x comes
        /// from its own point and y from the other line's slope.
        /// </summary>
        public static Vector3D SolveIntersectionPoint(this Vector3D ba, Vector3D bb, Vector3 bc, Vector3 bd)
        {
            double be, bf;
            if (Math.Abs(bc.X) < 0.000001)
            {
                be = ba.X;
                bf = bb.Y + (be - bb.X) * bd.Y / bd.X;
            }
            else if (Math.Abs(bd.X) < 0.000001)
            {
                be = bb.X;
                bf = ba.Y + (be - ba.X) * bc.Y / bc.X;
            }
            else
            {
                // Each line is rewritten as slope*x - y = c (c is bl or bo), and subtracting the
                // two gives x = (bl - bo)/(bi - bm). Example: point (0,0) with direction (1,1) and
                // point (2,0) with direction (-1,1) give bi=1, bl=0, bm=-1, bo=-2, bq=2, so x=1
                // and y=1.
                double bi = bc.Y / bc.X;
                double bj = -bi;
                double bl = bi * ba.X - ba.Y;
                double bm = bd.Y / bd.X;
                double bn = -bm;
                double bo = bm * bb.X - bb.Y;
                // Equal slopes make bq zero, and the double division then yields infinity or NaN
                // rather than throwing.
                double bq = bn - bj;
                be = (bl - bo) / bq;
                bf = (bj * bo - bn * bl) / bq;
            }

            return new Vector3D { X = be, Y = bf, Z = ba.Z };
        }



        /// <summary>
        /// True for only three of the kinds; every other value, including undefined ones, falls
        /// through to false.
        /// </summary>
        public static bool IsMatchingKind(this SharedKindP ba)
        {
            return ba switch
            {
                SharedKindP.Kind4 or SharedKindP.Kind5 or SharedKindP.Kind6 => true,
                _ => false,
            };
        }
        public static bool IsMatchingKind(this SharedKindO ba)
        {
            return ba switch
            {
                SharedKindO.Kind6 or SharedKindO.Kind7 or SharedKindO.Kind8 => true,
                _ => false,
            };
        }


        /// <summary>
        /// Returns bb when the input is null or no value passes the IsFinite filter.
        /// </summary>
        public static double Median(this IEnumerable<double> ba, double bb = 0.0)
        {
            if (ba == null) return bb;
            var bc = ba.Where(DelegateCache.Instance2.IsFinite).OrderBy(bd => bd).ToList();
            if (bc.Count == 0) return bb;

            //Modulus or Middle of list count
            int bd;
            // For an even count this takes the upper of the two middle values instead of averaging
            // them: {1,2,3,4} gives index 2 and value 3, while {1,2,3} gives index 1 and value 2.
            bd = bc.Count / 2;
            return bc[bd];
        }

        /// <summary>
        /// Traces nodes from bc along the curve using the render width; when tracing yields
        /// nothing, no layer is built. The layer is enabled only when the render options are not
        /// selected.
        /// </summary>
        public static Layer BuildCandidate(this Diagram.Model.Curve2 ba, double bb,Vector3D bc, double bd, LineOptions be, SharedKindL bf = SharedKindL.Kind0)
        {
            var bg = ba.TraceNodes(bc, bf, be.Render.Width, null);
            if (bg == null) return null;
            var bh = new Layer{
                Owner = ba,
                Style = bc.ToCell(bg),
                Enabled = !be.Render.IsSelected,
                Rule = bf,
                Opacity = bb,
                Thickness = bd
                };
            return bh;
        }

        /// <summary>
        /// Wraps an outline traced at bb into a Transform2 whose Rotation and Pitch carry the
        /// caller's two numbers; GenerateStraightCandidates passes a normalized distance and a
        /// penalty here.
        /// </summary>
        public static Transform2 CreateOutcome(this PathSegment ba, Vector3D bb, double bc, double bd)
        {
            var be = ba.TraceNodes(bb, SharedKindK.Kind0, null);
            if (be == null) return null;
            return new Transform2 { Owner = ba, Style = bb.ToCell(be), Placement = SharedKindK.Kind0, Rotation = bc, Pitch = bd };
        }

        /// <summary>
        /// Builds one preset per mode. From Kind0 to Kind3, attempts, concurrency, capacity and
        /// retries grow or stay level, and any other mode returns null. Fields a preset leaves
        /// unset, such as DelayMs outside Kind3, keep their AppSettings defaults.
        /// </summary>
        public static AppSettings CreateSettingsFor(this SharedKindJ ba)
        {
            if (ba == SharedKindJ.Kind0)
            {
                var bc = new AppSettings { Mode = SharedKindJ.Kind0 };
                bc.Retry.Attempts = 3;

                bc.Network.BorderWidth = 15;
                bc.Network.Depth = 2;

                bc.Diagnostics.BatchSize = 1;
                bc.Throttle.Concurrency = 2;

                bc.Retry.Ratio = 4;
                bc.Retry.Scale = 2;

                bc.General.Decay = 0.95;
                bc.General.Interval = 1000;
                bc.Diagnostics.MaxBatches = 1;
                bc.General.Capacity = 100;
                bc.General.Retries = 10;
                return bc;
            }
            else if (ba == SharedKindJ.Kind1)
            {
                var be = new AppSettings { Mode = SharedKindJ.Kind1 };
                be.Retry.Attempts = 4;

                be.Network.BorderWidth = 15;
                be.Network.Depth = 2;

                be.Diagnostics.BatchSize = 2;
                be.Throttle.Concurrency = 4;

                be.Retry.Ratio = 8d;               
                be.Retry.Scale = 2;

                be.General.Decay = 0.99;
                be.Diagnostics.MaxBatches = 1;
                be.General.Interval = 1500;
                be.General.Capacity = 100;
                be.General.Retries = 10;
                return be;
            }
            else if (ba == SharedKindJ.Kind2)
            {
                var bg = new AppSettings { Mode = SharedKindJ.Kind2 };
                bg.Retry.Attempts = 4;
                bg.Retry.Ratio = 8;
                bg.Retry.Scale = 4;

                bg.Diagnostics.BatchSize = 3;
                bg.Throttle.Concurrency = 6;

                bg.Network.BorderWidth = 20;
                bg.Network.Depth = 3;

                bg.General.Decay = 0.99;
                bg.General.Interval = 2000;
                bg.Diagnostics.MaxBatches = 1;
                bg.General.Capacity = 1000;
                bg.General.Retries = 20;
                return bg;
            }
            else if (ba == SharedKindJ.Kind3)
            {
                // Kind3 is the only preset that sets delays, parallelism, timeout and buffer size,
                // and the only one that allows two diagnostic batches.
                var bi = new AppSettings { Mode = SharedKindJ.Kind3 };
                bi.Retry.Attempts = 7;
                bi.Retry.DelayMs = 150;
                bi.Retry.Ratio = 12;
                bi.Retry.Scale = 8;

                bi.Diagnostics.BatchSize = 8;
                bi.Diagnostics.Parallelism = 10;
                bi.Diagnostics.Timeout = 300;
                bi.Diagnostics.BufferSize = 48;

                bi.Throttle.Concurrency = 8;
                bi.Throttle.DelayMs = 200;

                bi.Network.BorderWidth = 30;
                bi.Network.Depth = 5;

                bi.General.Decay = 0.99;
                bi.General.Interval = 3000;
                bi.Diagnostics.MaxBatches = 2;
                bi.General.Capacity = 1000;
                bi.General.Retries = 30;
                return bi;
            }
            return null;
        }

        /// <summary>
        /// Mode Kind0 reports a conflict at once, with no geometry test. In Kind1, any overlap of
        /// the element's extent with a node or a highlighted node is a conflict. Other modes also
        /// need the label point or a selected edge to confirm it.
        /// </summary>
        public static bool HasConflict(this ElementNode ba, Network2 bb, SharedKindJ bc)
        {
            var bd = new CaptureNone();
            bd.FaceRef = bb;
            if (bc == SharedKindJ.Kind0) return true;
            var be = SharedState.Instance.Root.Root.IsVisible;
            // Labels4 is indexed in step with Nodes, so the two lists must have matching counts.
            for (int bg = 0; bg < bd.FaceRef.Nodes.Count; bg++)
            {
                if (bd.FaceRef.Nodes[bg].Intersects(ba.Style.Extent, 0.000001))
                {
                    if (bc == SharedKindJ.Kind1) return true;
                    if (ba.Style.Extent.IsPointOnSegment(bd.FaceRef.Labels4[bg], 0.000001)) return true;
                }
            }

            for (int bm = 0; bm < bd.FaceRef.HighlightedNodes.Count; bm++)
            {
                if (bd.FaceRef.HighlightedNodes[bm].Intersects(ba.Style.Extent, 0.000001))
                {
                    var bo = new MatchSampleFilter();
                    bo.Bounds = bd;
                    if (bc == SharedKindJ.Kind1) return true;
                    bo.Anchor = ba.Style.Extent;

                    // Terminal faces test every selected edge. Other faces test only the edge at
                    // the same index as the highlighted node, so SelectedEdges must be at least as
                    // long as HighlightedNodes.
                    if (bo.Bounds.FaceRef.IsTerminal())
                    {
                        if (bo.Bounds.FaceRef.SelectedEdges.Any(bo.IsWithinBounds)) return true;
                    }
                    else
                    {
                        Polyline bt = bo.Bounds.FaceRef.SelectedEdges[bm];
                        // Coincidence is tried in both directions, the second with the face as
                        // context, and either one is enough.
                        if (bt.IsCoincident(bo.Anchor, null) || bo.Anchor.IsCoincident(bt, bo.Bounds.FaceRef)) return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// With bd set, counts points that fail the tolerance test when the table is visible, or
        /// that lie outside the zone otherwise. Points accepted by IsNotEmpty then add 2 each.
        /// Example: 5 points, 1 beyond tolerance and 2 not empty give 1 + 2*2 = 5.
        /// </summary>
        public static double CountPenalty(this List<Vector3D> ba, PathSegment bb, Table bc, bool bd)
        {
            var be = new ToleranceChecks();
            be.Source = bb;
            double bf = 0;

            if (bd)
            {
                if (bc.IsVisible) bf = ba.Where(be.IsBeyondTolerance).Count();
                else bf = ba.Where(be.IsOutsideZone).Count();
            }

            var bg = ba.Where(DelegateCache.Instance2.IsNotEmpty).Count();
            bf += bg * 2;

            return bf;
        }

        /// <summary>
        /// Samples a grid of points over the segment and returns, in sampling order, one Transform2
        /// for each point that passes every filter. If the block has no Kind1 entry, there are no
        /// candidates.
        /// </summary>
        public static List<Transform2> GenerateStraightCandidates(this PathSegment ba, DefaultOptions bb, bool bc)
        {
            var bd = ba.Block;
            var be = bd.FindByKind(SharedKindP.Kind1);
            if (be == null) return new List<Transform2>();

            var bf = SharedState.Instance.Root;
            var bg = SharedState.Instance.Root.Root;
            var bh = SharedState.Instance.Config;
            var bi = SharedState.Instance.Nodes;
            var bj = SharedState.Instance.Config.Source.Mode;
            // Only modes Kind0 and Kind1 allow the early exit further down.
            var bl = (bj == SharedKindJ.Kind0 || bj == SharedKindJ.Kind1);
            Vector3D bm = ba.ResolveStartPoint(bg);

            // Bounds come from the brush when the root is visible, or else from the union of the
            // marker bounds; their diagonal later normalizes distances.
            BoundingBox bn = null;
            if (bg.IsVisible) bn = ba.Brush.Source;
            else bn = ba.Markers.Select(DelegateCache.Instance2.BoundsOf).ToList().BoundsOfBoxes();

            var bo = new List<Transform2>();
            App.Contracts3.PairHolder<List<double>, List<double>> bq;
            bq = ba.ComputeSampledCoordinates(bg, bh);

            if (bq == null)
            {
                // With no sampled coordinates, the result falls back to a single candidate at the
                // segment anchor, or to none if no anchor exists or no outline is traced there.
                if (ba?.Anchor == null) return bo;
                var bp = ba.CreateOutcome(ba.Anchor,0,0);
                if (bp == null) return bo;
                return new List<Transform2> { bp };
            }

            bool br = false;
            double bs = bn.Min.Distance(bn.Max);            

            foreach (var bz in bq.First)
            {
                if (br == true)
                {
                    break;
                }

                foreach (var cc in bq.Second)
                {
                    var cd = new EdgeHolder();
                    // Each grid point combines one value from each sampled list, along the Header
                    // and Footer axes, and is then projected onto the Left plane.
                    cd.Edge = Vector3D.Zero + bg.Header * bz + bg.Footer * cc;
                    cd.Edge = cd.Edge.ProjectPointOntoPlane(bg.Left);

                    
                    if (!cd.Edge.IsFullyCovered()) continue;
                    // Points the segment can already reach are skipped.
                    if (cd.Edge.IsReachable(ba, 0.000001)) continue;

                    // In visible mode a point must hit the brush bounds and, for a non-default
                    // segment kind, its projection onto the joint plane must fall inside a handle;
                    // otherwise it must fall inside a marker region.
                    if (bg.IsVisible)
                    {
                        if (!cd.Edge.Intersects(ba.Brush.Source, 0.000001)) continue;
                        if(ba.Kind != default)                      
                        {
                            var cm = cd.Edge.ProjectPointOntoPlane(ba.Joint);
                            if(!cm.LiesWithinAnyRegion(ba.Handles, 0.000001)) continue;                            
                        }
                    }
                    else
                    {
                        // Expanded brushes use a 1e-6 tolerance for the region test; others pass a
                        // negative tolerance of -0.001.
                        double co = ba.Brush.IsExpanded ? 0.000001 : -0.001;
                        if (!cd.Edge.LiesWithinAnyRegion(ba.Markers,co)) continue;
                    }

                    // This edge-coincidence check against the shared nodes, like the crossing
                    // check below, starts only once a candidate has been accepted, so the first
                    // accepted candidate skips both.
                    if (bo.Any())
                    {
                        var cr = new PolygonEdgeCheck();
                        cr.Holder = cd;

                        cr.Edges = new List<Vector3D> { cr.Holder.Edge };
                        if (bi.Any(cr.IsCoincidentWithAnyEdge)) continue;
                    }

                    // Distance to the start point divided by the bounds diagonal: a diagonal of 10
                    // and a distance of 2.5 give 0.25. A zero diagonal gives infinity or NaN.
                    var ce = cd.Edge.Distance(bm) / bs;
                    var cf = cd.Edge.GetOutlinePoints(be.MinValue, be.MaxValue, bg.Header, bg.Footer);
                    // The penalty is computed over outline points between the Kind1 entry's
                    // MinValue and MaxValue. It becomes the outcome's Pitch, while the distance
                    // ratio becomes its Rotation.
                    var cg = cf.CountPenalty(ba, bg, true);

                    var ch = ba.CreateOutcome(cd.Edge,ce,cg);
                    if (ch == null || !ch.IsFullyCovered() || ch.HasMatchingFace()) continue;

                    if (bo.Any() && ch.Crosses(bi, false)) continue;
                                        
                    // In mode Kind0 or Kind1 with bc false, a candidate with zero penalty and zero
                    // Kind2 cost replaces all earlier ones and ends both loops; br stops the outer
                    // loop on its next pass.
                    if(bl && !bc && cg == 0 && ch.ComputeCost(SharedKindN.Kind2) == 0)
                    {
                        bo = new List<Transform2> { ch };
                        br = true;
                        break;
                    }

                    bo.Add(ch);

                }
            }
            return bo;
        }


        /// <summary>
        /// Builds route candidates from the root and expands each into fallback sections using the
        /// configured retry delay. A section is kept if it starts at a marker child or is not
        /// blocked by the given polylines and boxes, and the kept sections become result legs for
        /// the segment.
        /// </summary>
        public static List<Transform2> GenerateTurnCandidates(this PathSegment ba, DefaultOptions bb, List<Polyline> bc, List<BoundingBox> bd)
        {
            var be = SharedState.Instance.Root.Root;
            var bf = ba.CreateRouteCandidates(be);
            var bg = new List<Cell2>();

            // This is null when the segment has no markers, and then only the blocked-edge test
            // decides.
            var bh = ba.Markers?.Where(bo => bo.Children != null).SelectMany(bo => bo.Children).ToList();

            var bi = SharedState.Instance.Config.Source.Retry.DelayMs;

            foreach (var bm in bf)
            {
                // A fresh FlagOptions is made for each candidate and carries only the render
                // options.
                var bn = new FlagOptions { Render = bb.Render };                                                
                var bo = bm.GenerateFallbackSections(bn,bi);
                
                List<Cell2> bq = new List<Cell2>();
                foreach (var br in bo)
                {
                    var bs = new StartPointMatch();
                    bs.Context = br;
                    if (bh != null && bh.Any(bs.IsAtStartPoint))
                    {
                        bq.Add(br);
                    }
                    else if (!br.HasBlockedEdge(bc, bd)) bq.Add(br);                    
                }

                bg.AddRange(bq);
            }

            var bj = bg.ConvertToResultLegs(ba);
            return bj;
            
        }

        /// <summary>
        /// Replaces the shared routeCache before the parallel run, so the returned lists hold only
        /// entries written during this call. ConcurrentDictionary values come back in no set order.
        /// </summary>
        public static List<List<ElementNode>> ComputeAllRoutes(this Document2 ba, bool bb)
        {
            var bc = new FlagBatch();
            bc.Flag = bb;
            Logger.Info(StringTable.RoutingProgressText());

            routeCache = new ConcurrentDictionary<PathSegment, List<ElementNode>>();
            // ProcessChunks hands slices of the document's segments to ApplyFlag, whose FlagBatch
            // holds bb as its Flag.
            Action<List<Segment2>> bd = bc.ApplyFlag;
            ParallelRunner.Instance.ProcessChunks(ba.Segments, bd);
            return routeCache.Values.ToList();
        }

        /// <summary>
        /// For each path segment that has bounds (visible root) or marker parents (otherwise),
        /// gathers straight, turn and marker-based candidates. Any non-empty list is stored in
        /// routeCache under that segment, replacing an earlier entry.
        /// </summary>
        public static void FilterAndLinkRoutes(this List<Segment2> ba, bool bb)
        {
            List<Polyline> bc = new List<Polyline>();
            List<BoundingBox> bd = new List<BoundingBox>();

            var be = SharedState.Instance.Root.Root;
            List<PathSegment> bf = new List<PathSegment>();
            List<PathSegment> bg = ba.SelectMany(bh => bh.Items2).ToList();

            // Only one obstacle list is filled: boxes in visible mode and polylines otherwise, so
            // the candidate generators receive the other list empty.
            if (be.IsVisible)
            {
                foreach (var bj in bg)
                {
                    BoundingBox bl = bj?.Brush?.Source;
                    if (bl != null)
                    {
                        bf.Add(bj);
                        bd.Add(bl);
                    }else Logger.Log(StringTable.MissingBoundsText());
                }
            }
            else
            {
                foreach (var bo in bg)
                {
                    if (bo == null)
                    {
                        Logger.Log(StringTable.NullSegmentText());
                        continue;
                    }
                    if(bo.Markers == null) continue;
                    
                    var bs = bo.Markers;
                    foreach (ConstraintGroup bv in bs)
                    {
                        if (bv.Parent == null)
                        {
                            Logger.Log(StringTable.MissingParentText());
                        }
                        else
                        {
                            // A segment is added once for each marker group that has a parent, so
                            // bf can hold duplicates; it is used only for membership tests.
                            bf.Add(bo);
                            bc.Add(bv.Parent as Polyline);
                            if (bv.Children != null) bc.AddRange(bv.Children.Cast<Polyline>());
                        }
                        
                    }
                }
            }


            foreach (var bx in ba)
            {
                RenderOptions by = bx?.Source?.Render;
                if (by == null)
                {
                    Logger.Log(StringTable.MissingRenderText());
                    continue;
                }

                foreach (var cb in bx.Items2)
                {          
                        
                    // Segments without bounds or marker parents were left out of bf and are
                    // skipped here. Contains scans that list linearly.
                    if (cb == null || (!bf.Contains(cb))) continue;
                    if (cb.IsReachable(0.000001)) continue;
                    
                    var cc = new List<ElementNode>();

                    // Straight and turn candidates are added independently, so a render with both
                    // reading kinds gets both.
                    if (by.Segments.Any(DelegateCache.Instance2.IsStraightReading))
                    {
                        cc.AddRange(cb.GenerateStraightCandidates(bx.Source, bb));
                    }

                    if (by.Segments.Any(DelegateCache.Instance2.IsTurnReading))
                    {
                        cc.AddRange(cb.GenerateTurnCandidates(bx.Source, bc, bd));
                    }

                    if (cb.Markers != null)
                    {
                        var cf = by.Width;
                        // A positive width uses the secondary expansion, and zero width or a
                        // locked render uses the primary one. A negative width on an unlocked
                        // render adds neither.
                        if (cf > 0)
                        {
                            cc.AddRange(cb.ExpandSecondaryRoutes(bx.Source, bc, bd));
                        }
                        else if (cf == 0 || bx.Source.Render.IsLocked)
                        {
                            cc.AddRange(cb.ExpandPrimaryRoutes(bx.Source, bc, bd));
                        }
                    }
                    if (cc.Any()) routeCache[cb] = cc;
                }
            }
                
        }
    }
}
