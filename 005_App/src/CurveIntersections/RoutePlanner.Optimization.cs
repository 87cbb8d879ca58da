using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Analytics2;
using App.Strings;
using AssemblyHooks;
using Contracts;
using CurveGeometry;
using Frames;
using Geometry;
using Materials;

namespace CurveIntersections
{
    public static partial class RoutePlanner
    {
        public static async Task<Identifiable> OptimizeAsync(this SolverConfig network, SearchContext context) {
            RunOptimization(network, context);
            // The three partitions read the network after RunOptimization has set it up, and they
            // run concurrently.
            var linksTask = Task.Run(() => PartitionLinks(network));
            var nodesTask = Task.Run(() => PartitionNodes(network));
            var groupsTask = Task.Run(() => BuildRouteGroups(network));
            await Task.WhenAll(linksTask, nodesTask, groupsTask).ConfigureAwait(false);
            var options = linksTask.Result.cUK.Select(group => group.Cast<Fragment>().ToList()).Concat(nodesTask.Result.cUJ.Select(group => group.Cast<Fragment>().ToList())).Concat(nodesTask.Result.cUj).Concat(groupsTask.Result).ToList();
            var allOptions = new List<List<Fragment>>(options);
            var alternatives = linksTask.Result.cUk;
            // Alternative groups are prepared together with the options, but only the options take
            // part in annealing. Alternatives come in later as replacements in ImproveSolution.
            var alternativeGroups = alternatives.Values.ToList().Select(group => group.Cast<Fragment>().ToList()).ToList(); allOptions.AddRange(alternativeGroups);
            LoopHelper.xc7ffa92ab45231fb(allOptions);
            LoopHelper.x8be360c36dff5b5f(allOptions, null).Wait();
            var routes = AnnealSolution(options, null);
            ImproveSolution(routes, options, alternatives, null);
            var multipleKinds = network.DpG.SelectMany(link => link.Dph).Cast<Curve2>().Select(curve => curve.dgG).Distinct().Count() > 1;
            var remaining = RouteKernel.x347f17a8ed1ca1a4(network, multipleKinds);
            // Drops leftover candidates already covered by the chosen routes before they are
            // prepared and solved.
            RemoveCoveredItems(remaining, routes);
            LoopHelper.xc7ffa92ab45231fb(remaining);
            LoopHelper.x8be360c36dff5b5f(remaining, routes).Wait();
            var extraRoutes = SelectFinalRoutes(remaining, routes, context, multipleKinds);
            routes.AddRange(extraRoutes);
            if (extraRoutes.Any())
            {
                var mode = context.SearchOptions.Mode;
                // After extra routes are added, every route except IntersectionResult2 is relaxed
                // against the full set.
                var movable = routes.Where(route => !(route is IntersectionResult2)).ToList();
                Parallel.ForEach(movable, route => RouteKernel.PropagateCost(route, routes, mode, true));
            }
            return new Identifiable { Dpp = routes };
        }

        /// <summary>
        /// This must run first. It stores the network and context in shared runtime state, which
        /// the later steps read.
        /// </summary>
        public static void RunOptimization(this SolverConfig network, SearchContext context) {
            Runtime2.Instance.Network = network;
            Runtime2.Instance.Search = context;
            Runtime2.Instance.cUM = network.Dpb;
            network.PruneEntries();
            // Blocking waits on the async results. Entries are removed before the maps are merged.
            var blocked = RouteKernel.x57481aad8740fb44(network).GetAwaiter().GetResult();
            LoopHelper.x31996ed96dcd2014(blocked.Values.ToList()); network.RemoveExcludedEntries(blocked);
            var extra = RouteKernel.xf55bb6334d5ed8b8(network).GetAwaiter().GetResult(); Runtime2.Instance.cUN = MergeLabelMaps(blocked, extra);
            LoopHelper.x31996ed96dcd2014(Runtime2.Instance.cUN.Values.ToList()); network.CompactCollections();
            network.BuildSpatialIndexes(); Runtime2.Instance.cUm = network.CollectAllIds(); network.NormalizeAllNodes();
            network.Levels = RouteKernel.xb61e1edc4db19a53(network.Levels, Runtime2.Instance.cUN);
        }

        public static void NormalizeAllNodes(this SolverConfig network) {
            network.Dpd.ForEach(entry => LoopHelper.x22cfd930a786df43(entry));
            network.Hints.ForEach(hint => LoopHelper.x22cfd930a786df43(hint));
            network.DpG.ForEach(link => LoopHelper.x22cfd930a786df43(link));
            network.DpE.ForEach(schedule => LoopHelper.x22cfd930a786df43(schedule));
            network.Levels.ForEach(level => LoopHelper.x22cfd930a786df43(level));
            network.Dpe.ForEach(schedule => LoopHelper.x22cfd930a786df43(schedule));
        }

        /// <summary>
        /// Changes the target in place. Keys present in both maps have their two collections
        /// combined.
        /// </summary>
        public static Dictionary<CurveInfo, hn> MergeLabelMaps(this Dictionary<CurveInfo, hn> target, Dictionary<CurveInfo, hn> source)
        {
            foreach (var pair in source)
            {
                var key = pair.Key;
                if (target.TryGetValue(key, out var existing))
                {
                    LoopHelper.MergeInto(existing.DbB, pair.Value.DbB);
                    LoopHelper.MergeInto(existing.Dbb, pair.Value.Dbb);
                }
                else { target[key] = pair.Value; }
            }
            return target;
        }

        public static CurveInfo[] CollectAllIds(this SolverConfig network)
        {
            var ids = new List<IMaterialProperties>();
            ids.AddRange(network.Dpd.SelectMany(entry => entry.Dpm));
            ids.AddRange(network.Hints.SelectMany(hint => hint.Samples));
            ids.AddRange(network.DpG.SelectMany(link => link.Dph));
            ids.AddRange(network.DpE.SelectMany(schedule => schedule.Dpl.SelectMany(group => group)));
            ids.AddRange(network.Dpe.SelectMany(schedule => schedule.Dpl.SelectMany(group => group)));
            ids.AddRange(network.Levels.SelectMany(level => level.Groups.SelectMany(group => group)));
            return ids.Select(id => id.Finish).ToArray();
        }

        public static void PruneEntries(this SolverConfig network) {
            var all = network.DpC.Cast<CurveInfo>().Concat(network.Dpc).Concat(network.DpD).ToList();
            ReportStage(StringTable.aaQ()); LoopHelper.xbb79aa9ef02d864f(all);
            network.DpC = FilterFeasible(network.DpC); network.Dpc = FilterFeasible(network.Dpc); network.DpD = FilterFeasible(network.DpD);
        }

        /// <summary>
        /// Keeps items that are inside a barrier at their centre or at any sampled point. All items
        /// are kept when Dpr is set. Rejected items are flagged with DPf.
        /// </summary>
        public static List<TItem> FilterFeasible<TItem>(this List<TItem> items) where TItem : CurveInfo {
            var settings = Runtime2.Instance.Network.Grid;
            var result = new List<TItem>();
            foreach (var item in items)
            {
                if ((item.DPK == null) || (item.Outline == null)) continue;
                if (settings.Dpr) { result.Add(item); continue; }
                var center = GeometryExtensions.x45c19322f7b9337e(item.Outline);
                if (settings.DpX.Any(barrier => xfd07f6fd77b3baa4.GG.ContainsPoints(barrier, new List<Point2> { center }, settings.Dpu, true, 1e-06))) { result.Add(item); continue; }
                bool inside = false;
                foreach (var point in RouteKernel.xb811a54da4a31668(item))
                {
                    if (settings.DpX.Any(barrier => xfd07f6fd77b3baa4.GG.ContainsPoints(barrier, new List<Point2> { point }, settings.Dpu, true, 1e-06)))
                    {
                        inside = true;
                        break;
                    }
                }
                if (inside) result.Add(item); else item.DPf = true;
            }
            return result;
        }

        public static void RemoveExcludedEntries(this SolverConfig network, Dictionary<CurveInfo, hn> blocked) {
            var legends = network.DpC.Where(item => !RouteKernel.xada00545c7cd2995(item, blocked)).ToList();
            var titleblocks = network.Dpc.Where(item => !RouteKernel.xada00545c7cd2995(item, blocked)).ToList();
            var elements = network.DpD.Where(item => !RouteKernel.xada00545c7cd2995(item, blocked)).ToList();
            // Duplicate legends are removed along with the blocked ones and are flagged the same
            // way.
            var duplicates = CollectDuplicates(network.Dpd);
            legends.AddRange(duplicates); network.DpC = network.DpC.Except(legends).ToList();
            network.Dpc = network.Dpc.Except(titleblocks).ToList();
            network.DpD = network.DpD.Except(elements).ToList(); legends.ForEach(item => item.DPf = true);
            titleblocks.ForEach(item => item.DPf = true); elements.ForEach(item => item.DPf = true);
        }

        public static void CompactCollections(this SolverConfig network) {
            network.Dpd.ForEach(entry => LoopHelper.x5dd85f04305d4c84(entry));
            network.DpE.ForEach(schedule => LoopHelper.x5dd85f04305d4c84(schedule));
            network.Dpe.ForEach(schedule => LoopHelper.x5dd85f04305d4c84(schedule));
            network.Dpd = RouteKernel.x5c95d7746d898521(network.Dpd);
            network.Hints = RouteKernel.x5c95d7746d898521(network.Hints);
            network.DpG = RouteKernel.x5c95d7746d898521(network.DpG);
            network.DpE = RouteKernel.xb61e1edc4db19a53(network.DpE, null);
            network.Levels = RouteKernel.xb61e1edc4db19a53(network.Levels, null);
            network.Dpe = RouteKernel.xb61e1edc4db19a53(network.Dpe, null);
        }

        /// <summary>
        /// Groups routes whose transformed positions lie within 0.003 of each other. In each group
        /// the route nearest along the direction is kept and the rest are returned as duplicates.
        /// </summary>
        public static List<Legend> CollectDuplicates(this List<Entry> entries) {
            var settings = Runtime2.Instance.Network.Grid; var origin = settings.Dpu.DFp; var direction = settings.DpU;
            var result = new List<Legend>();
            foreach (var entry in entries)
            {
                // Entries with any pair in display mode pS are never de-duplicated.
                if (entry.DpN.x16197ba214b1935e.x87dccccff0a95cf8.Any(pair => pair.x15b61974b2707a7b == DisplayMode.pS)) continue;
                var comparer = new DU(0.003);
                var groups = entry.Dpm.Where(route => route.DpO?.Outline != null)
                         .GroupBy(route => ShapeTransforms.x9859597853197476(route.DpO.Outline, settings.Dpu), comparer).ToList();
                foreach (var group in groups)
                {
                    var ordered = group.ToList().OrderBy(route => GeometryExtensions.ProjectDistance(GeometryExtensions.x45c19322f7b9337e(route.dgm), origin, direction)).ToList();
                    ordered.RemoveAt(0); result.AddRange(ordered.Select(route => route.DpO as Legend));
                }
            }
            return result;
        }

        public static void BuildSpatialIndexes(this SolverConfig network) {
            // An index is built only for non-empty collections. An empty collection leaves any
            // earlier index in place.
            if (network.DpC.Any()) Runtime2.Instance.cUn = x2a0e6201bcc55f9d.aN.BuildSpatialIndex(network.DpC.Cast<CurveInfo>(), item => item.DPK, 16, 16, 60);
            if (network.Dpc.Any()) Runtime2.Instance.cUO = x2a0e6201bcc55f9d.aN.BuildSpatialIndex(network.Dpc.Cast<CurveInfo>(), item => item.DPK, 16, 16, 60);
            if (network.DpD.Any()) Runtime2.Instance.cUo = x2a0e6201bcc55f9d.aN.BuildSpatialIndex(network.DpD.Cast<CurveInfo>(), item => item.DPK, 16, 16, 60);
        }

        public static Dw PartitionLinks(this SolverConfig network) {
            ReportStage(StringTable.aaq());
            var split = RouteKernel.xd8cd2a8b9c3c699f(network);
            return new Dw { cUK = split.DDD, cUk = split.DDd }; 
        }

        public static DV PartitionNodes(this SolverConfig network) {
            ReportStage(StringTable.aaR());
            var split = CurveExtensions.SplitGroups(network.Levels); var groups = split.DDD; var hints = split.DDd;
            // This refers to the network's own list, so the split hints are added to network.Hints
            // itself.
            var allHints = network.Hints; allHints.AddRange(hints);
            var candidates = RouteKernel.xbd8112ea755fcc3d(allHints); return new DV { cUJ = candidates, cUj = groups };
        }

        public static List<List<Fragment>> BuildRouteGroups(this SolverConfig network) {
            ReportStage(StringTable.aar());
            var split = RouteKernel.x3c771371b7acffe4(network);
            var groups = split.DDD.Select(group => group.Cast<Fragment>().ToList()).ToList();
            var entries = split.DDd;
            groups.AddRange(RouteKernel.xd8cd2a8b9c3c699f(entries).Select(group => group.Cast<Fragment>().ToList()));
            return groups;
        }

        public static List<Fragment> SelectFinalRoutes(this List<List<Fragment>> groups, List<Fragment> existing, SearchContext context, bool multipleKinds) {
            if (!groups.Any()) return new List<Fragment>();
            var mode = context.SearchOptions.Mode;
            // In fast mode with a single curve kind, the cheapest option per group is taken
            // without search.
            if ((mode == default(CurveKind) || mode == CurveKind.Py) && !multipleKinds) return groups.Where(group => group.Any()).Select(group => group.OrderBy(item => RouteKernel.ComputeCost(item, Tolerance.pT)).First()).ToList();
            // Groups left empty are dropped, so each route keeps the index of its own group in
            // annealing and improvement.
            groups = groups.Where(group => group.Any()).ToList();
            var routes = groups.AnnealSolution(existing);
            ImproveSolution(routes, groups, null, existing);
            return routes;
        }

        public static void RemoveCoveredItems(this List<List<Fragment>> groups, List<Fragment> existing) {
            foreach (var group in groups)
            {
                // The loop goes backward so that RemoveAt does not shift items that are still to
                // be checked.
                for (int n = group.Count - 1; n >= 0; n--) { var item = group[n]; if (existing.Any(other => RouteKernel.Covers(other, item.Shape.DbE))) group.RemoveAt(n); }
            }
        }
    }
}
