using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Geometry.Extensions;
using Model;
using ShapeModels;
using TaggingReports;

namespace Pipeline
{
    /// <summary>A progress step of the tag placement: how many records are done.</summary>
    public class PlacementProgress : PlacementEventArgs { }

    /// <summary>The results of a tag placement: placed and not placed nodes of points, curves and regions.</summary>
    public class PlacementResults : PlacementEventArgs
    {
        public List<Model.Node> PlacedPoints { get; } = new List<Model.Node>();
        public List<Model.Node> FailedPoints { get; } = new List<Model.Node>();
        public List<Model.Node> PlacedCurves { get; } = new List<Model.Node>();
        public List<Model.Node> FailedCurves { get; } = new List<Model.Node>();
        public List<Model.Node> PlacedRegions { get; } = new List<Model.Node>();
        public List<Model.Node> FailedRegions { get; } = new List<Model.Node>();
    }

    /// <summary>The tag placement: a head position for each enabled tag record of a layer, clear of the
    /// elements, the existing tags and the heads placed before it.</summary>
    public static class HeadPlacement
    {
        /// <summary>Head positions are tried around the element at these multiples of the clearance.</summary>
        private static readonly int[] Rings = { 1, 2, 3, 4 };

        private static readonly (double X, double Y)[] Directions =
            { (0, 1), (1, 0), (0, -1), (-1, 0), (1, 1), (-1, 1), (1, -1), (-1, -1) };

        public static Task<Root> PlaceAsync(Layer layer, double clearance) => Task.Run(() => Place(layer, clearance));

        private static Root Place(Layer layer, double clearance)
        {
            var records = new List<Entity>();
            records.AddRange(layer.Frames.SelectMany(f => f.Items));
            records.AddRange(layer.Tracks.SelectMany(t => t.Cells.SelectMany(c => c)));
            records.AddRange(layer.Clips.SelectMany(t => t.Cells.SelectMany(c => c)));
            records.AddRange(layer.Rows.SelectMany(r => r.Samples));
            records.AddRange(layer.Banks.SelectMany(b => b.Rows.SelectMany(r => r)));
            records.AddRange(layer.Batches.SelectMany(b => b.Segments));

            var items = layer.Lights.Cast<GraphItem>().Concat(layer.Cameras).Concat(layer.Sprites).Where(i => i.Parent != null).ToList();
            var existing = layer.Meshes.Where(m => m.Primary != null).Select(m => m.Primary).ToList();
            var heads = new List<(Anchor Box, Entity Record)>();
            var root = new Root();
            var results = new PlacementResults();

            for (int i = 0; i < records.Count; i++)
            {
                Entity record = records[i];
                PlacementEvents.Raise(new PlacementProgress { Progress = i + 1 });
                if (!record.IsEnabled || record.Parent?.Parent == null) continue;

                var node = new Model.Node { Owner = record };
                Caption center = DataLoader.GetCenter(record.Parent.Parent);
                Anchor head = FindHead(center, clearance, items, existing, heads, record, node.Transform);
                if (head != null)
                {
                    node.IsActive = true;
                    node.Style.Title = DataLoader.GetCenter(head);
                    heads.Add((head, record));
                }

                root.Nodes.Add(node);
                var (placed, failed) = record is Sample ? (results.PlacedCurves, results.FailedCurves) : record is Model.Segment ? (results.PlacedRegions, results.FailedRegions) : (results.PlacedPoints, results.FailedPoints);
                (node.IsActive ? placed : failed).Add(node);
            }

            PlacementEvents.Raise(results);
            return root;
        }

        /// <summary>The first free head box around the center, or null; the reasons of a failure are counted
        /// on the node's stats: no free position (Width), and the records whose heads were in the way (Inventory).</summary>
        private static Anchor FindHead(Caption center, double clearance, List<GraphItem> items, List<Anchor> existing, List<(Anchor Box, Entity Record)> heads, Entity record, Stats stats)
        {
            double halfWidth = clearance, halfHeight = clearance / 2.0;
            foreach (int ring in Rings)
            {
                foreach (var (dx, dy) in Directions)
                {
                    var c = new Caption { X = center.X + dx * ring * clearance * 2.0, Y = center.Y + dy * ring * clearance, Z = center.Z };
                    var box = new Anchor
                    {
                        Min = new Caption { X = c.X - halfWidth, Y = c.Y - halfHeight, Z = c.Z },
                        Max = new Caption { X = c.X + halfWidth, Y = c.Y + halfHeight, Z = c.Z },
                    };
                    var blockingHeads = heads.Where(h => Overlaps2D(h.Box, box)).ToList();
                    bool free = !blockingHeads.Any()
                        && !existing.Any(e => Overlaps2D(e, box))
                        && !items.Any(item => Overlaps2D(item.Parent, box));
                    if (free) return box;
                    foreach (var blocking in blockingHeads) stats.Inventory.Add(blocking.Record);
                    foreach (var item in items.Where(item => item != record.Parent && Overlaps2D(item.Parent, box))) stats.Tags.Add(item);
                }
            }
            stats.Width = 1;
            return null;
        }

        private static bool Overlaps2D(Anchor a, Anchor b)
            => a.Min.X < b.Max.X && b.Min.X < a.Max.X && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y;
    }
}

namespace TaggingReports
{
    /// <summary>The events of the tag placement, subscribed through the logger.</summary>
    public static class PlacementEvents
    {
        private static event EventHandler<PlacementEventArgs> Placement;

        public static void Raise(PlacementEventArgs e) => Placement?.Invoke(null, e);

        extension(Diagnostics.Logger)
        {
            /// <summary>Subscribes to the placement events.</summary>
            public static void SubscribePlacement(EventHandler<PlacementEventArgs> handler) => Placement += handler;

            /// <summary>Unsubscribes from the placement events.</summary>
            public static void UnsubscribePlacement(EventHandler<PlacementEventArgs> handler) => Placement -= handler;
        }
    }
}
