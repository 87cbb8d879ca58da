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
    
        #endregion

}
}
