// Members of GeometryExtensions.6.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static List<Transform2> ExpandSecondaryRoutes(this PathSegment segment,
            DefaultOptions options, List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            var legs = new List<Cell2>();

            Table table = SharedState.Instance.Root.Table;
            var candidates = segment.CreateRouteCandidates(table);
            var markerCurves = segment.Markers.SelectMany(group => group.Curves).ToList();

            foreach (var candidate in candidates)
            {
                if (table.IsVisible && candidate.Brush?.Origin != null)
                {
                    // The filtered-log handler is subscribed only around the handle-normal lookup
                    // and is removed straight after.
                    Logger.Subscribe(RoutingExtensions.LogWhenFiltered);
                    var direction = segment.Handles.Select(handle => handle.Normal).FirstOrDefault(vector => vector != null);
                    Logger.Unsubscribe(RoutingExtensions.LogWhenFiltered);
                    // Padding is set to null when no handle has a normal.
                    candidate.Padding = direction != null ? GeometryExtensions2.ProjectVectorOntoPlane(direction, table.Left) : null;
                }

                var flags = new FlagOptions
                {
                    Render = options.Render
                };

                var segments = GenerateSegments(candidate, flags, SharedKindO.Kind0);

                // Only the first set from GenerateSegments is filtered and scored. The second is
                // not used.
                var kept = FilterLegs(segments.First, markerCurves, obstacles, blockedBoxes);
                ApplyRouteDetails(kept, candidate);

                legs.AddRange(kept);
            }

            var result = ConvertToResultLegs(legs, segment);
            return result;
        }

        public static App.Contracts3.PairHolder<List<List<ElementNode>>, List<PathSet>> SplitRouteGroups(this
            List<PathGroup> groups)
        {
            var singles = new List<PathSet>();
            var splitGroups = new List<List<ElementNode>>();

            foreach (var group in groups)
            {
                var target = group.Target;

                foreach (var parts in group.Paths)
                {
                    // A path with one part cannot be cut, so it goes straight to the singles.
                    if (parts.Count == 1)
                    {
                        singles.Add(new PathSet
                        {
                            Curves = parts,
                            Target = target
                        });
                    }
                    else
                    {
                        var cuts = PlanCuts(parts, target);
                        if (cuts == null)
                        {
                            singles.Add(new PathSet
                            {
                                Curves = parts,
                                Target = target
                            });
                        }
                        else
                        {
                            var nodes = cuts.First;
                            if (target.IsFilled)
                                nodes = nodes.Where(node => node.Children.HasLongPart(target)).ToList();

                            if (nodes.Any()) splitGroups.Add(nodes);

                            var rest = cuts.Second;
                            // The remainder is cut again and again until it has one curve, has no
                            // long part, cannot be cut, or gives a first node with only one child.
                            // The loop ends on each of these.
                            while (rest.Any())
                            {
                                if (rest.Count == 1)
                                {
                                    singles.Add(new PathSet
                                    {
                                        Curves = new List<Diagram.Model.Curve2> { rest[0] },
                                        Target = target
                                    });
                                    break;
                                }

                                // Remaining curves that are all shorter than the threshold are
                                // dropped. They are not added as singles.
                                if (!rest.HasLongPart(target)) break;

                                var nextCuts = PlanCuts(rest, target);
                                if (nextCuts == null)
                                {
                                    // Only the first remaining curve is kept as a single here. Any
                                    // others are left out.
                                    singles.Add(new PathSet
                                    {
                                        Curves = new List<Diagram.Model.Curve2> { rest[0] },
                                        Target = target
                                    });
                                    break;
                                }

                                var nextNodes = nextCuts.First;
                                // A first node with one child means the cut made no real split, so
                                // the whole remainder is kept as one set.
                                if (nextNodes.First().Children.Count > 1)
                                {
                                    splitGroups.Add(nextNodes);
                                    rest = nextCuts.Second;
                                }
                                else
                                {
                                    singles.Add(new PathSet
                                    {
                                        Curves = rest,
                                        Target = target
                                    });
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            var result = new App.Contracts3.PairHolder<List<List<ElementNode>>, List<PathSet>>
            {
                First = splitGroups,
                Second = singles
            };

            return result;
        }
}
}
