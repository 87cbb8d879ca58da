/*
 * Builds transformed versions of groups, blends, meshes and faces, and offsets curves sideways by
 * a signed distance b. Transforms of nested members go through ApplyTransform, which uses dynamic
 * dispatch to choose the overload for each runtime type. Circles and rays get a new radius or
 * length, segments are translated, and polylines go through the dash-pattern routine. Paths are
 * offset piece by piece, then the pieces are filtered, trimmed and joined with fillets. Failures
 * are logged through Logger and reported to the caller as null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class CurveExtensions2
    {
        // propagated transformations which return the transformed object
        public static Group Transform(this Group g, Line2 t)
        {
            // The outline and every curve pass through ApplyTransform, so each member reaches the
            // Transform overload for its own runtime type; the result is a new Group built from
            // those parts.
            return new Group(ApplyTransform(g.Outline, t), g.Curves.Select(c => c.ApplyTransform(t)).ToList());
        }
        public static Blend Transform(this Blend bl, Line2 t)
        {
            // Surfaces are dispatched one by one, and a surface whose type only matches the Shape
            // fallback comes back as null in this list.
            var surfaces = bl.Surfaces.Select(s => s.ApplyTransform(t)).ToList();
            return new Blend()
            {
                Surfaces = surfaces,
            };
        }
        public static Mesh2 Transform(this Mesh2 m, Line2 t)
        {
            // Only vertices are moved; faces are copied into a new list with their order
            // unchanged, so any vertex references they hold still match the transformed vertex
            // list.
            return new Mesh2()
            {
                Vertices = m.Vertices.Select(p => p.Transform(t)).ToList(),
                Faces = m.Faces.ToList(),
            };
        }
        public static Face3 Transform(this Face3 f, Line2 t)
        {
            return new Face3()
            {
                Shapes = f.Shapes.Select(s => s.ApplyTransform(t)).ToList(),
            };
        }

        // dispatch to the matching overload at runtime
        public static Shape ApplyTransform(this Shape s, Line2 t) => Transform((dynamic)s, t);
        /// <summary>
        /// The cast to dynamic makes overload resolution happen at run time, so a Curve3 variable
        /// holding a more specific type reaches that type's Transform.
        /// </summary>
        public static Curve3 ApplyTransform(this Curve3 c, Line2 t) => Transform((dynamic)c, t);
        public static Surface ApplyTransform(this Surface s, Line2 t) => Transform((dynamic)s, t);

        /// <summary>
        /// Catch-all picked by the dynamic dispatch when no more specific Transform overload fits;
        /// it logs the type name and returns null, so every ApplyTransform caller may receive null.
        /// </summary>
        private static Shape Transform(this Shape s, Line2 t)
        {
            Logger.LogError(StringTable.Text762() + s.GetType().Name);
            return null;
        }

        // normalized vectors and rotations
        public static Vector Normalize(this Vector pp)
        {
            double x = pp.X;
            double y = pp.Y;
            double z = pp.Z;
            double l = Math.Sqrt(x * x + y * y + z * z);
            // A zero-length vector is returned as the same instance instead of dividing by zero;
            // otherwise, for example, (3, 0, 4) has length 5 and becomes (0.6, 0, 0.8).
            if (l == 0) return pp;
           
            return new Vector()
            {
                X = x / l,
                Y = y / l,
                Z = z / l,
            };
        }
        public static Rotation Normalize(this Rotation r)
        {
            double a = r.X;
            double b = r.Y;
            double c = r.Z;
            double d = r.W;
            // All four components are divided by their common length, e.g. (0, 0, 0, 2) becomes
            // (0, 0, 0, 1).
            double l = Math.Sqrt(a * a + b * b + c * c + d * d);


            return new Rotation()
            {
                X = a / l,
                Y = b / l,
                Z = c / l,
                W = d / l,
            };
        }

        /// <summary>
        /// The shift is the normalized cross product of dir and the segment's Start minus End,
        /// scaled by b, so the sign of b picks the side and its size is the distance.
        /// </summary>
        public static Segment OffsetLaterally(this Segment s, double b, Vector dir, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        => Translate(s, Normalize(GeometryExtensions3.Cross(dir, s.Start - s.End)) * b);

        public static Circle OffsetLaterally(this Circle c, double b, Vector dir, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            // A zero distance returns the same instance, not a copy.
            if (b == 0) return c;

            double bb = c.Radius;

            if (dir == null) dir = GeometryExtensions3.ArcNormal(c, 1E-06D);



            // If dir points with the arc normal, the radius grows by b, otherwise it shrinks; with
            // radius 5 and b = 2 this gives 7 or 3. When dir was null it equals the normal, so a
            // positive b always grows the circle.
            if (GeometryExtensions3.Dot(dir, GeometryExtensions3.ArcNormal(c, 1E-06D)) > 0) bb += b; else bb -= b;


            var cnew = Cloner.Clone<Circle>(c);
            // A radius of zero or less, e.g. 5 − 6 = −1, cannot form a circle, so an error is
            // logged and null is returned.
            if (bb > 0)
            {
                cnew.Radius = bb;
                return cnew;
            }
            else
            {
                Logger.LogError(StringTable.Text763());
                return null;
            }
        }
        public static Ray OffsetLaterally(this Ray r, double b, Vector dir = null, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            if (b == 0) return r;

            double bb = r.Length;

            if (dir == null) dir = r.Normal;

            // Same rule as for circles, applied to Length: a dir on the side of Normal lengthens
            // the ray by b, otherwise it is shortened, and a non-positive result yields null.
            if (GeometryExtensions3.Dot(dir, r.Normal) > 0) bb += b; else bb -= b;

            var rnew = Cloner.Clone<Ray>(r);
            if (bb > 0)
            {
                rnew.Length = bb;
                return rnew;
            }
            else
            {
                Logger.LogError(StringTable.Text764());
                return null;
            }
        }
        public static Polyline OffsetLaterally(this Polyline pl, double b, Vector dir = null, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            // Null or a polyline shorter than discretize yields null, and a zero offset returns
            // the input instance itself.
            if (pl == null || GeometryExtensions3.GetLength(pl) < discretize) return null;

            if (b == 0) return pl;

            PathOptions options = new PathOptions();
            // The offset is delegated to ApplyDashPattern with a one-entry list holding b, and
            // only its first result is used.
            List<Polyline> results = GeometryExtensions2.ApplyDashPattern(pl, new List<double>() { b }, dir, options, true, discretize, tol);
            if (results.Count == 0)
            {
                Logger.LogWarning(StringTable.Text765());
                // An empty result gives a warning and an empty polyline, not null, so callers see
                // null only for the guard above.
                return new Polyline() { Points = new List<Point2>() };
            }
            return results[0];
        }
        public static Path2 OffsetLaterally(this Path2 l, double b, Vector dir = null, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            if (l == null || GeometryExtensions3.GetLength(l) < discretize) return null;

            // A path made only of segments is treated as a polyline through the explicit cast,
            // offset in one go and exploded back into curves.
            if (l.Curves.All(c => c is Segment))
            {
                Polyline pOffset = OffsetLaterally((Polyline)l, b, dir, flipDir, discretize, tol);
                if (pOffset == null) return null;
                return new Path2() { Curves = GeometryExtensions3.Explode(pOffset).Cast<Curve3>().ToList() };
            }

            List<Curve3> curves = GeometryExtensions3.Explode(l);
            if (curves.Any(c => c is Ray))
            {
                // Rays are offset individually and added after the remaining curves, so they end
                // up at the end of the result regardless of their original position. The query is
                // lazy and runs when AddRange enumerates it.
                IEnumerable<Ray> rays = curves.Where(c => c is Ray).Cast<Ray>().Select(r => r.OffsetLaterally(b, dir, flipDir, discretize, tol)).Where(r => r != null);
                Path2 rest = new Path2() { Curves = curves.Where(c => !(c is Ray)).ToList() };
                // The recursive call sees no rays, so it cannot re-enter this branch; a failed
                // offset of the remaining curves makes the whole call return null.
                if (rest.Curves.Count != 0) rest = rest.OffsetLaterally(b, dir, flipDir, discretize, tol);
                if (rest == null) return null;
                rest.Curves.AddRange(rays);
                return rest;
            }

            // Both checks run before the zero-offset shortcut, so even b = 0 returns null for a
            // non-planar or self-intersecting path.
            if (!GeometryExtensions3.IsPlanar(l, discretize))
            {
                Logger.LogError(StringTable.Text672());
                return null;
            }
            if (GeometryExtensions3.HasSelfIntersections(l, discretize))
            {
                Logger.LogError(StringTable.Text766());
                return null;
            }

            if (b == 0) return l;

            bool isClosed = GeometryExtensions3.IsClosed2(l, discretize);
            // An open path has no inside, so it needs an explicit dir; a closed one takes the
            // contour normal.
            if (dir == null)
            {
                if (!isClosed)
                {
                    Logger.LogError(StringTable.Text767());
                    return null;
                }
                dir = GeometryExtensions3.ContourNormal((Surface3)l, 1E-06D);
            }

            const double w_max = 0.05;
            // Large offsets are split in halves, each judged against the length of the path it is
            // applied to. For length 100, b = 8 exceeds 5 and becomes two offsets of 4.
            if (b > w_max * GeometryExtensions3.GetLength(l))
            {
                var lOffset1 = l.OffsetLaterally(b / 2, dir, flipDir, discretize, tol);
                if (lOffset1 == null)
                {
                    return null;
                }
                return lOffset1.OffsetLaterally(b / 2, dir, flipDir, discretize, tol);
            }
            else
            {
                Path2 lRet = new Path2();
                var normalizedDir = Normalize(dir);
                List<Curve3> lWs = new List<Curve3>();
                foreach (var curve in curves)
                {
                    // OffsetVertex dispatches on each curve's runtime type; curves whose offset
                    // fails are simply left out.
                    Curve3 lWNew = OffsetVertex(curve, b, dir, flipDir, discretize, tol);
                    if (lWNew != null)
                    {
                        lWs.Add(lWNew);
                    }
                }

                // Each offset piece is sampled at start, end and middle; the cross product of the
                // value PointAtProjection gives at the matching closest point on the original and
                // the displacement from that point is compared with dir.
                int nDivertingLWs = 0;
                for (int i = 0; i < lWs.Count; i++)
                {
                    var s = GeometryExtensions3.GetFirstPoint(lWs[i]);
                    var e = GeometryExtensions3.GetLastPoint(lWs[i]);
                    var m = GeometryExtensions3.PointAt(lWs[i], 0.5);

                    var pS = GeometryExtensions3.ClosestPoint(l, s);
                    var pE = GeometryExtensions3.ClosestPoint(l, e);
                    var pM = GeometryExtensions3.ClosestPoint(l, m);

                    var dS = GeometryExtensions3.PointAtProjection(l, pS, discretize);
                    var dE = GeometryExtensions3.PointAtProjection(l, pE, discretize);
                    var dM = GeometryExtensions3.PointAtProjection(l, pM, discretize);

                    var vS = s - pS;
                    var vE = e - pE;
                    var vM = m - pM;

                    var dirOrtho1 = Normalize(GeometryExtensions3.Cross(dS, vS));
                    var dirOrtho2 = Normalize(GeometryExtensions3.Cross(dE, vE));
                    var dirOrtho3 = Normalize(GeometryExtensions3.Cross(dM, vM));

                    if (b > 0)
                    {
                        // For a positive offset, a piece whose three samples all match dir is
                        // removed; the decrement keeps i on the element that moved into the freed
                        // slot.
                        if (GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho1, normalizedDir, discretize)
                        &&
                        GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho2, normalizedDir, discretize)
                        &&
                        GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho3, normalizedDir, discretize))
                        {
                            lWs.RemoveAt(i);
                            i--;
                            nDivertingLWs++;
                        }
                    }
                    else
                    {
                        // For a zero or negative offset the test is reversed: a piece is removed
                        // only when none of its three samples match dir.
                        if (!GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho1, normalizedDir, discretize)
                        &&
                        !GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho2, normalizedDir, discretize)
                        &&
                        !GeometryExtensions3.IsNearlyEqualMeasure(dirOrtho3, normalizedDir, discretize))
                        {
                            lWs.RemoveAt(i);
                            i--;
                            nDivertingLWs++;
                        }
                    }
                }

                // If only segments remain, including when none remain at all, the filtered pieces
                // are discarded and the original's vertices are offset as one polyline instead.
                if (lWs.All(el2 => el2 is Segment))
                {
                    Polyline ltmp = new Polyline() { Points = GeometryExtensions3.GetVertices((Surface3)l, 1E-06D, 1E-06D) };
                    lRet.Curves.AddRange(GeometryExtensions3.Explode(OffsetLaterally(ltmp, b, dir, flipDir, discretize, tol)));
                    return lRet;
                }

                bool checkLastLine = false;
                for (int i = 0; i < lWs.Count; i++)
                {
                    int nextI;
                    if (i == lWs.Count - 1)
                    {
                        if (!isClosed)
                        {
                            break;
                        }
                        nextI = 0;
                    }
                    else
                    {
                        nextI = i + 1;
                    }
                    // Each piece is joined to its successor; on an open path the last piece has no
                    // successor, so joining stops there.
                    var lWRes = FilletCurves(lWs[i], lWs[nextI], flipDir, true, false, discretize, 1E-06D);
                    // If the pair cannot be joined, the next piece is dropped and i is retried
                    // with whatever now follows it. When the removed piece was the last one, a
                    // closed outline wraps to 0 and an open one stops joining.
                    if (lWRes == null)
                    {
                        lWs.RemoveAt(nextI);
                        // Removing index 0 shifts every later piece down one place, so i is moved
                        // back to keep pointing at the same piece.
                        if (nextI == 0) i--;
                        if (nextI == lWs.Count && !isClosed) { checkLastLine = true; break; }
                        if (nextI == lWs.Count) nextI = 0;
                        lWRes = FilletCurves(lWs[i], lWs[nextI], flipDir, true, false, discretize, 1E-06D);
                    }

                    if (lWRes != null)
                    {
                        if (nextI != 0)
                        {
                            // The joined curves replace both inputs in place. In the wrap-around
                            // case index 0 is removed after i, which shifts everything down, so
                            // the insert goes at i − 1.
                            lWs.RemoveRange(i, 2);
                            lWs.InsertRange(i, lWRes.Curves);
                        }
                        else
                        {
                            lWs.RemoveAt(i);
                            lWs.RemoveAt(0);
                            lWs.InsertRange(i - 1, lWRes.Curves);
                        }
                        // After the loop's increment, i lands on the last returned curve, e.g.
                        // three curves inserted at 2 give i = 4, so that curve is joined with the
                        // following piece next.
                        i += lWRes.Curves.Count - 2;
                    }
                    else
                    {
                        // A pair that still cannot be joined is kept as two separate pieces, and a
                        // warning is raised after the loop.
                        checkLastLine = true;
                    }
                }

                // test if we will get smaller loops than w; we need to check the whole line
                for (int i = 0; i < lWs.Count; i++)
                {
                    // A piece is treated as part of a loop smaller than the offset when its
                    // midpoint and at least one endpoint lie closer to the original than |b|, less
                    // the tolerance.
                    if (GeometryExtensions3.Distance(GeometryExtensions3.PointAt(lWs[i], 0.5), l) + discretize < Math.Abs(b))
                    {
                        if (GeometryExtensions3.Distance(GeometryExtensions3.GetFirstPoint(lWs[i]), l) + discretize < Math.Abs(b) || GeometryExtensions3.Distance(GeometryExtensions3.GetLastPoint(lWs[i]), l) + discretize < Math.Abs(b))
                        {
                            // offset intersection and then connection line for deleted item
                            var lIN = FilletCurves(lWs[(i - 1 + lWs.Count) % lWs.Count], lWs[(i + 1) % lWs.Count], flipDir, true, false, discretize, 1E-06D);
                            if (lIN != null)
                            {
                                if (i == 0)
                                {
                                    lWs.RemoveRange(0, 2);
                                    lWs.RemoveAt(lWs.Count - 1);
                                    lWs.InsertRange(0, lIN.Curves);
                                    // At index 0 the replaced pieces are the last one, 0 and 1;
                                    // the new curves go to the front and scanning resumes after
                                    // them.
                                    i = lIN.Curves.Count - 1;
                                }
                                else if (i == lWs.Count - 1)
                                {
                                    // At the last index the pieces to replace are i - 1, i and 0;
                                    // after removing index 0 the result is appended at the end.
                                    lWs.RemoveRange(i - 1, 2);
                                    lWs.RemoveAt(0);
                                    lWs.InsertRange(lWs.Count, lIN.Curves);
                                    i = lWs.Count - 1;
                                }
                                else
                                {
                                    lWs.RemoveRange(i - 1, 3);
                                    lWs.InsertRange(i - 1, lIN.Curves);
                                    // The three pieces from i − 1 to i + 1 are replaced; with i =
                                    // 5 and three returned curves they occupy 4 to 6, and scanning
                                    // resumes at 6.
                                    i = i - 3 + lIN.Curves.Count;
                                }
                            }
                            if (lWs.Count < 1)
                            {
                                Logger.Flush();
                                Logger.LogError(StringTable.Text768());
                                return null;
                            }

                            // The piece is counted even when the neighbours could not be filleted
                            // and nothing was removed.
                            nDivertingLWs++;
                        }
                    }
                }

                Logger.Flush();

                // show warning
                if (checkLastLine)
                    Logger.LogWarning(StringTable.Text769());
                if (lWs.Count == 0)
                {
                    Logger.LogError(StringTable.Text768());
                    return null;
                }
                // If the pieces merge into a single chain it becomes the result; otherwise the
                // separate pieces are returned with a warning.
                var lWs2 = GeometryExtensions2.MergeChains(lWs, discretize);
                if (lWs2.Count == 1)
                {
                    lRet = lWs2[0];
                }
                else
                {
                    lRet.Curves = lWs;
                    Logger.LogWarning(StringTable.Text770());
                }

                if (nDivertingLWs > 0)
                    Logger.LogWarning(StringTable.Text771() + nDivertingLWs.ToString() + StringTable.Text772());
                // The result is checked against itself and against the original; any crossing only
                // gives a warning.
                if (GeometryExtensions3.HasSelfIntersections(lRet, discretize) || GeometryExtensions3.IntersectSplines(lRet, l, discretize).Count != 0)
                    Logger.LogWarning(StringTable.Text773());
                // A closed input that produced an open offset is logged as an error, but the path
                // is still returned.
                if (isClosed && !GeometryExtensions3.IsClosed2(lRet, discretize))
                    Logger.LogError(StringTable.Text774());
                return lRet;
            }
        }
        public static Curve3 OffsetVertex(this Curve3 c, double b, Vector dir = null, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            // Dynamic dispatch picks the public OffsetLaterally overload for the runtime type, or
            // the private catch-all below when none fits.
            return OffsetLaterally((dynamic)c, b, dir, flipDir, discretize, tol);
        }
        private static Curve3 OffsetLaterally(this Curve3 l, double b, Vector dir = null, bool flipDir = false, double discretize = 1E-06D, double tol = 1E-06D)
        {
            // Curve types with no offset overload are logged by type name and return null, which
            // the Path2 loop then skips.
            Logger.LogError(StringTable.Text775() + l.GetType().Name + StringTable.GetString96());
            return null;
        }
    }
}
