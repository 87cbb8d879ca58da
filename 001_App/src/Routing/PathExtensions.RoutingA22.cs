using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;

namespace Routing
{
    /// <summary>
    /// Column-layout members Route(bounds, …) (GeometryExtensions.9) calls and no file held, written
    /// from their calls (issue 5 job 3, round 22; guesses, see the README).
    /// </summary>
    public static partial class PathExtensions
    {
        /// <summary>The cells in the order their anchors lie along the column direction.</summary>
        public static List<Cell> SortByAngle(List<Cell> cells, Vector3 direction)
        {
            return cells.OrderBy(cell => GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, direction)).ToList();
        }

        /// <summary>
        /// The cells in the order their anchors lie along the column direction; anchors level within
        /// the tolerance come nearest the side first.
        /// </summary>
        public static List<Cell> SortByProjection(List<Cell> cells, Vector3 side, Vector3 direction, double tolerance)
        {
            return cells.OrderBy(cell => System.Math.Round(GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, direction) / tolerance))
                .ThenByDescending(cell => GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, side)).ToList();
        }

        /// <summary>
        /// The tags of a column, in order, each kept at least the buffer after the one before
        /// along the table's Footer: a tag whose outline starts sooner is moved on (its head,
        /// outline and box, as ShiftRoute moves them).
        /// </summary>
        public static void LayoutSequence(List<Cell2> nodes, Table table, double buffer, FlagOptions options)
        {
            for (int i = 1; i < nodes.Count; i++)
            {
                Polyline previous = nodes[i - 1].Style.Root;
                Polyline current = nodes[i].Style.Root;
                if (previous == null || current == null) continue;
                double end = previous.Corners.Max(corner => GeometryExtensions.DotWithDirection(Vector3D.Zero, corner, table.Footer));
                double start = current.Corners.Min(corner => GeometryExtensions.DotWithDirection(Vector3D.Zero, corner, table.Footer));
                double gap = end + buffer - start;
                if (gap > 1e-06) ShiftRoute(nodes[i], options.Render.AllowableAngleDeviation, GeometryExtensions2.Normalize(table.Footer) * gap, null, true);
            }
        }
    }
}
