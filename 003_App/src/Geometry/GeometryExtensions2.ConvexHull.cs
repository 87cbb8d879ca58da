/*
 * Builds a convex hull by gift wrapping, counts matrix rows that hold a non-negligible entry,
 * merges points that lie close together and, for most of its code, finds the pair of nearest
 * points between two curves. ConvexHull starts at the leftmost point and asks NextHullPoint for
 * each following vertex until the walk returns to the start. Each Closest overload that does its
 * own work first returns a shared intersection point if one exists. Otherwise it seeds candidate
 * pairs from endpoints, axis lines and projections, refines them by alternating ClosestPoint
 * projections between the two curves, and keeps the shortest. The Closest overloads pass 0.000001
 * to their helpers, and their tolerance argument is used, if at all, only in the stopping test of
 * those refinement loops.
 */
using Geometry.Model;
using App.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{

    public static partial class GeometryExtensions2
    {

        /// <summary>
        /// Returns a closed polyline whose first and last points are the same hull start point. The
        /// list must be non-empty because points.First() throws InvalidOperationException on an
        /// empty list.
        /// </summary>
        public static Polyline ConvexHull ( List<Point2> points )
        {

            List<Point2> temp = new List<Point2>();

            temp.Add ( points.First() );

            Point2 u;

            for ( int k = 1; k < points.Count; k++ )
            {

                // Picks the point with the smallest X, breaking ties by the smallest Y, as the
                // start. For example, (0,5) and (0,2) both have X 0, so (0,2) wins. That point is
                // certain to lie on the hull.
                if ( temp[0].X > points[k].X ) temp[0] = points[k];
                else if ( temp[0].X == points[k].X && temp[0].Y > points[k].Y ) temp[0] = points[k];

            }

            u = new Point2();

            // temp grows while this loop runs, so each new hull vertex is used as the next origin.
            // The loop ends when NextHullPoint returns the start point, because then nothing is
            // appended and p reaches temp.Count.
            for ( int p = 0; p < temp.Count; p++ )
            {

                u = NextHullPoint(points,temp[p]);

                if ( u != temp[0] ) temp.Add(u);

            }

            // Repeating the start point closes the ring so the polyline ends where it began.
            temp.Add(temp[0]);

            return new Polyline{ Points = temp };

        }

        /// <summary>
        /// Scans every point once and keeps the candidate nC that has no other point on the
        /// negative side of the cross product (nC − origin) × (p − origin). Since nC starts as
        /// origin, every cross product is zero at first, so the first point that is farther than
        /// zero from origin becomes the candidate.
        /// </summary>
        private static Point2 NextHullPoint ( List<Point2> points, Point2 origin )
        {

            // Neither value changes inside the loop, so the test below always compares against −1
            // and 0.
            int lastDet = -1;
            int lastDist = 0;

            Point2 nC = origin;

            int det;

            foreach ( Point2 currPt in points )
            {

                // The sign of the cross product is −1, 0 or 1. For origin (0,0), nC (1,0) and
                // currPt (1,−1), the cross product is 1·(−1) − 1·0 = −1, so currPt replaces nC.
                det = ((nC.X - origin.X) * (currPt.Y - origin.Y) - (currPt.X - origin.X) * (nC.Y - origin.Y)).CompareTo(0);
                // When points are collinear (det 0), the farther one is kept, so points lying
                // along a hull edge are skipped in favour of the edge's far end.
                if ( det == lastDet || ( det == lastDist && GeometryExtensions3.Distance ( origin, currPt ) > GeometryExtensions3.Distance ( origin, nC ) ) ) nC = currPt;

            }

            return nC;

        }

        /// <summary>
        /// Counts rows where at least one entry has an absolute value of at least tolerance. For
        /// example, the rows [0, 1e-7] and [0, 2] give 1 with the default tolerance. An empty
        /// matrix gives 0.
        /// </summary>
        public static Int32 NonZeroRowCount ( this double[,] matrix, Double tolerance = 0.000001 )
        {

            Int32 m = matrix.GetLength ( 0 );
            Int32 n = matrix.GetLength ( 1 );

            Int32 result = 0;

            for ( Int32 i = 0; i < m; i++ )
            {

                for ( Int32 j = 0; j < n; j++ )
                    if ( Math.Abs ( matrix[i,j] ) >= tolerance )
                    {

                        result++;
                        // One qualifying entry is enough to count the row, so the inner scan stops
                        // early and a row can never be counted twice.
                        break;

                    }

            }

            return result;

        }

        /// <summary>
        /// For lists of zero or one point, and for two points that are not close, the same list
        /// instance is returned rather than a copy.
        /// </summary>
        public static List<Point2> MergeClosePoints ( this List<Point2> points, Double tolerance = 0.000001 )
        {

            Int32 n = points.Count;

            if ( n <= 1 ) return points;
            else if ( n == 2 )
            {

                // Squared distances are compared, so the threshold is tolerance², which is 1e-12
                // for the default. Two close points collapse into their midpoint.
                if ( GeometryExtensions3.SquaredDistance(points[0],points[1]) < tolerance*tolerance ) return new List<Point2>{ ( points[0] + points[1] ) / 2 };
                else return points;

            }

            // Longer lists are grouped by ClusterByDistance, and each cluster is reduced to one
            // point by FirstOrMaxPoint.
            return ClusterByDistance ( points, tolerance, 1 ).Select ( x => x.FirstOrMaxPoint() ).ToList();

        }

        /// <summary>
        /// Returns (First on first, Second on second). If the segments intersect, both entries are
        /// the first intersection point.
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Segment first, Segment second, Double tolerance = 0.000001 )
        {

            List<Point2> allInts = GeometryExtensions3.Intersect(first,second, 0.000001);
            if ( allInts.Count > 0 ) return new Pair<Point2,Point2>{ First = allInts[0], Second = allInts[0] };

            Point2 s = new Point2();
            Point2 t = new Point2();

            s = first.Start;
            t = second.Start;

            // These steps keep the endpoint of each segment that lies nearer the other segment.
            // Then, of those two endpoint distances, the smaller one decides which segment
            // receives a projected foot point. This covers every case where the nearest pair
            // touches an endpoint.
            if ( GeometryExtensions3.Distance(first.End,second,false) < GeometryExtensions3.Distance(s,second,false) ) s = first.End;
            if ( GeometryExtensions3.Distance(second.End,first,false) < GeometryExtensions3.Distance(t,first,false) ) t = second.End;
            if ( GeometryExtensions3.Distance(t,first,false) < GeometryExtensions3.Distance(s,second,false) ) s = GeometryExtensions3.ClosestPoint(first,t,false);
            else t = GeometryExtensions3.ClosestPoint ( second, s, false );

            // Intersect yields a parameter pair on the two supporting lines. A null result leaves
            // the endpoint-based pair as the answer.
            Pair<Double,Double> pFF = GeometryExtensions2.Intersect ( first, second, 0.000001 );

            if ( pFF == null ) return new Pair<Point2,Point2>{ First = s, Second = t };

            Double[] pF = new Double[]{ pFF.First, pFF.Second };

            // The parameters are clamped to [0, 1] so the points stay on the segments. For
            // example, 1.4 becomes 1, which is the segment's end.
            Double sT = Math.Max ( Math.Min ( pF[0], 1 ), 0 ); Double tT = Math.Max ( Math.Min ( pF[1], 1 ), 0 );
            Vector e1 = first.End - first.Start; Vector e2 = second.End - second.Start;
            
            // The clamped interior pair replaces the endpoint pair only if it is strictly shorter.
            if ( GeometryExtensions3.Distance(first.Start + e1*sT,second.Start + e2*tT) < GeometryExtensions3.Distance(s,t) ) return new Pair<Point2,Point2>{ First = first.Start + e1 * sT, Second = second.Start + e2 * tT };
            return new Pair<Point2,Point2>{ First = s, Second = t };

        }

        /// <summary>
        /// Handles a circle that may be an arc, because its start and end points are tried as
        /// candidates. The method returns (point on segment, point on circle).
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Segment first, Circle second, Double tolerance = 0.000001 )
        {

            List<Point2> allInts = GeometryExtensions3.Intersect(first,second,0.000001);
            if ( allInts.Count > 0 ) return new Pair<Point2,Point2>{ First = allInts[0], Second = allInts[0] };

            // sStar is the circle point used as the seed. It is first taken from where the line
            // that ToAxis fits through the segment ends and the centre meets the circle, choosing
            // the intersection nearer the segment. If there is no such line or intersection, the
            // circle's start point is used.
            Point2 sStar; Line2 tS = GeometryExtensions2.ToAxis(new List<Point2>{ first.Start, first.End, GeometryExtensions3.GetCenter(second,0.000001) }, 0.000001 ) ;

            if ( tS != null )
            {

                List<Point2> pI_tP = GeometryExtensions3.IntersectLine( second, tS, 0.000001);

                if ( pI_tP.Count > 1 )
                    if ( GeometryExtensions3.Distance(pI_tP[0],first,false) < GeometryExtensions3.Distance(pI_tP[1],first,false) ) sStar = pI_tP[0];
                    else sStar = pI_tP[1];
                else if ( pI_tP.Count == 1 ) sStar = pI_tP[0];
                else sStar = GeometryExtensions3.ComputeStartpoint(second);

            }
            else sStar = GeometryExtensions3.ComputeStartpoint(second);

            // The circle's start and end points replace the seed when they lie nearer the segment,
            // so an arc's ends are always considered.
            if ( GeometryExtensions3.Distance(GeometryExtensions3.ComputeStartpoint(second),first,false) < GeometryExtensions3.Distance(sStar,first,false) ) sStar = GeometryExtensions3.ComputeStartpoint(second);
            if ( GeometryExtensions3.Distance(GeometryExtensions3.ComputeEndpoint(second),first,false) < GeometryExtensions3.Distance(sStar,first,false) ) sStar = GeometryExtensions3.ComputeEndpoint(second);

            // The segment is projected onto the circle's axis line and the projection is
            // intersected with the circle. The hit nearer the segment competes as a seed.
            List<Point2> IaStar = GeometryExtensions3.Intersect( CurveExtensions2.ProjectLineOntoLine(first,GeometryExtensions2.ToAxis(second,0.000001)), second, 0.000001 );

            if ( IaStar.Count > 0 )
            {

                if ( IaStar.Count > 1 && GeometryExtensions3.Distance(IaStar[0],first,false) > GeometryExtensions3.Distance(IaStar[1],first,false) ) IaStar[0] = IaStar[1];
                if ( GeometryExtensions3.Distance(IaStar[0],first,false) < GeometryExtensions3.Distance(sStar,first,false) ) sStar = IaStar[0];

            }

            // Projects the seed onto the segment, then onto the circle, then back onto the segment
            // to form the first candidate pair.
            Pair<Point2,Point2> s = new Pair<Point2,Point2>();
            s.First = GeometryExtensions3.ClosestPoint(first,sStar,false);
            s.Second = GeometryExtensions3.ClosestPoint(second,s.First,0.000001);
            s.First = GeometryExtensions3.ClosestPoint(first,s.Second,false);

            Pair<Point2,Point2> ss = new Pair<Point2,Point2>();

            Pair<Point2,Point2> yy = new Pair<Point2,Point2>();

            // The second candidate starts from whichever segment endpoint lies nearer the circle
            // and is refined by the same two projections.
            if ( GeometryExtensions3.Distance(first.Start,second) < GeometryExtensions3.Distance(first.End,second) ) yy.First = first.Start;
            else yy.First = first.End;
            yy.Second = GeometryExtensions3.ClosestPoint(second,yy.First,0.000001);
            yy.First = GeometryExtensions3.ClosestPoint(first,yy.Second,false);

            Pair<Point2,Point2> sss = new Pair<Point2,Point2>();
            if ( GeometryExtensions3.Distance(s.First,s.Second) < GeometryExtensions3.Distance(yy.First,yy.Second) ) sss = s;
            else sss = yy;

            // Alternating projections never lengthen the gap. The loop stops once the gap changes
            // by no more than tolerance² between passes, which is 1e-12 for the default.
            do
            {

                ss.First = sss.First; ss.Second = sss.Second;
                sss.Second = GeometryExtensions3.ClosestPoint(second,sss.First,0.000001); sss.First = GeometryExtensions3.ClosestPoint(first,sss.Second,false);

            }

            while ( Math.Abs ( GeometryExtensions3.Distance(ss.First,ss.Second) - GeometryExtensions3.Distance(sss.First,sss.Second) ) > tolerance*tolerance );

            return sss;

        }

        /// <summary>
        /// Second exposes Center, Normal and Length, and all of these are used below. The method
        /// returns (point on segment, point on second).
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Segment first, Ray second, Double tolerance = 0.000001 )
        {

            List<Point2> allInts = GeometryExtensions3.Intersect(first,second, 0.000001);
            if ( allInts.Count > 0 ) return new Pair<Point2,Point2>{ First = allInts[0], Second = allInts[0] };

            Point2 sStar; Line2 tS = GeometryExtensions2.ToAxis(new List<Point2>{ first.Start, first.End, second.Center }, 0.000001 );
            Pair<Point2,Point2> s = new Pair<Point2,Point2>();

            // When the segment direction is perpendicular to Normal within 1e-6, the method
            // returns after a single projection without iterating. If Start lies within Length of
            // Center, the endpoint farther from Center is taken. For example, with Center (0,0),
            // Length 2, Start (1,0) and End (3,0), 1 < 4 and 1 < 9, so End is chosen.
            if ( Math.Abs ( GeometryExtensions3.Dot ( second.Normal, GeometryExtensions3.SegmentDirection(first,0.000001) ) ) < 0.000001 )
            {

                Double pS = GeometryExtensions3.SquaredDistance ( second.Center, first.Start );
                if ( pS < Math.Pow ( second.Length, 2 ) ) s.First = pS < GeometryExtensions3.SquaredDistance(second.Center,first.End) ? first.End : first.Start;
                else s.First = GeometryExtensions3.ClosestPoint(first,second.Center,false); 
                s.Second = GeometryExtensions3.ClosestPoint(second,s.First,0.000001);
                return s;

            }

            if ( tS != null )
            {

                List<Point2> pI_tP = GeometryExtensions3.IntersectLine ( second, tS, 0.000001 );

                // Both entries are read, so this path relies on IntersectLine returning at least
                // two points. Fewer makes the list indexer throw ArgumentOutOfRangeException.
                if ( GeometryExtensions3.Distance ( pI_tP[0], first, false ) < GeometryExtensions3.Distance ( pI_tP[1], first, false ) ) sStar = pI_tP[0];
                else sStar = pI_tP[1];
            
            }
            else sStar = GeometryExtensions3.ClosestPoint ( first, second.Center, false );

            List<Point2> IaStar = GeometryExtensions3.Intersect( CurveExtensions2.ProjectLineOntoLine(first,GeometryExtensions2.ToAxis(second,0.000001)), second, 0.000001 );

            if ( IaStar.Count > 0 )
            {

                if ( IaStar.Count > 1 && GeometryExtensions3.Distance(IaStar[0],first,false) > GeometryExtensions3.Distance(IaStar[1],first,false) ) IaStar[0] = IaStar[1];
                // The projection hit also wins when it is nearer the segment than sStar is to
                // second. This second test uses a different distance from the first test.
                if ( GeometryExtensions3.Distance(IaStar[0],first,false) < GeometryExtensions3.Distance(sStar,first,false) || GeometryExtensions3.Distance ( IaStar[0], first, false ) < GeometryExtensions3.Distance ( sStar, second ) ) sStar = IaStar[0];

            }

            s.First = GeometryExtensions3.ClosestPoint ( first, sStar, false );
            s.Second = GeometryExtensions3.ClosestPoint ( second, s.First, 0.000001 );

            Pair<Point2,Point2> ss = new Pair<Point2,Point2>();

            // Refines by alternating projections and stops when the pair length changes by at most
            // tolerance² between passes.
            do
            {

                ss.First = s.First; ss.Second = s.Second;
                s.First = GeometryExtensions3.ClosestPoint ( first, s.Second, false );
                s.Second = GeometryExtensions3.ClosestPoint ( second, s.First, 0.000001 );

            }

            while ( Math.Abs ( GeometryExtensions3.Distance(s.First,s.Second) - GeometryExtensions3.Distance(ss.First,ss.Second) ) > tolerance*tolerance );
            return s;

        }

        /// <summary>
        /// Delegates to the overload that takes the arguments in reverse order, then swaps the
        /// result so that First lies on this segment.
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Segment first, Path2 second, Double tolerance = 0.000001 )
        {

            Pair<Point2,Point2> s = GeometryExtensions2.Closest(second, first, 0.000001 );
            return new Pair<Point2,Point2>{ First = s.Second, Second = s.First };

        }

        public static Pair<Point2,Point2> Closest ( this Segment first, Polyline second, Double tolerance = 0.000001 )
        {

            Pair<Point2,Point2> s = GeometryExtensions2.Closest(second, first, 0.000001 );
            return new Pair<Point2,Point2>{ First = s.Second, Second = s.First };

        }

        /// <summary>
        /// Reuses the Segment–Circle overload above and swaps the pair so that First lies on this
        /// circle.
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Circle first, Segment second, Double tolerance = 0.000001 )
        {

            Pair<Point2,Point2> s = GeometryExtensions2.Closest(second, first, 0.000001 );
            return new Pair<Point2,Point2>{ First = s.Second, Second = s.First };

        }

        /// <summary>
        /// Refines up to six seed pairs independently and returns the shortest. Each pair's First
        /// lies on first and its Second on second.
        /// </summary>
        public static Pair<Point2,Point2> Closest ( this Circle first, Circle second, Double tolerance = 0.000001 )
        {

            List<Point2> allInts = GeometryExtensions3.Intersect(first,second, 0.000001);
            if ( allInts.Count > 0 ) return new Pair<Point2,Point2>{ First = allInts[0], Second = allInts[0] };

            Pair<Point2,Point2> s = new Pair<Point2,Point2>(); Pair<Point2,Point2> ss = new Pair<Point2,Point2>();
            Pair<Point2,Point2> sss = new Pair<Point2,Point2>(); Pair<Point2,Point2> ssss = new Pair<Point2,Point2>();
            Pair<Point2,Point2> sssss = new Pair<Point2,Point2>(); Pair<Point2,Point2> ssssss = new Pair<Point2,Point2>();
            Pair<Point2,Point2> bs = new Pair<Point2,Point2>();
            // dp0 and dp1 are the axis lines of the two circles. Where each circle meets the
            // other's axis gives the first seed s, and r records whether such a seed was found.
            Line2 dp0 = GeometryExtensions2.ToAxis(first,0.000001); Line2 dp1 = GeometryExtensions2.ToAxis(second,0.000001);
            List<Point2> b = new List<Point2>();
            Boolean r = false;

            if ( ( b = GeometryExtensions3.IntersectLine(first,dp1,0.000001) ).Count > 0 )
                if ( b.Count == 1 )
                {

                    s.First = b[0]; s.Second = GeometryExtensions3.ClosestPoint(second,b[0],0.000001); r = true;

                } 
                else if ( b.Count > 1 )
                    if ( GeometryExtensions3.Distance(b[0],second) < GeometryExtensions3.Distance(b[1],second) )
                    {

                        s.First = b[0]; s.Second = GeometryExtensions3.ClosestPoint(second,b[0],0.000001); r = true;

                    }
                    else
                    {

                        s.First = b[1]; s.Second = GeometryExtensions3.ClosestPoint(second,b[1],0.000001); r = true;

                    }

            // If s already holds a seed, a hit of second on first's axis replaces it only when it
            // gives a shorter distance.
            if ( ( b = GeometryExtensions3.IntersectLine(second,dp0,0.000001) ).Count > 0 )
                if ( r )
                {

                    if ( b.Count == 1 && GeometryExtensions3.Distance(b[0],first) < GeometryExtensions3.Distance(s.First,second) ) {
                        s.Second = b[0]; s.First = GeometryExtensions3.ClosestPoint(first,b[0],0.000001);
                    }
                    else if ( b.Count > 1 )
                        if ( GeometryExtensions3.Distance(b[0],first) < GeometryExtensions3.Distance(b[1],first) )
                        {

                            if ( GeometryExtensions3.Distance(b[0],first) < GeometryExtensions3.Distance(s.First,second) )
                            {

                                s.Second = b[0]; s.First = GeometryExtensions3.ClosestPoint(first,b[0],0.000001);
                                
                            }

                        } 
                        else if ( GeometryExtensions3.Distance(b[1],first) < GeometryExtensions3.Distance(s.First,second) )
                        {

                            s.Second = b[1]; s.First = GeometryExtensions3.ClosestPoint(first,b[1],0.000001);

                        }

                }
                else if ( b.Count == 1 )
                {

                    s.Second = b[0]; s.First = GeometryExtensions3.ClosestPoint(first,b[0],0.000001); r = true;

                } 
                else if ( b.Count > 1 )
                    if ( GeometryExtensions3.Distance(b[0],first) < GeometryExtensions3.Distance(b[1],first) )
                    {

                        s.Second = b[0]; s.First = GeometryExtensions3.ClosestPoint(first,b[0],0.000001); r = true;

                    }
                    else
                    {

                        s.Second = b[1]; s.First = GeometryExtensions3.ClosestPoint(first,b[1],0.000001); r = true;

                    }

            // These loops continue only while both points move by more than tolerance², so they
            // stop as soon as either point settles.
            if ( r ) do
            {

                ss.First = s.First; ss.Second = s.Second;
                // First is projected onto second to give Second, then Second back onto first.
                s.Second = GeometryExtensions3.ClosestPoint(second,s.First,0.000001); s.First = GeometryExtensions3.ClosestPoint(first,s.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,s.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,s.First) > tolerance*tolerance );

            r = false;

            // The segment joining the two centres is intersected, through the Segment–Circle
            // overload, with each circle. Of the two resulting circle points, the one nearer the
            // other circle seeds bs.
            Segment qmd = new Segment{ Start = GeometryExtensions3.GetCenter(first,0.000001), End = GeometryExtensions3.GetCenter(second,0.000001) }; 
            Point2 sx = Closest(qmd,first, 0.000001).Second; Point2 tx = Closest(qmd,second, 0.000001).Second;
            if ( GeometryExtensions3.Distance(sx,second) < GeometryExtensions3.Distance(tx,first) )
            {

                bs.First = sx; bs.Second = GeometryExtensions3.ClosestPoint(second,sx,0.000001);

            }
            else
            {

                bs.Second = tx; bs.First = GeometryExtensions3.ClosestPoint(first,tx,0.000001);

            }      

            do
            {

                ss.First = bs.First; ss.Second = bs.Second;
                bs.Second = GeometryExtensions3.ClosestPoint(second,bs.First,0.000001); bs.First = GeometryExtensions3.ClosestPoint(first,bs.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,bs.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,bs.First) > tolerance*tolerance );

            // Seeds sss from whichever end of first lies nearer second, so that arc ends are
            // tried.
            if ( GeometryExtensions3.Distance(GeometryExtensions3.ComputeEndpoint(first),GeometryExtensions3.ClosestPoint(second,GeometryExtensions3.ComputeEndpoint(first),0.000001)) < GeometryExtensions3.Distance(GeometryExtensions3.ComputeStartpoint(first),GeometryExtensions3.ClosestPoint(second,GeometryExtensions3.ComputeStartpoint(first),0.000001)) )
            {

                sss.First = GeometryExtensions3.ComputeEndpoint(first);
                sss.Second = GeometryExtensions3.ClosestPoint(second,sss.First,0.000001);

            }
            else
            {

                sss.First = GeometryExtensions3.ComputeStartpoint(first);
                sss.Second = GeometryExtensions3.ClosestPoint(second,sss.First,0.000001);

            }

            // Seeds ssss symmetrically from whichever end of second lies nearer first.
            if ( GeometryExtensions3.Distance(GeometryExtensions3.ComputeEndpoint(second),GeometryExtensions3.ClosestPoint(first,GeometryExtensions3.ComputeEndpoint(second),0.000001)) < GeometryExtensions3.Distance(GeometryExtensions3.ComputeStartpoint(second),GeometryExtensions3.ClosestPoint(first,GeometryExtensions3.ComputeStartpoint(second),0.000001)) )
            {

                ssss.Second = GeometryExtensions3.ComputeEndpoint(second);
                ssss.First = GeometryExtensions3.ClosestPoint(first,ssss.Second,0.000001);

            }
            else
            {

                ssss.Second = GeometryExtensions3.ComputeStartpoint(second);
                ssss.First = GeometryExtensions3.ClosestPoint(first,ssss.Second,0.000001);

            }

            do
            {

                ss.First = sss.First; ss.Second = sss.Second;
                sss.Second = GeometryExtensions3.ClosestPoint(second,sss.First,0.000001); sss.First = GeometryExtensions3.ClosestPoint(first,sss.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,sss.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,sss.First) > tolerance*tolerance );

            do
            {

                ss.First = ssss.First; ss.Second = ssss.Second;
                ssss.Second = GeometryExtensions3.ClosestPoint(second,ssss.First,0.000001); ssss.First = GeometryExtensions3.ClosestPoint(first,ssss.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,ssss.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,ssss.First) > tolerance*tolerance );

            // The midpoints at parameter 0.5 of each curve give two more seeds. This helps when
            // the nearest pair lies inside an arc rather than at an end or on an axis.
            sssss.Second = GeometryExtensions3.PointAtParameter(second,0.5);
            sssss.First = GeometryExtensions3.ClosestPoint(first,sssss.Second,0.000001);

            ssssss.First = GeometryExtensions3.PointAtParameter(first,0.5);
            ssssss.Second = GeometryExtensions3.ClosestPoint(second,ssssss.First,0.000001);

            do
            {

                ss.First = sssss.First; ss.Second = sssss.Second;
                sssss.Second = GeometryExtensions3.ClosestPoint(second,sssss.First,0.000001); sssss.First = GeometryExtensions3.ClosestPoint(first,sssss.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,sssss.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,sssss.First) > tolerance*tolerance );

            do
            {

                ss.First = ssssss.First; ss.Second = ssssss.Second;
                ssssss.Second = GeometryExtensions3.ClosestPoint(second,ssssss.First,0.000001); ssssss.First = GeometryExtensions3.ClosestPoint(first,ssssss.Second,0.000001);

            }

            while ( GeometryExtensions3.Distance(ss.Second,ssssss.Second) > tolerance*tolerance && GeometryExtensions3.Distance(ss.First,ssssss.First) > tolerance*tolerance );


            // If no axis intersection filled s, it falls back to bs before the comparisons. Each
            // later candidate replaces s only if it is strictly shorter, so ties keep the earlier
            // candidate.
            if ( s.First == null || s.Second == null ) s = bs;

            if ( GeometryExtensions3.Distance(bs.Second,bs.First) < GeometryExtensions3.Distance(s.First,s.Second) ) s = bs;
            if ( GeometryExtensions3.Distance(sss.Second,sss.First) < GeometryExtensions3.Distance(s.First,s.Second) ) s = sss;
            if ( GeometryExtensions3.Distance(ssss.Second,ssss.First) < GeometryExtensions3.Distance(s.First,s.Second) ) s = ssss;
            if ( GeometryExtensions3.Distance(sssss.Second,sssss.First) < GeometryExtensions3.Distance(s.First,s.Second) ) s = sssss; 
            if ( GeometryExtensions3.Distance(ssssss.Second,ssssss.First) < GeometryExtensions3.Distance(s.First,s.Second) ) s = ssssss;

            return s;

        }

    }

}
