/*
 * Rebuilds a chain of line and arc pieces from per-piece offset values, applies rotation matrices
 * to network features, and adjusts leader geometry and spacing amounts. SplitChainAtValues
 * validates the chain and passes each piece, with its own offset and a normal, to OffsetPoint. It
 * then walks neighbouring results pairwise through JoinSegments, which merges, intersects or
 * extends two curves and trims them with TrimToPoints and AppendJoined. LimitToolpathLength
 * measures a leader and hands the remaining length to TrimPathToCurve for each operation's source.
 * The Transform methods deep-clone their input and push the matrix down to every Node, directly or
 * through each Edge, after rejecting any matrix that IsRotationMatrix refuses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Network;
using App.Operations;
using App.Values;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Loading;
using Resources;
using Valuation;
using Curve2 = Geometry.Curve2;

namespace BondAnalytics
{
    public static partial class GeometryExtensions
    {

        //Обрезать существуюшие криволинейные выноски до необходимой длины

        public static CompositeCurve SplitChainAtValues(this CompositeCurve chain, List<double> offsets, Vector3 normal = null, bool extend = false, double epsilon = 1e-06)
        {
            // Null or effectively zero-length chains return null without logging; most later
            // rejections in this method log a message first.
            if (chain == null || GeometryExtensions3.TotalLength(chain) < epsilon)
            {
                return null;
            }

            // The chain is flattened into its individual curves, and offsets must supply exactly
            // one value per flattened curve, in the same order; a chain of three pieces needs a
            // list of three offsets.
            List<Curve2> parts = GeometryExtensions3.FlattenInstruments(chain);

            if (parts.Count != offsets.Count)
            {
                Logger.ShowErrorMessage(StringTable.OffsetCountMismatch());
                return null;
            }

            // A chain with any Circle among its pieces goes to OffsetSideways as a whole, with
            // offsets[0] only, and this method then returns null for it.
            if (parts.Any(part => part is Circle))
            {
                App.Geometry.GeometryExtensions2.OffsetSideways(chain, offsets[0], null, false, 1e-06, 1e-06);
                return null;
            }

            // Structural checks run before any new geometry is built: an invalid or
            // self-intersecting chain is reported and rejected.
            if (!GeometryExtensions3.IsValid(chain, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText724());
                return null;
            }

            if (GeometryExtensions3.IsSelfIntersecting(chain, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText818());
                return null;
            }

            // Closure is decided once, on the input. It drives three later choices: whether a
            // normal may be derived, whether the last piece joins back to the first, and the final
            // closure check.
            bool isClosed = GeometryExtensions3.IsClosed2(chain, epsilon);
            // Without a caller-supplied normal only a closed chain can continue, because the
            // normal is then computed by ComputeCentroid on the chain treated as a Polygon.
            if (normal == null)
            {
                if (!isClosed)
                {
                    Logger.ShowErrorMessage(StringTable.GetCachedText819());
                    return null;
                }
                normal = GeometryExtensions3.ComputeCentroid((Polygon)chain, 1e-06);
            }

            List<Curve2> offsetParts = new List<Curve2>();
            // Each piece is paired with the offset at the same index. Pieces for which OffsetPoint
            // returns null are skipped, so from here offsetParts can be shorter than parts and its
            // indices no longer match offsets.
            for (int index = 0; index < parts.Count; index++)
            {
                Curve2 offsetPart = App.Geometry.GeometryExtensions2.OffsetPoint(parts[index], offsets[index], normal, false, epsilon, 1e-06);
                if (offsetPart != null)
                {
                    offsetParts.Add(offsetPart);
                }
            }

            // Set when a neighbour pair stays unjoined even after the retry below; it only
            // triggers a warning, and the unjoined pieces remain in the list.
            bool hasGaps = false;
            // offsetParts is rewritten inside the loop, so Count is re-read on every pass and
            // current is adjusted after each splice.
            for (int current = 0; current < offsetParts.Count; current++)
            {
                int next;
                // The last piece has a successor only on a closed chain, where it wraps to index
                // 0; an open chain stops here.
                if (current == offsetParts.Count - 1)
                {
                    if (!isClosed)
                    {
                        break;
                    }
                    next = 0;
                }
                else
                {
                    next = current + 1;
                }

                // JoinSegments is called with fromFirstEnd true and fromSecondEnd false, so the
                // ends that meet are the EndPoint side of the current piece and the GetValue side
                // of the next piece.
                CompositeCurve joined = offsetParts[current].JoinSegments(offsetParts[next], extend, true, false, epsilon);
                // If two neighbours cannot be joined, the next piece is dropped and current is
                // tried against the piece after it. Removing index 0 shifts everything down by
                // one, hence current--. Removing the last piece wraps next back to 0 on a closed
                // chain and ends the joins on an open one.
                if (joined == null)
                {
                    offsetParts.RemoveAt(next);
                    if (next == 0) current--;
                    if (next == offsetParts.Count)
                    {
                        if (!isClosed) break;
                        next = 0;
                    }
                    joined = offsetParts[current].JoinSegments(offsetParts[next], extend, true, false, epsilon);
                }

                if (joined != null)
                {
                    // The two joined pieces at current and current+1 are replaced in place by the
                    // joined curves; for example, [A,B,C] with current 0 and a two-curve result
                    // [A',B'] becomes [A',B',C].
                    if (next != 0)
                    {
                        offsetParts.RemoveRange(current, 2);
                        offsetParts.InsertRange(current, joined.Curves);
                    }
                    else
                    {
                        // Wrap-around join: the last piece and the first are removed, leaving
                        // current-1 as the end of the shortened list, so the joined curves are
                        // appended there. For example, [A,B,C] with current 2 becomes [B] and then
                        // [B,C',A'].
                        offsetParts.RemoveAt(current);
                        offsetParts.RemoveAt(0);
                        offsetParts.InsertRange(current - 1, joined.Curves);
                    }
                    // Places the next iteration on the last curve of the joined run, so that curve
                    // is joined with the following piece. With two curves current is unchanged and
                    // the increment moves to current+1; with three, current+1 plus the increment
                    // reaches current+2. In the wrap case above current stays 2, increments to 3,
                    // which equals Count, and the loop ends.
                    current = current + joined.Curves.Count - 2;
                }
                else
                {
                    hasGaps = true;
                }
            }

            Logger.Flush();
            if (hasGaps)
            {
                Logger.ShowWarningMessage(StringTable.GetCachedText821());
            }

            // If offsetting or joining dropped every piece, nothing is left to return, and this is
            // reported as an error.
            if (offsetParts.Count == 0)
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText820());
                return null;
            }

            CompositeCurve returnCurve;
            // When MergeCloseChains yields exactly one chain, that chain becomes the result. Any
            // other count keeps the pieces as a plain CompositeCurve in list order and logs a
            // warning.
            List<CompositeCurve> chains = App.Geometry.GeometryExtensions.MergeCloseChains(offsetParts, epsilon);
            if (chains.Count == 1)
            {
                returnCurve = chains[0];
            }
            else
            {
                returnCurve = new CompositeCurve { Curves = offsetParts };
                Logger.ShowWarningMessage(StringTable.GetCachedText822());
            }

            // Crossing itself or the source chain only produces a warning; the curve is still
            // returned.
            if (GeometryExtensions3.IsSelfIntersecting(returnCurve, epsilon) || GeometryExtensions3.IntersectPaths(returnCurve, chain, epsilon).Count != 0)
            {
                Logger.ShowWarningMessage(StringTable.GetCachedText825());
            }

            // A closed input whose result no longer closes is reported as an error, yet the result
            // is still returned rather than null.
            if (isClosed && !GeometryExtensions3.IsClosed2(returnCurve, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText826());
            }

            return returnCurve;
        }

        /// <summary>
        /// Converts a chord length into the length of the arc it cuts on a circle of the given
        /// radius, as 2·asin(chord/2r)·r. Example: radius 1 and chord √2 give 2·asin(0.7071)·1 =
        /// 2·π/4 ≈ 1.571, a quarter circle. Asin is odd, so a negative chord yields a negative
        /// length and the sign set in TrimToPoints survives; a chord longer than 2·radius makes
        /// Math.Asin return NaN.
        /// </summary>
        private static double ArcLengthOfChord(double chord, double radius)
        {
            return 2d * Math.Asin(chord / (2d * radius)) * radius;
        }

        /// <summary>
        /// Derives, from two target points, the amounts passed to Extend for each end of a single
        /// line or arc. endPoint is measured against the curve's GetValue point and startPoint
        /// against its EndPoint. Each distance is negated when the target point lies on the curve,
        /// so Extend gets a positive amount for a point off the curve and a negative one for a
        /// point on it. A target equal to the current end gives 0.
        /// </summary>
        private static List<Curve2> TrimToPoints(this Curve2 curve, Vector3D endPoint, Vector3D startPoint, bool extend, double epsilon)
        {
            double endTrim = GeometryExtensions3.Distance(endPoint, GeometryExtensions3.GetValue(curve));
            double startTrim = GeometryExtensions3.Distance(startPoint, GeometryExtensions3.EndPoint(curve));
            if (GeometryExtensions3.LiesOnDynamic(endPoint, curve, epsilon)) endTrim = -endTrim;
            if (GeometryExtensions3.LiesOnDynamic(startPoint, curve, epsilon)) startTrim = -startTrim;

            List<Curve2> pieces = new List<Curve2>();
            CircularArc arc = curve as CircularArc;
            // Without extend, both amounts for an arc are converted from straight distances to arc
            // lengths; lines use the distances as they are.
            if (!extend)
            {
                if (arc != null)
                {
                    pieces.Add(App.Geometry.GeometryExtensions2.Extend(arc, ArcLengthOfChord(endTrim, arc.Radius), ArcLengthOfChord(startTrim, arc.Radius), false, epsilon));
                }
                else
                {
                    pieces.Add(App.Geometry.GeometryExtensions2.Extend(curve as LineSegment, endTrim, startTrim, false, epsilon));
                }
            }
            else if (arc != null)
            {
                // With extend, only negative amounts (target on the arc) are converted to arc
                // length. A positive amount is passed as the straight distance, unconverted, with
                // the extend flag set to true.
                double endLength = endTrim >= 0d ? endTrim : ArcLengthOfChord(endTrim, arc.Radius);
                double startLength = startTrim >= 0d ? startTrim : ArcLengthOfChord(startTrim, arc.Radius);
                pieces.Add(App.Geometry.GeometryExtensions2.Extend(arc, endLength, startLength, true, epsilon));
            }
            else
            {
                pieces.Add(App.Geometry.GeometryExtensions2.Extend(curve as LineSegment, endTrim, startTrim, true, epsilon));
            }

            // Extend may return a CompositeCurve; its curves are spliced in at its position, one
            // level deep, so callers receive the member curves.
            for (int index = 0; index < pieces.Count; index++)
            {
                if (pieces[index] is CompositeCurve composite)
                {
                    pieces.RemoveAt(index);
                    pieces.InsertRange(index, composite.Curves);
                }
            }
            return pieces;
        }

        /// <summary>
        /// Trims first and second so they meet at joint and appends them to pieces. Each flag
        /// chooses which end of its curve is moved: the EndPoint side when true, the GetValue side
        /// otherwise. The reference orientation is the fromFirstEnd-only case, where first reaches
        /// joint by its EndPoint side and second leaves it by its GetValue side. Every other case
        /// reverses each piece whose joined end differs from that. Indexing pieces[0] and pieces[1]
        /// assumes pieces arrives empty and each trim yields one curve.
        /// </summary>
        private static void AppendJoined(List<Curve2> pieces, Curve2 first, Curve2 second, Vector3D joint, bool fromFirstEnd, bool fromSecondEnd, bool extend, double epsilon)
        {
            if (fromFirstEnd && fromSecondEnd)
            {
                pieces.AddRange(first.TrimToPoints(GeometryExtensions3.GetValue(first), joint, extend, epsilon));
                pieces.AddRange(second.TrimToPoints(GeometryExtensions3.GetValue(second), joint, extend, epsilon));
                pieces[1] = App.Geometry.GeometryExtensions2.ReverseAsSegment(pieces[1]);
            }
            else if (fromFirstEnd)
            {
                pieces.AddRange(first.TrimToPoints(GeometryExtensions3.GetValue(first), joint, extend, epsilon));
                pieces.AddRange(second.TrimToPoints(joint, GeometryExtensions3.EndPoint(second), extend, epsilon));
            }
            else if (fromSecondEnd)
            {
                pieces.AddRange(first.TrimToPoints(joint, GeometryExtensions3.EndPoint(first), extend, epsilon));
                pieces.AddRange(second.TrimToPoints(GeometryExtensions3.GetValue(second), joint, extend, epsilon));
                pieces[0] = App.Geometry.GeometryExtensions2.ReverseAsSegment(pieces[0]);
                pieces[1] = App.Geometry.GeometryExtensions2.ReverseAsSegment(pieces[1]);
            }
            else
            {
                pieces.AddRange(first.TrimToPoints(joint, GeometryExtensions3.EndPoint(first), extend, epsilon));
                pieces.AddRange(second.TrimToPoints(joint, GeometryExtensions3.EndPoint(second), extend, epsilon));
                pieces[0] = App.Geometry.GeometryExtensions2.ReverseAsSegment(pieces[0]);
            }
        }

        /// <summary>
        /// Builds the outline shapes that JoinSegments intersects when extend is false. An arc
        /// becomes a Circle built from CenterOfArc, GetArcCenter and its radius as Angle; a line
        /// becomes a copy of its two points with IsClosed set to true. JoinSegments calls it only
        /// after its type check, so the input is one of these two types.
        /// </summary>
        private static Curve2 ToFullOutline(Curve2 curve)
        {
            if (curve is CircularArc arc)
            {
                return new Circle
                {
                    Origin = GeometryExtensions3.CenterOfArc(arc, 1e-06),
                    Axis = GeometryExtensions3.GetArcCenter(arc, 1e-06),
                    Angle = arc.Radius
                };
            }

            LineSegment segment = curve as LineSegment;
            return new LineSegment
            {
                First = segment.First,
                Second = segment.Second,
                IsClosed = true
            };
        }

        /// <summary>
        /// Connects first and second into one CompositeCurve or returns null. It tries, in order: a
        /// direct merge, actual crossings, the corner of two lines, crossings of the ToFullOutline
        /// shapes when extend is false, and otherwise crossings after long straight tails or heads
        /// are added at the ends being joined. fromFirstEnd and fromSecondEnd select the EndPoint
        /// side (true) or the GetValue side (false) of each curve, as in AppendJoined.
        /// </summary>
        private static CompositeCurve JoinSegments(this Curve2 first, Curve2 second, bool extend, bool fromFirstEnd, bool fromSecondEnd, double epsilon = 1e-06)
        {
            // Only lines and arcs are handled; ToFullOutline, TrimToPoints and the corner logic
            // below depend on that.
            if (!(first is LineSegment || first is CircularArc) || !(second is LineSegment || second is CircularArc))
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText828());
                return null;
            }

            // If MergeCloseChains already forms a single chain from the pair, that chain is
            // returned as is, with no trimming.
            List<CompositeCurve> merged = App.Geometry.GeometryExtensions.MergeCloseChains(new List<Curve2> { first, second }, epsilon);
            if (merged.Count == 1)
            {
                return merged[0];
            }

            List<Curve2> pieces = new List<Curve2>();
            List<Vector3D> crossings = GeometryExtensions3.IntersectPaths(first, second, epsilon);

            // More than two crossings is logged as an error but does not return null: pieces stays
            // empty and the method returns an empty CompositeCurve.
            if (crossings.Count > 2)
            {
                Logger.ShowErrorMessage(StringTable.GetCachedText829());
            }
            else if (crossings.Count == 2 || crossings.Count == 1)
            {
                Vector3D joint = crossings[0];
                // With two crossings, the one nearer to a reference point on first is used:
                // GetValue(first) when fromFirstEnd is true, otherwise EndPoint(first).
                if (crossings.Count == 2)
                {
                    double best = double.MaxValue;
                    foreach (Vector3D crossing in crossings)
                    {
                        Vector3D reference = fromFirstEnd ? GeometryExtensions3.GetValue(first) : GeometryExtensions3.EndPoint(first);
                        double distance = GeometryExtensions3.DistanceSquared(crossing, reference);
                        if (distance < best)
                        {
                            joint = crossing;
                            best = distance;
                        }
                    }
                }
                AppendJoined(pieces, first, second, joint, fromFirstEnd, fromSecondEnd, extend, epsilon);
            }
            else if (first is LineSegment && second is LineSegment)
            {
                LineSegment firstSegment = first as LineSegment;
                LineSegment secondSegment = second as LineSegment;
                Vector3D corner = GeometryExtensions3.IntersectionPoint(firstSegment, secondSegment, true, epsilon, 1e-06);

                double firstEndGap = GeometryExtensions3.DistanceToEdge(GeometryExtensions3.GetValue(first), secondSegment, true);
                double firstStartGap = GeometryExtensions3.DistanceToEdge(GeometryExtensions3.EndPoint(first), secondSegment, true);
                double secondEndGap = GeometryExtensions3.DistanceToEdge(GeometryExtensions3.GetValue(second), firstSegment, true);
                double secondStartGap = GeometryExtensions3.DistanceToEdge(GeometryExtensions3.EndPoint(second), firstSegment, true);

                // A line turns away when the end to be moved (the EndPoint side if its flag is
                // true, the GetValue side otherwise) is farther from the other line than the end
                // that stays, and the corner is not on the line itself. Example: first runs from
                // GetValue (0,0) to EndPoint (1,0) and second from (3,-1) to (3,1), with
                // fromFirstEnd true. The gaps are 3 and 2, 3 < 2 is false, so the join at (3,0)
                // proceeds. With second at x=-3 the gaps are 3 and 4, the corner (-3,0) is off
                // first, and the join is refused.
                bool firstTurnsAway = (fromFirstEnd ? firstEndGap < firstStartGap : firstEndGap > firstStartGap)
                    && !GeometryExtensions3.LiesOnDynamic(corner, first, 1e-06);
                bool secondTurnsAway = (fromSecondEnd ? secondEndGap < secondStartGap : secondEndGap > secondStartGap)
                    && !GeometryExtensions3.LiesOnDynamic(corner, second, 1e-06);

                // Either line turning away rejects the join with a warning and null.
                if (firstTurnsAway || secondTurnsAway)
                {
                    Logger.ShowWarningMessage(StringTable.GetCachedText830());
                    return null;
                }

                AppendJoined(pieces, first, second, corner, fromFirstEnd, fromSecondEnd, extend, epsilon);
            }
            else if (!extend)
            {
                // Without extend, at least one curve here is an arc. The joint comes from
                // intersecting the ToFullOutline shapes; if they do not cross, an error is logged
                // and null is returned.
                CompositeCurve firstOutline = new CompositeCurve();
                CompositeCurve secondOutline = new CompositeCurve();
                firstOutline.Curves.Add(ToFullOutline(first));
                secondOutline.Curves.Add(ToFullOutline(second));

                List<Vector3D> outlineCrossings = GeometryExtensions3.IntersectPaths(firstOutline, secondOutline, epsilon);
                if (outlineCrossings.Count == 0)
                {
                    Logger.ShowErrorMessage(StringTable.GetCachedText831());
                    return null;
                }

                // The joint is the outline crossing nearest to the end of first that will move:
                // EndPoint(first) when fromFirstEnd is true, else GetValue(first).
                Vector3D reference = fromFirstEnd ? GeometryExtensions3.EndPoint(first) : GeometryExtensions3.GetValue(first);
                Vector3D joint = GeometryExtensions3.ClosestPoint(outlineCrossings, reference);
                AppendJoined(pieces, first, second, joint, fromFirstEnd, fromSecondEnd, extend, epsilon);
            }
            else if (fromFirstEnd && fromSecondEnd)
            {
                // With extend, each moving end gets a straight tail: from EndPoint along
                // TangentDynamic, or from GetValue along the negated ToAmount. Dividing the
                // direction by epsilon scales it by 1/epsilon, a million times at the default
                // 1e-06.
                LineSegment firstTail = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.EndPoint(first), GeometryExtensions3.TangentDynamic(first) / epsilon);
                firstTail.IsClosed = false;
                CompositeCurve firstExtended = new CompositeCurve { Curves = { first, firstTail } };
                LineSegment secondTail = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.EndPoint(second), GeometryExtensions3.TangentDynamic(second) / epsilon);
                secondTail.IsClosed = false;
                CompositeCurve secondExtended = new CompositeCurve { Curves = { second, secondTail } };

                // Crossings are sought between the extended pairs; if there are none, a warning is
                // logged and null is returned. The joint is the crossing nearest to
                // EndPoint(first), the end that moves.
                List<Vector3D> extendedCrossings = GeometryExtensions3.IntersectPaths(firstExtended, secondExtended, epsilon);
                if (extendedCrossings.Count == 0)
                {
                    Logger.ShowWarningMessage(StringTable.GetCachedText832());
                    return null;
                }
                Vector3D joint = GeometryExtensions3.ClosestPoint(extendedCrossings, GeometryExtensions3.EndPoint(first));

                // Unlike AppendJoined, whole trimmed parts are reversed as CompositeCurves with
                // Reverse, so a trim that yields several curves stays in one order. Only second is
                // reversed here, matching AppendJoined's both-ends case.
                CompositeCurve firstPart = new CompositeCurve { Curves = first.TrimToPoints(GeometryExtensions3.GetValue(first), joint, extend, epsilon).ToList() };
                CompositeCurve secondPart = new CompositeCurve { Curves = second.TrimToPoints(GeometryExtensions3.GetValue(second), joint, extend, epsilon).ToList() };
                secondPart = App.Geometry.GeometryExtensions2.Reverse(secondPart);
                pieces.AddRange(firstPart.Curves);
                pieces.AddRange(secondPart.Curves);
            }
            else if (fromFirstEnd)
            {
                LineSegment firstTail = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.EndPoint(first), GeometryExtensions3.TangentDynamic(first) / epsilon);
                firstTail.IsClosed = false;
                CompositeCurve firstExtended = new CompositeCurve { Curves = { first, firstTail } };
                LineSegment secondHead = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.GetValue(second), App.Geometry.GeometryExtensions2.NegateVector(GeometryExtensions3.ToAmount(second)) / epsilon);
                secondHead.IsClosed = false;
                CompositeCurve secondExtended = new CompositeCurve { Curves = { secondHead, second } };

                List<Vector3D> extendedCrossings = GeometryExtensions3.IntersectPaths(firstExtended, secondExtended, epsilon);
                if (extendedCrossings.Count == 0)
                {
                    Logger.ShowWarningMessage(StringTable.GetCachedText832());
                    return null;
                }
                Vector3D joint = GeometryExtensions3.ClosestPoint(extendedCrossings, GeometryExtensions3.EndPoint(first));

                // The fromFirstEnd-only case needs no reversal, as in AppendJoined.
                pieces.AddRange(first.TrimToPoints(GeometryExtensions3.GetValue(first), joint, extend, epsilon));
                pieces.AddRange(second.TrimToPoints(joint, GeometryExtensions3.EndPoint(second), extend, epsilon));
            }
            else if (fromSecondEnd)
            {
                LineSegment firstHead = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.GetValue(first), App.Geometry.GeometryExtensions2.NegateVector(GeometryExtensions3.ToAmount(first)) / epsilon);
                firstHead.IsClosed = false;
                CompositeCurve firstExtended = new CompositeCurve { Curves = { firstHead, first } };
                LineSegment secondTail = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.EndPoint(second), GeometryExtensions3.TangentDynamic(second) / epsilon);
                secondTail.IsClosed = false;
                CompositeCurve secondExtended = new CompositeCurve { Curves = { second, secondTail } };

                List<Vector3D> extendedCrossings = GeometryExtensions3.IntersectPaths(firstExtended, secondExtended, epsilon);
                if (extendedCrossings.Count == 0)
                {
                    Logger.ShowWarningMessage(StringTable.GetCachedText832());
                    return null;
                }
                // The joint is chosen nearest to GetValue(first), the end of first that moves in
                // this case; both parts are then reversed.
                Vector3D joint = GeometryExtensions3.ClosestPoint(extendedCrossings, GeometryExtensions3.GetValue(first));

                CompositeCurve firstPart = new CompositeCurve { Curves = first.TrimToPoints(joint, GeometryExtensions3.EndPoint(first), extend, epsilon).ToList() };
                CompositeCurve secondPart = new CompositeCurve { Curves = second.TrimToPoints(GeometryExtensions3.GetValue(second), joint, extend, epsilon).ToList() };
                firstPart = App.Geometry.GeometryExtensions2.Reverse(firstPart);
                secondPart = App.Geometry.GeometryExtensions2.Reverse(secondPart);
                pieces.AddRange(firstPart.Curves);
                pieces.AddRange(secondPart.Curves);
            }
            else
            {
                LineSegment firstHead = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.GetValue(first), App.Geometry.GeometryExtensions2.NegateVector(GeometryExtensions3.ToAmount(first)) / epsilon);
                firstHead.IsClosed = false;
                CompositeCurve firstExtended = new CompositeCurve { Curves = { firstHead, first } };
                LineSegment secondHead = GeometryFactory.CreateOffsetSegment(GeometryExtensions3.GetValue(second), App.Geometry.GeometryExtensions2.NegateVector(GeometryExtensions3.ToAmount(second)) / epsilon);
                secondHead.IsClosed = false;
                CompositeCurve secondExtended = new CompositeCurve { Curves = { secondHead, second } };

                List<Vector3D> extendedCrossings = GeometryExtensions3.IntersectPaths(firstExtended, secondExtended, epsilon);
                if (extendedCrossings.Count == 0)
                {
                    Logger.ShowWarningMessage(StringTable.GetCachedText832());
                    return null;
                }
                // Only first is reversed, matching AppendJoined's case where neither flag is set.
                Vector3D joint = GeometryExtensions3.ClosestPoint(extendedCrossings, GeometryExtensions3.GetValue(first));

                CompositeCurve firstPart = new CompositeCurve { Curves = first.TrimToPoints(joint, GeometryExtensions3.EndPoint(first), extend, epsilon).ToList() };
                CompositeCurve secondPart = new CompositeCurve { Curves = second.TrimToPoints(joint, GeometryExtensions3.EndPoint(second), extend, epsilon).ToList() };
                firstPart = App.Geometry.GeometryExtensions2.Reverse(firstPart);
                pieces.AddRange(firstPart.Curves);
                pieces.AddRange(secondPart.Curves);
            }

            // Composite results are flattened walking backwards, so splicing at one index never
            // shifts entries not yet visited.
            for (int index = pieces.Count - 1; index >= 0; index--)
            {
                if (pieces[index] is CompositeCurve composite)
                {
                    pieces.RemoveAt(index);
                    pieces.InsertRange(index, composite.Curves);
                }
            }

            // pieces can be empty here when more than two crossings were found.
            return new CompositeCurve { Curves = pieces };
        }

        /// <summary>
        /// Stores on the edge an amount derived from the group: group amount + half the group
        /// extent - half the edge axis - spacing. Example: group amount 10, extent 4, edge axis 2
        /// and spacing 1 give 10 + 2 - 1 - 1 = 10.
        /// </summary>
        public static void SetSpacingConstraint(this Edge edge, Group2 group, double spacing)
        {
            // Zero spacing is accepted. Negative or NaN spacing, or a null edge or group, is
            // reported and leaves everything unchanged.
            if (group == null || edge == null || double.IsNaN(spacing) || spacing < 0d)
            {
                Logger.ShowErrorMessage(StringTable.InvalidSpacingArguments());
                return;
            }

            double groupExtent = SectionExtensions.ConvertedValueToDouble(group.Extent);
            double edgeAxis = SectionExtensions.ConvertedValueToDouble(edge.Axis);
            double groupAmount = 0d;
            // A group without an AmountHolder counts as amount 0.
            AmountHolder groupHolder = Cloner.FindAttribute<AmountHolder>(group, null);
            if (groupHolder != null)
            {
                groupAmount = groupHolder.Amount;
            }

            double amount = groupAmount + 0.5 * groupExtent - 0.5 * edgeAxis - spacing;
            AmountHolder edgeHolder = Cloner.FindAttribute<AmountHolder>(edge, null);
            // An AmountHolder found on the edge is overwritten; a new one is added only when none
            // is found.
            if (edgeHolder == null)
            {
                edge.Collection.Add(new AmountHolder { Amount = amount });
            }
            else
            {
                edgeHolder.Amount = amount;
            }
        }

        /// <summary>
        /// Builds a new profile from the links of curve, shifting geometry along +X by maxDistance
        /// with reference to boundary. A link for which InvokeIsWithinRegion(boundary, link) is
        /// true is translated whole. A link that crosses boundary has its larger-X end moved and is
        /// rebuilt as a straight segment. Any other link is kept unchanged, and
        /// SectionFactory.AnalyzeProfile builds the result from the new links.
        /// </summary>
        public static INodeInfo TrimPathToCurve(this INodeInfo curve, Curve2 boundary, double maxDistance)
        {
            if (curve == null || boundary == null || double.IsNaN(maxDistance))
            {
                return null;
            }

            List<Curve2> subLines = new List<Curve2>(curve.Links);
            // The shift is along X only; a negative maxDistance moves geometry toward -X.
            Vector3 shift = GeometryFactory.CreateVector(maxDistance, 0d, 0d);
            List<Curve2> resLines = new List<Curve2>();
            foreach (Curve2 subLine in subLines)
            {
                List<Vector3D> intersections = GeometryExtensions3.IntersectPaths(subLine, boundary, 1e-06);
                Curve2 resLine = subLine;
                if (GeometryExtensions3.InvokeIsWithinRegion(boundary, subLine, true, 1e-06))
                {
                    resLine = App.Geometry.GeometryExtensions2.TranslatePrimitive(subLine, shift);
                }
                else if (intersections.Count >= 1)
                {
                    // A crossing link that fails IsClosedDynamic aborts the whole call: the error
                    // is logged and the original curve is returned, discarding links already
                    // processed.
                    if (!GeometryExtensions3.IsClosedDynamic(subLine, 1e-06))
                    {
                        Logger.ShowErrorMessage(StringTable.SegmentNotClosed());
                        return curve;
                    }

                    Vector3D startPoint = GeometryExtensions3.EndPoint(subLine);
                    Vector3D endPoint = GeometryExtensions3.GetValue(subLine);
                    // The endpoint with the larger X is moved; on a tie the EndPoint side moves.
                    // Example: ends at x 0 and 5 with maxDistance 2 give a segment from the x 0
                    // end to x 7.
                    if (startPoint.X >= endPoint.X)
                    {
                        Vector3D movedStart = App.Geometry.GeometryExtensions2.TranslateBy(startPoint, shift);
                        resLine = GeometryFactory.CreateSegment(endPoint, movedStart);
                    }
                    else
                    {
                        Vector3D movedEnd = App.Geometry.GeometryExtensions2.TranslateBy(endPoint, shift);
                        resLine = GeometryFactory.CreateSegment(startPoint, movedEnd);
                    }
                }
                resLines.Add(resLine);
            }

            INodeInfo bufferCurve = SectionFactory.AnalyzeProfile(resLines, false);

            return bufferCurve;
        }

    

        /// <summary>
        ///  Укоротить линию выноски до длины
        /// </summary>
        /// <param name="leader">Выноска</param>
        /// <param name="length">Максимальная длина линии выноски</param>
        public static OperationList LimitToolpathLength(this OperationList leader, double length)
        {
            if (leader == null || leader.Operations == null || double.IsNaN(length))
            {
                return null;
            }

            // Only the first TargetHolder is used; its Target is the curve each operation's source
            // is measured against.
            List<Attribute2> targets = Cloner.FindAttributes(leader, typeof(TargetHolder));

            if (targets.Count == 0)
            {
                Logger.ShowErrorMessage(string.Format(StringTable.TargetMissing(), leader.UniqueId));
                return null;
            }

            TargetHolder textHolder = targets[0] as TargetHolder;

            // The current length is the leader's bounding width, so length - curLength below is
            // never negative once the next check passes.
            double curLength = GeometryExtensions2.GetBoundingWidth(leader);


            // A leader already longer than the limit is reported and returned unchanged, not null.
            if (curLength > length)
            {
                Logger.ShowErrorMessage(StringTable.AlreadyOverLength());
                return leader;
            }

            Curve2 textLine = textHolder.Target;

            // Each operation is read as a PriceQuote. Those without a Source are skipped; the rest
            // get their Source replaced by the TrimPathToCurve result, which is null if Target is
            // null.
            foreach (PriceQuote curLeader in leader.Operations)
            {
                if (curLeader.Source != null)
                {
                    INodeInfo truncated = curLeader.Source.TrimPathToCurve(textLine, length - curLength);
                    curLeader.Source = truncated;
                }
            }


            return leader;
        }

        /// <summary>
        /// Returns a deep clone of node with Measure transformed by the matrix, or null when
        /// IsRotationMatrix rejects the matrix.
        /// </summary>
        public static Node TransformFeature(this Node node, Matrix4x4 matrix, double epsilon = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.InvalidTransformMatrix());
                return null;
            }

            Node result = Cloner.DeepClone<Node>(node);
            result.Measure = App.Geometry.GeometryExtensions2.TransformItem(result.Measure, matrix);
            if (node.Operations != null)
            {
                // Operation amounts stay relative to the line. Each Amount becomes a vector via
                // OffsetCurve on the untransformed source line, that vector is transformed, and
                // AngleBetween against the transformed line gives the new Amount.
                if (node.Measure is LineSegment sourceLine)
                {
                    LineSegment targetLine = (LineSegment)result.Measure;
                    // The OperationList is cloned again, and its Operations list is replaced by
                    // fresh clones carrying the recomputed amounts.
                    result.Operations = Cloner.DeepClone<OperationList>(node.Operations);
                    List<PriceQuote> operations = new List<PriceQuote>();
                    foreach (PriceQuote operation in node.Operations.Operations)
                    {
                        PriceQuote copy = Cloner.DeepClone<PriceQuote>(operation);
                        Vector3 direction = GeometryExtensions3.OffsetCurve(sourceLine, operation.Amount);
                        Vector3 transformed = App.Geometry.GeometryExtensions2.TransformBy(direction, matrix);
                        copy.Amount = ProfileExtensions.AngleBetween(transformed, targetLine);
                        operations.Add(copy);
                    }
                    result.Operations.Operations = operations;
                }
                else if (!GeometryExtensions3.IsValidDynamic(node.Measure, epsilon))
                {
                    Logger.ShowWarningMessage(string.Format(StringTable.InvalidNodeGeometry(), node.UniqueId));
                }
            }
            return result;
        }

        /// <summary>
        /// Clones the edge and transforms each source node through TransformFeature; the same
        /// matrix check is repeated inside each call with the same arguments.
        /// </summary>
        public static Edge TransformFeatureGroup(this Edge edge, Matrix4x4 matrix, double epsilon = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.InvalidTransformMatrix());
                return null;
            }

            Edge result = Cloner.DeepClone<Edge>(edge);
            // Sources on the clone are replaced by new transformed clones, so each source is
            // cloned once with the edge and again by TransformFeature.
            result.Sources = result.Sources.Select(source => source.TransformFeature(matrix, epsilon)).ToList();
            return result;
        }

        public static Group2 TransformFeatureSet(this Group2 group, Matrix4x4 matrix, double epsilon = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.InvalidTransformMatrix());
                return null;
            }

            Group2 result = Cloner.DeepClone<Group2>(group);
            // Members go through TransformFeature and links through TransformFeatureGroup, so
            // nodes reached through links are transformed as well.
            result.Members = result.Members.Select(member => member.TransformFeature(matrix, epsilon)).ToList();
            result.Links = result.Links.Select(link => link.TransformFeatureGroup(matrix, epsilon)).ToList();
            return result;
        }

        public static NetworkModel TransformFeatureList(this NetworkModel model, Matrix4x4 matrix, double epsilon = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.InvalidTransformMatrix());
                return null;
            }

            NetworkModel result = Cloner.DeepClone<NetworkModel>(model);
            // Top of the cascade: nodes go through TransformFeature and edges through
            // TransformFeatureGroup, each producing its own clones.
            result.Nodes = result.Nodes.Select(node => node.TransformFeature(matrix, epsilon)).ToList();
            result.Edges = result.Edges.Select(edge => edge.TransformFeatureGroup(matrix, epsilon)).ToList();
            return result;
        }
    }
}
