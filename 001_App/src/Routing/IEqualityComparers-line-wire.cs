/*
 * Supplies process-wide state and helpers for running work in parallel. SharedState and
 * ParallelRunner are each reached through a static Instance created on first access. BagContainer
 * and its subclasses hold concurrent bags that parallel callbacks can add to. ParallelRunner cuts
 * a list into chunks with SpatialExtensions.ChunkLazy and runs a callback per chunk, either one
 * task per chunk with timing or through Parallel.ForEach capped at the processor count.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Geometry;
using Configuration2;
using Diagram.Model;
using App.Contracts3;
using Analytics;
using DataBuilders;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    public class BagContainer : IRecord
    {
        public ConcurrentBag<Polyline> Entries { get; set; } = new ConcurrentBag<Polyline>();
        public ConcurrentBag<Network2> Markers { get; set; } = new ConcurrentBag<Network2>();
    }
    public class LockedSegmentList : BagContainer
    {
        public List<Vector3D> Segments { get; set; } = new List<Vector3D>();
        /// <summary>
        /// Segments is a plain List rather than a concurrent collection; SyncRoot is the object
        /// callers can lock while they change it.
        /// </summary>
        public object SyncRoot { get; } = new object();
    }
    public class GroupIndex
    {
        public List<List<Cell2>> Levels { get; set; }
        public Dictionary<ISharedSettings, List<Cell2>> LevelsByKey { get; set; }
    }
    public class SharedState
    {
        private static SharedState instance;
        public Document2 Root { get; set; }
        public Viewport2 Config { get; set; }
        public List<ShapeGroup> Nodes { get; set; }
        public Network2[] Buffer { get; set; }
        public Dictionary<Network2, BagContainer> Owners { get; set; }

        public TreeNode<Network2> Queue { get; set; }

        public TreeNode<Network2> Stack { get; set; }

        public TreeNode<Network2> Pending { get; set; }

        public static SharedState Instance
        {
            get
            {
                // The instance is created on the first read; later reads return the same object.
                if (instance == null)
                {
                    instance = new SharedState();
                }
                return instance;
            }
        }
    }

    public class ParallelRunner
    {
        private int chunkSize;

        private long lastTimePerItem = long.MaxValue;

        private static ParallelRunner instance;

        public static ParallelRunner Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParallelRunner();
                }
                return instance;
            }
        }

        internal ParallelRunner()
        {
        }

        public void ProcessChunksTimed<T>(List<T> items, Action<List<T>> onChunk, int chunkCount)
        {
            // The chunk size is the integer quotient, raised to at least 1: 10 items with
            // chunkCount 3 give size 3. The number of chunks follows from how ChunkLazy splits,
            // not from chunkCount, and a chunkCount of 0 throws DivideByZeroException.
            chunkSize = Math.Max(1, items.Count / chunkCount);
            var chunks = SpatialExtensions.ChunkLazy(items, chunkSize).ToList();
            var tasks = new Task[chunks.Count];
            var stopwatch = Stopwatch.StartNew();
            for (int i = 0; i < chunks.Count; i++)
            {
                // Copies i into a local so each lambda captures its own index, not the loop
                // variable that keeps changing.
                int index = i;
                tasks[i] = Task.Run(() => onChunk(chunks[index]));
            }
            // Blocks until every chunk finishes; if a callback throws, WaitAll raises an
            // AggregateException and the timing below is skipped.
            Task.WaitAll(tasks);
            stopwatch.Stop();
            // Integer division of whole milliseconds by chunk size: 250 ms with chunkSize 100
            // stores 2.
            lastTimePerItem = stopwatch.ElapsedMilliseconds / chunkSize;
        }

        public void ProcessChunks<T>(List<T> items, Action<List<T>> onChunk)
        {
            int processorCount = Environment.ProcessorCount;
            // With 8 processors and 20 items, size is 2, and Parallel.ForEach below runs at most 8
            // chunks at once.
            int size = Math.Max(1, items.Count / processorCount);
            // Empty chunks are dropped, so onChunk never receives an empty list.
            var chunks = SpatialExtensions.ChunkLazy(items, size).Where(chunk => chunk.Count > 0).ToList();
            Parallel.ForEach(chunks, new ParallelOptions { MaxDegreeOfParallelism = processorCount }, chunk => onChunk(chunk));
        }

        public void ProcessAllWithList<T>(List<T> items, Action<List<T>> action)
        {
            if (items.Count == 0) return;
            // The action receives the whole list once per element, so it runs items.Count times,
            // possibly at the same time, on the same list.
            Parallel.ForEach(items, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, item => action(items));
        }

        public void ProcessChunks<T>(List<T> items, Action<T> action)
        {
            if (items.Count == 0) return;
            // Unlike the other ProcessChunks overload, this one does no chunking and calls the
            // action once for each element.
            Parallel.ForEach(items, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, item => action(item));
        }
    }
}
