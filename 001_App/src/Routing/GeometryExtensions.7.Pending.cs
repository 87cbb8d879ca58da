// Members of GeometryExtensions.7.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Diagram.Model;
using Geometry;
using App.Geometry;
using Configuration2;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    public static partial class GeometryExtensions
    {
        public static App.Contracts3.PairHolder<List<ElementNode>, List<Curve2>> PlanCuts(
            this List<Curve2> curves,
            LineOptions options)
        {
            bool found = false;
            Table table = SharedState.Instance.Root.Layout;
            Vector3 direction = curves.First().Curvature.GetLineDirection().Normalize();
            var sides = new[] { direction.Cross(table.Border), direction.Cross(-table.Border) };

            List<ElementNode> candidates = new List<ElementNode>();
            Vector3D centroid = curves.Select(item => item.Curvature.PointAt(0.5)).PointCentroid();
            foreach (Vector3 side in sides)
            {
                List<Curve2> ordered = curves.OrderByProjection(side, centroid);
                Curve2 first = ordered.First();

                List<Layer> routes = first.FindRoutes(options, SharedKindL.Kind2, side);
                if (routes != null) found = true;
                else continue;

                foreach (Layer route in routes)
                {
                    List<ElementNode> segments = route.GenerateSegments(ordered, direction, options, SharedKindL.Kind2);
                    if (segments.Any())
                    {
                        candidates.AddRange(segments);
                    }
                }
            }

            // Returning null means no side had routes, no candidate was produced, or every
            // candidate covers only one curve. A single-child node aligns nothing, so it is not
            // treated as a plan.
            if (found == false
                || candidates.Any() == false
                || candidates.All(node => node.Children.Count == 1))
            {
                return null;
            }

            List<ElementNode> selected = new List<ElementNode>();
            var groups = candidates.GroupBy(node => node.Children.Count)
                .OrderByDescending(group => group.Key)
                .Select(group => group.ToList())
                .ToList();
            // Groups are ordered by child count, largest first. Groups whose first node has every
            // child placed come first; if there are none, the largest group wins anyway.
            var preferred = groups.Where(group => group[0].Children.All(child => child.State == NodeState.Placed));
            if (preferred.Any() == false) preferred = groups;
            // The owner set of the best candidate becomes the signature. Only candidates with
            // exactly the same number of owners and no owner outside that set are kept, so every
            // selected node covers the same curves.
            ISharedSettings[] signature = preferred.First().First().Children.Select(child => child.Owner).ToArray();
            foreach (ElementNode candidate in candidates)
            {
                ISharedSettings[] owners = candidate.Children.Select(child => child.Owner).ToArray();
                if (signature.Length == owners.Length
                    && signature.Except(owners, new KeyComparer()).Count() == 0)
                {
                    selected.Add(candidate);
                }
            }

            // Curves outside the signature are returned so the caller can plan another pass for
            // them.
            List<Curve2> remaining = curves.Where(item => signature.Contains(item) == false).ToList();

            return new App.Contracts3.PairHolder<List<ElementNode>, List<Curve2>>
            {
                First = selected,
                Second = remaining
            };
        }

        public static List<List<Layer>> CollectPaths(
            this List<PathSet> pathSets)
        {
            var paths = new List<List<Layer>>();

            foreach (PathSet pathSet in pathSets)
            {
                LineOptions options = pathSet.Target;
                foreach (Curve2 curve in pathSet.Curves)
                {
                    // Passing null as the side looks for routes in any direction, and curves with
                    // no routes are left out.
                    List<Layer> routes = curve.FindRoutes(options, SharedKindL.Kind3, null);
                    if (routes != null && routes.Any())
                    {
                        paths.Add(routes);
                    }
                }
            }

            return paths;
        }
}
}
