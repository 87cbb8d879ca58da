/*
 * Turns closed curves into Segment, PlanGroup and Network objects and attaches a PathCollection to
 * each Waypoint. Assemble checks each input curve, builds one segment per curve through
 * BuildElement, and then collects the edges that are unique across all segments as the group's
 * waypoints. BuildElement splits the curves into node parts and merges them into chains, and it
 * accepts only input that merges into exactly one closed chain. The CreateModel overloads all end
 * in the list-based overload, which fills in the Network. Invalid input is logged and gives null.
 */
using Charting.Filters;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Networks;
using Routing;
using RecordContracts;
using System.Collections.Generic;
using System.Linq;

namespace Construction.Builders
{
    public static class StructureBuilder
    {
        #region Location Variations
        /// <summary>
        /// The label for a curve is matched to it by index, and only when the label count equals
        /// the curve count. Each node's path set is first chosen from the three per-alignment
        /// collections. Nodes lying on shared edges are then moved to the shared collections.
        /// </summary>
        public static PlanGroup Assemble(
            IEnumerable<Curve3> curves,
            IEnumerable<Label2> labels = null,
            PathCollection firstPaths = null,
            PathCollection secondPaths = null,
            PathCollection thirdPaths = null,
            PathCollection sharedFirstPaths = null,
            PathCollection sharedSecondPaths = null,
            PathCollection sharedThirdPaths = null,
            string name = "")
        {
            if (curves == null)
            {
                Logger.LogError(StringTable.agj());
                return null;
            }
            // A null label list becomes an empty list. With three curves and no labels, the counts
            // 3 and 0 differ, so a warning is logged and every segment gets a null label. With no
            // curves, the counts are 0 and 0, and complete stays true.
            if (labels == null) labels = new List<Label2>();

            bool complete = true;
            if (curves.Count() != labels.Count())
            {
                Logger.LogWarning(StringTable.agK());
                complete = false;
            }

            // Each shared collection that is not supplied falls back to its per-segment
            // collection. Without it, a node on a shared edge would get a null path collection.
            sharedFirstPaths = sharedFirstPaths ?? firstPaths;
            sharedSecondPaths = sharedSecondPaths ?? secondPaths;
            sharedThirdPaths = sharedThirdPaths ?? thirdPaths;


            List<Segment> segments = new List<Segment>();
            // The index k counts input positions, not built segments. Null curves are skipped
            // without a log entry. Open curves are logged and skipped. So the third input curve is
            // always named name + Text495 + "2", even if earlier curves were dropped.
            for (int k = 0; k < curves.Count(); k++)
            {
                Curve3 e0 = curves.ElementAt(k);
                if (e0 == null) continue;
                if (!GeometryExtensions3.IsClosedCurve(e0, 1e-06))
                {
                    Logger.LogError(StringTable.agk() + k.ToString() + StringTable.agL());
                }
                else
                {
                    Label2 Lol = complete ? labels.ElementAt(k) : null;
                    Segment duiOut = BuildElement(new List<Curve3> { e0 }, firstPaths, secondPaths, thirdPaths, Lol, name + StringTable.Text495() + k.ToString());

                    segments.Add(duiOut);
                }
            }

            // This is computed once over all built segments, before any path reassignment. Each
            // node is then tested against this list.
            List<Coordinate> GuiED = SpatialExtensions.SelectUniqueEdges(segments);

            foreach (Segment fu in segments)
            {
                foreach (Waypoint dm in fu.Nodes)
                {
                    // Only nodes for which FilterSameRingMembers finds matches in the unique-edge
                    // list are reassigned. Every other node keeps the path set that BuildElement
                    // chose.
                    if (RingEstimates.FilterSameRingMembers(dm, GuiED).Count > 0)
                    {
                        string n = SpatialExtensions.ClassifyAlignment(dm, fu, 0.7854);
                        // The alignment string is compared with three StringTable values, using
                        // the same 0.7854 argument as BuildElement. If the result matches none of
                        // them, the node's current path is kept.
                        if (n == StringTable.agl())
                        {
                            dm.Path = sharedFirstPaths;
                        }
                        else if (n == StringTable.agM())
                        {
                            dm.Path = sharedSecondPaths;
                        }
                        else if (n == StringTable.agm())
                        {
                            dm.Path = sharedThirdPaths;
                        }
                    }
                }
            }

            // GuiED holds Coordinate items, and OfType keeps only the ones that are also Curve3.
            // Each kept item becomes a new Waypoint with no path assigned.
            List<Waypoint> dkkout = GuiED.OfType<Curve3>().Select(x => new Waypoint { Position = x }).ToList();

            return new PlanGroup
            {
                Waypoints = dkkout,
                Segments = segments,
                Name = name
            };

        }

        /// <summary>
        /// Every segment gets the same label and the same path collection. This overload has no
        /// shared-edge pass, so no node's path is changed after BuildElement.
        /// </summary>
        public static PlanGroup Assemble(
            IEnumerable<Curve3> curves,
            Label2 label = null,
            PathCollection paths = null,
            string name = "")
        {
            if (curves == null)
            {
                Logger.LogError(StringTable.agj());
                return null;
            }

            List<Segment> segments = new List<Segment>();
            for (int k = 0; k < curves.Count(); k++)
            {
                Curve3 e0 = curves.ElementAt(k);
                if (!GeometryExtensions3.IsClosedCurve(e0, 1e-06))
                {
                    Logger.LogError(StringTable.agk() + k.ToString() + StringTable.agL());
                }
                else
                {
                    Segment duiOut = BuildElement(new List<Curve3> { e0 }, label, paths, name + StringTable.Text495() + k.ToString());
                    segments.Add(duiOut);
                }
            }

            // The waypoints are the unique edges across all segments, filtered to Curve3 as in the
            // overload above. They carry no path.
            List<Waypoint> dkkout = SpatialExtensions.SelectUniqueEdges(segments).OfType<Curve3>().Select(x => new Waypoint { Position = x }).ToList();

            return new PlanGroup
            {
                Waypoints = dkkout,
                Segments = segments,
                Name = name
            };

        }

        #endregion Location Variations

        #region Curve2Tag Variations

        /// <summary>
        /// Several curves are accepted as long as, within a tolerance of 1e-06, they merge into a
        /// single closed chain. For example, two open arcs meeting end to end form one closed
        /// chain, and the resulting segment's nodes come from the parts of both arcs.
        /// </summary>
        public static Segment BuildElement(IEnumerable<Curve3> curves, Label2 label = null, PathCollection paths = null, string name = "")
        {
            if (curves == null)
            {
                Logger.LogError(StringTable.agN());
                return null;
            }

            List<Curve3> parts = new List<Curve3>();
            // The nodes are built from these split parts, not from the merged chain. The chain is
            // used only to validate the shape.
            foreach (Curve3 curve in curves) parts.AddRange(GeometryExtensions3.x72be3864f8054297(curve));

            List<Path2> chains = GeometryExtensions2.MergeChains(curves.ToList(), 1e-06);

            if (chains.Count == 0)
            {
                Logger.LogError(StringTable.agn());
                return null;
            }

            // Curves that leave gaps and merge into more than one chain are rejected as a whole.
            // No partial segment is returned.
            if (chains.Count > 1)
            {
                Logger.LogError(StringTable.agO());
                return null;
            }

            if (GeometryExtensions3.IsClosedCurve(chains[0], 1e-06))
            {
                // Every node shares the one paths reference that was passed in.
                return new Segment
                {
                    Nodes = parts.Select(x => new Waypoint { Position = x, Path = paths }).ToList(),
                    Extent = label,
                    Name = name
                };
            }

            Logger.LogError(StringTable.ago());
            return null;

        }

        /// <summary>
        /// The checks are the same as in the single-path overload, with a different log message
        /// when no chain is formed. Here each node's path collection is chosen by how the node
        /// aligns within the new segment.
        /// </summary>
        public static Segment BuildElement(IEnumerable<Curve3> curves, PathCollection firstPaths = null, PathCollection secondPaths = null, PathCollection thirdPaths = null, Label2 label = null, string name = "")
        {
            if (curves == null)
            {
                Logger.LogError(StringTable.agN());
                return null;
            }

            List<Curve3> parts = curves.SelectMany(x => GeometryExtensions3.x72be3864f8054297(x)).ToList();

            List<Path2> chains = GeometryExtensions2.MergeChains(curves.ToList(), 1e-06);

            if (chains.Count == 0)
            {
                Logger.LogError(StringTable.agP());
                return null;
            }

            if (chains.Count > 1)
            {
                Logger.LogError(StringTable.agO());
                return null;
            }

            if (GeometryExtensions3.IsClosedCurve(chains[0], 1e-06))
            {
                Segment segment = new Segment
                {
                    Nodes = parts.Select(x => new Waypoint { Position = x }).ToList(),
                    Extent = label,
                    Name = name
                };

                // The classification needs the finished segment, so nodes are created without a
                // path first and assigned one afterwards. A node whose alignment matches none of
                // the three values keeps no path.
                foreach (Waypoint a1 in segment.Nodes)
                {
                    string alignment = SpatialExtensions.ClassifyAlignment(a1, segment, 0.7854);
                    if (alignment == StringTable.agl())
                    {
                        a1.Path = firstPaths;
                    }
                    else if (alignment == StringTable.agM())
                    {
                        a1.Path = secondPaths;
                    }
                    else if (alignment == StringTable.agm())
                    {
                        a1.Path = thirdPaths;
                    }
                }
                return segment;
            }

            Logger.LogError(StringTable.ago());
            return null;

        }
        #endregion

        /// <summary>
        /// Links is replaced with an empty list when null, so callers can enumerate it without a
        /// null check. The junctions are stored exactly as given.
        /// </summary>
        public static Network CreateModel(List<Waypoint> junctions, List<Segment> links = null, Label2 extent = null, BuildMode topology = BuildMode.ZS, string name = "")
            => new Network
            {
                Junctions = junctions,
                Links = links ?? new List<Segment>(),
                Extent = extent,
                Topology = topology,
                Name = name
            };

        /// <summary>
        /// The outline must be present and closed. Its split parts become the junctions, each
        /// carrying paths. Each inner curve becomes a separate link segment.
        /// </summary>
        public static Network CreateModel(
            Curve3 outline,
            List<Curve3> innerCurves = null,
            Label2 extent = null,
            PathCollection paths = null,
            BuildMode topology = BuildMode.ZS,
            Label2 innerLabel = null,
            PathCollection innerPaths = null,
            string name = "")
        {
            if (outline == null)
            {
                Logger.LogError(StringTable.agp());
                return null;
            }
            if (!GeometryExtensions3.IsClosedCurve(outline, 1e-06))
            {
                Logger.LogError(StringTable.agQ());
                return null;
            }

            // Inner curves that BuildElement rejects come back as null and are dropped here. So
            // the network is still built, with fewer links, and the only trace is BuildElement's
            // log entry.
            List<Segment> lol = innerCurves != null ? innerCurves.Select(x => BuildElement(new List<Curve3> { x }, innerLabel, innerPaths, StringTable.GetString1())).Where(x => x != null).ToList() : new List<Segment>();
            
            return CreateModel(
                    GeometryExtensions3.x72be3864f8054297(outline).Select(x => new Waypoint { Position = x, Path = paths }).ToList(),
                    lol,
                    extent,
                    topology,
                    name);
        }

        /// <summary>
        /// The group's DmS member is passed as the outline and its Dms members as the inner curves.
        /// entries is passed in the extent argument position.
        /// </summary>
        public static Network CreateModel(Group group, EntryList entries = null, PathCollection paths = null, BuildMode topology = BuildMode.ZS, Label2 innerLabel = null, PathCollection innerPaths = null, string name = "")
        {
            if (group == null)
            {
                Logger.LogError(StringTable.agq());
                return null;
            }

            return
                CreateModel(
                    group.DmS,
                    group.Dms.ToList(),
                    entries,
                    paths,
                    topology,
                    innerLabel,
                    innerPaths,
                    name);

        }
    }
}
