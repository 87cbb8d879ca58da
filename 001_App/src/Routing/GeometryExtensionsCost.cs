/*
 * Geometric tests and cost scoring for routing element nodes against networks and shape groups.
 * The low-level FindCrossings and HasOddCrossings feed the polyline Crosses and Overlaps
 * overloads, and those back the node-level conflict checks and scores. One PropagateCost walks a
 * tree: a node with no Owner is a group that sums its children, and a leaf with an Owner adds
 * fixed penalties per conflicting leaf. The other PropagateCost returns a weighted score for one
 * network, built from ComputeOverlapScore and ScoreConnection. Several methods read the global
 * SharedState (alignment kind, enabled flag, per-network owner bags), so their results depend on
 * that state at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration2;
using Diagram.Model;
using Geometry;
using App.Geometry;
using Model.Switches;
using Slicing;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing {
    public static partial class GeometryExtensions {

        /// <summary>
        /// Records other as related to node: the node goes into Transform.Components and its owner
        /// into Transform.Items, which the tree PropagateCost later merges upward into group nodes.
        /// </summary>
        public static void AddRelation( this ElementNode node, ElementNode other ) {
            node.Transform.Components.Add( other );
            node.Transform.Items.Add( other.Owner );
        }

        /// <summary>
        /// Returns true as soon as any edge of the polyline meets the segment within tolerance,
        /// including collinear edges that touch it. No hits are collected, so the scratch list
        /// stays empty.
        /// </summary>
        public static bool Crosses( this Polyline polyline, LineSegment segment, double tolerance = 1E-06 ) {
            var hits = new List<( double, Vector3 )>();
            return polyline.FindCrossings( segment, tolerance, ref hits, true, false );
        }

        public static bool Crosses( this Polyline polyline, LineSegment segment, Network2 network, double tolerance = 1E-06 ) {
            var hits = new List<( double, Vector3 )>();
            // A null network, or a polyline with no entry in EdgeGroups, falls back to the plain
            // geometric test alone.
            if ( polyline.FindCrossings( segment, tolerance, ref hits, true, false ) ) return true;
            if ( network != null && network.EdgeGroups.TryGetValue( polyline, out var group ) && group.Any( edge => edge.Crosses( segment ) ) ) return true;
            return false;
        }

        public static bool Overlaps( this Polyline polyline, LineSegment segment, double tolerance = 1E-06 ) {
            // Only a closed polyline can contain a segment, so an open one is never reported as
            // overlapping here, even when an edge touches the segment.
            if ( polyline.IsClosed2( tolerance ) == false ) return false;

            var hits = new List<(double, Vector3)>();

            // With both flags set, any contact between segment and edge returns true at once. The
            // hits left afterwards are only line crossings whose segment parameter lies outside
            // [0, 1].
            var crossed = polyline.FindCrossings( segment, tolerance, ref hits, true, true );

            if ( crossed == true ) return true;
            // No edge touches the segment, so it lies wholly inside or wholly outside the polygon,
            // and the parity of crossings behind segment.First decides which.
            return segment.HasOddCrossings( hits, tolerance );
        }

        /// <summary>
        /// Ray-casting parity test. Hit positions are parameters along the segment line, point =
        /// First + t·(Second − First), so t &lt; 0 lies on the ray pointing backwards from First.
        /// Returns true when that ray crosses the polyline an odd number of times.
        /// </summary>
        public static bool HasOddCrossings( this LineSegment segment, List<(double Position, Vector3 Direction)> hits, double tolerance ) {
            if ( hits.Count == 0 ) return false;

            // Hits at or ahead of First are dropped, and the rest are sorted by t so that
            // near-duplicate hits end up next to each other.
            hits = hits.Where( hit => hit.Position < 0 ).OrderBy( hit => hit.Position ).ToList();
            if ( hits.Count == 0 ) return false;

            var direction = segment.Second - segment.First;
            var unit = direction.Normalize();
            // In-plane perpendicular to the segment, using X and Y only. The sign of an edge
            // direction's component along it tells which way that edge crosses the ray.
            var normal = new Vector3() { X = -unit.Y, Y = unit.X };

            // Converts the distance tolerance into parameter units: a segment of length 2 with
            // tolerance 1e-6 gives a gap of 5e-7 in t.
            var gap = tolerance / segment.SegmentLength();
            var crossings = 0;
            for ( var index = 0; index < hits.Count; index++ ) {
                // Two hits closer than gap come from the ray meeting the shared vertex of two
                // edges. If both edge directions point to the same side of the normal (product ≥
                // 0), the pair counts once and the second hit is skipped. Otherwise the first hit
                // is not counted and the loop moves on to the second.
                if ( index < hits.Count - 1 && hits[ index + 1 ].Position - hits[ index ].Position < gap ) {
                    var first = hits[ index ].Direction.Dot( normal );
                    var second = hits[ index + 1 ].Direction.Dot( normal );
                    if ( first * second >= 0 ) {
                        crossings++;
                        index++;
                    }
                }
                else crossings++;
            }

            // Example: hits at t = −0.8 and −0.2 are farther apart than gap, so they count as 2
            // and the result is false.
            return ( crossings % 2 == 1 );
        }

        /// <summary>
        /// Tests the segment against every edge of the polyline. With stopOnHit it returns true on
        /// the first contact. With collect it appends (segment parameter, edge unit direction) for
        /// each line crossing that lies on the edge but off the segment. The slack on parameters is
        /// in parameter units, not distance.
        /// </summary>
        public static bool FindCrossings( this Polyline polyline, LineSegment segment, double tolerance, ref List<(double, Vector3)> hits, bool stopOnHit, bool collect ) {
            var direction = segment.Second - segment.First;
            var unit = direction.Normalize();

            var edges = polyline.ToPeriods();

            foreach ( var edge in edges ) {
                var edgeDirection = edge.Second - edge.First;
                var edgeUnit = edgeDirection.Normalize();

                // Edges within tolerance of parallel (1 − |cos θ| ≤ tolerance) have no single
                // crossing point. They get endpoint-on-segment tests instead of the parametric
                // solve below, whose denominators would be near zero.
                if ( 1d - Math.Abs( unit.Dot( edgeUnit ) ) <= tolerance ) {
                    if ( stopOnHit ) {
                        // An endpoint of either piece lying on the other means the two collinear
                        // pieces touch or overlap.
                        if ( segment.First.IsPointOnSegment( edge, 1e-06 ) || segment.Second.IsPointOnSegment( edge, 1e-06 ) ||
                             edge.First.IsPointOnSegment( segment, 1e-06 ) || edge.Second.IsPointOnSegment( segment, 1e-06 ) ) return true;
                    }

                    if ( collect ) {
                        // Parallel edges never add to hits. In collect mode, one that holds both
                        // segment endpoints contains the segment and returns true.
                        if ( segment.First.IsPointOnSegment( edge, 1e-06 ) && segment.Second.IsPointOnSegment( edge, 1e-06 ) ) return true;
                    }
                }
                else {
                    var start = segment.First;
                    var edgeStart = edge.First;
                    // normal is perpendicular to both lines. Crossing it with each direction gives
                    // in-plane vectors perpendicular to the segment (segmentNormal) and to the
                    // edge (edgeNormal), which are used to solve where each line meets the other.
                    var normal = direction.Cross( edgeDirection );
                    var segmentNormal = direction.Cross( -normal );
                    var edgeNormal = edgeDirection.Cross( normal );

                    // The scalar products give the edge parameter of the crossing, 0 at edge.First
                    // and 1 at edge.Second. Example: a segment from (0,0) to (2,0) and an edge
                    // from (1,−1) to (1,1) give 8/16 = 0.5 here, and the segment parameter below
                    // is also 8/16 = 0.5.
                    var edgeParameter = ( start - edgeStart ) * segmentNormal / ( edgeDirection * segmentNormal );
                    // The segment's line must hit within the edge, with tolerance slack at both
                    // ends, before the segment parameter matters.
                    if ( edgeParameter >= -tolerance && edgeParameter <= 1 + tolerance ) {
                        var segmentParameter = ( edgeStart - start ) * edgeNormal / ( direction * edgeNormal );
                        if ( stopOnHit ) {
                            // A parameter in [−tolerance, 1 + tolerance] means the crossing lies
                            // on the segment itself.
                            if ( segmentParameter >= -tolerance && segmentParameter <= 1 + tolerance ) return true;
                        }

                        if ( collect ) {
                            // Only crossings off the segment are kept; HasOddCrossings later keeps
                            // just those with t < 0.
                            if ( !( segmentParameter >= -tolerance ) || !( segmentParameter <= 1 + tolerance ) ) hits.Add( ( segmentParameter, edgeUnit ) );
                        }
                    }
                }
            }

            // No contact was found; in collect mode hits now holds the off-segment crossings.
            return false;
        }

        /// <summary>
        /// Walks RemovedEdges by index and reads SelectedNodes at the same index, so SelectedNodes
        /// needs at least as many entries as RemovedEdges. In mode Kind0, meeting the paired
        /// selected node is enough. Other modes also need the removed edge to overlap the matching
        /// segment: Edge for Label, Connector for Marker.
        /// </summary>
        public static bool TouchesRemovedEdge( this ElementNode node, Network2 network, SharedKindJ mode ) {
            for ( var index = 0; index < network.RemovedEdges.Count; index++ ) {
                if ( node.Style.Label.Intersects( network.SelectedNodes[ index ], 1E-06 ) ) {
                    if ( mode == SharedKindJ.Kind0 ) return true;
                    if ( network.RemovedEdges[ index ].Overlaps( node.Style.Edge, 1e-06 ) ) return true;
                }

                // Marker is optional; without it only the Label branch can match.
                if ( node.Style.Marker != null && node.Style.Marker.Intersects( network.SelectedNodes[ index ], 1E-06 ) ) {
                    if ( mode == SharedKindJ.Kind0 ) return true;
                    if ( network.RemovedEdges[ index ].Overlaps( node.Style.Connector, 1e-06 ) ) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mode Kind0 matches without any geometry test. Otherwise Labels4 and Nodes are read as
        /// parallel lists by index, so Nodes needs at least Labels4.Count entries. In Kind1 a node
        /// meeting Label or Marker is enough; other modes also need the paired label to meet Edge
        /// or Connector.
        /// </summary>
        public static bool MatchesLabel( this ElementNode node, Network2 network, SharedKindJ mode, double tolerance ) {
            if ( mode == SharedKindJ.Kind0 ) return true;
            for ( var index = 0; index < network.Labels4.Count; index++ ) {
                if ( network.Nodes[ index ].Intersects( node.Style.Label, 1E-06 ) ) {
                    if ( mode == SharedKindJ.Kind1 ) return true;
                    if ( network.Labels4[ index ].Intersects( node.Style.Edge, 1e-06 ) ) return true;
                }

                if ( node.Style.Marker == null || !network.Nodes[ index ].Intersects( node.Style.Marker, 1E-06 ) ) continue;
                if ( mode == SharedKindJ.Kind1 ) return true;
                if ( network.Labels4[ index ].Intersects( node.Style.Connector, 1e-06 ) ) return true;
            }

            return false;
        }


        /// <summary>
        /// Alignment comes from the global SharedState. Any kind other than Kind0 goes to the
        /// topology-based test. Kind0 checks each edge of this polyline against other with the
        /// network-aware segment overlap.
        /// </summary>
        public static bool Overlaps( this Polyline polyline, Polyline other, Network2 network ) {
            var kind = SharedState.Instance.Root.Root.Alignment;
            switch ( kind ) {
                case SharedKindI.Kind0: break;
                default:    return polyline.OverlapsPolygonTopology( other, kind, network );
            }

            return polyline.ToPeriods().Any( edge => other.Overlaps( edge, network ) );
        }

        /// <summary>
        /// Recomputes cost over a tree. A group first recomputes each child (each child resets),
        /// then adds the children's costs and rebuilds Items from theirs. A leaf scans nodes and
        /// adds a penalty for each conflicting leaf with a different owner, descending into group
        /// entries with reset false so the totals keep adding up.
        /// </summary>
        public static void PropagateCost(this ElementNode node, List<ElementNode> nodes, SharedKindJ mode, bool reset = true ) {
            if ( reset ) {
                // Only a call with reset true clears state. The recursive calls into other groups
                // pass false, so penalties from every group add up on the same leaf.
                node.Transform.Cost = 0;
                node.Transform.Items.Clear();
            }
            
            if ( node.Owner == null ) {
                node.Children.ForEach( child => child.PropagateCost( nodes, mode ) );
                node.Transform.Cost += node.Children.Sum( child => child.Transform.Cost );
                // Related owners are deduplicated by Primary, keeping the first. For example,
                // children related to A, B and A2, where A2 shares A's Primary, leave {A, B}.
                node.Transform.Items = node.Children.SelectMany( child => child.Transform.Items ).GroupBy( owner => owner.Primary ).Select( group => group.First() ).ToHashSet();
            }
            else {
                foreach ( var other in nodes ) {
                    if ( other.Owner == null ) {
                        // Unless either side is a Cell2 whose Profile passes IsMatchingKind, a
                        // group holding a leaf of this node's owner is skipped, so a leaf is not
                        // charged against its own siblings.
                        if ( !( node is Cell2 cell && IsMatchingKind( cell.Profile ) ) && !( other is Cell2 otherCell && IsMatchingKind( otherCell.Profile ) ) ) {
                            var owner = node.Owner;
                            if ( owner != null && other.Children.Any( child => child.Owner == owner ) ) continue;
                        }
                        
                        node.PropagateCost( other.Children.Cast<ElementNode>().ToList(), mode, false );
                    }
                    else {
                        // Leaves with the very same owner instance never add cost to each other.
                        if ( ReferenceEquals( node.Owner, other.Owner ) ) continue;
                        
                        // The tests run in a fixed order and only the first that holds is charged:
                        // merge overlap +3, mirrored pair +1, blocked +2, region overlap +2. A
                        // pair that is both mirrored and blocked adds 1, not 3. Each charged pair
                        // is also recorded with AddRelation.
                        if ( other.TryMergeOverlap( node, mode ) ) {
                            node.Transform.Cost += 3;
                            node.AddRelation( other );
                        }
                        else if ( other.IsMirroredPair( node ) ) {
                            node.Transform.Cost += 1;
                            node.AddRelation( other );
                        }
                        else if ( other.IsBlockedBy( node, mode ) ) {
                            node.Transform.Cost += 2;
                            node.AddRelation( other );
                        }
                        else if ( node.OverlapsRegion( other, mode ) ) {
                            node.Transform.Cost += 2;
                            node.AddRelation( other );
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Two polylines overlap when any edge of other touches or lies inside this polyline, which
        /// needs this polyline closed, or else when IsCoveredBy holds.
        /// </summary>
        public static bool Overlaps( this Polyline polyline, Polyline other, double tolerance = 1E-06 ) {
            if ( other.ToPeriods().Any( edge => polyline.Overlaps( edge, tolerance ) ) ) return true;
            return polyline.IsCoveredBy( other, tolerance );
        }


        /// <summary>
        /// Network-aware variant: a geometric or EdgeGroups crossing, or containment under
        /// ContainsSegmentWithRules.
        /// </summary>
        public static bool Overlaps( this Polyline polyline, LineSegment segment, Network2 network, double tolerance = 1E-06 ) {
            return polyline.Crosses( segment, network, tolerance ) || polyline.ContainsSegmentWithRules( segment, network, tolerance );
        }
        /// <summary>
        /// Uses the global alignment kind from SharedState at call time.
        /// </summary>
        public static bool HasSelfIntersection( this Polyline polyline ) {
            return polyline.IsSelfIntersecting( SharedState.Instance.Root.Root.Alignment );
        }

        public static bool IsSelfIntersecting( this Polyline polyline, SharedKindI kind ) {
            // Kind0 uses the tolerance-based check; other kinds project the polyline and compare
            // it with its own union.
            if ( kind == SharedKindI.Kind0 ) return GeometryExtensions3.IsSelfIntersecting( polyline, 1E-06 );
            // Fewer than three corners cannot enclose an area, so such polylines never count as
            // self-intersecting.
            if ( polyline == null || polyline.Corners.Count < 3 ) return false;

            var coordinate = polyline.Corners[ 0 ].GetCoordinate( kind );
            var projected = polyline.ToProjectedFaces( kind, 1000000 );

            var subjects = new PathList(){projected};

            var solution = new PathList();
            var booleanOperator = new BooleanOperator();
            booleanOperator.AddSubject( subjects );
            // A simple outline unioned under non-zero filling comes back as one path that is
            // cyclically equal to the input. A self-crossing one comes back as several paths or as
            // a changed outline, and both cases return true.
            booleanOperator.Execute( SwitchMode.Union, SwitchPhase.NonZero, solution );
            if ( solution.Count != 1 ) return true;
            if ( solution[ 0 ].IsCyclicEqual( projected ) == false ) return true;
            
            return false;
        }

        /// <summary>
        /// On the node's own network, touching a removed edge scores 2. On another network, a label
        /// match and a matching vertex add 1 each, and mode Kind0 makes the label match always
        /// true. A non-zero score gets 1 more when the Edge direction is parallel to
        /// network.Parent. For example, a foreign network with both matches and a parallel edge
        /// scores 3.
        /// </summary>
        public static int ScoreConnection( this ElementNode node, Network2 network, double tolerance, Viewport2 viewport, bool isOwnNetwork ) {
            var mode = viewport.Source.Mode;
            var score = 0;

            if ( isOwnNetwork ) {
                if ( node.TouchesRemovedEdge( network, mode ) ) score += 2;
            }
            else {
                if ( node.MatchesLabel( network, mode, tolerance ) ) score += 1;
                if ( node.HasMatchingVertex( network, mode ) ) score++;
            }

            if ( score > 0 && network.Parent != null ) {
                // If Style or Edge is missing, the null-conditional chain yields null and the
                // parallel bonus is skipped.
                var direction = node.Style?.Edge?.UnitEdgeVector( 1E-06 );
                if ( direction != null && direction.IsParallel( network.Parent, 1E-06 ) ) {
                    score++;
                }
            }

            return score;
        }

        /// <summary>
        /// Checks every ordered pair, because Crosses(node, other) is not symmetric, so each pair
        /// is tested both ways. The work grows with the square of the list length.
        /// </summary>
        public static bool HasConflicts( this List<ElementNode> nodes ) {
            foreach ( var node in nodes ) {
                foreach ( var other in nodes ) {
                    if ( ReferenceEquals( other, node ) ) continue;
                    if ( node.Crosses( other ) ) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exclusion only applies when applies is true and the node is enabled. In strict mode, a
        /// disabled global root excludes the node. Otherwise the node is excluded when its owner's
        /// Primary is among the markers in the network's owner bag.
        /// </summary>
        public static bool IsExcluded( this ElementNode node, Network2 network, bool strict, bool applies ) {
            if ( !applies || !node.Enabled ) return false;

            if ( strict && !SharedState.Instance.Root.Root.IsEnabled ) return true;

            if ( SharedState.Instance.Owners.TryGetValue( network, out var bag ) ) {
                if ( bag.Markers.Contains( node.Owner.Primary ) ) return true;
            }

            return false;
        }

        /// <summary>
        /// An enabled owner flags the node outright. Otherwise three block entries, found by kind
        /// on Owner.Secondary, are checked in turn. Each flags the node when it exists, its Context
        /// is invalid and the node matches the paired kinds. A missing entry gives null, which does
        /// not equal false, so it never flags.
        /// </summary>
        public static bool IsFlagged( this ElementNode node ) {
            var block = node.Owner.Secondary;

            if ( node.Owner.IsEnabled ) return true;
            if ( block.FindByKind( SharedKindP.Kind0 )?.Context.IsValid == false ) {
                if ( node.MatchesKindB( SharedKindL.Kind3 ) || node.MatchesKindA( SharedKindO.Kind2 ) ) {
                    // The Kind0 entry additionally requires the node to have an Extent.
                    if ( node.Style.Extent != null ) return true;
                }
            }

            if ( block.FindByKind( SharedKindP.Kind1 )?.Context.IsValid == false ) {
                if ( node.MatchesKindA( SharedKindO.Kind1 ) || node.MatchesKindB( SharedKindL.Kind1 ) ) return true;
            }

            if ( block.FindByKind( SharedKindP.Kind2 )?.Context.IsValid == false ) {
                if ( node.MatchesKindA( SharedKindO.Kind3 ) || node.MatchesKindB( SharedKindL.Kind4 ) ) return true;
            }

            return false;
        }

        /// <summary>
        /// Equal owners never conflict. The first test is asymmetric, checking other's links
        /// against node's cursor, and it uses a looser 1e-2 tolerance than the 1e-6 used by the
        /// other tests.
        /// </summary>
        public static bool Crosses( this ElementNode node, ElementNode other ) {
            if ( node.Owner == other.Owner ) return false;
            if ( other.Style.Cursor.Intersects( node.Style.Cursor, 1E-02 ) && other.Style.Links.Any( link => link.Intersects( node.Style.Cursor ) ) ) return true;

            if ( other.Style.Focus != null && node.Style.Focus != null ) {
                if ( other.Style.Focus.Intersects( node.Style.Focus, 1E-06 ) && node.SharesEdge( other ) ) return true;
            }

            if ( other.Style.Focus != null ) {
                if ( other.Style.Focus.Intersects( node.Style.Cursor, 1E-06 ) ) {
                    // Reads as (Edge present and Root meets Edge) or (Connector present and Root
                    // meets Connector).
                    if ( other.Style.Edge != null && ( node.Style.Root.Intersects( other.Style.Edge, 1E-06 ) ) ||
                         other.Style.Connector != null && node.Style.Root.Intersects( other.Style.Connector, 1E-06 ) ) {
                        return true;
                    }
                }
            }

            // Same test with the roles swapped: node's Focus against other's Cursor, and other's
            // Root against node's segments.
            if ( node.Style.Focus != null ) {
                if ( node.Style.Focus.Intersects( other.Style.Cursor, 1E-06 ) ) {
                    if ( node.Style.Edge != null && ( other.Style.Root.Intersects( node.Style.Edge, 1E-06 ) ) ||
                         node.Style.Connector != null && other.Style.Root.Intersects( node.Style.Connector, 1E-06 ) ) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A null network never conflicts. Cursor is only tested for intersection with labels and
        /// selected edges. Edge and Connector, when present, conflict if they meet any label or
        /// overlap any selected edge.
        /// </summary>
        public static bool Crosses( this ElementNode node, Network2 network, double tolerance = 1E-06 ) {
            if ( network == null ) return false;
            if ( network.Labels4.Any( label => label.Intersects( node.Style.Cursor, tolerance ) ) ) return true;
            if ( network.SelectedEdges.Any( edge => edge.Intersects( node.Style.Cursor, tolerance ) ) ) return true;
            
            var edgeSegment = node.Style.Edge;
            if ( edgeSegment != null ) {
                if ( network.Labels4.Any( label => label.Intersects( edgeSegment, tolerance ) ) ) return true;
                if ( network.SelectedEdges.Any( edge => edge.Overlaps( edgeSegment, tolerance ) ) ) return true;
            }

            var connector = node.Style.Connector;
            if ( connector != null ) {
                if ( network.Labels4.Any( label => label.Intersects( connector, tolerance ) ) ) return true;
                if ( network.SelectedEdges.Any( edge => edge.Overlaps( connector, tolerance ) ) ) return true;
            }

            return false;
        }

        /// <summary>
        /// For each group, a first intersection gates a finer one: Cursor vs Pivot then children,
        /// and Cursor vs Target then Root vs each connection. When Focus exists: Focus vs Pivot
        /// then Edge and Connector vs children. The outline check against Target runs only when
        /// checkTargets is set.
        /// </summary>
        public static bool Crosses( this ElementNode node, List<ShapeGroup> groups, bool checkTargets = false ) {
            foreach ( var group in groups ) {
                if ( node.Style.Cursor.Intersects( group.Pivot, 1e-06 ) ) {
                    if ( group.Children.Any( child => child.Intersects( node.Style.Cursor, 1e-06 ) ) ) return true;
                }

                if ( group.Target != null && node.Style.Cursor.Intersects( group.Target, 1e-06 ) ) {
                    foreach ( var connection in group.Connections ) {
                        if ( node.Style.Root.Intersects( connection, 1E-06 ) ) return true;
                    }
                }

                // Without a Focus, the remaining tests for this group are skipped, but later
                // groups are still checked.
                if ( node.Style.Focus == null ) continue;

                if ( node.Style.Focus.Intersects( group.Pivot, 1e-06 ) ) {
                    // Either segment may be null, and null ones are skipped.
                    LineSegment[] segments = { node.Style.Edge, node.Style.Connector };
                    for ( var index = 0; index < segments.Length; index++ ) {
                        var segment = segments[ index ];
                        if ( segment != null && group.Children.Any( child => child.Intersects( segment, 1e-06 ) ) ) return true;
                    }
                }

                if ( checkTargets ) {
                    if ( group.Target != null && node.Style.Focus.Intersects( group.Target, 1e-06 ) ) {
                        if ( node.IntersectsOutline( group ) ) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Group-to-group counterpart of the node test, with checkTargets on by default and the
        /// same gating pattern of a first intersection followed by a finer test.
        /// </summary>
        public static bool Crosses( this ShapeGroup group, List<ShapeGroup> groups, bool checkTargets = true ) {
            foreach ( var other in groups ) {
                if ( group.Pivot.Intersects( other.Pivot, 1e-06 ) ) {
                    if ( other.Children.Any( child => child.Intersects( group.Pivot, 1e-06 ) ) ) return true;
                }

                if ( other.Target != null && group.Pivot.Intersects( other.Target, 1e-06 ) ) {
                    // Intersects each of other's connections with group.Parent, and any
                    // intersection point counts as a conflict.
                    if ( other.Connections.Any( connection => group.Parent.IntersectPolyline( connection, false, 1E-06 ).Any() ) ) return true;
                }

                // The remaining tests need this group's Target.
                if ( group.Target == null ) continue;

                if ( group.Target.Intersects( other.Pivot, 1e-06 ) ) {
                    foreach ( var connection in group.Connections ) {
                        if ( connection != null && other.Children.Any( child => child.Intersects( connection, 1E-06 ) ) ) return true;
                    }
                }

                if ( checkTargets ) {
                    if ( other.Target != null && group.Target.Intersects( other.Target, 1e-06 ) ) {
                        if ( group.SharesOutlineEdge( other ) ) return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scores a node against one network. An excluded network scores 0, and so does a node that
        /// IsExcluded rejects; primary-kind matching decides whether that exclusion applies. The
        /// base score is ComputeOverlapScore. Outside mode Kind0, a node whose Focus meets
        /// network.Source within tolerance adds the connection score.
        /// </summary>
        public static double PropagateCost( this ElementNode node, Network2 network, Viewport2 viewport, bool strict, List<Network2> excluded,
                                                double tolerance = 0.003 ) {
            var blocked = false;
            var isPrimaryKind = node.MatchesKindA( SharedKindO.Kind1 ) || node.MatchesKindB( SharedKindL.Kind1 );
            
            if ( excluded != null && excluded.Contains( network ) ) return 0;
            if ( node.IsExcluded( network, strict, isPrimaryKind ) ) return 0;
            var score = node.ComputeOverlapScore( network, viewport, strict, excluded, tolerance );
            // Decides which branch ScoreConnection takes: the node's own network or another one.
            var isOwnNetwork = ( node.Owner.Primary == network );

            if ( viewport.Source.Mode != SharedKindJ.Kind0 ) {  
                if ( node.Style.Focus != null ) {
                    if ( !( strict && blocked ) && network.Source.Intersects( node.Style.Focus, tolerance ) ) {
                        double connectionScore = node.ScoreConnection( network, tolerance, viewport, isOwnNetwork );
                        // Example: a connection score of 2 becomes 1 for a Cell owner on a
                        // Connection, or 6 on an enabled or locked network. The halving branch
                        // wins when both hold.
                        if ( network is Connection && node.Owner is Cell ) connectionScore /= 2;
                        else if ( network.IsEnabled || network.IsLocked ) connectionScore *= 3;
                        score += connectionScore;
                        blocked = ( connectionScore > 0 ) && strict;
                    }
                }
            }

            return score;
        }

    }
}
