/*
 * Generates candidate sections (Cell2) for cells and gathers them into route lists sorted by
 * Energy. GenerateSegments is the core: it may add one section at the cell's anchor, then offsets
 * the cell's boundary ring into layers and builds routes per layer, picking a strategy from the
 * render width and the block's readings, while opposite and fallback sections go into a second
 * list. BuildFromTopology and BuildFromBoundaries call it once per cell, and IsSectionAccepted is
 * the shared filter for candidates. Every generator reads the global root document, config and
 * node groups through SharedState.Instance, so that state must be set up before any call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;
using Curve2 = Geometry.Curve2;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// 每一組以第一個項目的子節點擁有者作為整組共用成員
        /// </summary>
        public static void AssignSharedMembers(this List<List<Cell2>> groups)
        {
            // A null outer list is ignored, and empty or null groups are skipped so that First()
            // below cannot throw.
            if (groups == null) return;
            foreach (List<Cell2> group in groups)
            {
                if (group == null || !group.Any()) continue;

                // Only the first section's children are read; every section in the group then gets
                // this one list as its Contents.
                List<ISharedSettings> members = group.First().Children.Select<ElementNode, ISharedSettings>(child => child.Owner).ToList();

                foreach (Cell2 section in group) section.Contents = members;
            }
        }

        public static Cell2 CreateSection(this Cell cell, FlagOptions options, Vector3D point, double heat, double energy, Vector3 extent = null, SharedKindO kind = SharedKindO.Kind0)
        {
            // A null trace means no section can be built; callers must handle the null return,
            // which IsSectionAccepted does with its first test.
            List<Vector3D> trace = TraceNodes(cell, point, kind, extent);
            if (trace == null) return null;

            // Enabled is the inverse of the render's IsSelected flag.
            Cell2 section = new Cell2() { Owner = cell, Profile = kind, Energy = energy, Heat = heat, Style = ToCell(point, trace), Enabled = !options.Render.IsSelected };
            return section;
        }

        public static List<Cell2> GenerateFallbackSections(this Cell cell, FlagOptions options, int maxCount)
        {
            Block2 block = cell.Block;
            RangeSettings range = FindByKind(block, SharedKindP.Kind2);

            // Without a Kind2 range no fallback can be sized, so an empty list is returned rather
            // than null.
            if (range == null) return new List<Cell2>();

            Table table = SharedState.Instance.Root.Root;
            Viewport2 config = SharedState.Instance.Config;
            List<ShapeGroup> nodes = SharedState.Instance.Nodes;

            double length = range.MinValue;
            double breadth = range.MaxValue;
            double spacing = ResolveSpacing(options.Render, range);

            List<double> offsets = new List<double>();
            // The larger half-dimension always goes first. Example: length 4, breadth 2, spacing 1
            // gives offsets [3, 2]; after the doubling below, [3, 2, 3, 2].
            if (length > breadth)
            {
                offsets.Add(length / 2d + spacing);
                offsets.Add(breadth / 2d + spacing);
            }
            else
            {
                offsets.Add(breadth / 2d + spacing);
                offsets.Add(length / 2d + spacing);
            }

            // 迴圈 兩次
            offsets.AddRange(offsets);

            // The sampling loop further down pairs rings[i] with offsets[i] by index.
            List<LineSegment> rings = PathExtensions.OffsetPoints(cell.Tags6, offsets);

            List<Cell2> sections = new List<Cell2>();
            // The cell's extent is passed on only when the range's context is valid; otherwise
            // sections are traced without it.
            Vector3 extent = range.Context.IsValid ? cell.Extent : null;

            // Ray mode casts a 10000-unit segment from the anchor against the range's target
            // direction and keeps at most one section: the loop stops at the first ring hit,
            // whether or not that section is accepted.
            if (options.Render.UseRay && !table.IsVisible)
            {
                Vector3 direction = range.Target;
                LineSegment ray = new LineSegment { First = cell.Anchor, Second = cell.Anchor - direction * 10000d };

                foreach (LineSegment ring in rings)
                {
                    Vector3D hit = GeometryExtensions3.IntersectionPoint(ring, ray, false, 1e-06, 1e-06);
                    if (hit != null)
                    {
                        Cell2 section = CreateSection(cell, options, hit, 0d, 0d, extent, SharedKindO.Kind5);
                        if (IsSectionAccepted(section, nodes)) sections.Add(section);
                        break;
                    }
                }
            }
            else
            {
                // Heat is the distance from the anchor divided by this length. Example: a point 5
                // units away with an extent length of 10 gets heat 0.5.
                double extentLength = GetExtentLength(cell.Label);
                Vector3D[] midpoints = rings.Select(ring => ring.Midpoint).ToArray();

                foreach (Vector3D midpoint in midpoints)
                {
                    // The cap is tested before each midpoint; because the test is strictly
                    // greater, the list can hold maxCount + 1 before it stops.
                    if (sections.Count > maxCount)
                    {
                        break;
                    }

                    double heat = GeometryExtensions3.Distance(midpoint, cell.Anchor) / extentLength;
                    // Midpoint sections get energy 0 and sampled ones energy 1, so after the
                    // Energy sort in the route builders the midpoints come first.
                    Cell2 section = CreateSection(cell, options, midpoint, heat, 0d, extent, SharedKindO.Kind5);
                    if (IsSectionAccepted(section, nodes)) sections.Add(section);
                }

                for (int i = 0; i < rings.Count; i++)
                {
                    // The cap is only checked per ring, so once a ring starts, all of its samples
                    // are tried.
                    if (sections.Count > maxCount)
                    {
                        break;
                    }

                    LineSegment ring = rings[i];
                    // The sampling step scales with the ring's offset. Example: offset 3 and
                    // StepDivisor 6 give a sample every 0.5 units.
                    double step = offsets[i] / config.Source.Limits.StepDivisor;

                    List<Vector3D> samples = GeometryExtensions3.SampleAtStep(ring, step);

                    foreach (Vector3D sample in samples)
                    {
                        double heat = GeometryExtensions3.Distance(sample, cell.Anchor) / extentLength;
                        Cell2 section = CreateSection(cell, options, sample, heat, 1d, extent, SharedKindO.Kind5);
                        if (IsSectionAccepted(section, nodes)) sections.Add(section);
                    }
                }
            }

            return sections;
        }

        /// <summary>
        /// 檢查項目不為空、完整覆蓋、且未與其他項目重疊
        /// </summary>
        public static bool IsSectionAccepted(this Cell2 section, List<ShapeGroup> nodes)
        {
            // Short-circuit order matters: the null test comes first so the coverage, face and
            // crossing checks always get a real section.
            return section != null && IsFullyCovered(section) && !HasMatchingFace((ElementNode)section) && !Crosses(section, nodes, false);
        }

        public static List<Cell2> GenerateOppositeSections(this Cell cell, FlagOptions options, SharedKindO kind, int maxCount)
        {
            List<Cell2> sections = new List<Cell2>();

            // If the grid for the requested kind is null, the Kind2 grid is tried; if that is also
            // null, no sections are produced.
            List<List<double>> layers = BuildLayerGrid(cell, options, ToCategory(kind));

            if (layers == null)
                layers = BuildLayerGrid(cell, options, ToCategory(SharedKindO.Kind2));

            if (layers == null)
                return sections;

            Table table = SharedState.Instance.Root.Root;
            Viewport2 config = SharedState.Instance.Config;

            // layers is indexed by i up to LayerCount, so the grid is expected to hold that many
            // layers.
            for (int i = 0; i < config.Source.Limits.LayerCount; i++)
            {
                if (sections.Count > maxCount) break;

                List<Vector3D> points = cell.Tags6.Select(segment => segment.First).ToList();
                Polyline ring = GeometryExtensions2.CloseLoop(new Polyline { Corners = points }, 1e-06);

                // Each layer offsets the closed boundary ring by that layer's values, with the
                // table border negated, then splits the result into segments.
                List<LineSegment> segments = GeometryExtensions3.ToPeriods(PathExtensions.OffsetRing(ring, layers[i], -table.Border, 1e-06));

                List<Cell2> found = BuildRoutesWithFallback(cell, i, segments, options, kind);
                sections.AddRange(found);
            }

            return sections;
        }

        /// <summary>
        /// 角度為 90 度時不成立，否則檢查節點是否自相交
        /// </summary>
        public static bool IsValidAngle(this List<ElementNode> nodes, double angle)
        {
            // Only an exact 90 is rejected; any other angle gives the result of HasConflicts.
            if (angle == 90d) return false;
            return HasConflicts(nodes);
        }

        public static PairHolder<List<Cell2>, List<Cell2>> GenerateSegments(this Cell cell, FlagOptions options, SharedKindO kind)
        {
            Vector3D start = cell.Anchor;
            List<Cell2> extra = new List<Cell2>();
            List<Cell2> sections = new List<Cell2>();
            // The result holds references to both lists, so the lists filled below end up in it,
            // and every early return yields two empty lists.
            PairHolder<List<Cell2>, List<Cell2>> result = new PairHolder<List<Cell2>, List<Cell2>> { First = sections, Second = extra };

            // An anchor that is already reachable needs no sections.
            if (IsReachable(start, cell, 1e-06)) return result;

            Document2 root = SharedState.Instance.Root;
            Viewport2 config = SharedState.Instance.Config;
            List<ShapeGroup> nodes = SharedState.Instance.Nodes;

            int maxCount = config.Source.Limits.MaxCount;

            List<Vector3D> candidates = new List<Vector3D> { start };

            // If any sheet meets the angle test for the anchor, generation stops with empty lists.
            if (root.Sheets.Any(group => group.MeetAAngles(candidates))) return result;

            // A Kind1 reading allows one extra section at the anchor itself, with the extent
            // projected onto the plane of the root's Left vector.
            Reading reading = Lookup(options.Render, SharedKindP.Kind1);
            if (reading != null)
            {
                Vector3 extent = reading.IsValid ? cell.Extent : null;
                if (extent != null) extent = GeometryExtensions2.ProjectVectorOntoPlane(extent, root.Root.Left);

                Cell2 section = CreateSection(cell, options, cell.Anchor, 0d, 0d, extent, SharedKindO.Kind1);
                if (section != null && IsFullyCovered(section))
                {
                    bool blocked = false;
                    // The brush crossing test runs only when some segment is invalid and the
                    // config is active; otherwise the section is never blocked.
                    if (!AllSegmentsValid(options)) blocked = config.IsActive ? Crosses(section, cell.Brush, 1e-06) : false;
                    if (!blocked)
                    {
                        if (!HasMatchingFace((ElementNode)section) && !Crosses(section, nodes, false)) sections.Add(section);
                    }
                }
            }

            List<Vector3D> points = cell.Tags6.Select(segment => segment.First).ToList();
            // If simplifying the boundary drops any point, layer generation is skipped, and only
            // the anchor section, if any, is returned.
            if (!(PathExtensions.SimplifyPolyline(points, 1e-06).Count == points.Count)) return result;

            List<List<double>> layers = BuildLayerGrid(cell, options, SharedKindP.Kind0);
            if (layers == null) return result;

            Table table = SharedState.Instance.Root.Root;
            Polyline ring = GeometryExtensions2.CloseLoop(new Polyline { Corners = points }, 1e-06);
            Reading[] readings = cell.Block.Items.Select(range => range.Context).ToArray();

            double width = options.Render.Width;

            for (int i = 0; i < config.Source.Limits.LayerCount; i++)
            {
                if (sections.Count > maxCount)
                {
                    break;
                }

                List<LineSegment> segments = GeometryExtensions3.ToPeriods(PathExtensions.OffsetRing(ring, layers[i], -table.Border, 1e-06));

                if (cell.Padding != null) segments = segments.Where(segment => !cell.Padding.Intersection(segment, 1e-6, 1e-6)).ToList();

                // Branches are tried in order: width 0 or all readings non-negative, then width -1
                // or all non-positive, then all equal to 90. An empty reading set makes All true,
                // so it always takes the first branch.
                if (width == 0d || readings.All(item => item.Value >= 0))
                {
                    sections.AddRange(BuildRoutesWithFallback(cell, i, segments, options, kind));
                }
                else if (width == -1d || readings.All(item => item.Value <= 0))
                {
                    sections.AddRange(GenerateFallbackSections(cell, options, maxCount));
                }
                else if (readings.All(item => item.Value == 90))
                {
                    sections.AddRange(BuildRoutes(cell, i, segments, options, SharedKindO.Kind9));
                }
                else
                    sections.AddRange(BuildRoutes(cell, i, segments, options, kind));
            }

            // Opposite and fallback sections each get half the cap. Example: MaxCount 20 allows
            // each about 10.
            if (width != 0d && options.Render.IsLocked) extra.AddRange(GenerateOppositeSections(cell, options, kind, maxCount / 2));
            if (width != -1d && options.Render.IsVisible) extra.AddRange(GenerateFallbackSections(cell, options, maxCount / 2));

            // With width -1 the extra sections are also merged into the main list, while still
            // remaining in the second list.
            if (options.Render.Width == -1d) sections.AddRange(extra);

            return result;
        }



    
        /// <summary>
        /// Each grid row produces one route list that merges the sections of all its cells, while
        /// each cell of a cell list gets its own route. The dictionary maps a cell to its extra
        /// sections; a cell seen again overwrites its earlier entry.
        /// </summary>
        public static PairHolder<List<List<Cell2>>, Dictionary<ISharedSettings, List<Cell2>>> BuildFromTopology(this Document2 document)
        {
            List<List<Cell2>> routes = new List<List<Cell2>>();
            Dictionary<ISharedSettings, List<Cell2>> shared = new Dictionary<ISharedSettings, List<Cell2>>();

            foreach (CellGrid grid in document.Grids)
            {
                foreach (List<Cell> row in grid.Rows)
                {
                    List<Cell2> sections = new List<Cell2>();

                    foreach (Cell cell in row)
                    {
                        // Grid cells are generated with Kind9, while cell-list cells use Kind0.
                        PairHolder<List<Cell2>, List<Cell2>> pair = GenerateSegments(cell, grid.Target, SharedKindO.Kind9);

                        sections.AddRange(pair.First);

                        if (pair.Second.Any()) shared[cell] = pair.Second;
                    }

                    if (!sections.Any()) continue;

                    List<ISharedSettings> members = row.Cast<ISharedSettings>().ToList();
                    // Every section in the row shares the row's cells as its Contents.
                    sections.ForEach(section => section.Contents = members);

                    // OrderBy is stable, so sections with equal energy keep their generation
                    // order.
                    routes.Add(sections.OrderBy(section => section.Energy).ToList());
                }
            }
            foreach (CellList list in document.CellLists)
            {
                foreach (Cell cell in list.Cells)
                {
                    PairHolder<List<Cell2>, List<Cell2>> pair = GenerateSegments(cell, list.Target, SharedKindO.Kind0);

                    List<Cell2> sections = pair.First;

                    if (pair.Second.Any()) shared[cell] = pair.Second;

                    if (sections.Any()) routes.Add(sections.OrderBy(section => section.Energy).ToList());
                }
            }

            return new PairHolder<List<List<Cell2>>, Dictionary<ISharedSettings, List<Cell2>>> { First = routes, Second = shared };
        }

        /// <summary>
        /// Works like the cell-list part of BuildFromTopology, but the extra sections are dropped.
        /// </summary>
        public static List<List<Cell2>> BuildFromBoundaries(this List<CellList> lists)
        {
            List<List<Cell2>> routes = new List<List<Cell2>>();

            foreach (CellList list in lists)
            {
                foreach (Cell cell in list.Cells)
                {
                    PairHolder<List<Cell2>, List<Cell2>> pair = GenerateSegments(cell, list.Target, SharedKindO.Kind0);
                    List<Cell2> sections = pair.First;
                    if (sections.Any())
                    {
                        routes.Add(sections.OrderBy(section => section.Energy).ToList());
                    }
                }
            }
            return routes;
        }

        /// <summary>
        /// 依角度限制計算末端兩節點可延伸的長度，並將偏移量套用至所有子節點
        /// </summary>
        public static void ApplyLateralLimit(this List<Cell2> sections, FlagOptions options)
        {
            double spread = options.Render.Spread;

            Vector3 header = SharedState.Instance.Root.Root.Header;

            Vector3 footer = SharedState.Instance.Root.Root.Footer;

            foreach (ElementNode section in sections)
            {
                List<ElementNode> children = section.Children;

                // Children must number at least two so the last two can be compared.
                if (children.Count == 1) continue;                           // 單一節點不處理

                ElementNode last = children[children.Count - 1];
                ElementNode previous = children[children.Count - 2];

                double length = GeometryExtensions3.Distance(last.Style.Start, previous.Style.Start);   // 向量長度
                // Since tan(atan(x)) is x, maxLength below equals spread × available / length.
                // Example: spread 2, length 4, available 10 gives 5; with reached 3 the extension
                // is 2.
                double angle = Math.Atan(spread / length);
                Vector3D wallPoint = last.Style.Edge.First;

                double reached = GeometryExtensions3.DistanceAlong(last.Style.Start, wallPoint, header);
                double available = GeometryExtensions3.DistanceAlong(last.Style.Start, wallPoint, footer);

                double maxLength = Math.Tan(angle) * available;               // 最大長度
                if (reached >= maxLength) continue;
                double extension = maxLength - reached;

                // The shift follows the last child's line direction, but every child is moved by
                // it, so the whole chain moves together.
                Vector3 offset = GetLineDirection((Curve2)last.Style.Root) * extension;

                children.ForEach(child => child.Style.XYZsSetLine(offset, options));
            }
        }
    }
}
