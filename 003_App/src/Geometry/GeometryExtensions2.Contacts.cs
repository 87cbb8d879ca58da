/*
 * Turns loose segments into closed faces, and splits contour loops into nested sub-loops where a
 * vertex comes close to an edge that is not its neighbour. BuildFaces merges and snaps segments,
 * groups connected ones into clusters, prunes dangling chains, projects each cluster and passes it
 * to SplitLoop and then DecomposeIntoCycles. ResolveContacts picks out vertices whose reduced
 * Reach falls below autocorrect_bulges. GroupChains cuts the vertex range into nested chains at
 * those contacts, SelectChainRecords pulls out each chain's records, and TraceStrands runs on each
 * result. TryCollapseEdge and ShouldSplitEdge edit the vertex and edge lists in step, so that edge
 * k always runs from vertex k to vertex k+1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using Geometry.Model;
using App.Core;
using Algorithms;
using Diagnostics2;
using Contouring.Text;
using Defaults;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Shrinks each linked vertex's Reach by remove_doubles_threshold and treats it as a
        /// contact when the result drops below autocorrect_bulges. Example: threshold 0.1,
        /// autocorrect 0.3; Reach 0.5 gives 0.4 and is stored, while Reach 0.35 gives 0.25 and
        /// becomes a contact. With no contacts the whole input is traced. Otherwise, when
        /// bulges_from_actual_points is set, only one chain is traced; when it is not, each chain
        /// with enough vertices is traced.
        /// </summary>
        private static List<List<VertexRecord>> ResolveContacts(List<EdgeRecord> equal_edges, List<VertexRecord> vertices, List<double> bulges, double remove_doubles_threshold, Vector normal,
            bool col_wise, PathOptions correct_plane, bool bulges_from_actual_points, double autocorrect_bulges, double degenerate_bulge_len_threshold)
        {
            // Holds (vertex index, linked edge index) pairs, in ascending vertex order because of
            // the loop below.
            List<Tuple<int, int>> single_loop_vert_edge_corresp = new List<Tuple<int, int>>();

            for (int i = 0; i < vertices.Count; i++)
            {
                VertexRecord vert = vertices[i];
                // A LinkedEdge of -1 means the vertex has no linked edge and is left untouched.
                if (vert.LinkedEdge != -1)
                {
                    // Only vertices that do not become contacts get the reduced Reach written
                    // back; contacts keep their old value.
                    double modified_len = vertices[i].Reach - remove_doubles_threshold;
                    if (modified_len < autocorrect_bulges)
                    {
                        single_loop_vert_edge_corresp.Add(new Tuple<int, int>(i, vert.LinkedEdge));
                        vert.IsCollapsed = true;
                        vert.IsLocked = true;
                        // The edge is flagged too, so SelectChainRecords later recomputes its
                        // Length from the positions of the chain's vertices.
                        equal_edges[vert.LinkedEdge].IsCollapsed = true;
                    }
                    else
                        vertices[i].Reach = modified_len;
                }
            }

            if (single_loop_vert_edge_corresp.Count > 0)
            {
                // GroupChains empties the correspondence list, and it returns parallel lists: the
                // vertex indices and the edge indices of each chain.
                GroupChains(single_loop_vert_edge_corresp, vertices.Count, out List<List<int>> single_loop_vert_edge_corresp_stacked_s, out List<List<int>> single_loop_vert_edge_corresp_stacked_t);

                // Chains after the first are always traced as closed (the call below passes
                // col_wise || i > 0), so when not col_wise only the first chain's final edge index
                // is dropped.
                if (!col_wise)
                {
                    List<int> t = single_loop_vert_edge_corresp_stacked_t.First();
                    t.RemoveAt(t.Count - 1);
                }
                
                if (bulges_from_actual_points)
                {
                    List<int> biggest_group_indices_s = new List<int>();
                    List<int> biggest_group_indices_t = new List<int>();

                    if (col_wise)
                    {
                        // Starting from MinValue makes sure one chain is chosen even when every
                        // area is 0, as it is for chains under three vertices.
                        double biggest_area = double.MinValue;
                        for (int i = 0; i < single_loop_vert_edge_corresp_stacked_s.Count; i++)
                        {
                            double curr_area = ComputeRingArea(single_loop_vert_edge_corresp_stacked_s[i], vertices, normal);
                            if (curr_area > biggest_area)
                            {
                                biggest_area = curr_area;
                                biggest_group_indices_s = single_loop_vert_edge_corresp_stacked_s[i];
                                biggest_group_indices_t = single_loop_vert_edge_corresp_stacked_t[i];
                            }
                        }
                    }
                    else
                    {
                        // When not col_wise, chain 0 is used, the one that begins at vertex 0.
                        biggest_group_indices_s = single_loop_vert_edge_corresp_stacked_s[0];
                        biggest_group_indices_t = single_loop_vert_edge_corresp_stacked_t[0];
                    }
                    // In this branch only the chosen chain reaches TraceStrands; the other chains
                    // are dropped.
                    SelectChainRecords(vertices, equal_edges, biggest_group_indices_s, biggest_group_indices_t, false, out List<VertexRecord> new_vertices, out List<EdgeRecord> new_equal_edges);

                    return TraceStrands(new_equal_edges, new_vertices, bulges, normal, 
                        col_wise, correct_plane, bulges_from_actual_points, autocorrect_bulges, degenerate_bulge_len_threshold, false);
                }
                else
                {
                    // Collects the traced output of every kept chain, in chain order.
                    List<List<VertexRecord>> all_triangles = new List<List<VertexRecord>>();
                    for (int i = 0; i < single_loop_vert_edge_corresp_stacked_s.Count; i++)
                        if (single_loop_vert_edge_corresp_stacked_s[i].Count > 2 || (!col_wise && i == 0))
                        {
                            SelectChainRecords(vertices, equal_edges, single_loop_vert_edge_corresp_stacked_s[i],
                                single_loop_vert_edge_corresp_stacked_t[i], true, out List<VertexRecord> new_vertices, out List<EdgeRecord> new_equal_edges);

                            // bulges.ToList() gives each chain its own new list, so one chain's
                            // trace cannot change the list the next chain sees.
                            all_triangles.AddRange(TraceStrands(new_equal_edges, new_vertices, bulges.ToList(), normal, 
                                col_wise || i > 0, correct_plane, 
                                bulges_from_actual_points, autocorrect_bulges, degenerate_bulge_len_threshold, false));
                        }

                    return all_triangles;
                }
            }
            else 
                return TraceStrands(equal_edges, vertices, bulges, normal,
                    col_wise, correct_plane, bulges_from_actual_points, autocorrect_bulges, degenerate_bulge_len_threshold, false);
        }

        /// <summary>
        /// Builds the vertex and edge lists for one chain from its index lists. Afterwards edge k
        /// runs from vertex k to vertex k+1, and the last edge wraps back to vertex 0.
        /// </summary>
        private static void SelectChainRecords(List<VertexRecord> source_verts, List<EdgeRecord> source_equal_edges, List<int> indices_s, List<int> indices_t,
            bool stack_bulges, out List<VertexRecord> new_vertices, out List<EdgeRecord> new_equal_edges)
        {
            SegmentIndex index = new SegmentIndex();
            index.Probes = source_verts;
            index.Segments = source_equal_edges;
            if (stack_bulges)
            {
                new_vertices = indices_s.Select(i => index.GetProbeCloned(i)).ToList();
                new_equal_edges = indices_t.Select(i => index.GetMeasureCloned(i)).ToList();
            }
            else
            {
                new_vertices = indices_s.Select(i => index.GetProbe(i)).ToList();
                new_equal_edges = indices_t.Select(i => index.GetMeasure(i)).ToList();
            }

            // When the first edge index is lower than the first vertex index, that edge leads into
            // the chain's first vertex, so it is moved to the end, where it closes the ring.
            if (indices_t[0] < indices_s[0])
            {
                EdgeRecord first_edge = new_equal_edges[0];
                new_equal_edges.RemoveAt(0);
                new_equal_edges.Add(first_edge);
            }

            // Collapsed edges get their Length reset to the distance between their two chain
            // vertices; the modulo makes the last edge measure back to the first vertex.
            for (int i = 0; i < new_equal_edges.Count; i++)
                if (new_equal_edges[i].IsCollapsed)
                    new_equal_edges[i].Length = GeometryExtensions3.Distance(new_vertices[i].Position, new_vertices[(i + 1) % new_vertices.Count].Position);
            
            // Pinned vertices are locked, so that later stages keep their position.
            foreach (var vert in new_vertices)
                if (vert.IsPinned)
                    vert.IsLocked = true;
        }

        /// <summary>
        /// Walks vertex indices 0..num_verts-1 once and uses used_correspondences as a stack of
        /// open contacts. A contact opens at whichever of its vertex or edge index comes first and
        /// closes at the other. nested_loop_index acts as the dictionary key of the current chain:
        /// it goes up by ComputeIndexStep when a contact opens and down by the same amount when it
        /// closes. Example: num_verts 10, contact (6,2). At 2 the key becomes 48. Indices 3..5 go
        /// to chain 48. At 6 the key returns to 0, so s0=[0,1,2,6..9], t0=[0,1,6..9], s48=[2..6]
        /// and t48=[2..5].
        /// </summary>
        private static void GroupChains(List<Tuple<int, int>> input_correspondences,
            int num_verts, out List<List<int>> indices, out List<List<int>> visited_edges)
        {
            List<Tuple<int, int>> used_correspondences = new List<Tuple<int, int>>();
            Dictionary<int, List<int>> source_indices = new Dictionary<int, List<int>>();
            Dictionary<int, List<int>> target_indices = new Dictionary<int, List<int>>();
            int nested_loop_index = 0;
            source_indices[nested_loop_index] = new List<int>();
            target_indices[nested_loop_index] = new List<int>();
            // Records edge indices that opened a chain, so that the vertex with the same index is
            // not added a second time further down.
            List<int> orig_bulge_indices = new List<int>();
            for (int kli = 0; kli < num_verts; kli++)
            {
                bool corresp_handled = false;
                if (used_correspondences.Any())
                {
                    // The contact opened at its edge index now reaches its vertex. That vertex
                    // ends the inner chain and rejoins the outer one.
                    if (used_correspondences.Last().Item1 == kli)
                    {
                        source_indices[nested_loop_index].Add(kli);
                        nested_loop_index -= ComputeIndexStep(used_correspondences.Last().Item1, num_verts);
                        source_indices[nested_loop_index].Add(kli);
                        target_indices[nested_loop_index].Add(kli);
                        used_correspondences.RemoveAt(used_correspondences.Count - 1);
                        corresp_handled = true;
                    }
                    if (used_correspondences.Any() && used_correspondences.Last().Item2 == kli)
                    {
                        source_indices[nested_loop_index].Add(kli);
                        target_indices[nested_loop_index].Add(kli);
                        // Several contacts can close at the same edge index; each is popped and
                        // its step undone, innermost first.
                        while (used_correspondences.Any() && used_correspondences.Last().Item2 == kli)
                        {
                            nested_loop_index -= ComputeIndexStep(used_correspondences.Last().Item1, num_verts);
                            source_indices[nested_loop_index].Add(kli);
                            target_indices[nested_loop_index].Add(kli);
                            used_correspondences.RemoveAt(used_correspondences.Count - 1);
                        }

                        corresp_handled = true;
                    }
                }

                // Opens a contact whose edge index comes before its vertex; kli starts the new
                // chain in both lists.
                int ind = input_correspondences.FindIndex(x => x.Item2 == kli);
                if (ind != -1)
                {
                    source_indices[nested_loop_index].Add(kli);
                    nested_loop_index += ComputeIndexStep(input_correspondences[ind].Item1, num_verts);
                    orig_bulge_indices.Add(input_correspondences[ind].Item2);
                    source_indices[nested_loop_index] = new List<int>();
                    target_indices[nested_loop_index] = new List<int>();
                    source_indices[nested_loop_index].Add(kli);
                    target_indices[nested_loop_index].Add(kli);
                    used_correspondences.Add(input_correspondences[ind]);
                    input_correspondences.RemoveAt(ind);
                    corresp_handled = true;
                }

                // OrderByDescending opens the contact that closes farthest away first, so nested
                // ones sit higher on the stack and close first. It also buffers the matches when
                // the foreach starts, so removing from input_correspondences inside the loop does
                // not disturb it.
                IOrderedEnumerable<Tuple<int, int>> group = input_correspondences.Where(x => x.Item1 == kli).OrderByDescending(x => x.Item2);
                if (group.Any())
                {
                    if (!orig_bulge_indices.Contains(kli))
                    {
                        source_indices[nested_loop_index].Add(kli);
                        target_indices[nested_loop_index].Add(kli);
                    }
                    foreach (Tuple<int, int> outgoing_corresp in group)
                    {
                        nested_loop_index += ComputeIndexStep(outgoing_corresp.Item1, num_verts);
                        source_indices[nested_loop_index] = new List<int>();
                        target_indices[nested_loop_index] = new List<int>();
                        // A chain opened at a vertex gets kli only as an edge index; its vertices
                        // begin at later indices.
                        target_indices[nested_loop_index].Add(kli);
                        used_correspondences.Add(outgoing_corresp);
                        input_correspondences.Remove(outgoing_corresp);
                    }
                    corresp_handled = true;
                }

                // An index that touches no contact simply continues the current chain.
                if (!corresp_handled)
                {
                    source_indices[nested_loop_index].Add(kli);
                    target_indices[nested_loop_index].Add(kli);
                }

            }

            // Both dictionaries get the same keys in the same order, so entry i of indices pairs
            // with entry i of visited_edges.
            indices = source_indices.Values.ToList();
            visited_edges = target_indices.Values.ToList();
        }

        /// <summary>
        /// Gives a positive key offset for any non-negative vertex index, for example vertex 6 of
        /// 10 gives (6+10)*3 = 48. Closing subtracts the same value and restores the parent key.
        /// </summary>
        private static int ComputeIndexStep(int bulge_index, int num_verts) { return (bulge_index + num_verts) * 3; }

        /// <summary>
        /// Returns the absolute area of the ring projected on normal. It sums cross products of a
        /// fan around the mean point and halves the dot with normal. Example: a unit square with
        /// normal Z gives 4 × 0.5 × 0.5 = 1. Rings under three vertices return 0.
        /// </summary>
        private static double ComputeRingArea(List<int> loop_ind, List<VertexRecord> verts, Vector normal)
        {
            if (loop_ind.Count >= 3)
            {
                List<Point2> vecs = new List<Point2>();
                for (int i = 0; i < loop_ind.Count; i++)
                    vecs.Add(verts[loop_ind[i]].Position);
                Point2 vecsc = GeometryExtensions3.Mean(vecs.AsEnumerable());
                // Repeating the first point closes the ring. The extra wrap term crosses that
                // point with itself and adds zero.
                vecs.Add(verts[loop_ind[0]].Position);
                double x = 0d, y = 0d, z = 0d;
                for (int i = 0; i < vecs.Count; i++)
                {
                    int next = (i + 1) % vecs.Count;
                    Vector vec = GeometryExtensions3.Cross(vecs[i] - vecsc, vecs[next] - vecsc);
                    x += vec.X;
                    y += vec.Y;
                    z += vec.Z;
                }
                return Abs(new Vector { X = x, Y = y, Z = z } * normal * 0.5);
            }
            else
                return 0.0;
        }

        /// <summary>
        /// Changes the lists at edge i and edge next in one of three ways. It can split, inserting
        /// a zero-length edge and a copy of vertex i. It can merge, removing both i and next when
        /// vertex next lies within remove_doubles_t of vertex i+1. Otherwise it removes i and
        /// rebuilds edge next as a straight edge. The edge lists must be a closed ring when d is
        /// set. next is a local copy, so the index shifts below stay inside this method. It returns
        /// false once one vertex or fewer is left.
        /// </summary>
        private static bool TryCollapseEdge(List<EdgeRecord> equal_edges, List<VertexRecord> verts, Vector n, bool d,
            bool bet_first_and_last, double remove_doubles_t, int i, int next, double bulge_threshold)
        {
            bool foundn = false;

            // Splitting is considered only when bet_first_and_last is set; otherwise the choice is
            // between merge and rebuild.
            if (bet_first_and_last)
                foundn = ShouldSplitEdge(equal_edges, d, i, next, bulge_threshold, remove_doubles_t);

            if (foundn)
            {
                // Inserting a copy at i moves the original vertex to i+1. The normals of edges i
                // and next are read before the edge insert below, so they still refer to the
                // original edges.
                verts.Insert(i, new VertexRecord { Position = verts[i].Position, IsCollapsed = true });
                Vector edge = CurveExtensions2.Normalize(equal_edges[i].Normal - equal_edges[next].Normal);
                equal_edges.Insert(i, new EdgeRecord { Length = 0d, Direction = edge, Normal = CurveExtensions2.Normalize(GeometryExtensions3.Cross(edge, n)), Bulge = 0d, IsDirty = true });
                // The insert at i moves every later entry up by one, so next has to follow when it
                // was after i.
                if (i < next)
                    next++;
                equal_edges[next].IsDirty = true;
                equal_edges[i].IsDirty = true;
                // After the insert, index i+1 holds the original edge i.
                equal_edges[(i + 1) % equal_edges.Count].IsDirty = true;
                verts[(i + 1) % verts.Count].IsCollapsed = true;
            }
            else if (GeometryExtensions3.Distance(verts[next].Position, verts[(i + 1) % verts.Count].Position) < remove_doubles_t)
            {
                verts[(i + 1) % verts.Count].IsCollapsed = true;
                verts.RemoveAt(i);
                equal_edges.RemoveAt(i);

                // Removing index i first moves next down by one when next was after it.
                if (i < next)
                    next--;

                verts.RemoveAt(next);
                equal_edges.RemoveAt(next);

                // Stops before the neighbour indices below are used on a list that is too short.
                if (verts.Count <= 1)
                    return false;

                // Marks the edges around the removed pair as dirty. Near the start, a closed ring
                // (d) also marks its last edge, which wraps onto index 0.
                if (i >= 2)
                {
                    equal_edges[i - 2].IsDirty = true;
                    equal_edges[(i - 1) % equal_edges.Count].IsDirty = true;
                }
                else
                {
                    equal_edges[0].IsDirty = true;
                    if (d)
                        equal_edges[equal_edges.Count - 1].IsDirty = true;
                }
            }
            else
            {
                verts.RemoveAt(i);
                equal_edges.RemoveAt(i);
                if (verts.Count <= 1)
                    return false;
                if (i < next)
                    next--;
                // i % Count wraps when the removed entry was the last one. The new edge runs from
                // vertex next to vertex i and is normalised by its own length.
                Vector edge = verts[i % verts.Count].Position - verts[next].Position;
                double new_bulge = GeometryExtensions3.Length(edge);
                edge *= 1d / new_bulge;
                // Replaces edge next with a straight edge (Bulge 0) whose Normal is the cross of
                // its direction with n.
                equal_edges[next] = new EdgeRecord { Length = new_bulge, Direction = edge, Normal = CurveExtensions2.Normalize(GeometryExtensions3.Cross(edge, n)), Bulge = 0d, IsDirty = true };
                verts[next].IsCollapsed = true;
                verts[i % verts.Count].IsCollapsed = true;
                equal_edges[i % equal_edges.Count].IsDirty = true;
            }
            return true;
        }

        /// <summary>
        /// Walks backward from edge i-2 and forward from edge i+1 and stops at the first edge for
        /// which CompareDirections against edge next's direction returns 0. It sums the lengths of
        /// each run, including edge next and edge i at the start. If either walk wraps onto the
        /// other starting edge, the result is false. A side that runs off an open end (d false) has
        /// no bounding direction and cannot decide.
        /// </summary>
        private static bool ShouldSplitEdge(List<EdgeRecord> equal_edges, bool d,
            int i, int next, double bulge_threshold, double remove_doubles_t)
        {
            Vector dir_1 = equal_edges[next].Direction;
            int before_next = i - 2;
            // On a closed ring, i-2 wraps. Example: i=1 with 8 edges starts at edge 7.
            if (d && before_next < 0)
                before_next = equal_edges.Count + before_next;

            Vector dir_2 = null;
            List<int> larger_bulges = new List<int>() { next };
            if (before_next >= 0)
            {
                dir_2 = equal_edges[before_next].Direction;
                while (GeometryExtensions3.CompareDirections(dir_2, dir_1, bulge_threshold) != 0)
                {
                    larger_bulges.Add(before_next);
                    before_next--;
                    if (before_next < 0)
                        if (d)
                            before_next = equal_edges.Count - 1;
                        else
                        {
                            dir_2 = null; break;
                        }
                    if (before_next == i)
                        return false;
                    dir_2 = equal_edges[before_next].Direction;
                }
            }
            int post_next = i + 1;
            if (d && post_next > equal_edges.Count - 1)
                post_next %= equal_edges.Count;
            Vector dir_3 = null;
            List<int> smaller_bulges = new List<int>() { i };
            if (post_next <= equal_edges.Count - 1)
            {
                dir_3 = equal_edges[post_next].Direction;
                while (GeometryExtensions3.CompareDirections(dir_3, dir_1, bulge_threshold) != 0)
                {
                    smaller_bulges.Add(post_next);
                    post_next++;
                    if (post_next > equal_edges.Count - 1)
                        if (d)
                            post_next = 0;
                        else
                        {
                            dir_3 = null; break;
                        }
                    if (post_next == next)
                        return false;
                    dir_3 = equal_edges[post_next].Direction;
                }
            }
            // The bounding edge has been found on both sides, so the two run lengths can be
            // compared.
            if (dir_2 != null && dir_3 != null)
            {
                double sum_large = larger_bulges.Sum(x => equal_edges[x].Length);
                double sum_small = smaller_bulges.Sum(x => equal_edges[x].Length);

                // Positive when the backward run is the longer of the two.
                double diff_cvd = sum_large - sum_small;
                double c_dir_2 = GeometryExtensions3.Dot(dir_2, equal_edges[next].Normal);
                double c_dir_3 = GeometryExtensions3.Dot(dir_3, equal_edges[next].Normal);
                if (Abs(diff_cvd) < remove_doubles_t)
                {
                    // The bounding directions lie on opposite sides of edge next's normal. The
                    // result then depends on which one turns more strongly against dir_1.
                    if ((c_dir_2 * c_dir_3) < 0d)
                    {
                        if (c_dir_2 < 0)
                            return -GeometryExtensions3.Dot(dir_2, dir_1) > GeometryExtensions3.Dot(dir_3, dir_1);
                        else
                            return -GeometryExtensions3.Dot(dir_2, dir_1) < GeometryExtensions3.Dot(dir_3, dir_1);
                    }
                    else
                        return c_dir_2 < 0d;
                }
                else
                {
                    // Run lengths differ by more than the tolerance, so the shorter run's bounding
                    // direction decides. Example: backward 2, forward 3 gives -1, so the sign of
                    // c_dir_2 is used.
                    if (diff_cvd < 0)
                        return c_dir_2 < 0d;
                    else
                        return c_dir_3 < 0d;
                }
            }
            else if (dir_3 != null)
                return GeometryExtensions3.Dot(dir_3, equal_edges[next].Normal) < 0d;
            else if (dir_2 != null)
                return GeometryExtensions3.Dot(dir_2, equal_edges[next].Normal) < 0d;
            else
                return false;
        }

        /// <summary>
        /// Turns a set of segments into closed polylines. A null input logs an error and returns
        /// null. Each connected cluster is handled on its own, and a cluster that fails a step adds
        /// nothing, so the result may be empty.
        /// </summary>
        public static List<Polyline> BuildFaces(this List<Segment> lines, double remove_doubles_threshold = 1e-6)
        {
            if (lines == null)
            {
                Logger.LogError(StringTable.Text675());
                return null;
            }
            lines = lines.MergeSegments(remove_doubles_threshold);
            List<List<Segment>> sorted_lines = lines.ClusterSegments(remove_doubles_threshold);
            List<Polyline> triangles = new List<Polyline>();
            for (int i = 0; i < sorted_lines.Count; i++)
            {
                ProjectionClosure projection = new ProjectionClosure();
                List<Segment> sorted_lines_row = sorted_lines[i];
                // Pruning edits the cluster in place; a cluster made only of dangling chains ends
                // up empty and is skipped.
                sorted_lines_row.PruneDanglingEdges(remove_doubles_threshold);
                if (sorted_lines_row.Count == 0)
                    continue;
                // The projection is built from every endpoint in the cluster. A null projection
                // means the cluster gets a warning and is left out.
                projection.Projection = ToAxis(sorted_lines_row.SelectMany(line => new[] { line.Start, line.End }).ToList(), 1e-6);
                if (projection.Projection == null)
                    Logger.LogWarning(StringTable.Text676());
                else
                {
                    sorted_lines_row = sorted_lines_row.Select(line => projection.ProjectSegment(line)).ToList();
                    Pair<Polyline, List<Segment>> split = SplitLoop(sorted_lines_row, remove_doubles_threshold);
                    if (split == null) continue;
                    triangles.AddRange(DecomposeIntoCycles(split.First, split.Second, remove_doubles_threshold));
                }
            }
            return triangles;
        }

        /// <summary>
        /// Merges segments and then filters each one against the merged point set; one segment may
        /// yield several. Endpoints are then snapped onto a pool of distinct endpoints, and
        /// duplicate segments are removed last.
        /// </summary>
        private static List<Segment> MergeSegments(this List<Segment> lines, double threshold)
        {
            PointFilter filter = new PointFilter();
            lines = MergeSegments(lines, threshold, true);
            filter.Points = MergePoints(GeometryExtensions3.CollectPoints(lines, false, 1e-6), threshold);
            List<Segment> new_lines = lines.SelectMany(line => filter.FilterSegments(line)).ToList();

            // Union removes exact repeats, and MergePoints then joins near-equal points at 1e-6.
            List<Point2> unique_vert_pool = MergePoints(new_lines.Select(x => x.Start).Union(new_lines.Select(x => x.End)).ToList(), 1e-6);
            new_lines.SnapEndpoints(unique_vert_pool, threshold);

            return CurveExtensions2.RemoveDuplicateSegments(new_lines, threshold);
        }

        /// <summary>
        /// Moves each endpoint onto its closest pool point when that point is within threshold, and
        /// edits the Segment objects in place. Squared distances are compared, so threshold 1e-3 is
        /// checked as 1e-6.
        /// </summary>
        private static void SnapEndpoints(this List<Segment> new_lines, List<Point2> unique_vert_pool, double threshold)
        {
            double thr_sq = threshold * threshold;
            foreach (Segment line in new_lines)
            {
                Point2 closest_source = GeometryExtensions3.Closest(line.Start, unique_vert_pool);
                if (GeometryExtensions3.SquaredDistance(line.Start, closest_source) <= thr_sq)
                    line.Start = closest_source;
                Point2 closest_target = GeometryExtensions3.Closest(line.End, unique_vert_pool);
                if (GeometryExtensions3.SquaredDistance(line.End, closest_target) <= thr_sq)
                    line.End = closest_target;
            }
        }

        private static List<List<Segment>> ClusterSegments(this List<Segment> lines, double threshold)
        {
            ScaleClosure closure = new ScaleClosure();
            // The closure is given the squared threshold for its Connects test.
            closure.Scale = threshold * threshold;
            Func<Segment, Segment, bool> connects = closure.Connects;
            return ClusterExtensions.GroupConnected(lines, connects, 1);
        }

        /// <summary>
        /// Counts how many segments meet at each endpoint, then strips chains that end at a vertex
        /// used by a single segment, and logs once if anything was removed. Endpoints share a count
        /// only when Point2 equality treats them as equal, which the earlier snapping provides.
        /// </summary>
        private static void PruneDanglingEdges(this List<Segment> lines, double threshold)
        {
            int orig_count = lines.Count;
            Dictionary<Point2, int> vert_counts = new Dictionary<Point2, int>(); //int denotes the num of edges that belong to this vertex
            foreach (Segment line in lines)
            {
                if (!vert_counts.ContainsKey(line.Start))
                    vert_counts.Add(line.Start, 0);
                vert_counts[line.Start]++;
                if (!vert_counts.ContainsKey(line.End))
                    vert_counts.Add(line.End, 0);
                vert_counts[line.End]++;
            }
            // Keys are copied with ToList because pruning removes entries during the loop. The
            // lazy Where then skips keys that an earlier recursive prune has already removed.
            foreach (Point2 key in vert_counts.Keys.ToList().Where(key => vert_counts.ContainsKey(key)))
                key.PruneVertex(vert_counts, lines, threshold);
            if (lines.Count != orig_count)
                Logger.LogInfo(StringTable.Text677());
        }

        /// <summary>
        /// A vertex with no segments left is dropped. A vertex with one segment loses that segment,
        /// and the far endpoint's count drops and is checked in turn, so a dangling chain unwinds
        /// until it reaches a vertex with two or more segments. Example: chain A-B-C with C at
        /// degree 3 removes AB and BC and leaves C at 2.
        /// </summary>
        private static void PruneVertex(this Point2 key, Dictionary<Point2, int> source_dict, List<Segment> lines, double threshold)
        {
            int num_edges = source_dict[key];
            if (num_edges == 0)
            {
                source_dict.Remove(key);
                return;
            }
            if (num_edges == 1)
            {
                int ind = lines.FindIndex(x => x.Start == key || x.End == key);
                Segment line = lines[ind];
                lines.RemoveAt(ind);
                source_dict.Remove(key);
                if (line.Start == key)
                {
                    source_dict[line.End]--;
                    line.End.PruneVertex(source_dict, lines, threshold);
                }
                else
                {
                    source_dict[line.Start]--;
                    line.Start.PruneVertex(source_dict, lines, threshold);
                }
            }
        }

        /// <summary>
        /// Needs at least one segment. It takes the first segment's direction and the first segment
        /// that DirectionFilter accepts, and returns null when no second direction is found. It
        /// then builds a plane at the first segment's start with X along the first direction and Y
        /// as the cross of that direction with the plane normal, and turns it into a transform.
        /// </summary>
        private static Transform2 ComputeLoopFrame(this List<Segment> lines)
        {
            DirectionFilter filter = new DirectionFilter();
            filter.Direction = GeometryExtensions3.SegmentDirection(lines[0], 1e-6);
            Segment other = lines.FirstOrDefault(line => filter.Accepts(line));
            Vector second_direction = other == null ? null : GeometryExtensions3.SegmentDirection(other, 1e-6);
            if (second_direction == null)
                return null;
            Vector plane_normal = GeometryExtensions3.Cross(filter.Direction, second_direction);
            return CurveFactory.ToTransform(CurveFactory.CreatePlane(lines[0].Start, filter.Direction, GeometryExtensions3.Cross(filter.Direction, plane_normal)), new Frame());
        }
    }
}
