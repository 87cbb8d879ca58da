/*
 * Static, stateless extension helpers over graphs of points joined by segments, configuration
 * trees, DataTable-backed row stores, trees of nodes bounded by interval vectors, and
 * grid-bucketed histograms of 3D samples. Graph queries run BuildAdjacency, then the breadth-first
 * ComputeDepths, and FindEntryPoints builds on both. Tree searches such as FindShortestPath and
 * FindNearbyItems hand distance lambdas to generic walkers. Those walkers reach children and leaf
 * values through GetChildren and GetChildrenOrEmpty, which pick an overload by runtime type
 * through dynamic dispatch. Table lookups check columns with HasColumns, assemble a
 * DataTable.Select filter in BuildFilter, and turn rows into DefaultEntity objects through
 * ToEntity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;
using Analytics;
using Models5;
using App.Enums.Status;

namespace DataBuilders
{
	public static class SpatialExtensions
	{
		/// <summary>
		/// Builds an undirected adjacency map: ErrorCode.Code2 makes GetNeighbors follow segments
		/// in both directions. Every point in Points becomes a key, even a point with no segments,
		/// which gets an empty list. Dictionary.Add throws if Points holds the same key twice.
		/// </summary>
		public static Dictionary<Point2<T>, List<Point2<T>>> BuildAdjacency<T>( this Batch<T> batch )
		{
			Dictionary<Point2<T>, List<Point2<T>>> adjacency = new Dictionary<Point2<T>, List<Point2<T>>>();
			foreach( Point2<T> i in batch.Points )
			{
				List<Point2<T>> neighbors = GetNeighbors( batch, i, ErrorCode.Code2 );
				adjacency.Add( i, neighbors );
			}
			return adjacency;
		}

		/// <summary>
		/// Returns null, not an empty list, when type is not a ConfigBase type. A match needs the
		/// exact runtime type, so subclasses of type are not collected.
		/// </summary>
		public static List<ConfigBase> CollectByType( this ConfigBase config, Type type ) 
		{
			if( !typeof(ConfigBase).IsAssignableFrom( type ) )
			{
				Logger.LogError( string.Format( StringTable.GetCachedText498(), type, StringTable.GetCachedText499() ) );
				return null;
			}
			List<ConfigBase> result = new List<ConfigBase>();
			CollectByTypeRecursive( config, type, result );
			return result;
		}

		/// <summary>
		/// Depth-first and pre-order: a node is added before its children. Only CompositeFilterNode
		/// instances are descended into, through GetNestedChildren. A node that matches is still
		/// descended into, so matches nested inside matches are collected as well.
		/// </summary>
		private static void CollectByTypeRecursive( this ConfigBase config, Type type, List<ConfigBase> result ) 
		{
			Type t = config?.GetType();
			if(t==type) result.Add( config );
			if( config is CompositeFilterNode )
			{
				foreach( ConfigBase child in ((CompositeFilterNode)config).GetNestedChildren() )
				{
					CollectByTypeRecursive( child, type, result );
				}
			}
		}

		public static List<string> GetColumnNames( this TableHolder holder ) 
		{
			if( holder == null)
			{
				Logger.LogError( StringTable.GetCachedText506() );
				return new List<string>();
			}
			List<string> names = new List<string>();
			foreach ( DataColumn i in holder.Table.Columns ) 
			{
				names.Add( i.ColumnName );
			}
			return names;
		}

		public static bool HasColumn( this TableHolder holder, string column ) 
		{
			if( holder == null)
			{
				Logger.LogError( StringTable.GetCachedText507() );
				return false;
			}
			// Builds the full name list on every call, so each lookup costs one pass over the
			// columns.
			return holder.GetColumnNames().Contains( column );
		}

		/// <summary>
		/// Checks every column even after one is missing, so each missing name is logged. The
		/// result is the AND of all lookups, and an empty columns list gives true.
		/// </summary>
		public static bool HasColumns( this TableHolder holder, List<string> columns ) 
		{
			if( holder == null )
			{
				Logger.LogError( StringTable.GetCachedText508() );
				return false;
			}
			bool all = true;
			List<string> names = holder.GetColumnNames();
			foreach ( string i in columns ) 
			{
				bool found = names.Contains( i );
				all &= found;
				if ( !found ) Logger.LogWarning( StringTable.GetCachedText509() + i );
			}
			return all;
		}

		/// <summary>
		/// The dynamic argument makes overload resolution happen at run time. A TreeNode gets its
		/// Children, a KeyedNode gets its ChildrenByKey values, and any other IBounded falls
		/// through to the logging overload, whose null is turned into an empty list here.
		/// </summary>
		public static IEnumerable<TNode> GetChildren<TNode, T>( this TNode node ) where TNode : IBounded<T>
		{
			return GetChildNodes( (dynamic)node ) ?? new List<TNode>();
		}

		public static List<TreeNode<T>> GetChildNodes<T>( this TreeNode<T> node ) => node?.Children ?? new List<TreeNode<T>>();

		/// <summary>
		/// Children come from the dictionary's values, so their order is the dictionary's
		/// enumeration order.
		/// </summary>
		public static List<KeyedNode<T>> GetChildNodes<T>( this KeyedNode<T> node ) => node?.ChildrenByKey?.Values?.ToList() ?? new List<KeyedNode<T>>();

		private static IEnumerable<IBounded<T>> GetChildNodes<T>( this IBounded<T> node ) 
		{
			Logger.LogError( StringTable.GetCachedText510() + node.GetType().Name );
			return null;
		}

		/// <summary>
		/// Grouping buffers the whole source before the first chunk is produced.
		/// </summary>
		public static IEnumerable<List<T>> Chunk<T>( this IEnumerable<T> source, int size ) {
			int i = 0;
			// The counter is captured by the lambda and advanced once for each element as GroupBy
			// enumerates. Items are cut into consecutive runs of size items: 0..5 with size 2
			// gives [0,1], [2,3] and [4,5]. A size of zero makes the division
			// throw.
			return source.GroupBy( _ => i++ / size ).Select( g => g.AsEnumerable().ToList() );
		}

		/// <summary>
		/// Yields each chunk as soon as it is requested. GetRange copies each slice, so 5 items
		/// with size 2 give [0,1], [2,3] and [4], and the last chunk is shortened by Math.Min.
		/// </summary>
		public static IEnumerable<List<T>> ChunkLazy<T>( this List<T> source, int size = 1 ) 
		{
			for ( int i = 0; i < source.Count; i += size )
			{
				yield return source.GetRange( i, Math.Min( size, source.Count - i ) );
			}
		}

		/// <summary>
		/// Sorts the in-radius candidates by squared distance, which gives the same order as true
		/// distance without a square root. When nothing lies within radius, FirstOrDefault returns
		/// the default value.
		/// </summary>
		public static Sample<T> FindNearestItem<T>( this Histogram<T> histogram, Vector3D point, double radius ) 
		{
			List<Sample<T>> candidates = histogram.FindItemsWithinRadius( point, radius );
			return candidates.OrderBy( i => i.Position.SquaredDistance( point ) ).FirstOrDefault();
		}

		/// <summary>
		/// All distances here are squared, so maxDistance and tolerance are squared before they are
		/// passed on. Nodes whose Totals is null get infinite distance and are never chosen. With
		/// trimmed set, leaf distance uses TrimmedSquaredDistance instead of SumSquaredOverlap. The
		/// lower bound is always SquaredGapDistance.
		/// </summary>
		public static IEnumerable<T> FindShortestPath<T>( this TreeNode<T> root, IntervalVector target, bool trimmed = false, double maxDistance = double.PositiveInfinity, double tolerance = 1e-06 ) 
		{
			if(target==null) return new List<T>();
			Func<TreeNode<T>, double> leafDistance;
			if ( trimmed ) leafDistance = i => i.Totals?.TrimmedSquaredDistance( target ) ?? double.PositiveInfinity;
			else leafDistance = i => i.Totals?.SumSquaredOverlap( target ) ?? double.PositiveInfinity;
			return root.FindShortestPathSearch<TreeNode<T>, T>( i => i.Totals?.SquaredGapDistance( target ) ?? double.PositiveInfinity, leafDistance, maxDistance * maxDistance, tolerance * tolerance );
		}

		/// <summary>
		/// Runs a best-first descent. The front node is swapped for its children, and the candidate
		/// with the smallest lower bound is picked next (ties go to the earlier entry). The loop
		/// stops once that pick has no children. Its leaf distance plus tolerance caps maxDistance,
		/// and ExpandCandidates then collects every other leaf that could still be under the cap.
		/// The root itself is expanded first, so a root with no children yields an empty result.
		/// </summary>
		public static IEnumerable<T> FindShortestPathSearch<TNode, T>( this TNode root, Func<TNode, double> lowerBound, Func<TNode, double> leafDistance, double maxDistance = double.PositiveInfinity, double tolerance = 1e-06 ) where TNode : IBounded<T> 
		{
			if(root==null) return new List<T>();
			List<Tuple<double, TNode>> candidates = new List<Tuple<double, TNode>>() { new Tuple<double, TNode>(lowerBound(root), root) };
			
			int i = 0;
			while ( true ) 
			{
				candidates.AddRange( candidates[i].Item2.GetChildren<TNode, T>().Select( c => new Tuple<double, TNode>( lowerBound( c ), c ) ).ToList() );
				candidates.RemoveAt( i );
				if ( candidates.Count == 0 ) return new List<T>();
				double best = double.PositiveInfinity;
				i = 0;
				for ( int k = 0; k < candidates.Count; k++ ) 
				{
					if ( candidates[k].Item1 < best ) 
					{
						best = candidates[k].Item1;
						i = k;
					}
				}
				// The smallest bound is already over the limit, so no leaf can qualify.
				if ( candidates[i].Item1 > maxDistance ) return new List<T>();
				if ( !candidates[i].Item2.GetChildren<TNode, T>().Any() ) break; // answer is found!
			}
			// Example: a leaf distance of 4.0 and a squared tolerance of 1e-12 cap maxDistance
			// near 4.0. Any candidate whose lower bound is at or above that cap is pruned from
			// then on.
			double minDist = leafDistance( candidates[i].Item2 )+tolerance;
			maxDistance = Math.Min( minDist, maxDistance );
			List<Tuple<double, TNode>> matches = ExpandCandidates<TNode, T>( candidates, lowerBound, leafDistance, ref maxDistance, tolerance );
			// The filter uses the final, possibly tightened cap, so leaves gathered while the cap
			// was looser drop out here. The survivors' stored values are flattened into the
			// result.
			return matches.Where( t => t.Item1 < maxDistance ).SelectMany( t => t.Item2.GetChildrenOrEmpty<T>() ).ToList();
		}

		/// <summary>
		/// Two passes over the candidate list. The first keeps each leaf whose bound is under the
		/// cap and lowers the cap to that leaf's distance plus tolerance. The second recurses into
		/// the children of every candidate still under the cap. maxDistance is passed by ref, so
		/// tightening deep in the recursion also prunes siblings visited later. A leaf reached in
		/// the second pass has no children, so recursing into it adds nothing.
		/// </summary>
		private static List<Tuple<double, TNode>> ExpandCandidates<TNode, T>( List<Tuple<double, TNode>> candidates, Func<TNode,double> lowerBound, Func<TNode,double> leafDistance, ref double maxDistance, double tolerance ) where TNode : IBounded<T>
		{
			List<Tuple<double, TNode>> result = new List<Tuple<double, TNode>>();
			for ( int i = 0; i < candidates.Count; i++ ) 
			{
				Tuple<double, TNode> entry = candidates[i];
				if ( entry.Item1 < maxDistance && !entry.Item2.GetChildren<TNode, T>().Any() )
				{
					double distance = leafDistance( entry.Item2 ) + tolerance;
					if ( distance < maxDistance ) maxDistance = distance;
					result.Add( entry );
				}
			}
			for ( int i = 0; i < candidates.Count; i++ ) 
			{
				Tuple<double, TNode> entry = candidates[i];
				if ( entry.Item1 < maxDistance ) 
				{
					result.AddRange( ExpandCandidates<TNode, T>( entry.Item2.GetChildren<TNode, T>().Select( c => new Tuple<double, TNode>( lowerBound( c ), c ) ).ToList(), lowerBound, leafDistance, ref maxDistance, tolerance ) );
				}
			}
			return result;
		}

		/// <summary>
		/// Strict less-than keeps the first of several equal distances. Because best starts at
		/// 1e10, no point at that distance or beyond can be chosen, and an empty batch returns
		/// null.
		/// </summary>
		public static Point2<T> FindClosestItem<T>( this Batch<T> batch, T value, Func<T,T,double> distance ) 
		{
			double best = 1e10;
			Point2<T> closest = null;
			foreach( Point2<T> point in batch.Points ) 
			{
				double d = distance( value, point.Data );
				if( d < best ) 
				{
					best = d;
					closest = point;
				}
			}
			return closest;
		}

		/// <summary>
		/// First gathers every bucket in the axis-aligned cube of grid keys that encloses the
		/// sphere. It then keeps only samples strictly inside the radius, comparing squared values.
		/// Example: radius 2 checks whether the squared distance is below 4, so a sample exactly 2
		/// away is excluded.
		/// </summary>
		public static List<Sample<T>> FindItemsWithinRadius<T>( this Histogram<T> histogram, Vector3D point, double radius ) 
		{
			Vector3 offset = new Vector3();
			offset.X = offset.Y = offset.Z = radius;
			List<Sample<T>> candidates = histogram.CollectInRange( Builders.CreateGridKey( point - offset, histogram.Bandwidth ), Builders.CreateGridKey( point + offset, histogram.Bandwidth ) );
			double squaredRadius = radius*radius;
			List<Sample<T>> result = new List<Sample<T>>();
			foreach( Sample<T> v in candidates ) 
			{
				if ( v.Position.SquaredDistance( point ) < squaredRadius ) result.Add( v );
			}
			return result;
		}

		public static int CountItems<T>( this Ranking<T> ranking ) where T : System.IComparable<T>
		{
			return ranking.Entries.CountItems();
		}

		public static int CountItems<T>( this Batch<T> batch ) 
		{
			return batch.Points.CountItems();
		}

		/// <summary>
		/// Counts leaves, not nodes: a node with no keyed children counts as 1. A root with two
		/// childless children gives 2.
		/// </summary>
		public static int CountItems<T>( this KeyedNode<T> node ) 
		{
			if ( node.ChildrenByKey.Count == 0 ) return 1;
			return node.ChildrenByKey.Sum( i => i.Value.CountItems() );
		}

		/// <summary>
		/// Adds the sizes of the three collections, so an item that appears in more than one is
		/// counted in each.
		/// </summary>
		public static int CountItems<T>( this ChangeSet<T> changes ) 
		{
			return changes.Pairs.Count + changes.Added.Count + changes.Removed.Count;
		}

		public static int CountItems<T>( this List<T> list ) 
		{
			return list.Count;
		}

		/// <summary>
		/// Breadth-first hop counts from node. Each point is marked visited when it is enqueued, so
		/// it gets one depth, the shortest. Example: in the chain A-B-C, starting from A gives A=0,
		/// B=1, C=2. Unreachable points are absent from the result, and an unknown start logs an
		/// error and returns an empty map.
		/// </summary>
		public static Dictionary<Point2<T>, int> ComputeDepths<T>( this Dictionary<Point2<T>, List<Point2<T>>> adjacency, Point2<T> node ) 
		{
			Dictionary<Point2<T>, int> depths = new Dictionary<Point2<T>, int>();
			if ( !adjacency.ContainsKey( node ) ) 
			{
				Logger.LogError( StringTable.GetCachedText511() );
				return depths;
			}
			Dictionary<Point2<T>, bool> visited = new Dictionary<Point2<T>, bool>();
			Queue<Point2<T>> queue = new Queue<Point2<T>>();
			queue.Enqueue( node );
			depths[node] = 0;
			visited[node] = true;
			while ( queue.Count > 0 ) 
			{
				// Reuses the parameter as the current node. Every neighbor must also be a key of
				// adjacency, or the lookup throws.
				node = queue.Dequeue();
				foreach ( Point2<T> i in adjacency[node] ) 
				{
					if ( !visited.ContainsKey( i ) ) 
					{
						queue.Enqueue( i );
						depths[i] = depths[node] + 1;
						visited[i] = true;
					}
				}
			}
			return depths;
		}

		public static Dictionary<Point2<T>, int> ComputeDepths<T>( this Batch<T> batch, Point2<T> node ) 
		{
			Dictionary<Point2<T>, List<Point2<T>>> adjacency = batch.BuildAdjacency();
			Dictionary<Point2<T>, int> depths = adjacency.ComputeDepths( node );
			return depths;
		}

		/// <summary>
		/// Returns null for a null holder, but an empty DefaultEntity when any filter column or the
		/// sort column is missing.
		/// </summary>
		public static DefaultEntity FindRowByValues( this TableHolder holder, List<string> columns, List<object> values, string sortColumn, bool exactMatch = true ) 
		{
			if( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText512() );
				return null;
			}
			if ( !holder.HasColumns( columns.Concat( new string[]{sortColumn} ).ToList() ) ) return new DefaultEntity();
			return holder.SelectFirstRow( columns.BuildFilter( values, exactMatch ), sortColumn );
		}

		public static DefaultEntity SelectFirstRow( this TableHolder holder, string filter, string sort ) 
		{
			if ( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText513() );
				return null;
			}
			// Select sorts by the sort expression. First throws when no row matches the filter.
			return holder.Table.Select( filter, sort ).First().ToEntity( holder.Table.Columns );
		}

		/// <summary>
		/// Level t holds the files directly inside the folders t steps below root: level 0 is
		/// root's own files, level 1 is its immediate subfolders' files, and so on. GetFiles and
		/// GetDirectories look one level only, and depth 0 returns an empty map.
		/// </summary>
		public static Dictionary<int, List<string>> ListFilesByDepth( string root, string pattern = "*", int depth = 1 ) 
		{
			Dictionary<int, List<string>> result = new Dictionary<int, List<string>>();
			List<string> folders = new List<string>() { root };
			for ( int t = 0; t < depth; t++ ) 
			{
				result.Add( t, new List<string>() );
				List<string> subFolders = new List<string>();
				foreach ( string i in folders ) 
				{
					result[t].AddRange( Directory.GetFiles( i, pattern ).ToList() );
					subFolders.AddRange( Directory.GetDirectories( i ).ToList() );
				}
				folders = subFolders;
			}
			return result;
		}

		/// <summary>
		/// Zip pairs the intervals by position and stops at the shorter vector. Each dimension adds
		/// the square of MaxSpan. A null argument logs an error and yields 0.
		/// </summary>
		public static double SumSquaredOverlap( this IntervalVector first, IntervalVector second ) 
		{
			if(first==null || second==null)
			{
				Logger.LogError( StringTable.GetCachedText514() );
				return 0;
			}
			return first.Intervals.Zip( second.Intervals, (i,j) => Math.Pow( i.MaxSpan( j ), 2 ) ).Sum();
		}

		/// <summary>
		/// The dimension whose closest endpoint pair is nearest contributes that squared endpoint
		/// gap. Every other dimension contributes squared MaxSpan. Example: [0,2] vs [5,9] gives a
		/// gap of 3 in dimension 0, and [0,1] vs [0,4] gives 0 in dimension 1. Dimension 1 is
		/// therefore k, and the result is 0² + 9² = 81. second must have at least as many intervals
		/// as first, because it is indexed by first's length.
		/// </summary>
		public static double TrimmedSquaredDistance( this IntervalVector first, IntervalVector second ) 
		{
			if(first==null || second==null)
			{
				Logger.LogError( StringTable.GetCachedText514() );
				return 0;
			}
			int k = 0; double r = double.MaxValue;
			for (int i = 0; i < first.Intervals.Length; i++) 
			{
				double t = first.Intervals[i].MinEndpointGap( second.Intervals[i] );
				if( t < r) 
				{
					r = t;
					k = i;
				}
			}
			double s = r*r;

			for (int i = 0; i < first.Intervals.Length; i++) 
			{
				if ( i == k ) continue;
				s += Math.Pow( first.Intervals[i].MaxSpan( second.Intervals[i] ), 2 );
			}
			return s;
		}

		/// <summary>
		/// The width from one interval's low end to the other's high end, taking the larger of the
		/// two ways. For [0,1] and [3,5] it is max(5-0, 1-3) = 5.
		/// </summary>
		private static double MaxSpan( this Interval first, Interval second )
		{
			return Math.Max( second.High - first.Low, first.High - second.Low );
		}

		/// <summary>
		/// The smallest absolute difference among the four endpoint pairings. For [0,2] vs [5,9]
		/// the differences are -5, -9, -3 and -7, so the result is 3.
		/// </summary>
		private static double MinEndpointGap( this Interval first, Interval second )
		{
			double[] gaps = new double[] { first.Low - second.Low, first.Low - second.High, first.High - second.Low, first.High - second.High };
			return gaps.Min( i => Math.Abs( i ) );
		}

		public static List<Point2<T>> FindItemsByValue<T>( this Batch<T> batch, T value ) 
		{
			return batch.Points.FindAll( i => i.Data.Equals( value ) );
		}

		/// <summary>
		/// Compares a squared distance with the squared tolerance, so the test is the same as
		/// comparing the true gap distance with tolerance.
		/// </summary>
		public static bool IsNear( this IntervalVector first, IntervalVector second, double tolerance = 1e-06 )
		{
			if( first == null || second == null ) return false;
			return first.SquaredGapDistance( second ) < tolerance * tolerance;
		}

		public static bool Overlaps( this Interval first, Interval second, double tolerance = 1e-06 ) 
		{
			if(first==null || second == null ) return false;
			return first.Gap( second ) < tolerance;
		}

		public static bool ContainsValue( this Interval interval, double value, double tolerance = 1e-06 ) 
		{
			if(interval==null) return false;
			// Both bounds are strict, so a value equal to Low or High is outside.
			return value > interval.Low && value < interval.High;
		}

		/// <summary>
		/// Composite types are rejected, because CountOfType stops at a matching node and counting
		/// containers would skip what they hold.
		/// </summary>
		public static bool HasExactlyTwoOfType( this ConfigBase config, Type type ) 
		{
			if( !typeof(ConfigBase).IsAssignableFrom( type ) )
			{
				Logger.LogError( string.Format( StringTable.GetCachedText498(), type, StringTable.GetCachedText499() ) );
				return false;
			}
			if(typeof(CompositeFilterNode).IsAssignableFrom( type ))
			{
				Logger.LogError( StringTable.GetCachedText515() );
				return false;
			}
			return config.CountOfType( type, count:0 )==2;
		}

		/// <summary>
		/// A node of the exact type counts once, and its subtree is not searched. ItemGroup items
		/// are counted in sequence and stop early at 2. Each ChildGroup entry is counted separately
		/// from the same starting count and the largest is kept, so parallel branches are not added
		/// together. A NodeReference continues through its Parent.
		/// </summary>
		private static int CountOfType( this ConfigBase config, Type type, int count ) 
		{
			Type q = config.GetType();
			if ( q == type )
			{
				count++;
				return count;
			}
			if ( config is ItemGroup itemGroup )
			{
				foreach ( ConfigBase j in itemGroup.Items )
				{
					count = j.CountOfType( type, count );
					if ( count == 2 ) return count;
				}
			}
			else if ( config is ChildGroup childGroup ) return childGroup.Entries.Select( c => c.CountOfType( type, count ) ).Max();
			else if ( config is NodeReference reference ) return reference.Parent.CountOfType( type, count );
			return count;
		}

		/// <summary>
		/// Gathers the values of every node whose Totals lies within tolerance of target, where
		/// tolerance is measured as the gap distance. Once a node fails, its whole subtree is
		/// skipped.
		/// </summary>
		public static IEnumerable<T> FindNearbyItems<T>( this TreeNode<T> root, IntervalVector target, double tolerance = 1e-06 ) 
		{
			if (target==null) return new List<T>();
			return root.CollectMatchingDescendants<TreeNode<T>, T>( i => i.Totals?.IsNear( target, tolerance )==true );
		}

		/// <summary>
		/// A node that fails the predicate prunes its subtree. A node that passes returns its
		/// matching descendants' values first, then its own. A null node yields an empty list.
		/// </summary>
		public static IEnumerable<T> CollectMatchingDescendants<TNode, T>( this TNode node, Func<TNode,bool> predicate ) where TNode : IBounded<T> 
		{
			if(node!=null && predicate(node))
			{
				return node.GetChildren<TNode, T>().SelectMany( c => c.CollectMatchingDescendants<TNode, T>( predicate ) ).Concat( node.GetChildrenOrEmpty<T>() );
			}
			return new List<T>();
		}

		/// <summary>
		/// Returns every point none of whose neighbors is deeper in the breadth-first search from
		/// start: the local maxima of hop distance. Every point must be reachable from start,
		/// because depths is indexed directly.
		/// </summary>
		public static List<Point2<T>> FindEntryPoints<T>( this Batch<T> batch, Point2<T> start ) 
		{
			List<Point2<T>> result = new List<Point2<T>>();
			Dictionary<Point2<T>, List<Point2<T>>> adjacency = batch.BuildAdjacency();
			Dictionary<Point2<T>, int> depths = adjacency.ComputeDepths( start );
			foreach ( Point2<T> point in batch.Points )
			{
				int depth = depths[point]; bool isDeepest = true;
				foreach ( Point2<T> neighbor in adjacency[point] ) {
					if ( depths[neighbor] > depth ) { isDeepest = false; break; }
				}
				if ( isDeepest ) result.Add( point );
			}
			return result;
		}

		/// <summary>
		/// The value type is taken from the first non-null item's property, and every other item is
		/// compared on that basis. Strings match by substring or by equality, optionally ignoring
		/// case. Other types convert value with Convert.ChangeType and compare through dynamic ==.
		/// Example: an int property with value "5" matches items whose property is 5. Duplicate
		/// references are removed at the end.
		/// </summary>
		public static List<T> FilterByProperty<T>( this List<T> items, string propertyName, object value, bool ignoreCase = false, bool exactMatch = true )
		{
			if(items == null || items.Count == 0)
			{
				Logger.LogWarning( StringTable.GetCachedText516() );
				return new List<T>();
			}
			items = items.Where( i => i != null ).ToList();
			if ( items.Count == 0 ) 
			{
				Logger.LogError( StringTable.GetCachedText517() );
				return new List<T>();
			}
			else if ( propertyName == null ) 
			{
				Logger.LogError( StringTable.GetCachedText518() );
				return new List<T>();
			}
			else if ( value == null ) 
			{
				Logger.LogError( StringTable.GetCachedText519() );
				return new List<T>();
			}
			Type propertyType = Cloner.GetPropertyValue( items.First(), propertyName )?.GetType();
			if ( propertyType == null ) 
			{
				Logger.LogError( StringTable.GetCachedText520() );
				return new List<T>();
			}
			List<T> result = new List<T>();
			if ( propertyType == typeof( string ) ) 
			{
				if ( !exactMatch )
				{
					// Case is folded on both sides with ToLower for the substring test. The
					// equality branch below uses CurrentCultureIgnoreCase instead.
					if( ignoreCase ) result.AddRange( items.Where( i => Cloner.GetPropertyValue( i, propertyName ) != null && Cloner.GetPropertyValue( i, propertyName ).ToString().ToLower().Contains( value.ToString().ToLower() ) ).ToList() );
					else result.AddRange( items.Where( i => Cloner.GetPropertyValue( i, propertyName ) != null && Cloner.GetPropertyValue( i, propertyName ).ToString().Contains( value.ToString() ) ).ToList() );
				}
				else 
				{
					if ( ignoreCase ) result.AddRange( items.Where( i => Cloner.GetPropertyValue( i, propertyName ) != null && Cloner.GetPropertyValue( i, propertyName ).ToString().Equals( value.ToString(), StringComparison.CurrentCultureIgnoreCase ) ).ToList() );
					else result.AddRange( items.Where( i => Cloner.GetPropertyValue( i, propertyName ) != null && Cloner.GetPropertyValue( i, propertyName ).ToString().Equals( value.ToString() ) ).ToList() );
				}
			}
			else 
			{
				dynamic converted = Convert.ChangeType( value, propertyType );
				result = items.Where( i => (dynamic)Convert.ChangeType( Cloner.GetPropertyValue( i, propertyName ), propertyType ) == converted ).ToList();
			}
			return result.Distinct().ToList();
		}

		/// <summary>
		/// Group keys are the boxed property values, compared with Equals. Groups appear in order
		/// of each key's first occurrence.
		/// </summary>
		public static List<List<T>> GroupByProperty<T>( this List<T> items, string propertyName ) 
		{
			var groups = items.GroupBy( i => Cloner.GetPropertyValue( i, propertyName ) );
			List<List<T>> result = new List<List<T>>();
			foreach ( var group in groups ) result.Add( group.ToList() );
			return result;
		}

		public static List<T> SortByProperty<T>( this List<T> items, string propertyName )
		{
			if(items == null || items.Count == 0)
			{
				Logger.LogWarning( StringTable.GetCachedText521() );
				return new List<T>();
			}
			items = items.Where( i => i!=null ).ToList();
			if(items.Count == 0)
			{
				Logger.LogError(StringTable.GetCachedText522() );
				return new List<T>();
			}
			// A property is read from the first item's type, so items of mixed runtime types are
			// refused with null.
			int typeCount = items.GroupBy( i => i.GetType() ).Count();
			if(typeCount!=1)
			{
				Logger.LogError(StringTable.GetCachedText523());
				return null;
			}
			try 
			{
				// Names holding that StringTable marker skip the direct reflection path and go
				// straight to Cloner lookup, as do names the type does not expose as a property.
				if(!propertyName.Contains(StringTable.Text166()) ) 
				{
					System.Reflection.PropertyInfo property = items.First().GetType().GetProperty( propertyName );
					// ToList forces the sort inside the try, so an exception from comparing values
					// is caught below and turned into null.
					if( property!=null ) return items.OrderBy( i => property.GetValue( i ) ).ToList();
				}
				Logger.LogInfo(StringTable.GetCachedText524() );
				return items.OrderBy( i => Cloner.GetPropertyValue( i, propertyName ) ).ToList();
			}
			catch
			{
				Logger.LogWarning(StringTable.GetCachedText525() );
				return null;
			}
		}

		/// <summary>
		/// Segment endpoints are compared by reference through the object casts. Code1 follows
		/// segments outward (start to end), Code0 inward (end to start), and Code2 does both.
		/// Distinct drops a neighbor reached by more than one segment.
		/// </summary>
		public static List<Point2<T>> GetNeighbors<T>( this Batch<T> batch, Point2<T> point, ErrorCode direction = ErrorCode.Code1 ) 
		{
			List<Point2<T>> result = new List<Point2<T>>();
			switch(direction) 
			{
				case ErrorCode.Code2:
				result.AddRange( batch.Segments.Where( i => (object)i.Start==point ).Select( i => i.End ).ToList() );
				result.AddRange( batch.Segments.Where( i => (object)i.End==point ).Select( i => i.Start ).ToList() );
				break;
				case ErrorCode.Code0:
				result.AddRange( batch.Segments.Where( i => (object)i.End==point ).Select( i => i.Start ).ToList() );
				break;
				case ErrorCode.Code1:
				result.AddRange( batch.Segments.Where( i => (object)i.Start==point ).Select( i => i.End ).ToList() );
				break;
			}
			return result.Distinct().ToList();
		}

		public static Point2<T> GetOpposite<T>( this Segment<T> segment, Point2<T> point ) 
		{
			// Matches by reference. A point that is not an endpoint yields null.
			if( (object)point == (object)segment.Start ) return segment.End;
			if( (object)point == (object)segment.End ) return segment.Start;
			return null;
		}

		public static T GetFirstValue<T>( this Ranking<T> ranking ) where T : System.IComparable<T>
		{
			// An empty Entries list throws on this index.
			T first = ranking.Entries[0];
			return first;
		}

		public static List<T> RemoveNulls<T>( this IEnumerable<T> items ) 
		{
			return items.Where( i => i != null ).ToList();
		}

		/// <summary>
		/// Dispatches at run time to the GetMembers overload for ItemGroup, ChildGroup or
		/// NodeReference.
		/// </summary>
		public static List<ConfigBase> GetNestedChildren( this CompositeFilterNode node ) 
		{
			return GetMembers( (dynamic)node );
		}

		public static List<ConfigBase> GetMembers( this ItemGroup group ) 
		{
			if( group == null )
			{
				Logger.LogError( StringTable.GetCachedText526() );
				return new List<ConfigBase>();
			}
			return group.Items;
		}

		public static List<ConfigBase> GetMembers( this ChildGroup group ) 
		{
			if( group == null )
			{
				Logger.LogError( StringTable.GetCachedText527() );
				return new List<ConfigBase>();
			}
			return group.Entries;
		}

		/// <summary>
		/// A reference's only member is its Parent, so descending into it walks upward. A null
		/// Parent gives an empty list.
		/// </summary>
		public static List<ConfigBase> GetMembers( this NodeReference reference ) 
		{
			if( reference == null )
			{
				Logger.LogError( StringTable.GetCachedText528() );
				return new List<ConfigBase>();
			}
			List<ConfigBase> members = new List<ConfigBase>();
			if ( reference.Parent != null ) members.Add( reference.Parent );
			return members;
		}

		/// <summary>
		/// Left unsquare-rooted, because callers only compare it or test it against a squared
		/// radius.
		/// </summary>
		internal static double SquaredDistance( this Vector3D first, Vector3D second ) 
		{
			double k = first.X-second.X;
			double l = first.Y-second.Y;
			double m = first.Z-second.Z;
			return k*k+l*l+m*m;
		}

        /// <summary>
        /// Overlapping or touching dimensions add 0. Example: [0,1] vs [3,4] adds 2² = 4, and [0,5]
        /// vs [2,3] adds 0.
        /// </summary>
        public static double SquaredGapDistance( this IntervalVector first, IntervalVector second ) 
		{
			if( first == null || second == null ) 
			{
				Logger.LogError( StringTable.GetCachedText529() );
				return 0;
			}
			return first.Intervals.Zip( second.Intervals, (i,j) => Math.Pow( i.Gap( j ), 2 ) ).Sum();
		}

		private static double Gap( this Interval first, Interval second ) 
		{
			if ( first.High < second.Low ) return second.Low - first.High;
			if ( first.Low > second.High ) return first.Low - second.High;
			return 0;
		}

		/// <summary>
		/// The key range is inclusive on every axis, so min (0,0,0) and max (1,1,1) probe 8
		/// buckets. If min exceeds max on any axis, nothing is probed. Keys absent from Buckets are
		/// skipped.
		/// </summary>
		public static List<Sample<T>> CollectInRange<T>( this Histogram<T> histogram, Point3D min, Point3D max ) 
		{
			Dictionary<Point3D, List<Sample<T>>> buckets = histogram.Buckets;
			List<Sample<T>> result = new List<Sample<T>>();
			for ( int i = min.X; !( i > max.X ); i++ ) 
			{
				for ( int j = min.Y; !( j > max.Y ); j++ ) 
				{
					for ( int k = min.Z; !( k > max.Z ); k++ ) 
					{
						Point3D key = new Point3D { X = i, Y = j, Z = k };
						if ( buckets.ContainsKey( key ) ) 
						{
							foreach ( Sample<T> m in buckets[key] ) result.Add( m );
						}
					}
				}
			}
			return result;
		}

		public static List<DefaultEntity> GetItems( this TableHolder holder ) 
		{
			if( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText530() );
				return new List<DefaultEntity>();
			}
			return holder.Table.Select().ToEntities( holder.Table.Columns );
		}

		/// <summary>
		/// Dynamic dispatch picks the TreeNode overload, which returns the node's Values. Any other
		/// node type hits the logging overload, whose null becomes an empty list.
		/// </summary>
		public static IEnumerable<T> GetChildrenOrEmpty<T>( this IBounded<T> node ) 
		{
			return GetItems( (dynamic)node ) ?? new List<T>();
		}

		public static List<T> GetItems<T>( this TreeNode<T> node ) 
		{
			return node?.Values ?? new List<T>();
		}

		private static IEnumerable<T> GetItems<T>( this IBounded<T> node ) 
		{
			Logger.LogError( StringTable.GetCachedText510() + node.GetType().Name );
			return null;
		}

		public static List<DefaultEntity> FindRows( this TableHolder holder, List<string> columns, List<object> values, bool exactMatch = true ) 
		{
			if ( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText531() );
				return new List<DefaultEntity>();
			}
			if ( !holder.HasColumns( columns ) ) return new List<DefaultEntity>();
			return holder.SelectRowsByFilter( columns.BuildFilter( values, exactMatch ) );
		}

		/// <summary>
		/// The sort column is checked for existence together with the filter columns before the
		/// query runs.
		/// </summary>
		public static List<DefaultEntity> FindRows( this TableHolder holder, List<string> columns, List<object> values, string sortColumn, bool exactMatch = true ) 
		{
			if ( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText531() );
				return new List<DefaultEntity>();
			}
			if ( !holder.HasColumns( columns.Concat( new []{sortColumn} ).ToList() ) ) return new List<DefaultEntity>();
			return holder.SelectRowsSorted( columns.BuildFilter( values, exactMatch ), sortColumn );
		}

		/// <summary>
		/// Joins the clauses column, operator, value in order, starting from a fixed prefix, with a
		/// separator between clauses. values must have at least as many entries as columns, and a
		/// null value adds no text. Values are inserted as their raw ToString text.
		/// </summary>
		private static string BuildFilter( this List<string> columns, List<object> values, bool exactMatch ) 
		{
			string filter = StringTable.Text010();
			string op = exactMatch ? StringTable.GetCachedText533() : StringTable.GetCachedText532();
			for ( int i = 0; i < columns.Count; i++ ) {
				filter += columns[i] + op + values[i]?.ToString();
				if (i != columns.Count - 1) filter += StringTable.GetCachedText534();
			}
			return filter;
		}

		public static List<DefaultEntity> SelectRows( this TableHolder holder, List<string> columns, List<object> values ) 
		{
			if( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText535() );
				return new List<DefaultEntity>();
			}
			if ( !holder.HasColumns( columns ) ) return new List<DefaultEntity>();
			// Builds the same shape of filter as BuildFilter, but with one fixed operator.
			string filter = StringTable.Text010();
			for ( int i = 0; i < columns.Count; i++ ) 
			{
				filter += columns[i] + StringTable.GetCachedText536() + values[i]?.ToString();
				if ( i != columns.Count - 1 ) filter += StringTable.GetCachedText534();
			}
			return holder.SelectRowsByFilter( filter );
		}
		
		public static List<DefaultEntity> SelectRowsByFilter( this TableHolder holder, string filter ) 
		{
			if ( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText535() );
				return new List<DefaultEntity>();
			}
			return holder.Table.Select( filter ).ToEntities( holder.Table.Columns );
		}

		public static List<DefaultEntity> SelectRowsSorted( this TableHolder holder, string filter, string sort ) 
		{
			if ( holder == null ) 
			{
				Logger.LogError( StringTable.GetCachedText535() );
				return new List<DefaultEntity>();
			}
			return holder.Table.Select( filter, sort ).ToEntities( holder.Table.Columns );
		}

		private static List<DefaultEntity> ToEntities( this DataRow[] rows, DataColumnCollection columns ) 
		{
			List<DefaultEntity> entities = new List<DefaultEntity>();
			foreach ( DataRow i in rows ) 
			{
				entities.Add( i.ToEntity( columns ) );
			}
			return entities;
		}

		/// <summary>
		/// Three column names map to dedicated fields. Labels is set only when the cell already
		/// holds a HashSet&lt;string&gt;; otherwise it gets an empty set. The UniqueId cell must
		/// hold a Guid for the cast to succeed. Every other column goes into Attributes2 under its
		/// column name.
		/// </summary>
		private static DefaultEntity ToEntity( this DataRow row, DataColumnCollection columns ) 
		{
			DefaultEntity entity = new DefaultEntity();
			foreach ( DataColumn i in columns ) 
			{
				if ( i.ColumnName == StringTable.Text117() ) entity.Description = row[i].ToString();
				else if( i.ColumnName == StringTable.Text260() ) entity.Labels = row[i] as HashSet<string> ?? new HashSet<string>();
				else if( i.ColumnName == StringTable.Text255() ) entity.UniqueId = (Guid)row[i];
				else entity.Attributes2[i.ColumnName] = row[i];
			}
			return entity;
		}
	}
}
