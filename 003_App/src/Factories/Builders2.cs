/*
 * Static helpers build node, graph, tree, table and spatial objects from plain inputs, mostly by
 * filling object initializers. CreateRange and CreateBox turn numbers into per-axis intervals, and
 * those boxes feed BuildTree. BuildTree wraps items as single-item clusters and hands them to
 * Reduce, which splits groups with SplitByWidestAxis and merges them bottom-up into a hierarchy
 * whose boxes are summed. CreateHistogram buckets positions through CreateCell. The CreateTable
 * overloads flatten records or a value grid into a DataTable, with GetColumnTypes and
 * RemoveStandardKeys choosing the columns.
 */
using App.Core;
using App.Reflection;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;
using Indexing;
using Links2;
using Nodes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Factories
{
    public static class Builders2
    {
        public static GroupNode CreateGroup(IEnumerable<ComponentBase> components)
        {
            return new GroupNode()
            {
                Children = components.ToList()
            };
        }

        public static LabelNode CreateLabel(string label = "") => new LabelNode() { Label = label };

        public static Dataset CreateDataset(List<IResettable> records, Candidate candidate, string name, DateTime? time = null)
        {
            // A missing time falls back to the current UTC clock, so two calls without a time get
            // different timestamps.
            var timestamp = time != null ? time.Value : DateTime.UtcNow;

            return new Dataset()
            {
                Candidate = candidate,
                Items = records,
                Name = name,
                Timestamp = timestamp,
            };
        }

        public static Value2<A> CreateValue<A>(A value, int index = 0, bool flag = false) => new Value2<A>()
        {
            Value = value,
            Index = index,
            Flag = flag,
        };

        public static Cell CreateCell(int x, int y, int z)
        {
            return new Cell()
            {
                X = x,
                Y = y,
                Z = z,
            };
        }

        /// <summary>
        /// Converts a continuous point to integer grid indices by floor division, so negative
        /// coordinates round down: with size 1, X = 2.7 gives 2 and X = -0.5 gives -1. A null point
        /// is logged and yields null rather than a cell.
        /// </summary>
        public static Cell CreateCell(Point2 point, double size = 1d)
        {
            if (point == null)
            {
                Logger.LogError(StringTable.Text447());

                return null;
            }

            return new Cell()
            {
                X = (int)Math.Floor(point.X / size),
                Y = (int)Math.Floor(point.Y / size),
                Z = (int)Math.Floor(point.Z / size),
            };
        }

        /// <summary>
        /// The bounds are ordered, so CreateRange(5, 2) and CreateRange(2, 5) both give the
        /// interval from 2 to 5.
        /// </summary>
        public static Interval CreateRange(double first, double second) => new Interval(Math.Min(first, second), Math.Max(first, second));

        /// <summary>
        /// Finds the minimum and maximum in one pass after seeding both with the first value. An
        /// empty sequence gives null, which CreateBox uses to reject a whole box. The sequence is
        /// enumerated more than once, so it should be a stable collection.
        /// </summary>
        public static Interval CreateRange(IEnumerable<double> values)
        {
            if (!values.Any()) return null;

            var min = values.First();
            var max = min;

            foreach (var value in values.Skip(1))
            {
                // The else-if is enough because the seed value already covers both ends: a value
                // below min cannot also be above max.
                if (value < min) { min = value; }
                else if (value > max) { max = value; }
            }

            return new Interval(min, max);
        }

        /// <summary>
        /// Pairs the two arrays axis by axis. For example, first {0, 5} and second {2, 1} give the
        /// intervals 0..2 and 1..5. Zip stops at the shorter array, so extra coordinates are
        /// dropped.
        /// </summary>
        public static Node CreateBox(double[] first, double[] second) => CreateBox(first.Zip(second, (a, b) => new double[] { a, b }));

        /// <summary>
        /// Each array is reduced to its own min and max, so an axis array may hold any number of
        /// values.
        /// </summary>
        public static Node CreateBox(IEnumerable<double[]> ranges)
        {
            if (!ranges.Any()) return null;

            var box = new Node()
            { 
                Intervals = ranges.Select(r => CreateRange(r)).ToArray(),
            };

            // One empty axis array makes the whole box null instead of a box with a missing axis.
            return box.Intervals.Any(r => r == null) ? null : box;
        }

        /// <summary>
        /// Input that is already a Cluster&lt;A&gt; is returned unchanged. Otherwise each item
        /// becomes a one-item cluster whose box comes from getBox, and those clusters are grouped
        /// into a tree.
        /// </summary>
        public static Cluster<A> BuildTree<A>(IEnumerable<A> items, Func<A, Node> getBox, int groupCount = 16, int leafSize = 16, int sampleSize = 60)
        {
            if (items is Cluster<A>) return items as Cluster<A>;

            return BuildTree(items.Select(b => new Cluster<A>() { Items = new List<A>() { b }, Box = getBox(b) }).ToList(), groupCount, leafSize, sampleSize);
        }

        public static Cluster<A> BuildTree<A>(IEnumerable<Cluster<A>> clusters, int groupCount = 16, int leafSize = 16, int sampleSize = 60)
        {
            // At least two samples are required, so a box is always formed from more than one
            // cluster when two or more exist.
            sampleSize = Math.Max(2, sampleSize);

            // The split step casts its input to a list. This works because Reduce passes the
            // List<A> groups it builds.
            var bottomUp = new Func<IEnumerable<Cluster<A>>, Pair<List<Cluster<A>>, List<Cluster<A>>>>(a => SplitByWidestAxis(a as List<Cluster<A>>, sampleSize));
            // A parent node keeps its groups as Children and takes its box as the Node sum of the
            // child boxes. A null group gives an empty child list and a null box.
            var agg = new Func<IEnumerable<Cluster<A>>, Cluster<A>>(group => new Cluster<A>()
            {
                Children = group?.ToList() ?? new List<Cluster<A>>(),
                Box = group?.Select(c => c == null ? null : c.Box)?.Aggregate((a, b) => a + b),
            });

            return Reduce<Cluster<A>, A>(clusters, bottomUp, agg, groupCount, leafSize);
        }

        /// <summary>
        /// Builds an approximate bounding box from a sample of clusters, picks the axis where that
        /// box is widest, and splits the clusters at the midpoint of that axis by comparing each
        /// cluster's box centre.
        /// </summary>
        static Pair<List<Cluster<A>>, List<Cluster<A>>> SplitByWidestAxis<A>(List<Cluster<A>> clusters, int sampleSize = 60)
        {
            sampleSize = Math.Min(clusters.Count, sampleSize);
            // This is integer division, so the step is at least 1 once sampleSize is capped at
            // Count. With 100 clusters and 60 samples the step is 1, so indices 0 to 59 are used.
            // With 130 clusters the step is 2, so every second cluster up to index 118 is used.
            var divs = (int)Math.Floor((decimal)(clusters.Count / sampleSize));
            var res = clusters[0].Box;

            for (int i = 1; i < sampleSize; i++)
                res += clusters[i * divs].Box;

            var split = -1;
            var lrg = double.MinValue;

            for (int i = 0; i < res.Intervals.Length; i++)
            {
                var size = res.Intervals[i].Max - res.Intervals[i].Min;
                // The strict comparison keeps the lowest axis index when widths tie.
                if (size > lrg) { lrg = size; split = i; }
            }

            var cut = (res.Intervals[split].Min + res.Intervals[split].Max) / 2;
            var l = new List<Cluster<A>>();
            var r = new List<Cluster<A>>();

            // A centre exactly on the cut goes to the right list, so if every centre coincides the
            // left list is empty. Reduce treats that as a split that cannot go further.
            foreach (var b in clusters)
                if ((b.Box.Intervals[split].Min + b.Box.Intervals[split].Max) / 2 < cut) l.Add(b);
                else r.Add(b);

            return new Pair<List<Cluster<A>>, List<Cluster<A>>>() { First = l, Second = r };
        }

        static Node SumChildBoxes<A>(this Cluster<A> cluster) => cluster.Children.Select(c => c.Box)
            .Aggregate((a, b) => a + b);

        public static Cluster<A> CreateCluster<A>(A item, Node box) => new Cluster<A>() { Items = new List<A>() { item }, Box = box };

        public static CallNode CreateNode(Type type = null, string name = "") => new CallNode() { Type = type, Name = name };

        public static CallNode CreateNode(Type type, Dictionary<string, object> arguments, string name = "") => new CallNode()
        {
            Type = type,
            Name = name,
            Arguments = arguments,
        };

        public static CallNode CreateNode(Type type, IEnumerable<object> first = null, IEnumerable<object> second = null, string name = "")
        {
            var arguments = new Dictionary<string, object>();

            if (first != null) arguments[StringTable.Text448()] = first.ToList();

            if (second != null) arguments[StringTable.Text449()] = second.ToList();

            return CreateNode(type, arguments, name);
        }

        public static Graph2<A> CreateGraph<A>(List<INode<A>> vertices = null, List<Edge<A>> edges = null)
        {
            var t = new Graph2<A>();

            if (vertices != null) t.Vertices = vertices;

            if (edges != null) t.Edges = edges;
   
            return t;
        }

        public static Edge<A> CreateEdge<A>(INode<A> source, INode<A> target, double weight = 1d, Dictionary<string, object> attributes = null)
        {
            return new Edge<A>()
            {
                Source = source,
                Target = target,
                Weight = weight,
                Attributes = attributes,
            };
        }

        public static INode<A> CreateVertex<A>(A value = default, Dictionary<string, object> attributes = null)
        {
            return new INode<A>()
            {
                Value = value,
                Attributes = attributes,
            };
        }

        public static IBucketEntry<A> CreateSample<A>(Point2 position, A value)
        {
            return new IBucketEntry<A>()
            {
                Position = position,
                Value = value,
            };
        }

        public static PairNode CreatePair(ComponentBase first, ComponentBase second) => new PairNode()
        {
            Items = new List<ComponentBase>() { first, second },
        };

        public static PairNode CreatePair(List<ComponentBase> items) => new PairNode()
        {
            Items = items,
        };

        public static SingleNode CreateSingle(ComponentBase item) => new SingleNode()
        {
            Item = item,
        };

        public static SequenceNode CreateSequence(ComponentBase first, ComponentBase second) => new SequenceNode()
        {
            Items = new List<ComponentBase>() { first, second },
        };

        public static SequenceNode CreateSequence(List<ComponentBase> items) => new SequenceNode()
        {
            Items = items,
        };

        /// <summary>
        /// Splits the items top-down into up to groupCount groups, then lets the leaf-size overload
        /// recurse on each group. groupCount is raised to at least 2.
        /// </summary>
        public static A Reduce<A, K>(IEnumerable<A> items, Func<IEnumerable<A>, Pair<List<A>, List<A>>> split, Func<IEnumerable<A>, A> combine, int groupCount = 16, int leafSize = 16) where A : IKeyed<K>
        {
            groupCount = Math.Max(groupCount, 2);

            var topdown = new Func<IEnumerable<A>, IEnumerable<IEnumerable<A>>>(a =>
            {
                var l = new List<List<A>>() { a.ToList() };

                // The largest group is always split next, which keeps group sizes balanced. If one
                // side of a split is empty, the other side is put back and splitting stops early,
                // since splitting the same items again would not change them.
                while (l.Count < groupCount)
                {
                    var i = IndexOfLargest(l);
                    var list = split(l[i]);

                    l.RemoveAt(i);

                    if (!list.First.Any())
                    {
                        l.Add(list.Second);
                        break;
                    }
                    else if (!list.Second.Any())
                    {
                        l.Add(list.First);
                        break;
                    }

                    l.Add(list.First);
                    l.Add(list.Second);
                }

                return l;
            });

            return Reduce<A, K>(items, topdown, combine, leafSize);
        }

        /// <summary>
        /// Reduces bottom-up. Inputs with at most leafSize items, or null input, are combined
        /// directly into one leaf. Larger inputs are split, and each group is reduced recursively
        /// before the results are combined. For example, with 40 items and leafSize 16, the groups
        /// are combined as leaves and then merged under one root.
        /// </summary>
        public static A Reduce<A, K>(IEnumerable<A> items, Func<IEnumerable<A>, IEnumerable<IEnumerable<A>>> split, Func<IEnumerable<A>, A> combine, int leafSize = 16) where A : IKeyed<K>
        {
            leafSize = Math.Max(leafSize, 2);

            if (items != null && items.Skip(leafSize).Any())
            {
                var groups = split(items);

                // If the split gives only one group, no progress is possible, so that group is
                // combined as a leaf to prevent endless recursion.
                if (!groups.Skip(1).Any()) return combine(groups.First());

                // This Select is lazy, so the recursive reductions run only when combine
                // enumerates them.
                var reduced = groups.Select(group => Reduce<A, K>(group, split, combine, leafSize));

                return combine(reduced);
            }

            return combine(items);
        }

        /// <summary>
        /// Returns the index of the first longest list. An empty outer list returns 0.
        /// </summary>
        static int IndexOfLargest<A>(List<List<A>> lists)
        {
            var res = 0;

            for (int i = 0; i < lists.Count; i++)
                if (lists[i].Count > lists[res].Count) res = i;

            return res;
        }

        public static Histogram<A> CreateHistogram<A>(double cellSize) => new Histogram<A>()
        {
            CellSize = cellSize,
        };

        /// <summary>
        /// Each entry is placed in the bucket for its floored cell, so entries whose positions fall
        /// in the same cellSize cube share one list.
        /// </summary>
        public static Histogram<A> CreateHistogram<A>(List<IBucketEntry<A>> entries, double cellSize = 1d)
        {
            var histogram = new Histogram<A>()
            {
                CellSize = cellSize,
            };

            var buckets = histogram.Buckets;

            foreach (var entry in entries)
            {
                var cell = CreateCell(entry.Position, cellSize);

                // A bucket list is created on a cell's first hit only, so later entries for that
                // cell are appended to it.
                if (!buckets.ContainsKey(cell)) buckets[cell] = new List<IBucketEntry<A>>();

                buckets[cell].Add(entry);
            }

            return histogram;
        }

        public static IHeap<A> CreateSortedList<A>(List<A> items = null) where A : IComparable<A>
        {
            var res = new IHeap<A>();

            if (items != null)
            {
                // Copies the list before sorting, so the caller's list keeps its order. Sorting
                // uses the natural IComparable<A> order.
                res.Items = items.ToList();
                res.Items.Sort();
            }

            return res;
        }

        public static EmptyResult CreateEmptyResult() => new EmptyResult();

        /// <summary>
        /// The columns are taken from the first record only, so records must be non-empty, and
        /// every later record's remaining keys must match one of those columns. The same removal
        /// flags are applied to the schema and to each row, so the two stay aligned.
        /// </summary>
        public static TableResult CreateTable(string name, List<IResettable> records, bool removeName = false, bool removeId = true, bool removeTags = true)
        {
            var dict = records.First().GetColumnTypes();

            var columns = new List<DataColumn>();

            dict.RemoveStandardKeys(removeName, removeId, removeTags);

            foreach (var a in dict)
                columns.Add(new DataColumn(a.Key, a.Value));

            var sheet = new DataTable();
            sheet.Columns.AddRange(columns.ToArray());

            foreach (var a in records)
            {
                var dict2 = ObjectConverter.ToPropertyDictionary(a);
                dict2.RemoveStandardKeys(removeName, removeId, removeTags);

                var row = sheet.NewRow();

                foreach(var b in dict2)
                    row[b.Key] = b.Value;

                sheet.Rows.Add(row);
            }

            return new TableResult()
            {
                Table = sheet,
                Name = name,
            };
        }

        /// <summary>
        /// Flattens a grid into long form, with one row for each row key and column key pair. For
        /// example, 2 row keys, 3 column keys and a 2 by 3 value grid give 6 rows. The key column
        /// types come from the runtime type of each list's first key.
        /// </summary>
        public static TableResult CreateTable<A>(string name, string rowHeader, List<object> rowKeys, string columnHeader, List<object> columnKeys, List<List<A>> values, string valueHeader = "Values")
        {
            DataTable table = new DataTable();

            DataColumn[] columns = new DataColumn[]
            {
                new DataColumn(rowHeader, rowKeys.First().GetType()),
                new DataColumn(columnHeader, columnKeys.First().GetType()),
                new DataColumn(valueHeader, typeof(A)),
            };

            table.Columns.AddRange(columns);

            // A size mismatch is only a warning. The loops below stop at the shorter of keys and
            // values, so extra keys or values are dropped silently.
            if (columnKeys.Count * rowKeys.Count != values.SelectMany(v => v).Count())
                Logger.LogWarning(StringTable.Text450());

            for (int z = 0; z < Math.Min(rowKeys.Count, values.Count); z++)
            { 
                for (int zz = 0; zz < Math.Min(columnKeys.Count, values[z].Count); zz++)
                {
                    DataRow row = table.NewRow();
                    row[rowHeader] = rowKeys[z];
                    row[columnHeader] = columnKeys[zz];
                    row[valueHeader] = values[z][zz];
                    table.Rows.Add(row);
                }
            }

            return new TableResult()
            {
                Table = table,
                Name = name,
            };
        }

        static void RemoveStandardKeys<A>(this Dictionary<string, A> values, bool removeName, bool removeId, bool removeTags)
        {
            if (removeName && values.ContainsKey(StringTable.GetString294())) values.Remove(StringTable.GetString294());

            if (removeId && values.ContainsKey(StringTable.GetString185())) values.Remove(StringTable.GetString185());

            if (removeTags && values.ContainsKey(StringTable.GetString190())) values.Remove(StringTable.GetString190());
        }

        /// <summary>
        /// Records that are not EntityRecord are described by reflection. Only readable properties
        /// without index parameters become columns, which excludes indexers.
        /// </summary>
        static Dictionary<string, Type> GetColumnTypes(this IResettable record)
        {
            if(record is EntityRecord) return (record as EntityRecord).GetColumnTypes();

            var res = new Dictionary<string, Type>();

            var properties = record.GetType().GetProperties();

            foreach (var a in properties)
                if (a.CanRead && a.GetMethod.GetParameters().Count() <= 0)
                    res[a.Name] = a.PropertyType;

            return res;
        }

        /// <summary>
        /// Column types come from the runtime type of each stored value, so every value must be
        /// non-null. The name, id and tag keys are added when absent, so the removal flags always
        /// have those keys to act on.
        /// </summary>
        static Dictionary<string, Type> GetColumnTypes(this EntityRecord record)
        {
            var dic = new Dictionary<string, Type>();

            foreach (var a in record.Properties)
                dic[a.Key] = a.Value.GetType();

            if(!dic.ContainsKey(StringTable.GetString294())) dic[StringTable.GetString294()] = typeof(string);

            if(!dic.ContainsKey(StringTable.GetString185())) dic[StringTable.GetString185()] = typeof(Guid);

            if(!dic.ContainsKey(StringTable.GetString190())) dic[StringTable.GetString190()] = record.Tags.GetType();

            return dic;
        }

        public static TreeNode<A> CreateTreeNode<A>(A value, string name = "") => new TreeNode<A>()
        {
            Value = value,
            Name = name,
        };

        public static TreeNode<A> CreateTreeNode<A>(Dictionary<string, TreeNode<A>> children, string name = "") => new TreeNode<A>()
        {
            Children = children,
            Name = name,
        };

        /// <summary>
        /// Builds a tree in which paths[i] is the chain of child names leading to values[i].
        /// Missing nodes are created along the way, an empty path sets the root's value, and a
        /// repeated path overwrites the earlier value. If the list lengths differ, only the named
        /// empty root is returned.
        /// </summary>
        public static TreeNode<A> CreateTreeNode<A>(List<A> values, List<List<string>> paths, string name = "")
        {
            var res = new TreeNode<A>() { Name = name };

            if (values.Count != paths.Count) return res;

            for (int i = 0; i < values.Count; i++)
            {
                var d = res;

                foreach (var b in paths[i])
                {
                    if (!d.Children.ContainsKey(b)) d.Children.Add(b, new TreeNode<A>() { Name = b });

                    d = d.Children[b];
                }

                d.Value = values[i];
            }

            return res;
        }

        /// <summary>
        /// Each item of first is matched with the first equal item of second, so one second item
        /// can match several first items. The second sequence is enumerated again for every item of
        /// first.
        /// </summary>
        public static SetDiff<A> CompareSets<A>(IEnumerable<A> first, IEnumerable<A> second, IEqualityComparer<A> comparer)
        {
            var res = new SetDiff<A>();

            foreach (var a in first)
            {
                var found = false;

                foreach (var b in second)
                    if (comparer.Equals(a, b))
                    {
                        res.Matched.Add(new Tuple<A, A>(a, b));
                        found = true;
                        break;
                    }

                if (!found) res.OnlyInFirst.Add(a);
            }

            // Except uses A's default equality rather than the comparer and yields distinct items,
            // so duplicates in second appear at most once here.
            res.OnlyInSecond = second.Except(res.Matched.Select(pair => pair.Item2)).ToList();

            return res;
        }
    }
}
