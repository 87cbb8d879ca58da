/*
 * Merges curve chains whose ends meet, joins indexed meshes by shifting their indices, cuts a
 * per-vertex height field into contour polylines at given levels and fills each contour as a fan,
 * and offsets a polyline sideways by a list of distances. The offset path starts in
 * BuildOffsetPaths. It turns corners into nodes and segments into edges that carry a unit
 * direction and an in-plane normal, then runs TraceOffsetCurves once for each side.
 * TraceOffsetCurves moves all nodes together in sub-steps. Each sub-step is cut short by edge
 * collapse and, when ShowFaces is set, by collisions found by LimitStepByCollisions. Nodes and
 * edges are changed in place and share indices, so node j starts edge j.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using Analytics;
using DataBuilders;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry {

	/// <summary>
	/// Provides a set of methods for transforming data structures.<br/>
	/// UI-independent.
	/// </summary>
	/// <remarks>
	/// initial development : 2019-04-23
	/// </remarks>
	public static partial class GeometryExtensions {
		
		#region ミニマム

		/// <summary>
		/// <para>Mergies duplicated <seealso cref="CompositeCurve"/>.</para>
		/// </summary>
		/// <param name="curves"></param>
		/// <param name="tolerance"></param>
		/// <returns></returns>
		public static List<CompositeCurve> MergeCloseChains( this List<Curve2> curves, double tolerance = 1E-06 ) {
			if ( curves == null ) return null;
			// Non-composite curves are wrapped in a new CompositeCurve holding their
			// ExpandInstrument pieces, while CompositeCurve inputs are used as the same objects,
			// so their Curves lists receive merged pieces.
			List<CompositeCurve> chains = new List<CompositeCurve>();
			foreach ( var curve in curves )
				if ( curve is CompositeCurve ) chains.Add( curve as CompositeCurve );
				else chains.Add( new CompositeCurve() { Curves = new List<Curve2>( curve.ExpandInstrument() ) } );
			if ( chains.Count < 2 ) return chains;

			// Comparing squared distances avoids square roots; the default tolerance 1E-06 becomes
			// 1E-12.
			double squaredTolerance = tolerance * tolerance;
			for ( int i = 0 ; i < chains.Count ; i++ ) {
				for ( int j = i + 1 ; j < chains.Count ; j++ ) {
					// The four tests pair the GetValue point and EndPoint of chain i with those of
					// chain j. Chain i is always absorbed into chain j and is reversed first when
					// like ends meet, so chain j keeps its own order.
					if ( chains[ j ].GetValue().DistanceSquared( chains[ i ].GetValue() ) <= squaredTolerance ) {
						// The chain is turned around into a new curve list, so that a list shared
						// with the input CompositeCurve is not reordered in place. Both the order
						// of pieces and the direction of each piece are reversed.
						chains[ i ].Curves = GeometryExtensions2.Reverse( chains[ i ] ).Curves;
						chains[ j ].Curves.InsertRange( 0, chains[ i ].Curves );
						// RemoveAt( i-- ) together with the loop's i++ revisits the same index,
						// which now holds the next chain. The grown chain j is still ahead in the
						// list and is tested again later, so long chains join within one call.
						chains.RemoveAt( i-- );
						break;
					}
					if ( chains[ j ].GetValue().DistanceSquared( chains[ i ].EndPoint() ) <= squaredTolerance ) {
						chains[ j ].Curves.InsertRange( 0, chains[ i ].Curves );
						chains.RemoveAt( i-- );
						break;
					}
					if ( chains[ j ].EndPoint().DistanceSquared( chains[ i ].GetValue() ) <= squaredTolerance ) {
						chains[ j ].Curves.AddRange( chains[ i ].Curves );
						chains.RemoveAt( i-- );
						break;
					}
					if ( chains[ j ].EndPoint().DistanceSquared( chains[ i ].EndPoint() ) <= squaredTolerance ) {
						chains[ i ].Curves = GeometryExtensions2.Reverse( chains[ i ] ).Curves;
						chains[ j ].Curves.AddRange( chains[ i ].Curves );
						chains.RemoveAt( i-- );
						break;
					}
				}
			}
			return chains;
		}

		/// <summary>
		/// <para>Concatenates polygons.<br/>
		/// No vertex is added nor deleted.</para>
		/// </summary>
		/// <param name="list"></param>
		/// <param name="optimizes"></param>
		/// <param name="tolerance"></param>
		/// <returns></returns>
		public static PointIndexSet CombineMeshes( this List<PointIndexSet> list, bool optimizes = true, double tolerance = 1E-06 ) {
			if ( list == null || list.Count == 0 ) return null;
			// The first set's lists are copied so that appending does not grow the caller's lists.
			var combined = new PointIndexSet() {
				Positions = new List<Vector3D>( list[ 0 ].Positions ),
				Ranges = new List<IndexRange>( list[ 0 ].Ranges )
			};

			for ( var i = 1 ; i < list.Count ; i++ ) {
				var item = list[ i ];
				// Later indices are shifted past the positions already added: if the first set has
				// 4 positions, a SourceIndex of 0 in the second set becomes 4.
				int offset = combined.Positions.Count;
				combined.Positions.AddRange( item.Positions );
				foreach ( var range in item.Ranges )
					combined.Ranges.Add( new IndexRange() {
						SourceIndex = range.SourceIndex + offset,
						TargetIndex = range.TargetIndex + offset,
						SourceOffset = range.SourceOffset + offset,
						TargetOffset = range.TargetOffset == -1 ? -1 : range.TargetOffset + offset
					} );
			}
			if ( optimizes ) {
				// Without optimizes, coincident positions that come from different sets stay as
				// separate vertices.
				combined = combined.MergeVertices( tolerance );
			}
			return combined;
		}

		/// <summary>
		/// <para>Triangulates the polygon.</para>
		/// </summary>
		/// <param name="polygon"></param>
		/// <param name="heights"></param>
		/// <param name="levels"></param>
		/// <returns></returns>
		public static List<PointIndexSet> SliceFieldByLevels( this MeshData polygon, List<double> heights, List<double> levels ) {
			// The heights must match the vertices one to one; otherwise an error is logged and an
			// empty list is returned.
			if ( ! ( polygon?.Vertices != null && heights != null ) || polygon.Vertices.Count != heights.Count ) {
				StringTable.GetCachedText723().LogError();
				return new List<PointIndexSet>();
			}
			if ( levels == null ) return new List<PointIndexSet>();
			// One point list and one range list are kept per level, so the Zip at the end yields
			// one PointIndexSet per level, in level order.
			var pointLists = new List<List<Vector3D>>();
			var rangeLists = new List<List<IndexRange>>();
			for ( int i = 0 ; i < levels.Count ; i++ ) {
				pointLists.Add( new List<Vector3D>() );
				rangeLists.Add( new List<IndexRange>() );
			}
			PointIndexSet flat = polygon.ToPathData();
			foreach ( var group in polygon.VertexFaceGroups() ) {
				var remapped = flat.RemapIndices( group, heights );
				// Each group is remapped to its own mesh (First) and heights (Second), cut per
				// level, and the segments of each level are joined into polylines by MergeChains.
				var isoLines = remapped.First.ExtractIsoLines( remapped.Second, levels ).Select( ( segments ) => segments.MergeChains( 1E-06 ) ).ToList();
				for ( int level = 0 ; level < levels.Count ; level++ ) foreach ( var polyline in isoLines[ level ] ) {
					pointLists[ level ].AddRange( polyline.Corners.Skip( 1 ) );
					int count = pointLists[ level ].Count;
					// Skip(1) drops the first corner, so a polyline with 5 corners adds 4 points.
					// With count = 4 and cornerCount = 4, k = 1 gives (0, 2, 3) and k = 2 gives
					// (0, 1, 2): cornerCount - 2 index triples fanned around the first added
					// point, walking backwards.
					for ( int cornerCount = polyline.Corners.Count - 1, k = 1 ; k < cornerCount - 1 ; k++ ) {
						rangeLists[ level ].Add( new IndexRange() { SourceIndex = count - cornerCount, TargetIndex = count - ( k + 1 ), SourceOffset = count - k } );
					}
				}
			}
			return pointLists.Zip( rangeLists, ( points, ranges ) => new PointIndexSet() { Positions = points, Ranges = ranges } ).ToList();
		}

		/// <summary>
		/// <para>Instantiates a set of toposes that form the given polyhedron, which has no inner polyhedron.<br/>
		/// The polyhedron is an array of the polygons.</para>
		/// </summary>
		/// <param name="mesh"></param>
		/// <param name="heights"></param>
		/// <param name="levels"></param>
		/// <returns></returns>
		public static List<List<LineSegment>> ExtractIsoLines( this PointIndexSet mesh, List<double> heights, List<double> levels ) {
			if ( ! ( mesh?.Positions != null && heights != null ) || mesh.Positions.Count != heights.Count ) {
				StringTable.GetCachedText723().LogError();
				return new List<List<LineSegment>>();
			}
			if ( levels == null ) return new List<List<LineSegment>>();

			// One segment list is kept per level, matching the order of levels.
			var segments = new List<List<LineSegment>>();
			for ( int i = 0 ; i < levels.Count ; i++ ) segments.Add( new List<LineSegment>() );

			foreach ( var range in mesh.Ranges ) {
				var pending = new Vector3D[ levels.Count ];
				// 各三角面を底面に向かって切る
				var indices = range.ToIndexArray();
				for ( int k = 0 ; k < indices.Length ; k++ ) {
					// The modulo wraps the last index back to the first, so the closing side of
					// each polygon is tested too.
					int next = indices[ ( k + 1 ) % indices.Length ];
					int current = indices[ k ];
					var crossings = InterpolateCrossings( mesh.Positions[ current ], heights[ current ], mesh.Positions[ next ], heights[ next ], levels );
					for ( int level = 0 ; level < crossings.Count ; level++ ) {
						Vector3D crossing = crossings[ level ];
						if ( crossing == null ) continue;
						// The first crossing of a level waits in pending and the next one closes a
						// segment. Because pending is created anew for each range, a leftover odd
						// crossing is dropped.
						if ( pending[ level ] == null ) pending[ level ] = crossing;
						else {
							segments[ level ].Add( new LineSegment() { First = pending[ level ], Second = crossing } );
							pending[ level ] = null;
						}
					}
				}
			}
			return segments;
		}

		/// <summary>
		/// 線分ABをh1:h2に内分する分割点を求める
		/// </summary>
		/// <param name="p1"></param>
		/// <param name="h1"></param>
		/// <param name="p2"></param>
		/// <param name="h2"></param>
		/// <param name="levels"></param>
		/// <returns></returns>
		private static List<Vector3D> InterpolateCrossings( Vector3D p1, double h1, Vector3D p2, double h2, List<double> levels ) {
			Interval range = Builders.CreateRange( h1, h2 );// 端点の座標を並び替える
			// When h1 equals h2 the span is zero, and a level within tolerance gives the crossing
			// at p1.
			double span = range.High - range.Low;// I1とI2が同一な場合、0になるので注意

			var crossings = new List<Vector3D>();
			foreach ( double level in levels ) {
				// The 1E-06 tolerance lets a level equal to an endpoint height still count. A
				// level outside the range adds null, so the list keeps one slot per level.
				if ( ! range.ContainsValue( level, 1E-06 ) ) {
					crossings.Add( null );
				} else {
					// Measuring from h1 keeps the ratio oriented from p1 whichever end is higher:
					// h1 = 20, h2 = 10 and level 12 give distance 8, span 10 and ratio 0.8, a
					// point 80% of the way to p2.
					double distance = Abs( level - h1 );
					double ratio = span > 0 ? distance / span : 0;
					crossings.Add( p1 + ( p2 - p1 ) * ratio );
				}
			}
			return crossings;
		}
		
		#endregion

		#region 問題児

		/// <summary>
		/// <para>Translates the arc vertically.<br/>
		/// Version 2.0.0, 20190423</para>
		/// </summary>
		/// <param name="arc"></param>
		/// <param name="distances"></param>
		/// <param name="normal"></param>
		/// <param name="settings"></param>
		/// <param name="flatten"></param>
		/// <param name="minLength"></param>
		/// <param name="margin"></param>
		/// <returns></returns>
		public static List<Polyline> BuildOffsetPaths( this Polyline arc, List<double> distances, Vector3 normal = null, VisibilityFlags settings = null, bool flatten = false, double minLength = 1E-06, double margin = 1E-06 ) {
			// A missing arc, or one shorter than minLength, gives null; no distances give an empty
			// list.
			if ( arc == null || arc.PathLength() < minLength ) return null;
			if ( distances == null || distances.Count == 0 ) return new List<Polyline>();
			// A single zero distance returns the input arc itself, not a copy.
			if ( distances.Count == 1 && distances[ 0 ] == 0 ) return new List<Polyline>() { arc };
			if ( ! arc.IsValid( minLength ) ) {
				StringTable.GetCachedText724().LogError();
				return null;
			}
			settings = settings ?? new VisibilityFlags();
			if ( settings.ShowFaces ) {
				if ( ! settings.ShowEdges ) {
					// ShowFaces needs ShowEdges. The flags are copied before they are changed so
					// that the caller's object stays as it was.
					settings = settings.DeepCopy();
					settings.ShowEdges = true;
					StringTable.GetCachedText725().LogWarning();
				}
			}

			bool isClosed = arc.IsClosed2( minLength );
			var points = new List<Vector3D>( arc.Corners );

			#region 初期設定
			if ( normal == null )
				if ( ! isClosed ) {// 開いた弧の場合
					int index = 2;
					Vector3 first = points[ 1 ] - points[ 0 ];
					do {
						if ( index >= points.Count ) {
							StringTable.GetCachedText726().LogError();
							return null;
						}
						// The first segment is crossed with vectors from the first corner to each
						// later corner in turn, which skips collinear corners. If every corner
						// lies on one line, the loop runs out and logs an error.
						normal = first.Cross( points[ index ] - points[ 0 ] );
						index++;
					} while ( normal.Magnitude() < minLength );
				} else normal = arc.PolygonNormal( 1E-06 );
			else normal = normal.Normalize();

			// ベクトルリストを生成
			var edges = new List<AxisOptions>();
			for ( int i = 0 ; i < points.Count - 1 ; i++ ) {
				Vector3 direction = points[ i + 1 ] - points[ i ];
				double length = direction.Magnitude();
				// With ShowPoints, a segment shorter than minLength is removed by dropping its end
				// corner and re-examining the same index, so corners closer together than
				// minLength collapse into one.
				if ( settings.ShowPoints && length < minLength ) {
					points.RemoveAt( i + 1 );
					i--;
					continue;
				}
				// Without ShowPoints, a zero-length segment keeps a zero direction instead of
				// dividing by zero.
				if ( settings.ShowPoints || length > 0 ) direction *= 1 / length;
				// UpperBound is the unit vector of direction × normal, the in-plane side the edge
				// moves toward. Offset holds the current edge length, and IsVisible marks that the
				// edge's Scale must be recomputed.
				edges.Add( new AxisOptions() {
					Offset = length,
					LowerBound = direction,
					UpperBound = direction.Cross( normal ).Normalize(),
					IsVisible = settings.ShowEdges
				} );
			}
			// A closed path drops its repeated last corner so that there are as many nodes as
			// edges; an open path keeps one more node than edges.
			if ( isClosed ) points.RemoveAt( points.Count - 1 );
			// IsExpanded asks TraceOffsetCurves to compute the node's direction; an Index of -1
			// means no collision target yet.
			var nodes = points.Select( ( point ) => new SeriesOptions() { Source = point, IsExpanded = true, IsSelected = settings.ShowFaces, Index = -1 } ).ToList();
			#endregion

			var result = new List<Polyline>();
			if ( distances.Any( x => x == 0 ) ) result.Add( arc );// 入力のうち、他の場所で生成される物を出力しない
				var positives = distances.Where( x => x > 0 ).OrderBy( x => x ).ToList();
				var negatives = distances.Where( x => x < 0 ).Select( x => -x ).OrderBy( x => x ).ToList();
				// Sorted distances become increments, computed from the back so each difference
				// uses an unchanged predecessor: 1, 3, 6 become 1, 2, 3.
				for ( int i = positives.Count - 1 ; i > 0 ; i-- ) {
					positives[ i ] = positives[ i ] - positives[ i - 1 ];
				}
				for ( int i = negatives.Count - 1 ; i > 0 ; i-- ) {
					negatives[ i ] = negatives[ i ] - negatives[ i - 1 ];
				}
				// The clones are taken before the positive pass and get flipped edge normals.
				// TraceOffsetCurves changes nodes and edges in place, so without them the negative
				// side would start from the positive result.
				var mirroredNodes = nodes.Select( ( node ) => node.CloneOffsetNode() ).ToList();
				var mirroredEdges = edges.Select( ( edge ) => edge.CloneOffsetEdge( true ) ).ToList();

				// Positive-side polylines come before negative-side ones, after the input arc when
				// a zero distance is present.
				var traced = TraceOffsetCurves( edges, nodes, positives, normal, isClosed, settings, flatten, minLength, margin, true );
				traced.AddRange( TraceOffsetCurves( mirroredEdges, mirroredNodes, negatives, -normal, isClosed, settings, flatten, minLength, margin, true ) );
				foreach ( var curve in traced )
					result.Add( new Polyline() { Corners = curve.Select( ( node ) => node.Source ).ToList() } );
				return result;

		}
		/// <summary>
		/// <para>Translates the arc vertically.<br/>
		/// Version 1.3, 20181119.</para>
		/// </summary>
		/// <param name="edges"></param>
		/// <param name="nodes"></param>
		/// <param name="steps"></param>
		/// <param name="normal"></param>
		/// <param name="isClosed"></param>
		/// <param name="settings"></param>
		/// <param name="flatten"></param>
		/// <param name="minLength"></param>
		/// <param name="margin"></param>
		/// <param name="firstStep"></param>
		/// <returns></returns>
		private static List<List<SeriesOptions>> TraceOffsetCurves( List<AxisOptions> edges, List<SeriesOptions> nodes, List<double> steps, Vector3 normal, bool isClosed, VisibilityFlags settings, bool flatten, double minLength, double margin, bool firstStep ) {
			if ( steps.Count == 0 ) return new List<List<SeriesOptions>>();
			// The half-sum b of two unit edge normals has squared length cos²(θ/2) for the angle θ
			// between them. It falls below sin²(margin/2) only when θ exceeds 180° minus margin, a
			// corner that nearly folds back.
			double acuteLimit = Pow( Sin( margin / 2 ), 2 );
			var results = new List<List<SeriesOptions>>();
			// The sum of all increments is passed to LimitStepByCollisions as the farthest
			// distance worth checking.
			double total = steps.Sum();// 見込み距離
								 // メインループ
			while ( steps.Count > 0 ) {
				double remaining = steps[ 0 ];// 目標値( 以下距離 )
				steps.RemoveAt( 0 );
				// Each increment is reached through at most 10000 sub-steps, each one limited by
				// events.
				int maxIterations = 10000;// 繰り返し制限を設ける
				int iterations = 0;
				while ( remaining > 0 && iterations < maxIterations ) {
					iterations++;// ループ数カウント
						  // 頂点の最短経路＆幅整合性計算
					bool retry = false;
					int passes = 0;
					do {
						retry = false;
						passes++;
						int i = 0;
						while ( i < nodes.Count ) {// 頂点毎にループ
							SeriesOptions node = nodes[ i ];
							// 使用しない場合を除外
							if ( node.IsExpanded ) {
								// Clearing the flag means a node's direction is recomputed only
								// after something, such as a removed neighbour or a closure, sets
								// it again.
								node.IsExpanded = false;
								// 最短経路を決定する
								if ( ! isClosed && i == 0 ) {
									node.Target = edges[ i ].UpperBound;// 開閉判定
									edges[ i ].IsVisible = settings.ShowEdges;
									// 最終点なら1つ前の辺を参照する
								} else if ( ! isClosed && i == nodes.Count - 1 ) {
									node.Target = edges[ i - 1 ].UpperBound;
									edges[ i - 1 ].IsVisible = settings.ShowEdges;
									// それ以外なら両隣の辺の和
								} else {
									int previousIndex = i == 0 ? edges.Count - 1 : i - 1;
									var previous = edges[ previousIndex ];
									var next = edges[ i ];
									Vector3 bisector = ( previous.UpperBound + next.UpperBound ) / 2;
									double squaredLength = bisector.SquaredMagnitude();
									// 鋭角の場合
									if ( settings.ShowLabels && squaredLength < acuteLimit ) {
										// ResolveEdge handles the folded corner. False ends
										// tracing and returns the curves finished so far; true
										// repeats the whole pass over the nodes.
										if ( ! ResolveEdge( edges, nodes, normal, isClosed, firstStep, minLength, i, previousIndex, margin ) ) {
											return results;
										}
										retry = true;
									} else {
										// Dividing b by its squared length gives a miter vector
										// whose dot product with both normals is 1, so each
										// adjacent edge moves exactly step. For normals (1,0) and
										// (0,1): b = (0.5,0.5), squared length 0.5, target =
										// (1,1).
										Vector3 target = bisector * ( 1 / squaredLength );
										// Minimum is the along-edge component of that movement and
										// is used to find how fast edges change length.
										double projection = previous.LowerBound.Dot( target );
										node.Target = target;
										node.Minimum = projection;
										previous.IsVisible = settings.ShowEdges;
										next.IsVisible = settings.ShowEdges;
										node.IsSelected = settings.ShowFaces;
									}
								}
							}
							i++;
						}// 頂点毎ループ終了
					} while ( retry );

					// 距離の最短経路を決定する
					double step = remaining;
					if ( settings.ShowEdges || settings.ShowFaces ) {
						// 変更を決定する
						for ( int j = 0 ; j < edges.Count ; j++ ) {
							if ( ! edges[ j ].IsVisible ) continue;
							double scale;
							if ( ! isClosed && j == 0 ) scale = nodes[ j + 1 ].Minimum;
							else if ( ! isClosed && j == edges.Count - 1 ) scale = nodes[ j ].Minimum;
							else {
								scale = nodes[ j ].Minimum + nodes[ ( j + 1 ) % nodes.Count ].Minimum;
							}
							// Scale sums the Minimum values of the edge's end nodes, or uses one
							// at an open end. It is the change in edge length per unit of offset,
							// applied in the Offset updates below.
							edges[ j ].Scale = scale;
							edges[ j ].IsVisible = false;
						}
						// 弧の短縮が限度を超えない対策
						for ( int j = 0 ; j < edges.Count ; j++ ) {
							// A negative Scale shrinks the edge, and Offset / -Scale is the offset
							// at which its length reaches zero: length 2 with Scale -4 caps step
							// at 0.5.
							double ratio = edges[ j ].Offset / edges[ j ].Scale;
							if ( ratio < 0 ) step = Min( step, -ratio );
						}
					}
					if ( settings.ShowFaces )
						step = Min( step, LimitStepByCollisions( edges, nodes, total, isClosed, minLength ) );
					// 減算量が0の時の対応
					bool forced = false;
					// If the very first sub-step finds no room after a repeated pass, a forced
					// step of 1.5 × minLength keeps the trace moving.
					if ( firstStep && step == 0 && passes > 1 ) {
						forced = true;
						step = minLength * 1.5;
					}
					// 頂点の移動先を定める
					for ( int j = 0 ; j < nodes.Count ; j++ ) {
						SeriesOptions moved = nodes[ j ];
						// All nodes move in the same sub-step, so every edge stays parallel to its
						// original direction.
						moved.Source += moved.Target * step;
					}
					remaining -= step; // 目標値を減算
					if ( forced ) {// 距離を一ステップ稼ぐ
						if ( settings.ShowEdges ) {
							foreach ( var edge in edges ) edge.Offset += edge.Scale * step;
						}
						if ( settings.ShowFaces ) {
							foreach ( var item in nodes ) if ( item.IsLocked ) item.IsSelected = true;
						}
					} else if ( remaining > 0 ) {
						// 第1頂点と第N-1頂点が一致したら閉じた弧とする
						if ( ! isClosed && nodes[ 0 ].Source.DistanceSquared( nodes[ nodes.Count - 1 ].Source ) < minLength * minLength ) {
							isClosed = true;
							nodes.RemoveAt( nodes.Count - 1 );
							nodes[ 0 ].IsExpanded = true;
							nodes[ 0 ].IsSelected = true;
							if ( settings.ShowEdges ) {
								foreach ( var edge in edges ) edge.Offset += edge.Scale * step;
							}
							if ( settings.ShowFaces ) {
								foreach ( var item in nodes ) if ( item.Index != -1 ) item.Maximum -= step;
							}
						} else {
							var removed = new List<int>();
							if ( settings.ShowEdges ) {
								for ( int j = 0 ; j < edges.Count ; j++ ) {
									AxisOptions edge = edges[ j ];
									double length = edge.Offset + edge.Scale * step;
									// Edges whose new length falls below minLength are collected,
									// and the node after each one is marked for a new direction.
									if ( length < minLength ) {// 弧の長さが0に達したら、要素を削除する
										removed.Add( j );
										nodes[ ( j + 1 ) % nodes.Count ].IsExpanded = true;
									} else edges[ j ].Offset = length;
								}
								// Removal runs from the highest index down so that lower indices
								// stay valid, and removing node j together with edge j keeps node
								// j starting edge j.
								foreach ( int index in removed.OrderByDescending( ( x ) => x ) ) {
									nodes.RemoveAt( index );
									edges.RemoveAt( index );
								}
							}
							if ( settings.ShowFaces ) {
								// 弧の長さが0の物が無い時
								if ( removed.Count == 0 ) {
									// No edge collapsed, so a collision ended the step. The
									// unreached part goes back to the front of steps, and
									// SplitByEvents continues from this state; its curves are
									// added to those already collected.
									steps.Insert( 0, remaining );
									results.AddRange( SplitByEvents( edges, nodes, steps, step, normal, isClosed, settings, flatten, minLength, margin ) );
									return results;
								}
								foreach ( var item in nodes ) if ( item.IsLocked ) item.IsSelected = true;
							}
						}
					} else {
						if ( settings.ShowEdges ) {
							foreach ( var edge in edges ) edge.Offset += edge.Scale * step;
						}
						if ( settings.ShowFaces ) {
							// Maximum is kept as the distance left to the recorded hit, so each
							// step taken is subtracted from it.
							foreach ( var item in nodes ) if ( item.Index != - 1 ) item.Maximum -= step;
						}
					}
					// Tracing stops once the nodes can no longer form an edge.
					if ( nodes.Count < 2 || ( isClosed ? edges.Count < 2 : edges.Count < 1 ) ) return results;
					// A forced step is allowed only on the first sub-step of the whole trace.
					firstStep = false;
				}
				if ( nodes.Count >= 2 ) {
					var copy = nodes.Select( ( item ) => item.CloneOffsetNode() ).ToList();
					// A closed snapshot repeats its first node so the polyline closes; the
					// snapshot nodes are clones, so later sub-steps do not move them.
					if ( isClosed ) copy.Add( copy[ 0 ] );
					results.Add( copy );
				} else return results;
			}
			return results;
		}

		/// <summary>
		/// Field-by-field copy used for the mirrored side and for snapshots, so assigning a field
		/// on the copy leaves the original node unchanged.
		/// </summary>
		private static SeriesOptions CloneOffsetNode( this SeriesOptions node ) {
			return new SeriesOptions() {
				Source = node.Source,
				Minimum = node.Minimum,
				IsLocked = node.IsLocked,
				IsSelected = node.IsSelected,
				IsExpanded = node.IsExpanded,
				Maximum = node.Maximum,
				Index = node.Index,
				Target = node.Target
			};
		}

		/// <summary>
		/// With reverses, UpperBound is flipped so the clone offsets toward the other side of the
		/// path.
		/// </summary>
		private static AxisOptions CloneOffsetEdge( this AxisOptions edge, bool reverses ) {
			return new AxisOptions() {
				Offset = edge.Offset,
				LowerBound = edge.LowerBound,
				UpperBound = reverses ? -edge.UpperBound : edge.UpperBound,
				IsVisible = edge.IsVisible,
				IsEnabled = edge.IsEnabled,
				Scale = edge.Scale
			};
		}

		/// <summary>
		/// <para>Evaluates the maximum safe step of each vertex.</para>
		/// </summary>
		/// <param name="edges"></param>
		/// <param name="nodes"></param>
		/// <param name="limit"></param>
		/// <param name="isClosed"></param>
		/// <param name="tolerance"></param>
		/// <returns></returns>
		private static double LimitStepByCollisions( List<AxisOptions> edges, List<SeriesOptions> nodes, double limit, bool isClosed, double tolerance ) {
			double squaredTolerance = tolerance * tolerance;
			double result = limit;
			// 安定限界を検出する
			for ( int i = 0 ; i < nodes.Count ; i++ ) {
				SeriesOptions node = nodes[ i ];
				// Only nodes flagged IsSelected are rechecked; the others keep their Maximum and
				// Index from earlier calls.
				if ( ! node.IsSelected ) continue;
				node.IsSelected = false;
				node.IsLocked = false;
				Vector3 direction = node.Target;
				double hitDistance = limit;
				int hitIndex = -1;
				var candidates = new List<Tuple<int, double>>(); // 線分番号, 移動量
				for ( int j = 0 ; j < edges.Count ; j++ ) {
					if ( i == j ) continue; // 起点は除外する
					// The node's own edge and the edge ending at it both touch the node and are
					// skipped; on a closed path, the edge before node 0 is the last one.
					if ( ( i == 0 & isClosed ) ? j == edges.Count - 1 : j == i - 1 ) continue;// 前方の線分は除外する
					AxisOptions edge = edges[ j ];
					Vector3 edgeNormal = edge.UpperBound;
					SeriesOptions edgeStart = nodes[ j ];
					Vector3D point = edgeStart.Source;
					// 前方の線分が視界を横切る距離を算出する
					double gap = edgeNormal.Dot( point - node.Source );
					double approach = edgeNormal.Dot( direction );
					// Each edge line moves one unit along its normal per unit of offset, and the
					// node moves along that normal by approach per unit. Since gap is the line's
					// signed distance from the node, they meet after gap / (approach - 1): gap -2
					// with approach -1 gives 1. An approach of 1 gives infinity or NaN, which
					// fails the range test.
					double distance = gap / ( approach - 1 );
					// 進行を限界まで進めた時に視線が前方の線分と交差するかを検討
					if ( -tolerance < distance && distance < limit ) {
						if ( distance < 0 ) distance = 0;
						node.IsLocked = true;
						candidates.Add( new Tuple<int, double>( j, distance ) );
					}
				}
				// Candidates are tried nearest first, and the first real touch wins.
				candidates = candidates.OrderBy( ( x ) => x.Item2 ).ToList();
				foreach ( var candidate in candidates ) {
					double travel = candidate.Item2;
					int edgeIndex = candidate.Item1;
					// 頂点の交差
					Vector3D hit = node.Source + travel * direction;
					SeriesOptions start = nodes[ edgeIndex ];
					Vector3D startPoint = start.Source + travel * start.Target;
					SeriesOptions end = nodes[ ( edgeIndex + 1 ) % nodes.Count ];
					Vector3D endPoint = end.Source + travel * end.Target;
					var toStart = hit.DistanceSquared( startPoint );
					bool touches = toStart < squaredTolerance;
					if ( ! touches ) {
						var toEnd = hit.DistanceSquared( endPoint );
						touches = toEnd < squaredTolerance;
						if ( ! touches ) {
							var edgeLength = startPoint.DistanceSquared( endPoint );
							// Otherwise the hit counts as on the moved edge when both squared
							// distances to its endpoints are below the squared edge length. For a
							// length 2 edge, a midpoint hit gives 1 and 1, both under 4.
							touches = toStart < edgeLength && toEnd < edgeLength;
						}
					}
					if ( touches ) {
						hitDistance = travel;
						hitIndex = edgeIndex;
						break;
					}
				}

				if ( hitIndex != -1 ) {
					nodes[ i ].Maximum = hitDistance;
					nodes[ i ].Index = hitIndex;
				} else if ( node.Index != -1 ) { // 線分が接触し得ない場合は対象から除外する
					nodes[ i ].Maximum = double.MaxValue;
					nodes[ i ].Index = -1;
				}
			}
			// The allowed step is the smallest remaining distance to any recorded hit, capped by
			// limit.
			foreach ( var item in nodes ) {
				if ( item.Index != -1 ) result = Min( item.Maximum, result );
			}
			return result;
		}
		#endregion

	}
}
