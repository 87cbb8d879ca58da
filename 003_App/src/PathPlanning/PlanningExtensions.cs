/*
 * Scores conflicts between route candidates and graph nodes, intersects 2D direction lines, builds
 * per-mode settings presets and gathers route candidates in parallel into a shared cache.
 * CollectCandidateGroups resets the static candidateCache and hands batches of scopes to
 * ProcessCandidates. Each batch stores one candidate list per owner in that concurrent dictionary,
 * and the caller gets all stored lists back. ComputeConflictCost runs its anchor checks first and
 * then defers to HasBlockingConflict, mapping the outcome to a cost of 3, 2 or 0. Behaviour
 * throughout depends on PlanningMode: Draft and Standard report conflicts early, while Exhaustive
 * widens the coverage checks.
 */
using Configuration;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PathPlanning
{
    /// <summary>
    /// Расширение решателя
    /// </summary>
    public static partial class PlanningExtensions
    {
        /// <summary>
        /// Returns 3 for an anchor conflict, 2 for a blocking conflict and 0 otherwise.
        /// </summary>
        public static int ComputeConflictCost(this RouteCandidate candidate, GraphNode node, double snapSpace, PlanningSettings settings, bool doSafeCollisionCheck)
        {
            var type = settings.ModeSettings.Mode;
            // With the safe check off, anchors are skipped entirely and only HasBlockingConflict
            // chooses between 2 and 0.
            if (doSafeCollisionCheck)
            {
                for (int l = 0; l < node.Anchors.Count; l++)
                {
                    if (GeometryExtensions3.Overlaps(node.Anchors[l], candidate.Scenario.Exit, 1E-06))
                    {
                        // In Draft or Standard mode, or when the candidate has direct contact, an
                        // anchor overlap alone is enough for the top cost.
                        if (type == PlanningMode.Draft ||
                            type == PlanningMode.Standard ||
                            HasDirectContact(candidate))
                        {
                            return 3;
                        }
                        // OutputEdges is read at the same index as Anchors, so it must hold at
                        // least as many entries. Exhaustive mode also tests coverage in the
                        // reverse direction.
                        var edge = node.OutputEdges[l];
                        var bond = candidate.Scenario.Bond;
                        if (Covers(bond, edge, null) ||
                            (type == PlanningMode.Exhaustive && Covers(edge, bond, null)))
                        {
                            return 3;
                        }
                    }
                }
                // With the safe check on and no anchor hit, a candidate whose owner is not a
                // RunSegment, or whose path has exactly two points, costs 0 without the blocking
                // test.
                var segment = candidate.Owner as RunSegment;
                if (segment == null || segment.Path.Points.Count == 2)
                {
                    return 0;
                }
            }
            return candidate.HasBlockingConflict(node, type)
                ? 2
                : 0;
        }
        /// <summary>
        /// Checks ports first and then sinks against the candidate's exit, returning true on the
        /// first match.
        /// </summary>
        public static bool HasBlockingConflict(
          this RouteCandidate candidate,
          GraphNode node,
          PlanningMode type)
        {
            // Draft treats every node as blocking, whatever its geometry.
            if (type == PlanningMode.Draft)
            {
                return true;
            }
            // Ports and Components2 are read at the same index. In Standard mode an overlap alone
            // blocks; in other modes the bond must also cover the matching component within 1E-06.
            for (int i = 0; i < node.Ports.Count; i++)
            {
                if (GeometryExtensions3.Overlaps(node.Ports[i], candidate.Scenario.Exit, 1E-06))
                {
                    if (type == PlanningMode.Standard)
                    {
                        return true;
                    }
                    if (Covers(candidate.Scenario.Bond, node.Components2[i], 1E-06))
                    {
                        return true;
                    }
                }
            }
            for (int i = 0; i < node.Sinks.Count; i++)
            {
                if (GeometryExtensions3.Overlaps(node.Sinks[i], candidate.Scenario.Exit, 1E-06))
                {
                    if (type == PlanningMode.Standard)
                    {
                        return true;
                    }
                    var target = candidate.Scenario.Bond;
                    // For a linked node, any of its links covering the bond blocks. For other
                    // nodes only the link at the sink's index counts, checked in both directions,
                    // with the node passed to the reverse check.
                    if (IsLinkedNode(node))
                    {
                        if (node.Links.Any(l => Covers(l, target, null)))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        var link = node.Links[i];
                        if (Covers(link, target, null) ||
                            Covers(target, link, node))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns null for parallel directions. Otherwise each ray becomes a segment reaching 1000
        /// direction lengths from its start point, and both segments go to Intersect with
        /// tolerances of 1E-06.
        /// </summary>
        public static Point2 IntersectSegments(this Point2 shape, Point2 task, Vector shapeDirection, Vector taskDirection)
        {
            if (AreParallel(shapeDirection, taskDirection, 1E-06))
            {
                return null;
            }
            var num1 = new Segment
            {
                Start = shape,
                End = shape + shapeDirection * 1000.0,
                Flipped = true
            };
            var num2 = new Segment
            {
                Start = task,
                End = task + taskDirection * 1000.0,
                Flipped = true
            };
            return GeometryExtensions3.Intersect(num1, num2, true, 1E-06, 1E-06);
        }
        /// <summary>
        /// Intersects two infinite lines in the XY plane, and the result takes its Z from shape.
        /// Example: shape (0,0) with direction (1,1) and task (2,0) with direction (-1,1) give
        /// num5=0, num8=-2 and num9=2, so the result is (1,1).
        /// </summary>
        public static Point2 ComputeLineIntersection(this Point2 shape, Point2 task, Vector shapeDirection, Vector taskDirection)
        {
            double num1;
            double num2;
            // A near-vertical shape direction fixes X at shape.X and evaluates the task line
            // there. The next branch does the same with the roles swapped.
            if (Math.Abs(shapeDirection.X) < 1E-06)
            {
                num1 = shape.X;
                num2 = task.Y + (num1 - task.X) * taskDirection.Y / taskDirection.X;
            }
            else if (Math.Abs(taskDirection.X) < 1E-06)
            {
                num1 = task.X;
                num2 = shape.Y + (num1 - shape.X) * shapeDirection.Y / shapeDirection.X;
            }
            else
            {
                // Each line is held as y = m·x − c with c = m·x0 − y0, and num4 and num7 hold the
                // negated slopes. Solving the pair gives the shared X and Y.
                var num3 = shapeDirection.Y / shapeDirection.X;
                var num4 = -num3;
                var num5 = num3 * shape.X - shape.Y;
                var num6 = taskDirection.Y / taskDirection.X;
                var num7 = -num6;
                var num8 = num6 * task.X - task.Y;
                var num9 = num7 - num4;
                num1 = (num5 - num8) / num9;
                num2 = (num4 * num8 - num7 * num5) / num9;
            }
            return new Point2 { X = num1, Y = num2, Z = shape.Z };
        }
        /// <summary>
        /// Open, Free and Detached count as open ends. The EndKind overload below applies the same
        /// three values.
        /// </summary>
        public static bool IsOpenEnded(this EndCondition v)
        {
            return v == EndCondition.Open || v == EndCondition.Free || v == EndCondition.Detached;
        }
        public static bool IsOpenEnded(this EndKind v)
        {
            return v == EndKind.Open || v == EndKind.Free || v == EndKind.Detached;
        }
        /// <summary>
        /// Returns a preset per mode and null for any other mode. Only Exhaustive sets the search
        /// and secondary limits and the primary offset, limit and angle; the other modes leave
        /// those fields as constructed.
        /// </summary>
        public static ModeSettings CreateModeSettings(this PlanningMode val)
        {
            if (val == PlanningMode.Draft)
            {
                var result = new ModeSettings { Mode = PlanningMode.Draft };
                result.Search.Depth = 3;
                result.Sampling.Count = 15;
                result.Sampling.Step = 2;
                result.Primary.Level = 1;
                result.Secondary.Level = 2;
                result.Search.Radius = 4.0;
                result.Search.Spacing = 2.0;
                result.Annealing.CoolingRate = 0.95;
                result.Annealing.MaxIterations = 1000;
                result.Primary.Weight = 1;
                result.Annealing.Temperature = 100.0;
                result.Annealing.Restarts = 10;
                return result;

            }
            if (val == PlanningMode.Standard)
            {
                var result = new ModeSettings { Mode = PlanningMode.Standard };
                result.Search.Depth = 4;
                result.Sampling.Count = 15;
                result.Sampling.Step = 2;
                result.Primary.Level = 2;
                result.Secondary.Level = 4;
                result.Search.Radius = 8.0;
                result.Search.Spacing = 2.0;
                result.Annealing.CoolingRate = 0.99;
                result.Primary.Weight = 1;
                result.Annealing.MaxIterations = 1500;
                result.Annealing.Temperature = 100.0;
                result.Annealing.Restarts = 10;
                return result;
            }
            if (val == PlanningMode.Precise)
            {
                var result = new ModeSettings { Mode = PlanningMode.Precise };
                result.Search.Depth = 4;
                result.Search.Radius = 8.0;
                result.Search.Spacing = 4.0;
                result.Primary.Level = 3;
                result.Secondary.Level = 6;
                result.Sampling.Count = 20;
                result.Sampling.Step = 3;
                result.Annealing.CoolingRate = 0.99;
                result.Annealing.MaxIterations = 2000;
                result.Primary.Weight = 1;
                result.Annealing.Temperature = 1000.0;
                result.Annealing.Restarts = 20;
                return result;
            }
            if (val == PlanningMode.Exhaustive)
            {
                var result = new ModeSettings { Mode = PlanningMode.Exhaustive };
                result.Search.Depth = 7;
                result.Search.Limit = 150;
                result.Search.Radius = 12.0;
                result.Search.Spacing = 8.0;
                result.Primary.Level = 8;
                result.Primary.Offset = 10;
                result.Primary.Limit = 300;
                result.Primary.Angle = 48;
                result.Secondary.Level = 8;
                result.Secondary.Limit = 200;
                result.Sampling.Count = 30;
                result.Sampling.Step = 5;
                result.Annealing.CoolingRate = 0.99;
                result.Annealing.MaxIterations = 3000;
                result.Primary.Weight = 2;
                result.Annealing.Temperature = 1000.0;
                result.Annealing.Restarts = 30;
                return result;
            }
            return null;
        }
        /// <summary>
        /// Zeros are removed before sorting, and the element at Count/2 is returned, so an even
        /// count yields the upper middle. Example: {0,4,1,3,2} becomes [1,2,3,4], index 2, result
        /// 3. Null or all-zero input gives defaultValue.
        /// </summary>
        public static double MedianOrDefault(this IEnumerable<double> numbers, double defaultValue = 0.0)
        {
            if (numbers == null)
            {
                return defaultValue;
            }
            var list = (from c in numbers.Where(v => v != 0)
                        orderby c
                        select c).ToList();
            if (list.Count == 0)
            {
                return defaultValue;
            }
            int index = list.Count / 2;
            return list[index];
        }
        /// <summary>
        /// Projects the point onto the segment using the link's raster size, and returns null when
        /// that projection yields no point list. UseRelativeHeight is the inverse of the model's
        /// uf-to-uf height flag.
        /// </summary>
        public static RouteResult BuildRouteResult(this RunSegment mst, double height, Point2 point, double thick, LinkInstanceKey link, ProjectionMethod method = ProjectionMethod.Default)
        {
            var list = ComputeIntersectionPoints(mst, point, method, link.ModelInfo.RasterSize, null);
            if (list == null)
            {
                return null;
            }
            var result = new RouteResult
            {
                Owner = mst,
                Method = method,
                Height = height,
                Thickness = thick,
                Scenario = CreateScenario(point, list),
                UseRelativeHeight = !link.ModelInfo.IsUfToUfHeightCalcMethod
            };
            return result;
        }
        public static List<List<RouteCandidate>> CollectCandidateGroups(this PlanningEnvironment env, bool useFilter)
        {
            Progress.SetStatus(StringTable.CollectingStatus());
            // The cache is replaced on every call, so entries from earlier calls are dropped. It
            // is concurrent because parallel batches write into it.
            candidateCache = new ConcurrentDictionary<RouteOwner, List<RouteCandidate>>();
            if (env?.Scopes == null || !env.Scopes.Any())
            {
                return candidateCache.Values.ToList();
            }
            // Each batch of scopes goes to ProcessCandidates, which fills candidateCache rather
            // than returning anything.
            Action<List<LinkScope>> del = scopes => scopes.ProcessCandidates(useFilter);
            Parallelism.Instance.ForEachBatch(env.Scopes, del);
            return candidateCache.Values.ToList();
        }
        public static void ProcessCandidates(this List<LinkScope> mvs, bool useFilter)
        {
            if (mvs == null || !mvs.Any())
            {
                return;
            }
            if (Session.Current?.Document?.Settings == null)
            {
                Logger.LogWarning(StringTable.MissingSettingsWarning());
                return;
            }
            // list gathers outlines and openings, list2 gathers source bounding boxes, and list3
            // gathers the owners that supplied usable geometry. All scopes in the batch share
            // these lists.
            List<Polyline> list = new List<Polyline>();
            List<BoundingBox> list2 = new List<BoundingBox>();
            DocumentSettings drd = Session.Current.Document.Settings;
            var list3 = new List<RouteOwner>();
            var list4 = (from scope in mvs
                         where scope.Owners != null
                         from tp in scope.Owners
                         select tp).ToList();
            if (!list4.Any())
            {
                return;
            }
            // UseSourceBounds chooses between node source bounding boxes and group outline
            // polylines. Only the chosen list is filled, so the other stays empty for the
            // collectors below.
            if (drd.UseSourceBounds)
            {
                foreach (var rt in list4)
                {
                    var source = rt?.Node?.Source;
                    if (source != null)
                    {
                        list3.Add(rt);
                        list2.Add(source);
                    }
                    else
                    {
                        Logger.LogWarning(StringTable.MissingSourceWarning());
                    }
                }
            }
            else
            {
                foreach (var ro in list4)
                {
                    if (ro.Groups == null)
                    {
                        continue;
                    }
                    foreach (var group in ro.Groups)
                    {
                        if (group == null || group.Outline == null)
                        {
                            Logger.LogWarning(StringTable.MissingOutlineWarning());
                        }
                        else
                        {
                            // An owner is added once per valid group, so list3 can repeat an
                            // owner. Later code only checks whether an owner is present.
                            list3.Add(ro);
                            list.Add(group.Outline as Polyline);
                            if (group.Openings != null)
                                list.AddRange(group.Openings.Cast<Polyline>());
                        }
                    }
                }
            }
            foreach (var scope in mvs)
            {
                if (scope == null || scope.Link == null)
                {
                    Logger.LogWarning(StringTable.MissingLinkWarning());
                }
                else
                {
                    if (scope.Owners == null)
                    {
                        continue;
                    }
                    var setting = scope.Link.ModelInfo;
                    if (setting == null)
                    {
                        Logger.LogWarning(StringTable.MissingModelWarning());
                    }
                    else
                    {
                        if (setting.SystemFilters == null)
                        {
                            continue;
                        }
                        foreach (RouteOwner ro in scope.Owners)
                        {
                            // Skips null owners, owners that supplied no geometry in the pass
                            // above, and owners that IsEnclosed reports at tolerance 1E-06.
                            if (ro == null || !list3.Contains(ro) || IsEnclosed(ro, 1E-06))
                            {
                                continue;
                            }
                            var commonTile = new List<RouteCandidate>();
                            // Nearby and linked routes are gathered independently, so one owner
                            // can receive candidates from both filters.
                            if (setting.SystemFilters.Any(x => x.IsNearby()))
                            {
                                commonTile.AddRange(FindNearbyRoutes(ro, scope.Link, useFilter));
                            }
                            if (setting.SystemFilters.Any(x => x.IsLinked()))
                            {
                                commonTile.AddRange(CollectLinkedRoutes(ro, scope.Link, list, list2));
                            }
                            // A positive raster size selects endpoint routes. A zero size selects
                            // segment routes, and so does a negative size when
                            // IntersectWithOpenings is set; otherwise neither is added.
                            if (ro.Groups != null)
                            {
                                double val = setting.RasterSize;
                                if (val > 0)
                                {
                                    commonTile.AddRange(CollectEndpointRoutes(ro, scope.Link, list, list2));
                                }
                                else if (val == 0 || scope.Link.ModelInfo.IntersectWithOpenings)
                                {
                                    commonTile.AddRange(CollectSegmentRoutes(ro, scope.Link, list, list2));
                                }
                            }
                            // Only owners with at least one candidate get a cache entry. A later
                            // write for the same owner replaces the earlier list.
                            if (commonTile.Any())
                            {
                                candidateCache[ro] = commonTile;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for a null owner or point, or when the projection or scenario creation
        /// yields null.
        /// </summary>
        public static EndpointResult CreateEndpointResult(this RouteOwner owner, Point2 point, double offset, double distance)
        {
            if (owner == null || point == null)
            {
                return null;
            }
            var list = ComputeIntersectionPoints(owner, point, ProjectionMode.Endpoint, null);
            if (list == null)
            {
                return null;
            }
            var scenario = CreateScenario(point, list);
            if (scenario == null)
            {
                return null;
            }
            var result = new EndpointResult
            {
                Owner = owner,
                Offset = offset,
                Distance = distance,
                Mode = ProjectionMode.Endpoint,
                Scenario = scenario
            };
            return result;
        }
        /// <summary>
        /// The score is the number of line points inside the owner's zone, counted only when
        /// calcIceptionZone is set, plus 2 for each extension point. Example: 3 points inside and 1
        /// extension point give 5. A null line scores 0.
        /// </summary>
        public static double CountWeightedHits(this List<Point2> line, RouteOwner owner, DocumentSettings settings, bool calcIceptionZone)
        {
            double value = 0.0;
            if (line == null)
            {
                return value;
            }
            if (calcIceptionZone)
            {
                // The zone is the node's source bounding box when UseSourceBounds is set, and
                // otherwise the owner's own Contains test over its groups.
                if (settings != null && settings.UseSourceBounds)
                {
                    var work = owner?.Node?.Source;
                    if (work != null)
                        value = line.Where(p => GeometryExtensions3.Overlaps(p, work, 1E-06)).Count();
                }
                else if (owner?.Groups != null)
                {
                    value = line.Where(p => owner.Contains(p)).Count();
                }
            }
            var extenstionLength = line.Where(Point2.IsExtensionFunc).Count();
            value += extenstionLength * 2;
            return value;
        }
    }
}
