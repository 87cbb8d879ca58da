/*
 * Extension methods for curve routing and sample grouping. FindRoute picks a route target, falling
 * back to the first valid hit between a fallback curve set and the grid barriers, builds segments
 * from a grid over the bounds, then calls RefineTowardTarget to pull an outside target into the
 * constraints. ScoreCandidates turns intersections into scored maneuvers, and GenerateCandidates
 * filters a grid of projected points. SplitGroups calls MeetsMinimumWeight and SelectBestSplit
 * repeatedly to split sample groups into fragment sets and hints; SelectBestSplit relies on
 * SortByProjection. Most methods read the shared grid settings from Runtime2.Current.Config.Grid.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using App.Strings;
using AssemblyHooks;
using Contracts;
using Core;
using CurveGeometry;
using Presentation;

namespace CurveIntersections
{
    public static partial class CurveExtensions
    {
        public static RouteResult FindRoute( this Curve2 curve , Geometry.Point2 target , Geometry.Barrier barrier = null )
        {
            // A null curve, or a target equal to default(Point2), yields null rather than a
            // partial result.
            if ( curve == null || target == default( Geometry.Point2 ) ) return null ;

            var result = new RouteResult { Info = curve.Info , Owner = curve.Owner } ;
            // Settings go through ObjectCloner.DeepClone instead of being assigned; a null source
            // stays null.
            result.Settings = curve.Settings == null ? null : ObjectCloner.DeepClone< CurveSettings >( curve.Settings ) ;

            // An explicit barrier takes precedence over the curve's own bounds.
            result.Bounds = barrier != null ? GeometryExtensions.GetBounds( barrier ) : curve.Info?.Bounds ;
            if ( result.Bounds == null ) { Logger.Log( StringTable.BoundsMissing( ) ) ; return null ; }

            GridSettings grid = Runtime2.Current.Config.Grid ;

            // An invalid target is replaced by an intersection point, if one is found; otherwise
            // it is kept as is.
            if ( ! IsValidPoint( target ) )
            {
                var curves = new List< Geometry.Curve2 > ( ) ;

                // In bounds mode the only fallback curve is the simplified grid outline over
                // curve.Info.Bounds, even when result.Bounds came from the barrier; otherwise the
                // fallback curves are the non-null constraint curves.
                if ( grid.UseBounds )
                {
                    Geometry.BoundingVolume bounds = curve.Info?.Bounds ;

                    if ( bounds != null )
                    {
                        List< Geometry.Point2 > gridPoints = BuildGridPoints( bounds.Min , bounds.Max , grid ) ;

                        curves.Add( ShapeTransforms.Simplify( new Geometry.Barrier { Points = gridPoints } , 1e-06 ) ) ;
                    }
                }
                else
                {
                    if ( curve.Constraints != null ) curves = curve.Constraints.Select( c => c.Curve ).Where( c => c != null ).ToList( ) ;
                }

                if ( grid.Barriers != null )
                {
                    foreach ( var gridBarrier in grid.Barriers )
                    {
                        if ( gridBarrier == null ) continue ;
                        foreach ( var candidateCurve in curves )
                        {
                            if ( candidateCurve == null ) continue ;

                            var paths = LineFitter.Intersect( candidateCurve , gridBarrier , 1e-06 ) ;

                            foreach ( var path in paths )
                            {
                                if ( path == null ) continue ;

                                Geometry.Point2 hitPoint = GeometryExtensions.GetPoint( path , 1e-06 ) ;

                                if ( hitPoint != default( Geometry.Point2 ) && IsValidPoint( hitPoint ) )
                                {
                                    target = hitPoint ;
                                    break ;
                                }
                            }
                        }
                    }
                }
            }

            // Route segments always come from result.Bounds, simplified at a 1e-06 tolerance, and
            // are independent of the target chosen above.
            var routePoints = BuildGridPoints( result.Bounds.Min , result.Bounds.Max , grid ) ;

            result.Segments = GeometryExtensions.ToSegments( ShapeTransforms.Simplify( new Geometry.Barrier { Points = routePoints } , 1e-06 ) ) ;

            // Refinement runs only in constraint mode, and only when the target lies outside the
            // constraints.
            if ( ! grid.UseBounds && curve.Constraints != null && ! IsWithin( target , curve.Constraints , 1e-06 ) )
            {
                target = result.RefineTowardTarget( target , curve ) ;
            }

            result.Target = target ;
            result.Tag = curve.Tag ;
            return result ;
        }

        public static List< IntersectionResult2 > ScoreCandidates( this List< Intersection > intersections , Curve2 curve )
        {
            // Null inputs give an empty list, not null.
            if ( intersections == null || curve == null ) return new List< IntersectionResult2 >( ) ;

            GridSettings grid = Runtime2.Current.Config.Grid ;
            List< IntersectionResult2 > results = new List< IntersectionResult2 > ( ) ;

            foreach ( Intersection intersection in intersections )
            {
                // Intersections without a route outline, or with no outline points, produce no
                // entry, so the result can be shorter than the input.
                Geometry.Barrier outline = intersection?.Route?.Outline ;
                if ( outline == null ) continue ;

                // The points are copied into a new list, so the RemoveAt below drops the first
                // point without changing outline.Points.
                List< Geometry.Point2 > points = new List< Geometry.Point2 > ( outline.Points ) ;
                if ( ! points.Any( ) ) continue ;

                points.RemoveAt( 0 ) ;

                double score = MeasurePath( points , curve , grid , false ) ;

                // Weight is the rank offset by one; for example, rank 0 gives weight 1 and rank 2
                // gives weight 3.
                var scored = new IntersectionResult2 { Origin = intersection.Origin , Route = intersection.Route , Score = score , Weight = 1 + intersection.Rank } ;

                if ( intersection.Direction == Bearing.Left )
                {
                    scored.Action = Maneuver.TurnLeft;
                }
                else if ( intersection.Direction == Bearing.Right )
                {
                    scored.Action = Maneuver.TurnRight;
                }
                else if ( intersection.Direction == Bearing.Up || intersection.Direction == Bearing.Down )
                {
                    scored.Action = Maneuver.Climb;
                }
                else scored.Action = Maneuver.Straight;

                results.Add( scored ) ;
            }

            return results ;
        }

        public static Geometry.Point2 RefineTowardTarget( this RouteResult route , Geometry.Point2 target , Curve2 curve )
        {
            // When there is nothing to refine against, the target is returned unchanged.
            if ( route?.Segments == null || target == default( Geometry.Point2 ) || curve?.Constraints == null ) return target ;

            // Each probe will move toward the midpoint of one route segment.
            List< Geometry.Point2 > midpoints = route.Segments.Select( s => GeometryExtensions.PointAtParameter( s , 0.5 ) ).Where( p => p != null ).ToList( ) ;
            if ( ! midpoints.Any( ) ) return target ;

            // There is one probe per midpoint, and all probes start at the target.
            var probes = Enumerable.Repeat( target , midpoints.Count ).ToList( ) ;

            // Each of the at most 10 rounds tests every probe and returns the first one that is
            // valid and inside the constraints; otherwise it moves the probe halfway to its
            // midpoint. With target (0,0) and midpoint (8,0), the probe visits (4,0), (6,0), (7,0)
            // and so on, and the gap halves each round. The move made in the last round is never
            // tested. If no probe passes, the original target is returned.
            for ( int iteration = 0 ; iteration < 10 ; iteration++ )
            {
                for ( int index = 0 ; index < probes.Count ; index++ )
                {
                    Geometry.Point2 probe = probes[ index ] ;
                    if ( probe == default( Geometry.Point2 ) ) continue ;

                    if ( IsValidPoint( probe ) && IsWithin( probe , curve.Constraints , 1e-06 ) )
                    {
                        return probe ;
                    }

                    if ( midpoints[ index ] != default( Geometry.Point2 ) ) probes[ index ] = ( midpoints[ index ] + probe ) / 2 ;
                }
            }

            return target ;
        }

        public static List< Geometry.Point2 > GenerateCandidates( this Curve2 curve , GridSettings grid )
        {
            var points = new List< Geometry.Point2 > ( ) ;
            var context = Runtime2.Current?.Search ;

            // Without a curve or a search context in Runtime2.Current, the result is an empty
            // list.
            if ( curve == null || context == null ) return points ;

            // First holds the offsets along AxisU and Second the offsets along AxisV.
            Pair< List< double > , List< double > > offsets = GetGridOffsets( curve , grid , context ) ;
            if ( offsets?.First == null || offsets.Second == null ) return points ;

            // Every (u, v) pair is tried, so 3 u offsets and 4 v offsets give at most 12 points.
            foreach ( var u in offsets.First )
            {
                foreach ( var v in offsets.Second )
                {
                    // The grid point is built from the origin along both axes, then projected
                    // using grid.Normal.
                    var raw = Geometry.Point2.Origin + grid.AxisU * u + grid.AxisV * v ;
                    var point = ShapeTransforms.Project( raw , grid.Normal ) ;

                    if ( point == default( Geometry.Point2 ) || ! IsValidPoint( point ) ) continue ;
                    if ( IsOccupied( point , curve , 1e-06 ) ) continue ;
                    // A point is rejected if it is default, invalid or occupied. It is also
                    // rejected if it lies outside the zones, but that check applies only when the
                    // curve has zones.
                    if ( curve.Zones != null && ! IsWithin( point , curve.Zones , 1e-06 ) ) continue ;

                    points.Add( point ) ;
                }
            }

            return points ;
        }

        public static Geometry.Point2 FindClosestOnPath( this Curve2 curve , GridSettings grid )
        {
            if ( curve == null || grid == null ) return null ;

            Geometry.Point2 point = null ;

            // The starting point is the bounds center in bounds mode and the curve's anchor
            // otherwise.
            if ( grid.UseBounds ) point = curve.Info?.Bounds == null ? null : GeometryExtensions.Center( curve.Info.Bounds ) ;
            else point = curve.Anchor ;

            // Without a starting point the method returns null.
            if ( point == default( Geometry.Point2 ) ) return null ;

            // Only in constraint mode is an invalid start replaced by a barrier hit. As in
            // FindRoute, the break leaves only the innermost loop, so the last pair that produces
            // a valid hit decides the point.
            if ( ! grid.UseBounds && ! IsValidPoint( point ) )
            {
                var curves = curve.Constraints?.Select( c => c.Curve ).Where( c => c != null ).ToList( ) ;

                if ( curves != null && grid.Barriers != null )
                {
                    // Like FindRoute, this loop reads grid.Barriers only when it is set.
                    foreach ( var gridBarrier in grid.Barriers )
                    {
                        if ( gridBarrier == null ) continue ;

                        foreach ( var candidateCurve in curves )
                        {
                            if ( candidateCurve == null ) continue ;

                            var paths = LineFitter.Intersect( candidateCurve , gridBarrier , 1e-06 ) ;
                            if ( paths == null ) continue ;

                            foreach ( var path in paths )
                            {
                                if ( path == null ) continue ;

                                Geometry.Point2 hitPoint = GeometryExtensions.GetPoint( path , 1e-06 ) ;
                                if ( hitPoint != default( Geometry.Point2 ) && IsValidPoint( hitPoint ) )
                                {
                                    point = hitPoint ;
                                    break ;
                                }
                            }
                        }
                    }
                }
            }

            return point ;
        }

        public static Pair< List< List< Fragment > > , List< Hint > > SplitGroups( this List< Level2 > levels )
        {
            var hints = new List< Hint > ( ) ;
            var splits = new List< List< Fragment > > ( ) ;

            foreach ( Level2 level in levels )
            {
                SearchSettings settings = level.Settings ;

                foreach ( var group in level.Groups )
                {
                    // A single-sample group cannot be split, so it becomes a hint directly.
                    if ( group.Count == 1 )
                    {
                        hints.Add( new Hint { Samples = group , Settings = settings } ) ;
                    }
                    else
                    {
                        // When no split is found, the whole group becomes one hint.
                        var split = group.SelectBestSplit( settings ) ;

                        if ( split == null )
                        {
                            hints.Add( new Hint { Samples = group , Settings = settings } ) ;
                        }
                        else
                        {
                            var fragments = split.First ;
                            // With UseMinimumWeight set, only fragments with more than
                            // MinimumWeight entries are kept. For example, a MinimumWeight of 2
                            // drops fragments with one or two entries.
                            if ( settings.UseMinimumWeight ) fragments = fragments.Where( f => f.Entries.Count > settings.MinimumWeight ).ToList( ) ;

                            if ( fragments.Any( ) ) splits.Add( fragments ) ;

                            // The samples left unmatched by the split are split again in turn
                            // until one of the exits below applies.
                            var remaining = split.Second ;

                            while ( remaining.Any( ) )
                            {
                                if ( remaining.Count == 1 )
                                {
                                    hints.Add( new Hint { Samples = new List< Sample >( ) { remaining[0] } , Settings = settings } ) ;
                                    break ;
                                }

                                // Remaining samples whose longest segment is under the minimum are
                                // dropped, becoming neither a hint nor a split.
                                if ( ! remaining.MeetsMinimumWeight( settings ) )
                                {
                                    break ;
                                }

                                var next = remaining.SelectBestSplit( settings ) ;

                                if ( next == null )
                                {
                                    hints.Add( new Hint { Samples = remaining , Settings = settings } ) ;
                                    break ;
                                }

                                List< Fragment > nextFragments = next.First ;

                                // Unlike the first split, these fragments are not filtered by
                                // MinimumWeight. They are kept only when the first fragment has
                                // more than one entry; otherwise all remaining samples become one
                                // hint.
                                if ( nextFragments.First( ).Entries.Count > 1 )
                                {
                                    splits.Add( nextFragments ) ;
                                    remaining = next.Second ;
                                    continue ;
                                }

                                hints.Add( new Hint { Samples = remaining , Settings = settings } ) ;
                                break ;
                            }
                        }
                    }
                }
            }

            return new Pair<List<List<Fragment>>, List<Hint>>{ First = splits , Second = hints } ;
        }

        public static bool MeetsMinimumWeight( this IEnumerable< Sample > samples , SearchSettings settings )
        {
            // With the minimum disabled, every sample set passes.
            if ( ! settings.UseMinimumWeight ) return true ;

            // Only the longest segment counts: lengths 2 and 5 against a minimum of 5 pass.
            // Enumerable.Max throws on an empty sequence, so callers must pass samples;
            // SplitGroups only calls this with two or more.
            double largest = samples.Max( s => s.Segment.Length ) ;
            return largest >= settings.MinimumWeight ;
        }

        public static Pair< List< Fragment > , List< Sample > > SelectBestSplit( this List< Sample > samples , SearchSettings settings )
        {
            var matches = new List< Fragment > ( ) ;

            GridSettings grid = Runtime2.Current.Config.Grid ;
            // The first sample's segment sets the direction for the whole group, so
            // samples.First() requires a non-empty list.
            var direction = ShapeTransforms.Normalize( GetDirection( samples.First( ).Segment ) ) ;
            // Crossing with Up and with -Up gives the two opposite sides perpendicular to the
            // direction; each side is searched separately.
            Geometry.Vector3[ ] sides = { GeometryExtensions.Cross( direction , grid.Up ) , GeometryExtensions.Cross( direction , -grid.Up ) } ;

            bool found = false ;
            var fragments = new List< Fragment > ( ) ;

            Geometry.Point2 center = GeometryExtensions.Centroid( samples.Select( s => s.SnappedPoint ) ) ;

            foreach ( Geometry.Vector3 side in sides )
            {
                // Sorting puts the sample furthest along this side first, and that extreme sample
                // seeds the candidate search.
                var sorted = samples.SortByProjection( side , center ) ;
                var first = sorted.First( ) ;

                var candidates = FindCandidates( first , settings , SearchMode.Standard , side ) ;

                // A side with null candidates is skipped. found records whether any side produced
                // candidates.
                if ( candidates != null ) found = true ;
                else continue ;

                foreach ( var candidate in candidates )
                {
                    var collected = CollectFragments( candidate , sorted , direction , settings , SearchMode.Standard ) ;

                    if ( collected.Any( ) )
                    {
                        fragments.AddRange( collected ) ;
                    }
                }
            }

            if ( ! found || ! fragments.Any( ) ) return null ;
            // Single-entry fragments alone do not count as a split.
            if ( fragments.All( f => f.Entries.Count == 1 ) ) return null ;

            // Groups are ordered by entry count, largest first, so items below are the primary
            // domains of a fragment with the most entries.
            var groups = fragments.GroupBy( f => f.Entries.Count ).OrderByDescending( g => g.Key ).Select( g => g.ToList( ) ).ToList( ) ;

            var nonEmpty = groups.Where( g => g.Any( ) ).ToList( ) ;

            if ( ! nonEmpty.Any( ) ) nonEmpty = groups ;

            IMaterialProperties[ ] items = nonEmpty[ 0 ][ 0 ].Entries.Select( e => e.PrimaryDomain ).ToArray( ) ;

            foreach ( var fragment in fragments )
            {
                var domains = fragment.Entries.Select( e => e.PrimaryDomain ).ToArray( ) ;

                // A fragment matches when its domain count equals the reference count and every
                // reference domain appears among its domains under EdgeKeyComparer. The reference
                // fragment itself always matches.
                if ( items.Length == domains.Length && items.Except( domains , new EdgeKeyComparer( ) ).Count( ) == 0 ) matches.Add( fragment ) ;
            }

            var rest = samples.Where( s => ! items.Contains( s ) ).ToList( ) ;

            return new Pair<List<Fragment>, List<Sample>>{ First = matches , Second = rest } ;
        }

        public static List< Sample > SortByProjection( this List< Sample > samples , Geometry.Vector3 axis , Geometry.Point2 center )
        {
            List< double > keys = new List< double > ( ) ;

            foreach ( Sample sample in samples )
            {
                var midpoint = GeometryExtensions.PointAtParameter( sample.Segment , 0.5 ) ;
                var offset = midpoint - center ;
                var projected = ShapeTransforms.Project( offset , axis ) ;
                // Each key is the dot product between the axis and the projected offset of the
                // segment midpoint from the center.
                keys.Add( GeometryExtensions.Dot( projected , axis ) ) ;
            }

            var keyArray = keys.ToArray( ) ;
            var sampleArray = samples.ToArray( ) ;

            // Array.Sort orders the samples by their keys in ascending order; it is not stable, so
            // samples with equal keys may come out in any order.
            Array.Sort( keyArray , sampleArray ) ;

            // Reversing gives descending key order; for example, keys 3, -1 and 5 give the order
            // 5, 3, -1.
            Array.Reverse( sampleArray ) ;

            return sampleArray.ToList( ) ;
        }
    }
}
