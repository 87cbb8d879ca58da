// Members of GeometryExtensionsCost.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Configuration2;
using Diagram.Model;
using Geometry;
using App.Geometry;
using Model.Switches;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing {
    public static partial class GeometryExtensions {

        /// <summary>
        /// Only applies to kinds passed in through applies, and only to enabled nodes. In strict
        /// mode, these are always excluded when overlap is disallowed in the settings.
        /// </summary>
        public static bool IsExcluded( this ElementNode node, Network2 network, bool strict, bool applies ) {
            if ( !applies || !node.Enabled ) return false;

            if ( strict && !SharedState.Instance.Root.Settings.AllowOverlap ) return true;

            if ( SharedState.Instance.Owners.TryGetValue( network, out var bag ) ) {
                if ( bag.Markers.Contains( node.Owner.Primary ) ) return true;
            }

            return false;
        }

        /// <summary>
        /// A node counts as flagged when its owner is enabled, or when a hidden block of type
        /// Kind0, Kind1 or Kind2 matches the node's kind. For Kind0, the node must also have an
        /// Extent.
        /// </summary>
        public static bool IsFlagged( this ElementNode node ) {
            var block = node.Owner.Secondary;

            if ( node.Owner.IsEnabled ) return true;
            if ( block.FindBlock( SharedKindP.Kind0 )?.State.IsVisible == false ) {
                if ( node.MatchesKindB( SharedKindL.Kind3 ) || node.MatchesKindA( SharedKindO.Kind2 ) ) {
                    if ( node.Style.Extent != null ) return true;
                }
            }

            if ( block.FindBlock( SharedKindP.Kind1 )?.State.IsVisible == false ) {
                if ( node.MatchesKindA( SharedKindO.Kind1 ) || node.MatchesKindB( SharedKindL.Kind1 ) ) return true;
            }

            if ( block.FindBlock( SharedKindP.Kind2 )?.State.IsVisible == false ) {
                if ( node.MatchesKindA( SharedKindO.Kind3 ) || node.MatchesKindB( SharedKindL.Kind4 ) ) return true;
            }

            return false;
        }

        /// <summary>
        /// Owners never cross themselves. The two focus blocks mirror each other so that the test
        /// is symmetric in node and other.
        /// </summary>
        public static bool Crosses( this ElementNode node, ElementNode other ) {
            if ( node.Owner == other.Owner ) return false;
            if ( other.Style.Cursor.Intersects( node.Style.Cursor, 1E-02 ) && other.Style.Links.Any( link => link.Crosses( node.Style.Cursor ) ) ) return true;

            if ( other.Style.Focus != null && node.Style.Focus != null ) {
                if ( other.Style.Focus.Intersects( node.Style.Focus, 1E-06 ) && node.SharesEdge( other ) ) return true;
            }

            if ( other.Style.Focus != null ) {
                if ( other.Style.Focus.Intersects( node.Style.Cursor, 1E-06 ) ) {
                    // The && binds tighter than ||, so each arm checks its own segment for null on
                    // its own.
                    if ( other.Style.Edge != null && ( node.Style.Root.Intersects( other.Style.Edge, 1E-06 ) ) ||
                         other.Style.Connector != null && node.Style.Root.Intersects( other.Style.Connector, 1E-06 ) ) {
                        return true;
                    }
                }
            }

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

        public static bool Crosses( this ElementNode node, Network2 network, double tolerance = 1E-06 ) {
            if ( network == null ) return false;
            if ( network.Labels4.Any( label => label.Crosses( node.Style.Cursor, tolerance ) ) ) return true;
            if ( network.SelectedEdges.Any( edge => edge.Crosses( node.Style.Cursor, tolerance ) ) ) return true;
            
            var edgeSegment = node.Style.Edge;
            if ( edgeSegment != null ) {
                if ( network.Labels4.Any( label => label.Overlaps( edgeSegment, tolerance ) ) ) return true;
                if ( network.SelectedEdges.Any( edge => edge.Overlaps( edgeSegment, tolerance ) ) ) return true;
            }

            var connector = node.Style.Connector;
            if ( connector != null ) {
                if ( network.Labels4.Any( label => label.Overlaps( connector, tolerance ) ) ) return true;
                if ( network.SelectedEdges.Any( edge => edge.Overlaps( connector, tolerance ) ) ) return true;
            }

            return false;
        }

        public static bool Crosses( this ElementNode node, List<ShapeGroup> groups, bool checkTargets = false ) {
            foreach ( var group in groups ) {
                if ( node.Style.Cursor.Intersects( group.Pivot, 1e-06 ) ) {
                    if ( group.Children.Any( child => child.Crosses( node.Style.Cursor, 1e-06 ) ) ) return true;
                }

                if ( group.Target != null && node.Style.Cursor.Intersects( group.Target, 1e-06 ) ) {
                    foreach ( var connection in group.Connections ) {
                        if ( node.Style.Root.Intersects( connection, 1E-06 ) ) return true;
                    }
                }

                if ( node.Style.Focus == null ) continue;

                if ( node.Style.Focus.Intersects( group.Pivot, 1e-06 ) ) {
                    // Edge and Connector may each be null. Null ones are skipped.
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

        public static bool Crosses( this ShapeGroup group, List<ShapeGroup> groups, bool checkTargets = true ) {
            foreach ( var other in groups ) {
                if ( group.Pivot.Intersects( other.Pivot, 1e-06 ) ) {
                    if ( other.Children.Any( child => child.Crosses( group.Pivot, 1e-06 ) ) ) return true;
                }

                if ( other.Target != null && group.Pivot.Intersects( other.Target, 1e-06 ) ) {
                    if ( other.Connections.Any( connection => group.Parent.IntersectPolyline( connection, false, 1E-06 ).Any() ) ) return true;
                }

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
        /// Scores node against a network. Excluded networks, and nodes excluded for the network,
        /// score 0.
        /// </summary>
        public static double PropagateCost( this ElementNode node, Network2 network, Viewport2 viewport, bool strict, List<Network2> excluded,
                                                double tolerance = 0.003 ) {
            // blocked starts false and is set only after its single check, so the strict &&
            // blocked guard never skips scoring here.
            var blocked = false;
            var isPrimaryKind = node.MatchesKindA( SharedKindO.Kind1 ) || node.MatchesKindB( SharedKindL.Kind1 );
            
            if ( excluded != null && excluded.Contains( network ) ) return 0;
            if ( node.IsExcluded( network, strict, isPrimaryKind ) ) return 0;
            var score = node.ComputeOverlapScore( network, viewport, strict, excluded, tolerance );
            var isOwnNetwork = ( node.Owner.Primary == network );

            if ( viewport.Source.Mode != SharedKindJ.Kind0 ) {  
                if ( node.Style.Focus != null ) {
                    if ( !( strict && blocked ) && network.Source.Intersects( node.Style.Focus, tolerance ) ) {
                        double connectionScore = node.ScoreConnection( network, tolerance, viewport, isOwnNetwork );
                        // The connection score is halved for a Connection network owned by a Cell,
                        // and tripled when the network is enabled or locked.
                        if ( network is Connection && node.Owner is Cell ) connectionScore /= 2;
                        else if ( network.IsEnabled || network.IsLocked ) connectionScore *= 3;
                        score += connectionScore;
                        blocked = ( connectionScore > 0 ) && strict;
                    }
                }
            }

            return score;
        }

        /// <summary>
        /// Checks every ordered pair, so Crosses runs in both directions, at O(n²) cost. Returns at
        /// the first conflict.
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
        /// On the node's own network, touching a removed edge scores 2. On other networks, a
        /// matching label and a matching vertex score 1 each. A non-zero score gets 1 more when the
        /// edge runs parallel to the network's Parent direction.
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
                var direction = node.Style?.Edge?.UnitEdgeVector( 1E-06 );
                if ( direction != null && direction.IsParallel( network.Parent, 1E-06 ) ) {
                    score++;
                }
            }

            return score;
        }
}
}
