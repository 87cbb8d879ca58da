/*
 * Finds a pair of nearest points between two shapes for pairings of Circle, Ray, Path2, Polyline
 * and Segment, returned as a Pair with First and Second. The Circle–Ray and Ray–Ray overloads do
 * the numeric work. Each returns at once when the shapes intersect. Otherwise it seeds a guess
 * from where one shape meets the other's axis, or from a segment joining the two centres, then
 * refines the guess by projecting back and forth between the shapes until a point stops moving,
 * and compares the outcome with extra restarts. The Path2 and Polyline overloads split their first
 * argument into curves or edges, solve each piece through NormalizeTransform or xaa6194387aa075b7,
 * and keep the shortest pair; the rest call the reversed pairing and exchange First and Second.
 * Helpers always receive a fixed 1e-06, and e is read only as the e*e stop threshold of the
 * refinement loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using App.Core;
using Geometry.Model;

namespace Geometry
{
    using Num = System.Double;

    public static partial class GeometryExtensions2
    {
        //
        // o----------------------------
        //
        //      GeometryExtensions2.Closest
        //
        public static Pair<Point2, Point2> Closest(
            this Circle a,
            Ray b,
            Num e = 1e-06
            )
        {
            // 
            // --> 1 Solution With Intersection
            // 
            List<Point2> intersections = GeometryExtensions3.Intersect(a, b, 1e-06);
            // Any intersection means a distance of zero, so the first intersection serves as both
            // points; when there are several, only intersections[0] is used.
            if (intersections.Count > 0)
            {
                return new Pair<Point2, Point2>() { First = intersections[0], Second = intersections[0] };
            }

            // 
            // --> 2 Declaration
            // 
            Pair<Point2, Point2> result = new Pair<Point2, Point2>();
            // Both axes built by ToAxis are used only by the candidate search in step 3, which
            // looks for points where one shape meets the other's axis.
            Line2 axisA = ToAxis(a, 1e-06);
            Line2 axisB = ToAxis(b, 1e-06);
            List<Point2> hits = new List<Point2>();
            // candidate stays null unless step 3 finds an axis hit, and its null or non-null state
            // decides whether step 4 or step 5 builds the starting pair.
            Point2 candidate = null;

            // 
            // --> 3 Check candidates
            //
            if ((hits = GeometryExtensions3.IntersectAxis(a, axisB, 1e-06)).Count != 0)
            {
                // A single hit of a on b's axis is taken as is; with two hits, the one strictly
                // closer to b is kept, and equal distances fall through to hits[1].
                if (hits.Count == 1)
                {
                    candidate = hits[0];
                }
                else if (GeometryExtensions3.Distance(hits[0], b) < GeometryExtensions3.Distance(hits[1], b))
                {
                    candidate = hits[0];
                }
                else
                {
                    candidate = hits[1];
                }
            }
            else if ((hits = GeometryExtensions3.IntersectAxis(b, axisA, 1e-06)).Count != 0)
            {
                // Reached only when a has no hit on b's axis, so candidate is null on entry; one
                // hit of b on a's axis is taken as is, and with two the one strictly nearer to a
                // is kept, a tie giving hits[1].
                if (hits.Count == 1)
                {
                    if (candidate == null)
                    {
                        candidate = hits[0];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[0], a))
                    {
                        candidate = hits[0];
                    }
                }
                else if (GeometryExtensions3.Distance(hits[0], a) < GeometryExtensions3.Distance(hits[1], a))
                {
                    if (candidate == null)
                    {
                        candidate = hits[0];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[0], a))
                    {
                        candidate = hits[0];
                    }
                }
                else
                {
                    if (candidate == null)
                    {
                        candidate = hits[1];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[1], a))
                    {
                        candidate = hits[1];
                    }
                }
            }
            // 
            // --> 4 Initial guess-pair is candidate
            // 
            Pair<Point2, Point2> previous = new Pair<Point2, Point2>();
            Pair<Point2, Point2> previousAlt = new Pair<Point2, Point2>();

            Pair<Point2, Point2> alternative = new Pair<Point2, Point2>();

            if (candidate != null)
            {
                // The candidate can lie on either shape, since it comes from a on b's axis or from
                // b on a's axis; IsNear decides which side keeps it, and the other member starts
                // as its projection onto the other shape.
                if (GeometryExtensions3.IsNear(candidate, a, 1e-06))
                {
                    result.First = candidate;
                    result.Second = GeometryExtensions3.Project(b, result.First, 1e-06);
                }
                else
                {
                    result.Second = candidate;
                    result.First = GeometryExtensions3.Project(a, result.Second, 1e-06);
                }

                // Each pass sets First to the projection of Second onto b, then Second to the
                // projection of that new point onto a. The loop ends only when one of the two
                // points moves by at most e*e in a pass, which is 1e-12 with the default e, and it
                // has no pass limit.
                do
                {
                    previous.First = result.First;
                    previous.Second = result.Second;
                    result.First = GeometryExtensions3.Project(b, result.Second, 1e-06);
                    result.Second = GeometryExtensions3.Project(a, result.First, 1e-06);
                    if (GeometryExtensions3.Distance(previous.Second, result.Second) <= e * e)
                    {
                        break;
                    } // converged
                } while (GeometryExtensions3.Distance(previous.First, result.First) > e * e);
            }
            else // candidate == null
            {
                // 
                // --> 5 Define guess-pair with candidate points on the connecting segment
                // 
                Point2 center = GeometryExtensions3.ArcCenter(a, 1e-06);
                // With no axis hit, the guess comes from a segment running from a's ArcCenter to
                // b.Center; nearA and nearB are the First members of what xaa6194387aa075b7
                // returns for that segment paired with a and with b.
                Segment connector = new Segment()
                {
                    Start = center,
                    End = b.Center
                };
                Point2 nearA = xaa6194387aa075b7(connector, a, 1e-06).First;
                Point2 nearB = xaa6194387aa075b7(connector, b, 1e-06).First;
                // This branch runs only when candidate is null, so nearA always becomes the
                // starting choice here.
                if (candidate == null)
                {
                    candidate = nearA;
                }
                if (
                    GeometryExtensions3.Distance(nearA, b) < GeometryExtensions3.Distance(candidate, a)
                    || GeometryExtensions3.Distance(nearA, b) < GeometryExtensions3.Distance(candidate, b)
                    )
                {
                    candidate = nearA;
                }
                // nearB replaces nearA when its distance to a is below either of nearA's
                // distances, to a or to b. Example: with nearA 2 from a and 5 from b, a nearB that
                // lies 3 from a wins, because 3 < 5.
                if (
                    GeometryExtensions3.Distance(nearB, a) < GeometryExtensions3.Distance(candidate, a)
                    || GeometryExtensions3.Distance(nearB, a) < GeometryExtensions3.Distance(candidate, b)
                    )
                {
                    candidate = nearB;
                }

                // Same split as in step 4: the shape the chosen point lies on keeps it, and the
                // other member starts as its projection.
                if (GeometryExtensions3.IsNear(candidate, a, 1e-06))
                {
                    result.First = candidate;
                    result.Second = GeometryExtensions3.Project(b, candidate, 1e-06);
                }
                else
                {
                    result.Second = candidate;
                    result.First = GeometryExtensions3.Project(a, candidate, 1e-06);
                }

                // Same stop rule as the loop in step 4: either point moving at most e*e ends it.
                do
                { // Alternate projections until converged
                    previous.First = result.First;
                    previous.Second = result.Second;
                    result.First = GeometryExtensions3.Project(b, result.Second, 1e-06);
                    result.Second = GeometryExtensions3.Project(a, result.First, 1e-06);
                    if (GeometryExtensions3.Distance(previous.Second, result.Second) <= e * e)
                    {
                        break;
                    } // converged
                } while (GeometryExtensions3.Distance(previous.First, result.First) > e * e);
            }

            // 
            // --> 6 Always check endpoint guess-pairs
            // 
            if (
                GeometryExtensions3.Distance(GeometryExtensions3.ComputeEndpoint(a), GeometryExtensions3.Project(b, GeometryExtensions3.ComputeEndpoint(a), 1e-06))
                 <
                GeometryExtensions3.Distance(result.First, result.Second)
                )
            {
                // Reached when the first endpoint of a, paired with its projection onto b, is
                // strictly closer than the refined pair; equal distances keep the refined pair.
                result.First = GeometryExtensions3.ComputeEndpoint(a);
                result.Second = GeometryExtensions3.Project(b, result.First, 1e-06);
            }

            // The other endpoint is compared against the result as it may have just been replaced,
            // so an endpoint pair is kept only when it is strictly shorter than every pair tested
            // before it.
            if (GeometryExtensions3.Distance(GeometryExtensions3.ComputeOtherEndpoint(a), GeometryExtensions3.Project(b, GeometryExtensions3.ComputeOtherEndpoint(a), 1e-06))
                < GeometryExtensions3.Distance(result.First, result.Second))
            {
                result.First = GeometryExtensions3.ComputeOtherEndpoint(a);
                result.Second = GeometryExtensions3.Project(b, result.First, 1e-06);
            }

            // 
            // --> 7 Optimize from the parameter shifted by 0.6
            //

            candidate = GeometryExtensions3.PointAt(
                a,
                (GeometryExtensions3.ArcParameter(a, result.First, 1e-06) + 0.6) % 1.0
                );

            // The restart lies 0.6 further along a's ArcParameter, wrapped by % 1.0: a parameter
            // of 0.7 gives 1.3 % 1.0 = 0.3, and 0.2 gives 0.8. Its partner on b starts as the
            // projection of that point.
            alternative.First = candidate;

            alternative.Second = GeometryExtensions3.Project(b, candidate, 1e-06);

            // Same alternating projections and stop rule as the main refinement, applied to the
            // restart pair.
            do
            {
                previousAlt.First = alternative.First;
                previousAlt.Second = alternative.Second;
                alternative.First = GeometryExtensions3.Project(b, alternative.Second, 1e-06);
                alternative.Second = GeometryExtensions3.Project(a, alternative.First, 1e-06);
                if (
                    GeometryExtensions3.Distance(previousAlt.Second, alternative.Second)
                    <= e * e) break;
            }
            while (GeometryExtensions3.Distance(previousAlt.First, alternative.First) > e * e);

            // The restart pair wins only when strictly shorter; on a tie the pair from steps 4 to
            // 6 is returned.
            if (GeometryExtensions3.Distance(result.First, result.Second) > GeometryExtensions3.Distance(alternative.First, alternative.Second))
            {
                result = alternative;
            }

            return result;
        }
        public static Pair<Point2, Point2> Closest(
        this Circle a,
        Path2 b,
        Num e = 1e-06
        )
        {
            // Solves the reversed pairing through the Path2–Circle overload and returns its pair
            // with First and Second exchanged; the call passes 1e-06 as its e.
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        public static Pair<Point2, Point2> Closest(
        this Circle a,
        Polyline b,
        Num e = 1e-06
        )
        {
            // Solves the reversed pairing through the Polyline–Circle overload, which walks the
            // polyline's edges, and exchanges First and Second of its pair.
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        public static Pair<Point2, Point2> Closest(
        this Ray a,
        Segment b,
        Num e = 1e-06
        )
        {
            // Calls xaa6194387aa075b7 with the segment first and the ray second, then exchanges
            // First and Second; the Polyline–Ray overload seeds its search through this method.
            Pair<Point2, Point2> swapped = xaa6194387aa075b7(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        public static Pair<Point2, Point2> Closest(
        this Ray a,
        Circle b,
        Num e = 1e-06
        )
        {
            // Uses the Circle–Ray overload above, so First here holds what that result had in
            // Second, and the other way round.
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        //
        // o----------------------------
        //
        //      GeometryExtensions2.Closest
        //
        public static Pair<Point2, Point2> Closest(
        this Ray a,
        Ray b,
        Num e = 1e-06
        )
        {
            // 
            // --> 1 Solution With Intersection
            // 
            List<Point2> intersections = GeometryExtensions3.Intersect(a, b, 1e-06);
            // As in the Circle–Ray overload, a crossing ends the search with intersections[0] as
            // both points.
            if (intersections.Count > 0)
            {
                return new Pair<Point2, Point2>() { First = intersections[0], Second = intersections[0] };
            }

            // 
            // --> 2 Declaration
            // 
            Pair<Point2, Point2> result = new Pair<Point2, Point2>();
            Line2 axisA = ToAxis(a, 1e-06);
            Line2 axisB = ToAxis(b, 1e-06);
            List<Point2> hits = new List<Point2>();
            Point2 candidate = null;

            // 
            // --> 3 Check candidates
            //
            if ((hits = GeometryExtensions3.IntersectAxis(a, axisB, 1e-06)).Count != 0)
            {
                // Same selection as the Circle–Ray overload: one hit is taken as is, and with two
                // the one strictly closer to b is kept, a tie giving hits[1].
                if (hits.Count == 1)
                {
                    candidate = hits[0];
                }
                else if (GeometryExtensions3.Distance(hits[0], b) < GeometryExtensions3.Distance(hits[1], b))
                {
                    candidate = hits[0];
                }
                else
                {
                    candidate = hits[1];
                }
            }
            else if ((hits = GeometryExtensions3.IntersectAxis(b, axisA, 1e-06)).Count != 0)
            {
                // Reached only when a has no hit on b's axis, so candidate is null here; with two
                // hits the one strictly nearer to a wins, and a tie gives hits[1].
                if (hits.Count == 1)
                {
                    if (candidate == null)
                    {
                        candidate = hits[0];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[0], a))
                    {
                        candidate = hits[0];
                    }
                }
                else if (GeometryExtensions3.Distance(hits[0], a) < GeometryExtensions3.Distance(hits[1], a))
                {
                    if (candidate == null)
                    {
                        candidate = hits[0];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[0], a))
                    {
                        candidate = hits[0];
                    }
                }
                else
                {
                    if (candidate == null)
                    {
                        candidate = hits[1];
                    }
                    else if (GeometryExtensions3.Distance(candidate, b) > GeometryExtensions3.Distance(hits[1], a))
                    {
                        candidate = hits[1];
                    }
                }
            }
            Pair<Point2, Point2> previousAlt = new Pair<Point2, Point2>();
            Pair<Point2, Point2> alternative = new Pair<Point2, Point2>();
            Pair<Point2, Point2> previous = new Pair<Point2, Point2>();

            // 
            // --> 4 Two guess-pairs a quarter turn around the candidate
            // 
            if (candidate != null)
            {
                // Two starting pairs sit a quarter turn on each side of the candidate's
                // CircleParameter on a. For a parameter of 0.5, result starts at 0.75 and
                // alternative at (0.5 + 0.75) % 1.0 = 0.25. result.Second is the projection of the
                // candidate itself, while alternative.Second is the projection of the shifted
                // point.
                if (GeometryExtensions3.IsNear(candidate, a, 1e-06))
                {
                    result.First = GeometryExtensions3.PointAt(a, GeometryExtensions3.CircleParameter(a, candidate, 1e-06) + 0.25);
                    result.Second = GeometryExtensions3.Project(b, candidate, 1e-06);
                    alternative.First = GeometryExtensions3.PointAt(a, (GeometryExtensions3.CircleParameter(a, candidate, 1e-06) + 0.75) % 1.0);
                    alternative.Second = GeometryExtensions3.Project(b, alternative.First, 1e-06);
                }
                else
                {
                    // Mirror case for a candidate that is not near a: the shifted points are taken
                    // on b, result.First projects the candidate onto a, and alternative.First
                    // projects alternative.Second.
                    result.Second = GeometryExtensions3.PointAt(b, GeometryExtensions3.CircleParameter(b, candidate, 1e-06) + 0.25);
                    result.First = GeometryExtensions3.Project(a, candidate, 1e-06);
                    alternative.Second = GeometryExtensions3.PointAt(b, (GeometryExtensions3.CircleParameter(b, candidate, 1e-06) + 0.75) % 1.0);
                    alternative.First = GeometryExtensions3.Project(a, alternative.Second, 1e-06);
                }

                // The loop continues while both points move more than e*e in a pass, so it stops
                // as soon as either one settles, the same rule the Circle–Ray loops express with a
                // break.
                do
                {
                    previous.First = result.First;
                    previous.Second = result.Second;
                    result.First = GeometryExtensions3.Project(b, result.Second, 1e-06);
                    result.Second = GeometryExtensions3.Project(a, result.First, 1e-06);
                } while (GeometryExtensions3.Distance(previous.Second, result.Second) > e * e
                    && GeometryExtensions3.Distance(previous.First, result.First) > e * e);

                do
                {
                    previousAlt.First = alternative.First;
                    previousAlt.Second = alternative.Second;
                    alternative.First = GeometryExtensions3.Project(b, alternative.Second, 1e-06);
                    alternative.Second = GeometryExtensions3.Project(a, alternative.First, 1e-06);
                } while (GeometryExtensions3.Distance(previousAlt.Second, alternative.Second) > e * e
                    && GeometryExtensions3.Distance(previousAlt.First, alternative.First) > e * e);

                // The shorter of the two refined pairs is returned, and a tie returns alternative.
                // Because of this return, steps 5 and 6 run only when no axis hit was found.
                if (GeometryExtensions3.Distance(result.First, result.Second) < GeometryExtensions3.Distance(alternative.First, alternative.Second))
                    return result;
                return alternative;
            }

            // 
            // --> 5 Define guess-pair with candidate points on the line between the centers
            // 
            Segment connector = new Segment()
            {
                Start = a.Center,
                End = b.Center
            };
            // Without an axis hit, the guess comes from a segment between a.Center and b.Center,
            // using the First members that xaa6194387aa075b7 returns for that segment with each
            // ray.
            Point2 nearA = xaa6194387aa075b7(connector, a, 1e-06).First;
            Point2 nearB = xaa6194387aa075b7(connector, b, 1e-06).First;
            // candidate is always null when this point is reached, because the non-null case has
            // already returned, so nearA is the starting choice.
            if (candidate == null)
            {
                candidate = nearA;
            }
            if (
                GeometryExtensions3.Distance(nearA, b) < GeometryExtensions3.Distance(candidate, a)
                || GeometryExtensions3.Distance(nearA, b) < GeometryExtensions3.Distance(candidate, b)
                )
            {
                candidate = nearA;
            }
            // nearB takes over under the same test as in the Circle–Ray overload: its distance to
            // a must be below either of the current candidate's distances.
            if (
                GeometryExtensions3.Distance(nearB, a) < GeometryExtensions3.Distance(candidate, a)
                || GeometryExtensions3.Distance(nearB, a) < GeometryExtensions3.Distance(candidate, b)
                )
            {
                candidate = nearB;
            }

            // The shape the chosen point lies on keeps it, and the other member starts as its
            // projection onto the other shape.
            if (GeometryExtensions3.IsNear(candidate, a, 1e-06))
            {
                result.First = candidate;
                result.Second = GeometryExtensions3.Project(b, candidate, 1e-06);
            }
            else
            {
                result.Second = candidate;
                result.First = GeometryExtensions3.Project(a, candidate, 1e-06);
            }

            // Refines by alternating projections until either point moves at most e*e in a pass.
            do
            {
                previous.First = result.First;
                previous.Second = result.Second;
                result.First = GeometryExtensions3.Project(b, result.Second, 1e-06);
                result.Second = GeometryExtensions3.Project(a, result.First, 1e-06);
            } while (GeometryExtensions3.Distance(previous.Second, result.Second) > e * e
                && GeometryExtensions3.Distance(previous.First, result.First) > e * e);

            // 
            // --> 6 Optimize from the parameter shifted by 0.6
            //
            candidate = GeometryExtensions3.PointAt(a, (GeometryExtensions3.CircleParameter(a, result.First, 1e-06) + 0.6) % 1.0);
            // The restart uses CircleParameter of result.First plus 0.6, wrapped by % 1.0; for
            // example, 0.5 becomes 0.1. Its partner starts as the projection onto b.
            alternative.First = candidate;
            alternative.Second = GeometryExtensions3.Project(b, candidate, 1e-06);

            do
            {
                previousAlt.First = alternative.First;
                previousAlt.Second = alternative.Second;
                alternative.First = GeometryExtensions3.Project(b, alternative.Second, 1e-06);
                alternative.Second = GeometryExtensions3.Project(a, alternative.First, 1e-06);
            } while (GeometryExtensions3.Distance(previousAlt.Second, alternative.Second) > e * e
                && GeometryExtensions3.Distance(previousAlt.First, alternative.First) > e * e);

            // The restart replaces the result only when strictly shorter, so a tie keeps the pair
            // from step 5.
            if (GeometryExtensions3.Distance(result.First, result.Second) > GeometryExtensions3.Distance(alternative.First, alternative.Second))
            {
                result = alternative;
            }

            return result;
        }
        public static Pair<Point2, Point2> Closest(
        this Ray a,
        Path2 b,
        Num e = 1e-06
        )
        {
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        public static Pair<Point2, Point2> Closest(
        this Ray a,
        Polyline b,
        Num e = 1e-06
        )
        {
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        //
        // o----------------------------
        //
        //      GeometryExtensions2.Closest
        //
        public static Pair<Point2, Point2> Closest(
        this Path2 a,
        Segment b,
        Num e = 1e-06
        )
        {
            // a.Curves needs at least one curve, since Curves[0] seeds the search with b as
            // NormalizeTransform's first argument. Every later curve replaces best only when its
            // pair is strictly shorter, so on a tie the earlier curve is kept.
            Pair<Point2, Point2> best = NormalizeTransform(b, a.Curves[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < a.Curves.Count; i++)
            {
                // Later curves are passed in the opposite argument order from the seed call at the
                // top, so the member order of candidate follows from how NormalizeTransform treats its
                // arguments.
                candidate = NormalizeTransform(a.Curves[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Path2 a,
        Circle b,
        Num e = 1e-06
        )
        {
            // Same curve-by-curve scan as the Path2–Segment overload, here with a Circle as b.
            Pair<Point2, Point2> best = NormalizeTransform(b, a.Curves[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < a.Curves.Count; i++)
            {
                candidate = NormalizeTransform(a.Curves[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Path2 a,
        Ray b,
        Num e = 1e-06
        )
        {
            // Same curve-by-curve scan, with a Ray as b; Ray–Path2 reaches this overload and
            // exchanges its members.
            Pair<Point2, Point2> best = NormalizeTransform(b, a.Curves[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < a.Curves.Count; i++)
            {
                candidate = NormalizeTransform(a.Curves[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Path2 a,
        Polyline b,
        Num e = 1e-06
        )
        {
            // Same curve-by-curve scan, with a Polyline as b; Polyline–Path2 calls this overload
            // and exchanges its members.
            Pair<Point2, Point2> best = NormalizeTransform(b, a.Curves[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < a.Curves.Count; i++)
            {
                candidate = NormalizeTransform(a.Curves[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Path2 a,
        Path2 b,
        Num e = 1e-06
        )
        {
            // Same curve-by-curve scan with another Path2 as b, so each NormalizeTransform call
            // pairs one curve of a with the whole of b.
            Pair<Point2, Point2> best = NormalizeTransform(b, a.Curves[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < a.Curves.Count; i++)
            {
                candidate = NormalizeTransform(a.Curves[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        //
        // o----------------------------
        //
        //      GeometryExtensions2.Closest
        //
        public static Pair<Point2, Point2> Closest(
        this Polyline a,
        Segment b,
        Num e = 1e-06
        )
        {
            // Build line-segments
            List<Segment> edges = new List<Segment>();
            // Consecutive points form the edges, so n points give n - 1 segments and no closing
            // edge from the last point back to the first. Fewer than two points leave the list
            // empty, and edges[0] below then throws.
            for (int i = 0; i < a.Points.Count - 1; i++)
                edges.Add(new Segment()
                {
                    Start = a.Points[i], End = a.Points[i + 1]
                });

            // Keep the segment with the least distance
            Pair<Point2, Point2> best = xaa6194387aa075b7(b, edges[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            // Each later edge is solved with b first, as for the seed, so every pair has the same
            // member order; an edge replaces best only when its pair is strictly shorter, and on a
            // tie the earlier edge is kept.
            for (int i = 1; i < edges.Count; i++)
            {
                candidate = xaa6194387aa075b7(b, edges[i], 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Polyline a,
        Circle b,
        Num e = 1e-06
        )
        {
            List<Segment> edges = new List<Segment>();
            // Edges are built from consecutive points, as in the Polyline–Segment overload.
            for (int i = 0; i < a.Points.Count - 1; i++)
                edges.Add(new Segment()
                {
                    Start = a.Points[i], End = a.Points[i + 1]
                });

            // The seed passes the circle first and later edges pass it second, so the member order
            // of each pair follows from how xaa6194387aa075b7 treats each argument order.
            Pair<Point2, Point2> best = xaa6194387aa075b7(b, edges[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < edges.Count; i++)
            {
                candidate = xaa6194387aa075b7(edges[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Polyline a,
        Ray b,
        Num e = 1e-06
        )
        {
            List<Segment> edges = new List<Segment>();
            for (int i = 0; i < a.Points.Count - 1; i++)
                edges.Add(new Segment()
                {
                    Start = a.Points[i], End = a.Points[i + 1]
                });

            // The seed goes through the Ray–Segment overload, which calls xaa6194387aa075b7 with
            // the edge first and then exchanges First and Second, while later edges call it
            // directly with the edge first and keep its order.
            Pair<Point2, Point2> best = Closest(b, edges[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < edges.Count; i++)
            {
                candidate = xaa6194387aa075b7(edges[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
        public static Pair<Point2, Point2> Closest(
        this Polyline a,
        Path2 b,
        Num e = 1e-06
        )
        {
            // Solves the reversed pairing through the Path2–Polyline overload and exchanges First
            // and Second of its pair.
            Pair<Point2, Point2> swapped = Closest(b, a, 1e-06);
            return new Pair<Point2, Point2>() { First = swapped.Second, Second = swapped.First };
        }
        //
        // o----------------------------
        //
        //      GeometryExtensions2.Closest
        //
        public static Pair<Point2, Point2> Closest(
        this Polyline a,
        Polyline b,
        Num e = 1e-06
        )
        {
            List<Segment> edges = new List<Segment>();
            for (int i = 0; i < a.Points.Count - 1; i++)
                edges.Add(new Segment()
                {
                    Start = a.Points[i], End = a.Points[i + 1]
                });

            // The seed calls the Polyline–Segment overload on b, which walks b's own edges against
            // edges[0]; later edges go straight to xaa6194387aa075b7 together with the whole
            // polyline b.
            Pair<Point2, Point2> best = Closest(b, edges[0], 1e-06);
            Pair<Point2, Point2> candidate = new Pair<Point2, Point2>();
            for (int i = 1; i < edges.Count; i++)
            {
                // A later edge replaces best only when its pair is strictly shorter, so on equal
                // distances the earlier edge's pair is kept.
                candidate = xaa6194387aa075b7(edges[i], b, 1e-06);
                if (GeometryExtensions3.Distance(candidate.First, candidate.Second) < GeometryExtensions3.Distance(best.First, best.Second))
                    best = candidate;
            }

            return best;
        }
    }
}
