// Members of GeometryExtensions.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Contracts3;
using App.Geometry;
using App.Tracks;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using SeriesAnalysis;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static Vector3 Slerp(this Vector3 from, Vector3 to)
        {
            Vector3 start = GeometryExtensions2.Normalize(from);
            Vector3 end = GeometryExtensions2.Normalize(to);
            // Dot products slightly outside -1..1 from rounding make Acos return NaN. Parallel or
            // opposite vectors give a zero cross product and no defined axis.
            float angle = (float)Math.Acos(GeometryExtensions3.Dot(start, end));
            float halfAngle = angle / 2f;
            Vector3 axis = GeometryExtensions3.Cross(start, end);
            // Turning by half the angle gives the unit direction midway between the two vectors.
            Matrix4x4 rotation = GeometryFactory.RotationAboutAxis(Vector3D.Zero, axis, halfAngle);
            return GeometryExtensions2.Normalize(GeometryExtensions2.Transform(start, rotation));
        }

        public static List<List<Cell>> PartitionIntoClusters(this List<Cell> cells, int clusterCount)
        {
            ClusterContext context = new ClusterContext();
            List<List<Cell>> empty = new List<List<Cell>>();
            if (cells == null || cells.Count == 0 || clusterCount <= 1)
            {
                return empty;
            }
            // With no more cells than clusters nothing is split and an empty list is returned,
            // just as for invalid input.
            if (cells.Count <= clusterCount)
            {
                return empty;
            }

            context.Options = SharedState.Instance.Root.RoutingOptions;
            context.BasisX = context.Options.ClusterBasisX;
            context.BasisY = context.Options.ClusterBasisY;
            context.Origin = context.Options.ClusterFrame.Origin;
            context.Coordinates = cells.Select(context.ToCoordinates).ToArray();
            context.MeanX = context.Coordinates.Average(DelegateCache.Instance2.FirstItem);
            context.MeanY = context.Coordinates.Average(DelegateCache.Instance2.SecondItem);
            double spreadX = Math.Sqrt(context.Coordinates.Select(context.ResidualX).Average());
            double spreadY = Math.Sqrt(context.Coordinates.Select(context.ResidualY).Average());
            // A spread near zero means all cells share that coordinate; 1 is used so the scaling
            // does not divide by zero.
            if (spreadX < 1e-06)
            {
                spreadX = 1d;
            }
            if (spreadY < 1e-06)
            {
                spreadY = 1d;
            }

            IClusterOptions options = new WriterState();
            // Each weighting stretches one axis before clustering, so the search also tries splits
            // that favour vertical or horizontal bands. Every weighting is scored with the same
            // raw-coordinate box score.
            double[][] weightings = new double[][]
            {
                new double[] { 1d, 1d },
                new double[] { 1.25, 1d },
                new double[] { 1d, 1.25 },
                new double[] { 1.5, 1d },
                new double[] { 1d, 1.5 }
            };
            List<int> bestAssignment = null;
            double bestScore = double.PositiveInfinity;
            // Seeds scale with size but stay between 3 and 6. Example: 120 cells give 120 / 15 =
            // 8, capped to 6; 30 cells give 2, raised to 3.
            int seedCount = Math.Min(6, Math.Max(3, cells.Count / 15));
            int count = cells.Count;
            // Spacing of rotation starts across the input. Example: 120 cells and 6 seeds give a
            // step of 20, so shifts are 0, 20, 40, 60, 80, 100.
            int seedStep = Math.Max(1, count / seedCount);

            foreach (double[] weighting in weightings)
            {
                double weightX = weighting[0];
                double weightY = weighting[1];
                List<TrackData> samples = new List<TrackData>(count);
                for (int i = 0; i < count; i++)
                {
                    // Coordinates are centred and divided by their spread so both axes count
                    // equally before the weighting is applied.
                    double x = (context.Coordinates[i][0] - context.MeanX) / spreadX * weightX;
                    double y = (context.Coordinates[i][1] - context.MeanY) / spreadY * weightY;
                    SeriesRecord record = new SeriesRecord
                    {
                        SeriesName = StringTable.SeriesLabel(),
                        Samples = new List<double> { x, y }
                    };
                    samples.Add(new TrackData { Entries2 = new List<SeriesRecord> { record } });
                }

                for (int seed = 0; seed < seedCount; seed++)
                {
                    // Each seed rotates the sample order so k-means starts from different points.
                    // The modulo keeps the shift inside the list when seedStep * seed reaches
                    // count.
                    int shift = seed * seedStep % count;
                    List<TrackData> rotated = new List<TrackData>(count);
                    int[] sourceIndices = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        int sourceIndex = (i + shift) % count;
                        rotated.Add(samples[sourceIndex]);
                        sourceIndices[i] = sourceIndex;
                    }

                    TripleHolder<List<TrackData>, List<TrackGroup>, int> result =
                        ConformerClusterer.ClusterKMeans(rotated, clusterCount, options, 0.0001, 200);
                    // A run that returns no labels or a different number of labels is skipped and
                    // cannot be mapped back onto the cells.
                    if (result.First == null || result.First.Count != count)
                    {
                        continue;
                    }

                    int[] assignment = new int[count];
                    for (int i = 0; i < count; i++)
                    {
                        // sourceIndices maps each rotated position back to its cell, so the
                        // assignment is stored in original cell order whatever the rotation.
                        assignment[sourceIndices[i]] = result.First[i].SelectedIndex;
                    }

                    double score = 0d;
                    for (int cluster = 0; cluster < clusterCount; cluster++)
                    {
                        List<int> members = new List<int>();
                        for (int i = 0; i < count; i++)
                        {
                            if (assignment[i] == cluster)
                            {
                                members.Add(i);
                            }
                        }
                        if (members.Count == 0)
                        {
                            continue;
                        }
                        double minX = members.Min(context.CoordinateXForMin);
                        double maxX = members.Max(context.CoordinateXForMax);
                        double minY = members.Min(context.CoordinateYForMin);
                        double maxY = members.Max(context.CoordinateYForMax);
                        // The floor of 1e-06 keeps a one-point or collinear group from dividing by
                        // zero in the aspect ratio.
                        double width = Math.Max(1e-06, maxX - minX);
                        double height = Math.Max(1e-06, maxY - minY);
                        double area = width * height;
                        double aspect = Math.Max(width / height, height / width);
                        // The sixth power makes elongated groups cost far more than large square
                        // ones. Example: a 2 by 8 box has area 16 and aspect 4, scoring 16 * 4096
                        // = 65536, while a 4 by 4 box scores 16.
                        score += area * Math.Pow(aspect, 6d);
                    }

                    if (score < bestScore)
                    {
                        bestScore = score;
                        bestAssignment = assignment.ToList();
                    }
                }
            }

            if (bestAssignment == null)
            {
                return empty;
            }

            List<List<Cell>> groups = new List<List<Cell>>();
            for (int cluster = 0; cluster < clusterCount; cluster++)
            {
                groups.Add(new List<Cell>());
            }
            for (int i = 0; i < cells.Count; i++)
            {
                int cluster = bestAssignment[i];
                // Labels outside 0..clusterCount-1 are ignored, so such a cell is left out of
                // every group.
                if (cluster >= 0 && cluster < clusterCount)
                {
                    groups[cluster].Add(cells[i]);
                }
            }
            // Clusters that received no cells are dropped, so fewer than clusterCount groups may
            // be returned.
            return groups.Where(DelegateCache.Instance2.HasItems).ToList();
        }

        public static List<Route> Subdivide(this Route route, double maxOffset)
        {
            List<Vector3D> corners = route.Head.Corners;
            // A smooth outline is already final and is returned unchanged.
            if (GeometryExtensions3.IsSmooth(corners, 1e-06))
            {
                return new List<Route> { route };
            }

            // Tail holds the ordered corners and serves as the boundary reference for
            // IsOnBoundary.
            route.Tail = new Polyline { Corners = App.Geometry.GeometryExtensions.OrderPoints(corners, 1e-06) };
            Anchor split = FindBestSplit(route);
            // When the best split is no deeper than maxOffset, the route is kept whole.
            if (split.Offset <= maxOffset)
            {
                return new List<Route> { route };
            }

            // Rotates the corners until the first lies on the boundary. If no corner lies on the
            // boundary, this loop never ends.
            if (!IsOnBoundary(corners[0], route))
            {
                do
                {
                    corners = ObjectExtensions.RotateList(corners, 1);
                }
                while (!IsOnBoundary(corners[0], route));
                route.Head = GeometryExtensions2.CloseLoop(
                    new Polyline { Corners = PathExtensions.SimplifyPolyline(corners, 1e-06) }, 1e-06);
            }

            List<Route> pieces = new List<Route>();
            List<Route> slices = SliceAlongCut(route, split);
            if (slices.Count > 1)
            {
                foreach (Route slice in SliceAlongCut(route, split))
                {
                    // Slices that come out smooth are not added to the result.
                    if (!GeometryExtensions3.IsSmooth(slice.Head.Corners, 0.001))
                    {
                        pieces.AddRange(Subdivide(slice, maxOffset));
                    }
                }
            }
            else
            {
                // When the cut yields a single slice, it is returned as is and recursion stops.
                pieces.Add(slices[0]);
            }
            return pieces;
        }

    }
}
