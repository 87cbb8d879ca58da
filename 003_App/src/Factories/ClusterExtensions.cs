/*
 * Extension helpers for grouping, searching and pruning collections and component trees.
 * GroupConnected runs a density-style scan in which each unvisited point either becomes noise or
 * seeds a cluster that ExpandCluster grows through FindNeighbors, while ClusterByDistance floods
 * breadth-first over a spatial tree built from each item's key. FindShortestPath is an A* search
 * whose result BuildPath rebuilds from parent links. FindComponentsOfType checks the requested
 * type, then CollectOfType walks a composite tree, copying each match's branch with ExtractBranch
 * before detaching the match from the tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Nodes;
using Contouring.Text;
using Diagnostics2;
using Indexing;

namespace Factories
{
    public static class ClusterExtensions
    {
        /// <summary> Groups items whose neighbours are connected, dropping noise. </summary>
        public static List<List<T>> GroupConnected<T>(this List<T> items, Func<T, T, bool> isNeighbor, int minimumPoints = 1)
        {
            // Wrappers carry the per-item state: a ClusterId of 0 is read as unassigned, -1 as
            // noise and a positive value as a cluster number, and IsVisited makes each point start
            // a neighbour search at most once.
            Value2<T>[] points = items.Select(item => Builders2.CreateValue<T>(item, 0, false)).ToArray();
            int clusterId = 0;
            for (int index = 0; index < points.Length; index++)
            {
                Value2<T> point = points[index];
                if (point.IsVisited) continue;
                point.IsVisited = true;
                Value2<T>[] neighbors;
                FindNeighbors(points, point.Item, isNeighbor, out neighbors);
                // The neighbour list includes the point itself whenever isNeighbor holds for an
                // item and itself, so with the default minimumPoints of 1 and a reflexive test no
                // point becomes noise.
                if (neighbors.Length < minimumPoints)
                {
                    // A noise mark is kept: ExpandCluster only claims points whose ClusterId is
                    // still 0, so a point marked -1 here never joins a cluster found later.
                    point.ClusterId = -1;
                }
                else
                {
                    // Cluster numbers start at 1 so they stay distinct from the unassigned 0 and
                    // the noise value -1.
                    clusterId++;
                    ExpandCluster(points, point, neighbors, isNeighbor, clusterId, minimumPoints);
                }
            }
            // Noise and unassigned points are dropped; GroupBy keeps the order in which each
            // cluster number first appears, so groups come out in the order of their first member
            // in items.
            return new List<List<T>>(points
                .Where(point => point.ClusterId > 0)
                .GroupBy(point => point.ClusterId)
                .Select(group => group.Select(point => point.Item).ToList()));
        }

        /// <summary>
        /// Grows one cluster by treating neighbors as a work list that is extended while it is
        /// being walked.
        /// </summary>
        private static void ExpandCluster<T>(Value2<T>[] points, Value2<T> point, Value2<T>[] neighbors, Func<T, T, bool> isNeighbor, int clusterId, int minimumPoints)
        {
            point.ClusterId = clusterId;
            // The bound is re-read on each pass, so entries appended by the Union below are
            // visited too; Union keeps the existing order and only appends new items, so earlier
            // indices stay valid.
            for (int index = 0; index < neighbors.Length; index++)
            {
                Value2<T> neighbor = neighbors[index];
                if (!neighbor.IsVisited)
                {
                    neighbor.IsVisited = true;
                    Value2<T>[] further;
                    FindNeighbors(points, neighbor.Item, isNeighbor, out further);
                    // Only neighbours that have enough neighbours of their own extend the cluster
                    // further; the rest are still claimed below as border points.
                    if (further.Length >= minimumPoints)
                        neighbors = neighbors.Union(further).ToArray();
                }
                // Points already in a cluster or marked as noise keep their number.
                if (neighbor.ClusterId == 0) neighbor.ClusterId = clusterId;
            }
        }

        /// <summary>
        /// Linear scan over all points; since each point is searched at most once, a full
        /// GroupConnected run makes at most n squared isNeighbor calls.
        /// </summary>
        private static void FindNeighbors<T>(Value2<T>[] points, T item, Func<T, T, bool> isNeighbor, out Value2<T>[] neighbors)
        {
            neighbors = points.Where(point => isNeighbor(item, point.Item)).ToArray();
        }

        /// <summary> Clusters items through a spatial tree of their keys. </summary>
        public static List<List<T>> ClusterByDistance<T>(this List<T> items, Func<T, Node> selectKey, Func<Node, Node, bool> isNear, Func<T, T, bool> isConnected, int minimumSize = 1)
        {
            // An empty input returns before the tree is built.
            if (items.Count == 0) return new List<List<T>>();
            var pending = new List<T>(items);
            // visited, keys and pending are all indexed by item position, and the tree stores
            // those positions as its values, so query results index straight into these lists.
            List<bool> visited = pending.Select(item => false).ToList();
            List<Node> keys = items.Select(item => selectKey(item)).ToList();
            Cluster<int> tree = Builders2.BuildTree<int>(keys.Select((key, index) => Builders2.CreateCluster<int>(index, key)), 16, 16, 60);
            var groups = new List<List<T>>();
            var queue = new List<int>();
            int current = -1;
            // Each unvisited index seeds a new group, and a first-in first-out queue floods
            // outward from it.
            for (int index = 0; index < pending.Count; index++)
            {
                if (visited[index]) continue;
                groups.Add(new List<T>());
                current++;
                queue.Add(index);
                visited[index] = true;
                while (queue.Count > 0)
                {
                    int head = queue[0];
                    // The tree query narrows candidates to keys that isNear accepts against the
                    // head's key; isConnected then decides on the items themselves, and marking on
                    // enqueue keeps an index from being queued twice.
                    foreach (int neighbor in FloatCompare.Query<Cluster<int>, int>(tree, cluster => isNear(cluster.Key, keys[head])))
                    {
                        if (!visited[neighbor] && isConnected(pending[head], pending[neighbor]))
                        {
                            queue.Add(neighbor);
                            visited[neighbor] = true;
                        }
                    }
                    // The head joins the group only as it is dequeued, so members appear in
                    // breadth-first order from the seed.
                    groups[current].Add(pending[head]);
                    queue.RemoveAt(0);
                }
            }
            // Groups below minimumSize are discarded only after the flood, so their items are
            // never offered to other groups.
            return groups.Where(group => group.Count >= minimumSize).ToList();
        }

        /// <summary>
        /// Returns a lazily filtered sequence: the Where clauses run only when the caller
        /// enumerates, and they read options at that time.
        /// </summary>
        public static IEnumerable<IResettable> FilterByOptions(this CallNode options, IEnumerable<IResettable> items)
        {
            if (options == null)
            {
                // A null options object yields an empty list after logging rather than an
                // exception.
                Logger.LogError(StringTable.Text442());
                return new List<IResettable>();
            }
            IEnumerable<IResettable> filtered = items;
            // Tag filtering is skipped when the tag equals the StringTable.GetString1 value.
            if (options.Tag != StringTable.GetString1())
                filtered = items.Where(item => item.Tags.Contains(options.Tag));
            if (options.TargetType != null)
                filtered = filtered.Where(item => options.TargetType.IsAssignableFrom(item.GetType()));
            return filtered;
        }

        /// <summary> A* search between two nodes of the graph. </summary>
        public static List<INode<T>> FindShortestPath<T>(this Graph2<T> graph, INode<T> start, INode<T> goal, Func<T, T, double> heuristic)
        {
            // Edge and open-state lookups below compare nodes by reference.
            var closed = new HashSet<INode<T>>();
            var open = new SortedSet<SearchState<T>>();
            open.Add(new SearchState<T>(start, 0d, heuristic(start.Value, goal.Value)));
            int iterations = 0;
            while (open.Count > 0)
            {
                // The first element is the least under SearchState's own ordering, which decides
                // which state is expanded next.
                SearchState<T> current = open.First();
                // The counter is post-incremented and checked only when the goal test fails, so
                // the 1002nd non-goal pop returns the path to that state even though it does not
                // reach the goal.
                if (ReferenceEquals(current.Node, goal) || iterations++ > 1000)
                    return BuildPath(current);
                open.Remove(current);
                closed.Add(current.Node);
                // Every expansion scans the full edge list for edges leaving the current node.
                foreach (Edge<T> edge in graph.Edges.Where(e => ReferenceEquals(e.From, current.Node)))
                {
                    INode<T> target = edge.To;
                    if (!closed.Contains(target))
                    {
                        double cost = current.GCost + edge.Weight;
                        // The open set is searched linearly by node, since its ordering does not
                        // index by node.
                        SearchState<T> existing = open.FirstOrDefault(state => ReferenceEquals(state.Node, target));
                        if (existing == null)
                        {
                            var next = new SearchState<T>(target, cost, heuristic(target.Value, goal.Value));
                            next.Parent = current;
                            open.Add(next);
                        }
                        else if (cost < existing.GCost)
                        {
                            // The state is taken out before its cost and parent change and added
                            // back afterwards, so the sorted set places it by its updated values.
                            open.Remove(existing);
                            existing.Parent = current;
                            existing.GCost = cost;
                            open.Add(existing);
                        }
                    }
                }
            }
            // Null means the open set emptied without reaching the goal.
            return null;
        }

        /// <summary>
        /// Follows Parent links back to the start state, then reverses so the list runs from start
        /// to the returned node.
        /// </summary>
        private static List<INode<T>> BuildPath<T>(SearchState<T> state)
        {
            var path = new List<INode<T>>();
            path.Add(state.Node);
            while (state.Parent != null)
            {
                state = state.Parent;
                path.Add(state.Node);
            }
            path.Reverse();
            return path;
        }

        /// <summary> Pairs of entries whose distance lies strictly between the limits. </summary>
        public static List<Tuple<IBucketEntry<T>, IBucketEntry<T>>> FindPairsWithinRange<T>(this Histogram<T> grid, double minDistance, double maxDistance)
        {
            // reach is the number of cells searched on each side; for example maxDistance 2.5 with
            // CellSize 1 gives 3, a 7 by 7 by 7 block of cells around each cell.
            int reach = (int)Math.Ceiling(maxDistance / grid.CellSize);
            // Squared limits let the comparison skip square roots.
            double minSquared = minDistance * minDistance;
            double maxSquared = maxDistance * maxDistance;
            var pairs = new List<Tuple<IBucketEntry<T>, IBucketEntry<T>>>();
            foreach (KeyValuePair<Cell, List<IBucketEntry<T>>> entry in grid.Cells)
            {
                Cell cell = entry.Key;
                List<IBucketEntry<T>> nearby = FloatCompare.GetEntriesInRange<T>(grid,
                    new Cell { X = cell.X - reach, Y = cell.Y - reach, Z = cell.Z - reach },
                    new Cell { X = cell.X + reach, Y = cell.Y + reach, Z = cell.Z + reach });
                foreach (IBucketEntry<T> first in entry.Value)
                {
                    foreach (IBucketEntry<T> second in nearby)
                    {
                        double distance = FloatCompare.DistanceSquared(first.Position, second.Position);
                        // Both bounds are strict, so an entry paired with itself (distance 0) is
                        // never reported, and a pair seen from both of its cells can appear in
                        // both orders.
                        if (distance < maxSquared && distance > minSquared)
                            pairs.Add(new Tuple<IBucketEntry<T>, IBucketEntry<T>>(first, second));
                    }
                }
            }
            return pairs;
        }

        /// <summary>
        /// Each value is start plus step times its index rather than a running sum, so rounding
        /// error does not build up; Sequence(3, 1, 0.5) gives 1, 1.5 and 2. A negative count makes
        /// Enumerable.Range throw.
        /// </summary>
        public static List<double> Sequence(int count, double start = 0d, double step = 1d)
        {
            return Enumerable.Range(0, count).Select(index => start + step * index).ToList();
        }

        /// <summary> Takes every component of the given type out of the tree. </summary>
        public static List<ComponentBase> FindComponentsOfType(this ComponentBase root, Type type)
        {
            // Each of the three checks logs and returns null: type must derive from ComponentBase,
            // must not be a CompositeNode type, and FloatCompare.ContainsType must report false
            // for root and type.
            if (!typeof(ComponentBase).IsAssignableFrom(type))
            {
                Logger.LogError(string.Format(StringTable.Text443(), type, StringTable.Text444()));
                return null;
            }
            if (typeof(CompositeNode).IsAssignableFrom(type))
            {
                Logger.LogError(StringTable.Text445());
                return null;
            }
            if (FloatCompare.ContainsType(root, type))
            {
                Logger.LogError(string.Format(StringTable.Text446(), type));
                return null;
            }
            var found = new List<ComponentBase>();
            // The tree is changed in place: CollectOfType detaches matches from it, and what
            // remains is simplified again and added last to the list.
            ComponentBase simplified = GraphExtensions.Simplify(root);
            if (simplified is CompositeNode)
            {
                CollectOfType(simplified, type, found, new List<ComponentBase>());
                // Each extracted branch is a copy rooted at a clone of the root and is simplified
                // on its own.
                found = found.Select(component => GraphExtensions.Simplify(component)).ToList();
                simplified = GraphExtensions.Simplify(simplified);
                if (simplified != null) found.Add(simplified);
            }
            else
            {
                // A root that is not composite is returned on its own, simplified, without
                // searching.
                found.Add(simplified);
            }
            // Null results from Simplify are dropped.
            return found.Where(component => component != null).ToList();
        }

        /// <summary>
        /// Depth-first search for components whose runtime type equals type exactly; subclasses do
        /// not match.
        /// </summary>
        private static void CollectOfType(this ComponentBase component, Type type, List<ComponentBase> found, List<ComponentBase> ancestors)
        {
            // Each call copies the ancestor list, so appending here does not alter the path seen
            // by sibling calls.
            var path = new List<ComponentBase>(ancestors);
            if (component.GetType() == type)
            {
                // The branch is copied before detaching, because ExtractBranch looks up child
                // indices in the live tree.
                found.Add(ExtractBranch(component, path));
                ComponentBase child = component;
                // Detaches upward: a SingleNode holding the removed part would be left empty, so
                // it is removed in turn, until a multi-child ancestor drops it from its children
                // or the root SingleNode has its Child cleared.
                for (int index = ancestors.Count - 1; index >= 0; index--)
                {
                    var parent = (CompositeNode)ancestors[index];
                    if (parent is SingleNode)
                    {
                        if (index == 0)
                        {
                            ((SingleNode)parent).Child = null;
                            return;
                        }
                        child = parent;
                    }
                    else
                    {
                        FloatCompare.GetChildren(parent).Remove(child);
                        return;
                    }
                }
            }
            path.Add(component);
            // For a pair node only the first child of the exact type is taken, and the whole pair
            // node, including its other child, is detached from the tree.
            if (component is PairNode)
            {
                List<ComponentBase> children = ((PairNode)component).Children;
                ComponentBase match = children.FirstOrDefault(candidate => candidate.GetType() == type);
                if (match != null)
                {
                    found.Add(ExtractBranch(match, path));
                    ComponentBase child = component;
                    for (int index = ancestors.Count - 1; index >= 0; index--)
                    {
                        var parent = (CompositeNode)ancestors[index];
                        if (parent is SingleNode)
                        {
                            if (index == 0)
                                ((SingleNode)parent).Child = null;
                            else
                                child = parent;
                        }
                        else
                        {
                            FloatCompare.GetChildren(parent).Remove(child);
                            return;
                        }
                    }
                    return;
                }
                // Children are walked from last to first so that removing a child during recursion
                // only shifts indices that were already visited.
                for (int index = children.Count - 1; index >= 0; index--)
                    CollectOfType(children[index], type, found, path);
                return;
            }
            if (component is SequenceNode)
            {
                List<ComponentBase> children = ((SequenceNode)component).Children;
                for (int index = children.Count - 1; index >= 0; index--)
                    CollectOfType(children[index], type, found, path);
                return;
            }
            // Other leaf types end the search with no match.
            if (component is SingleNode)
                CollectOfType(((SingleNode)component).Child, type, found, path);
        }

        /// <summary> Copies the root and keeps only the branch that leads to the component. </summary>
        private static ComponentBase ExtractBranch(this ComponentBase component, List<ComponentBase> path)
        {
            // This also appends the component to the caller's path list.
            path.Add(component);
            var indices = new List<int>();
            // indices[i] is the position of path[i+1] among the children of path[i], read from the
            // original tree.
            for (int index = 0; index < path.Count - 1; index++)
                indices.Add(FloatCompare.GetChildren((CompositeNode)path[index]).IndexOf(path[index + 1]));
            // The clone is walked by those indices, which relies on it keeping the original child
            // order.
            ComponentBase copy = Cloner.Clone<ComponentBase>(path[0]);
            ComponentBase current = copy;
            foreach (int childIndex in indices)
            {
                List<ComponentBase> children = FloatCompare.GetChildren((CompositeNode)current);
                ComponentBase next = children[childIndex];
                // Only sequence nodes are trimmed to the branch's child; other composite nodes
                // keep all their children in the copy.
                if (current is SequenceNode)
                {
                    children.Clear();
                    children.Add(next);
                }
                current = next;
            }
            return copy;
        }
    }
}
