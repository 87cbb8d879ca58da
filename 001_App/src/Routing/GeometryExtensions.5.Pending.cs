// Members of GeometryExtensions.5.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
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

        #region Hangers

        #endregion

        #region Settingss
        #endregion
        #region LayoutPreparation
        #region Insert2DRows
        public static List<List<ElementNode>> ComputeAllRoutes(this Document2 ba, bool bb)
        {
            var bc = new FlagBatch();
            bc.Flag = bb;
            RoutingExtensions.ReportProgress(StringTable.RoutingProgressText());

            // The cache is replaced on every call and filled by the parallel chunk workers, so the
            // returned list covers only this run's segments; a concurrent dictionary is needed
            // because chunks write to it from several threads.
            routeCache = new ConcurrentDictionary<PathSegment, List<ElementNode>>();
            Action<List<Segment2>> bd = bc.ApplyFlag;
            ParallelRunner.Instance.ProcessChunks(ba.Segments, bd);
            // Values come back in no defined order and hold only segments that produced at least
            // one candidate.
            return routeCache.Values.ToList();
        }

        public static void FilterAndLinkRoutes(this List<Segment2> ba, bool bb)
        {
            List<Polyline> bc = new List<Polyline>();
            List<BoundingBox> bd = new List<BoundingBox>();

            var be = SharedState.Instance.Root.Root;
            List<PathSegment> bf = new List<PathSegment>();
            List<PathSegment> bg = ba.SelectMany(bh => bh.Items2).ToList();

            // The visible mode collects bounding boxes from each segment's brush; otherwise
            // polylines come from the marker groups. Only segments accepted here are processed
            // further below.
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
                            // A segment is added once per marker group that has a parent, so it
                            // can appear in the list more than once; the later Contains check is
                            // unaffected.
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
                        
                    if (cb == null || (!bf.Contains(cb))) continue;
                    if (cb.IsReachable(0.000001)) continue;
                    
                    var cc = new List<ElementNode>();

                    if (by.Segments.Any(DelegateCache.Instance2.IsPX))
                    {
                        cc.AddRange(cb.GenerateStraightCandidates(bx.Source, bb));
                    }

                    if (by.Segments.Any(DelegateCache.Instance2.IsPx))
                    {
                        cc.AddRange(cb.GenerateTurnCandidates(bx.Source, bc, bd));
                    }

                    if (cb.Markers != null)
                    {
                        // A positive width expands secondary routes; zero width, or a locked
                        // render with a negative width, expands primary routes; a negative
                        // unlocked width adds nothing.
                        var cf = by.Width;
                        if (cf > 0)
                        {
                            cc.AddRange(cb.ExpandSecondaryRoutes(bx.Source, bc, bd));
                        }
                        else if (cf == 0 || bx.Source.Render.IsLocked)
                        {
                            cc.AddRange(cb.ExpandPrimaryRoutes(bx.Source, bc, bd));
                        }
                    }
                    // The entry is written only when candidates exist, so segments with none keep
                    // no cache key.
                    if (cc.Any()) routeCache[cb] = cc;
                }
            }
                
        }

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
            // Each point passing IsNotEmpty adds 2 on top of the tolerance count: 3
            // out-of-tolerance points plus 2 such points give 3 + 4 = 7.
            bf += bg * 2;

            return bf;
        }

        public static List<Transform2> GenerateStraightCandidates(this PathSegment ba, DefaultOptions bb, bool bc)
        {
            var bd = ba.Block;
            var be = bd.GetRangeSettings(SharedKindP.Kind1);
            if (be == null) return new List<Transform2>();

            var bf = SharedState.Instance.Root;
            var bg = SharedState.Instance.Root.Root;
            var bh = SharedState.Instance.Config;
            var bi = SharedState.Instance.Nodes;
            var bj = SharedState.Instance.Config.Source.Mode;
            // Only the Kind0 and Kind1 modes may stop early at the first perfect candidate.
            var bl = (bj == SharedKindJ.Kind0 || bj == SharedKindJ.Kind1);
            Vector3D bm = ba.ResolveStartPoint(bg);

            BoundingBox bn = null;
            if (bg.IsVisible) bn = ba.Brush.Source;
            else bn = ba.Markers.Select(DelegateCache.Instance2.BuildIo).ToList().BoundsOfBoxes();

            var bo = new List<Transform2>();
            App.Contracts3.PairHolder<List<double>, List<double>> bq;
            bq = ba.ComputeSampledCoordinates(bg, bh);

            if (bq == null)
            {
                // With no sampled coordinates, the result falls back to a single candidate at the
                // segment anchor, or to none if no anchor exists.
                if (ba?.Anchor == null) return bo;
                return new List<Transform2> { ba.CreateOutcome(ba.Anchor,0,0) };
            }

            bool br = false;
            // The diagonal of the bounds normalises distances: a point 5 units from the start with
            // a 20-unit diagonal gets a rotation value of 0.25.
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
                    cd.Edge = Vector3D.Zero + bg.Header * bz + bg.Footer * cc;
                    cd.Edge = cd.Edge.ProjectPointOntoPlane(bg.Left);

                    
                    if (!cd.Edge.IsFullyCovered()) continue;
                    if (cd.Edge.IsReachable(ba, 0.000001)) continue;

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
                        // An expanded brush allows a tiny positive tolerance; otherwise a negative
                        // one pulls the region test slightly inward.
                        double co = ba.Brush.IsExpanded ? 0.000001 : -0.001;
                        if (!cd.Edge.LiesWithinAnyRegion(ba.Markers,co)) continue;
                    }

                    // The checks against existing nodes run only after the first candidate is
                    // accepted, so the first valid candidate never goes through them.
                    if (bo.Any())
                    {
                        var cr = new PolygonEdgeCheck();
                        cr.Holder = cd;

                        cr.Edges = new List<Vector3D> { cr.Holder.Edge };
                        if (bi.Any(cr.IsCoincidentWithAnyEdge)) continue;
                    }

                    var ce = cd.Edge.Distance(bm) / bs;
                    var cf = cd.Edge.GetOutlinePoints(be.MinValue, be.MaxValue, bg.Header, bg.Footer);
                    var cg = cf.CountPenalty(ba, bg, true);

                    var ch = ba.CreateOutcome(cd.Edge,ce,cg);
                    if (ch == null || !ch.IsFullyCovered() || ch.HasMatchingFace()) continue;

                    if (bo.Any() && ch.OverlapsAny(bi)) continue;
                                        
                    // A zero-penalty, zero-cost candidate replaces all earlier ones and ends both
                    // loops via br.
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


        public static List<Transform2> GenerateTurnCandidates(this PathSegment ba, DefaultOptions bb, List<Polyline> bc, List<BoundingBox> bd)
        {
            var be = SharedState.Instance.Root.Root;
            var bf = ba.CreateRouteCandidates(be);
            var bg = new List<Cell2>();

            var bh = ba.Markers.SelectMany(bo => bo.Children).ToList();

            var bi = SharedState.Instance.Config.Source.Retry.Range;

            foreach (var bm in bf)
            {
                var bn = new FlagOptions { Render = bb.Render };                                                
                var bo = bm.GenerateFallbackSections(bn,bi);
                
                List<Cell2> bq = new List<Cell2>();
                foreach (var br in bo)
                {
                    var bs = new StartPointMatch();
                    bs.Context = br;
                    // Sections that start at a child polyline's start point are kept even if an
                    // edge is blocked.
                    if (bh.Any(bs.IsAtStartPoint))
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
    
        #endregion

}
}
