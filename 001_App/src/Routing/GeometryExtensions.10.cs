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
            if (groups == null) return;
            foreach (List<Cell2> group in groups)
            {
                if (group == null || !group.Any()) continue;

                // Every section in the group receives the same list instance built from the first
                // item's children, so a change through one section's Contents shows in all of
                // them.
                List<ISharedSettings> members = group.First().Children.Select<ElementNode, ISharedSettings>(child => child.Owner).ToList();

                foreach (Cell2 section in group) section.Contents = members;
            }
        }

        public static Cell2 CreateSection(this Cell cell, FlagOptions options, Vector3D point, double heat, double energy, Vector3 extent = null, SharedKindO kind = SharedKindO.Kind0)
        {
            List<Vector3D> trace = TraceNodes(cell, point, kind, extent);
            if (trace == null) return null;

            // A section is created disabled when the render options mark it selected.
            Cell2 section = new Cell2() { Owner = cell, Profile = kind, Energy = energy, Heat = heat, Style = ToCell(point, trace), Enabled = !options.Render.IsSelected };
            return section;
        }

        public static List<Cell2> GenerateFallbackSections(this Cell cell, FlagOptions options, int maxCount)
        {
            Block2 block = cell.Block;
            RangeSettings range = FindRange(block, SharedKindP.Kind2);

            if (range == null) return new List<Cell2>();

            Table table = SharedState.Instance.Root.Root;
            Viewport2 config = SharedState.Instance.Config;
            List<ShapeGroup> nodes = SharedState.Instance.Nodes;

            double length = range.MinValue;
            double breadth = range.MaxValue;
            double spacing = ResolveSpacing(options.Render, range);

            List<double> offsets = new List<double>();
            // The larger half-size comes first so that the outer ring is tried before the inner
            // one; e.g. range 4 by 2 with spacing 1 gives offsets 3 and 2.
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

            List<LineSegment> rings = PathExtensions.OffsetPoints(cell.Tags6, offsets);

            List<Cell2> sections = new List<Cell2>();
            Vector3 extent = range.Context.IsValid ? cell.Extent : null;

            if (options.Render.UseRay && !table.IsVisible)
            {
                Vector3 direction = range.Target;
                // The ray runs 10000 units opposite to the range direction from the anchor; the
                // first ring it meets gives the single candidate, and the loop stops even if that
                // candidate is rejected.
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
                double extentLength = GetExtentLength(cell.Label);
                Vector3D[] midpoints = rings.Select(ring => ring.Midpoint).ToArray();

                foreach (Vector3D midpoint in midpoints)
                {
                    if (sections.Count > maxCount)
                    {
                        break;
                    }

                    // Heat is the distance from the anchor relative to the label extent, so
                    // farther candidates score higher; midpoints carry energy 0 and sampled points
                    // energy 1, which places midpoints first after ordering by Energy.
                    double heat = GeometryExtensions3.Distance(midpoint, cell.Anchor) / extentLength;
                    Cell2 section = CreateSection(cell, options, midpoint, heat, 0d, extent, SharedKindO.Kind5);
                    if (IsSectionAccepted(section, nodes)) sections.Add(section);
                }

                for (int i = 0; i < rings.Count; i++)
                {
                    if (sections.Count > maxCount)
                    {
                        break;
                    }

                    LineSegment ring = rings[i];
                    // The sampling step scales with the ring offset, so outer rings get sparser
                    // samples; e.g. offset 6 with StepDivisor 3 gives a step of 2.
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
            return section != null && IsFullyCovered(section) && !HasMatchingFace((ElementNode)section) && !IsObstructed(section, nodes, false);
        }

        public static List<Cell2> GenerateOppositeSections(this Cell cell, FlagOptions options, SharedKindO kind, int maxCount)
        {
            List<Cell2> sections = new List<Cell2>();

            List<List<double>> layers = BuildLayerGrid(cell, options, ToCategory(kind));

            // Falls back to the layer grid for Kind2 when the requested kind produces none.
            if (layers == null)
                layers = BuildLayerGrid(cell, options, ToCategory(SharedKindO.Kind2));

            if (layers == null)
                return sections;

            Table table = SharedState.Instance.Root.Root;
            Viewport2 config = SharedState.Instance.Config;

            for (int i = 0; i < config.Source.Limits.LayerCount; i++)
            {
                if (sections.Count > maxCount) break;

                List<Vector3D> points = cell.Tags6.Select(segment => segment.First).ToList();
                Polyline ring = GeometryExtensions2.CloseLoop(new Polyline { Corners = points }, 1e-06);

                List<LineSegment> segments = GeometryExtensions3.FlattenInstruments(PathExtensions.OffsetRing(ring, layers[i], -table.Border, 1e-06));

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
            // Exactly 90 degrees is rejected up front; the comparison is exact, so a value close
            // to 90 still goes on to the self-intersection test.
            if (angle == 90d) return false;
            return IsSelfIntersecting(nodes);
        }
    }
}
