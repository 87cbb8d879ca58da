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


}
}
