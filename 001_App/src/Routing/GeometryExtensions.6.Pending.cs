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
