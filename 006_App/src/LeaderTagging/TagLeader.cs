/*
 * Wraps one Revit tag with a view transform, a tag-size box and a head position, and rearranges
 * its leader: moving the head, placing elbows, and rotating or bending the two leader segments.
 * Points are kept both in model coordinates and in the view's local frame (via Transform.Inverse).
 * Geometry such as line intersections and axis alignment is worked out locally and mapped back
 * with Transform.OfPoint. BuildLeaderGeometry supplies the handle, elbow and end that RotateLeader
 * and BendLeader turn into two segment directions, and RealignLeader turns those directions into
 * an elbow point. Ends queued with AddLeaderEnd are written back by ApplyLeaderEnds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using LengthTools;
using TagExtensions;

namespace LeaderTagging
{
    internal class TagLeader
    {
        public enum ElbowMode
        {
            AlignX = 0,
            AlignY = 1,
            Free = 2
        }

        public enum VerticalSide
        {
            Bottom = 0,
            Middle = 1,
            Top = 2
        }

        public enum HorizontalSide
        {
            Right = 0,
            Center = 1,
            Left = 2
        }

        /// <summary>
        /// Reference and point pairs queued by AddLeaderEnd and only written to the tag by
        /// ApplyLeaderEnds; nothing stops the same reference being queued twice.
        /// </summary>
        private readonly List<KeyValuePair<Reference, XYZ>> leaderEnds = new List<KeyValuePair<Reference, XYZ>>();

        /// <summary>
        /// headPosition may be null (the factory passes null when the tag had no bounding box); the
        /// local copy then stays null too.
        /// </summary>
        public TagLeader(IndependentTag tag, Transform transform, BoundingBoxXYZ boundingBox, XYZ headPosition)
        {
            this.tag = tag;
            this.transform = transform;
            this.boundingBox = boundingBox;
            this.headPosition = headPosition;
            if (headPosition != null)
                headPositionLocal = Transform.Inverse.OfPoint(headPosition);
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly IndependentTag tag;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Transform transform;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly BoundingBoxXYZ boundingBox;

        public IndependentTag Tag => tag;

        public Transform Transform => transform;

        public BoundingBoxXYZ BoundingBox => boundingBox;

        private XYZ headPosition;
        private XYZ headPositionLocal;
        /// <summary>
        /// leaderEnd and leaderEndLocal are kept in step by SetLeaderEnd, while leaderElbow is
        /// stored only in model coordinates.
        /// </summary>
        private XYZ leaderEnd;
        private XYZ leaderEndLocal;
        private XYZ leaderElbow;

        public XYZ HeadPosition => headPosition;

        public XYZ HeadPositionLocal => headPositionLocal;

        public XYZ LeaderEnd => leaderEnd;

        public XYZ LeaderEndLocal => leaderEndLocal;

        public XYZ LeaderElbow => leaderElbow;

        public void AddLeaderEnd(Reference reference, XYZ point)
        {
            leaderEnds.Add(new KeyValuePair<Reference, XYZ>(reference, point));
        }

        public void SetElbow(XYZ point)
        {
            leaderElbow = point;
        }

        public void SetLeaderEnd(XYZ point)
        {
            leaderEnd = point;
            if (point != null)
                leaderEndLocal = Transform.Inverse.OfPoint(point);
        }

        /// <summary>
        /// position is where the chosen anchor of the tag should land. The tag is shifted by the
        /// change in the stored head rather than assigned directly, so any gap between
        /// TagHeadPosition and the stored box centre is kept. With Center and Middle the offset is
        /// zero and the head lands exactly on position.
        /// </summary>
        public void MoveHead(XYZ position, HorizontalSide horizontal, VerticalSide vertical)
        {
            XYZ newHead = position + Transform.OfVector(AnchorOffset(horizontal, vertical));
            Tag.TagHeadPosition += newHead - headPosition;
            headPosition = newHead;
            headPositionLocal = Transform.Inverse.OfPoint(newHead);
        }

        /// <summary>
        /// BoundingBox has been reduced by the factory to a size box, with Min at the origin and
        /// Max holding width and height, so half of Max is the distance from the centre to an edge.
        /// For a 2 by 1 box, Left and Top give (-1, 0.5, 0); Center and Middle match no case and
        /// leave 0.
        /// </summary>
        public XYZ AnchorOffset(HorizontalSide horizontal, VerticalSide vertical)
        {
            double x = 0.0;
            switch (horizontal)
            {
                case HorizontalSide.Left:
                    {
                        x = 0.0 - BoundingBox.Max.X * 0.5;
                        break;
                    }

                case HorizontalSide.Right:
                    {
                        x = BoundingBox.Max.X * 0.5;
                        break;
                    }
            }

            double y = 0.0;
            switch (vertical)
            {
                case VerticalSide.Bottom:
                    {
                        y = 0.0 - BoundingBox.Max.Y * 0.5;
                        break;
                    }

                case VerticalSide.Top:
                    {
                        y = BoundingBox.Max.Y * 0.5;
                        break;
                    }
            }

            return new XYZ(x, y, 0.0);
        }

        /// <summary>
        /// An Attached end is switched to Free only for the read and is switched back afterwards,
        /// so the tag's end condition is unchanged when this returns.
        /// </summary>
        public XYZ ComputeLeaderEnd()
        {
            bool switched = false;
            if (Tag.LeaderEndCondition == LeaderEndCondition.Attached)
            {
                switched = true;
                Tag.LeaderEndCondition = LeaderEndCondition.Free;
            }

            XYZ end = IndependentTagExtensions.GetLeaderEndPoint(Tag);
            if (switched)
                Tag.LeaderEndCondition = LeaderEndCondition.Attached;
            return end;
        }

        /// <summary>
        /// The four edge midpoints of the tag box around the stored head, in the order +X, -X, +Y,
        /// -Y along the view's local axes; callers pick the one nearest a point as the leader's
        /// start.
        /// </summary>
        public XYZ[] GetHandlePoints()
        {
            var points = new XYZ[4];
            var halfWidth = Transform.OfVector(new XYZ((BoundingBox.Max * 0.5).X, 0.0, 0.0));
            var halfHeight = Transform.OfVector(new XYZ(0.0, (BoundingBox.Max * 0.5).Y, 0.0));
            points[0] = headPosition + halfWidth;
            points[1] = headPosition - halfWidth;
            points[2] = headPosition + halfHeight;
            points[3] = headPosition - halfHeight;
            return points;
        }

        /// <summary>
        /// Returns null for a tag without a leader; otherwise First is the handle nearest the
        /// elbow, Second is the elbow, and Third is the end. For a leader without an elbow, the end
        /// is used as the elbow.
        /// </summary>
        public Triad BuildLeaderGeometry()
        {
            if (Tag.HasLeader == false)
                return null;
            XYZ end = ComputeLeaderEnd();
            XYZ elbow = IndependentTagExtensions.IsElbowedLeader(Tag) ? IndependentTagExtensions.GetLeaderElbowPoint(Tag) : end;
            XYZ nearest = GeometryHelpers.FindNearestPoint(elbow, GetHandlePoints());
            return new Triad(nearest, elbow, end);
        }

        public void EnsureLeader()
        {
            if (Tag.HasLeader)
                return;
            Tag.HasLeader = true;
            // Regenerates so that the leader reads which follow see the new leader.
            Tag.Document.Regenerate();
        }

        /// <summary>
        /// Puts the elbow where a line through startPoint along firstDirection meets a line through
        /// endPoint along secondDirection, all in local coordinates. It then reads back the elbow
        /// Revit kept and recurses from the handle nearest it, stopping after five levels when
        /// starting from depth 0.
        /// </summary>
        public void RealignLeader(XYZ firstDirection, XYZ secondDirection, XYZ startPoint = null, XYZ endPoint = null, int depth = 0)
        {
            if (depth == 5)
                return;
            depth++;
            EnsureLeader();
            // Directions count as crossing only when 1 minus the absolute cosine exceeds the
            // threshold; nearly parallel directions take the else-if branch below.
            if (1.0 - Math.Abs(firstDirection.DotProduct(secondDirection)) > 0.001745329251994329)
            {
                if (startPoint == null)
                    startPoint = headPositionLocal;
                if (endPoint == null)
                    endPoint = leaderEndLocal;
                double x;
                double y;
                // A vertical first line fixes x at the start; y then comes from the second line in
                // point-slope form. Example: start (2,0), first (0,1), end (0,0), second (1,1)
                // gives x = 2, y = 0 + 2·1/1 = 2.
                if (Math.Abs(firstDirection.X) < 0.001745329251994329)
                {
                    x = startPoint.X;
                    y = endPoint.Y + (x - endPoint.X) * secondDirection.Y / secondDirection.X;
                }
                else if (Math.Abs(secondDirection.X) < 0.001745329251994329)
                {
                    x = endPoint.X;
                    y = startPoint.Y + (x - startPoint.X) * firstDirection.Y / firstDirection.X;
                }
                else
                {
                    // Each line is written as A·x + y + C = 0 with A = -slope and C = slope·x0 -
                    // y0, and the pair is solved by elimination. Example: slope 0 through (0,1)
                    // and slope 1 through (0,0) give A1 = 0, C1 = -1, A2 = -1, C2 = 0, denominator
                    // -1, so the elbow is (1,1).
                    double firstSlope = firstDirection.Y / firstDirection.X;
                    double firstA = 0.0 - firstSlope;
                    double firstC = firstSlope * startPoint.X - startPoint.Y;
                    double secondSlope = secondDirection.Y / secondDirection.X;
                    double secondA = 0.0 - secondSlope;
                    double secondC = secondSlope * endPoint.X - endPoint.Y;
                    double denominator = secondA - firstA;
                    x = (firstC - secondC) / denominator;
                    y = (firstA * secondC - secondA * firstC) / denominator;
                }

                // The Z of the start point keeps the elbow on the head's local plane.
                var elbow = new XYZ(x, y, startPoint.Z);
                IndependentTagExtensions.SetLeaderElbowPoint(Tag, Transform.OfPoint(elbow));
                Tag.Document.Regenerate();
                var actualElbow = IndependentTagExtensions.GetLeaderElbowPoint(Tag);
                var nearest = GeometryHelpers.FindNearestPoint(actualElbow, GetHandlePoints());
                // If the handle nearest the kept elbow is not the start point, another pass runs
                // from that handle so the first segment leaves the handle that is actually used.
                if (LengthChecks.IsLongerThanTolerance(Transform.OfPoint(startPoint).DistanceTo(nearest)))
                    RealignLeader(firstDirection, secondDirection, Transform.Inverse.OfPoint(nearest), leaderEndLocal, depth);
            }
            else if (LengthChecks.IsWithinTolerance(Math.Abs(headPositionLocal.X - leaderEndLocal.X)) || LengthChecks.IsWithinTolerance(Math.Abs(headPositionLocal.Y - leaderEndLocal.Y)))
            {
                IndependentTagExtensions.SetLeaderElbowPoint(Tag, GeometryHelpers.FindNearestPoint(leaderEnd, GetHandlePoints()));
            }
        }

        public void ReattachLeaderEnd()
        {
            if (Tag.HasLeader == false || IndependentTagExtensions.IsElbowedLeader(Tag) == false)
                return;
            IndependentTagExtensions.SetLeaderElbowPoint(Tag, GeometryHelpers.FindNearestPoint(ComputeLeaderEnd(), GetHandlePoints()));
        }

        /// <summary>
        /// Does nothing without a leader or a stored elbow. With no queued ends, the single leader
        /// end goes to the stored elbow; otherwise each queued reference gets its own end. The end
        /// condition is set to Free first, because Revit takes explicit end points only for free
        /// ends.
        /// </summary>
        public void ApplyLeaderEnds()
        {
            if (Tag.HasLeader == false || leaderElbow == null)
                return;
            Tag.LeaderEndCondition = LeaderEndCondition.Free;
            if (leaderEnds.Count == 0)
            {
                IndependentTagExtensions.SetLeaderEndPoint(Tag, leaderElbow);
            }
            else
            {
                foreach (KeyValuePair<Reference, XYZ> pair in leaderEnds)
                    Tag.SetLeaderEnd(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Reads one end per tagged reference, using the same temporary Attached-to-Free switch as
        /// ComputeLeaderEnd. References whose end reads as null are dropped, so the list can be
        /// shorter than the tagged references.
        /// </summary>
        private List<KeyValuePair<Reference, XYZ>> ReadLeaderEnds()
        {
            var ends = new List<KeyValuePair<Reference, XYZ>>();
            if (Tag.HasLeader == false)
                return ends;
            bool switched = Tag.LeaderEndCondition == LeaderEndCondition.Attached;
            if (switched)
                Tag.LeaderEndCondition = LeaderEndCondition.Free;
            foreach (Reference reference in Tag.GetTaggedReferences())
            {
                XYZ end = Tag.GetLeaderEnd(reference);
                if (end != null)
                    ends.Add(new KeyValuePair<Reference, XYZ>(reference, end));
            }

            if (switched)
                Tag.LeaderEndCondition = LeaderEndCondition.Attached;
            return ends;
        }

        /// <summary>
        /// Lines the head centre up with the mean of the leader ends along one local axis, then
        /// puts each elbow halfway between the new head and its end. Example: ends (0,0) and (4,2)
        /// with head (10,5) under AlignX give centre (2,1), target (10,1), and elbows at (5,0.5)
        /// and (7,1.5).
        /// </summary>
        public void ArrangeElbow(ElbowMode mode)
        {
            List<KeyValuePair<Reference, XYZ>> ends = ReadLeaderEnds();
            List<XYZ> localEnds = ends
                .Select(pair => Transform.Inverse.OfPoint(pair.Value))
                .ToList();
            // The fallback end affects only the centre; with ends still empty, the elbow loop
            // below sets nothing.
            if (localEnds.Count == 0)
                localEnds.Add(leaderEndLocal);
            var center = new XYZ(localEnds.Average(point => point.X),
                localEnds.Average(point => point.Y), 0.0);
            XYZ target;
            switch (mode)
            {
                case ElbowMode.AlignX:
                    {
                        // The Z comes from the local head, so the target keeps the tag's local
                        // depth whatever the view transform does to Z.
                        target = new XYZ(headPositionLocal.X, center.Y, headPositionLocal.Z);
                        break;
                    }

                case ElbowMode.AlignY:
                    {
                        target = new XYZ(center.X, headPositionLocal.Y, headPositionLocal.Z);
                        break;
                    }

                // Free mode leaves both head and elbows as they are.
                default:
                    return;
            }

            MoveHead(Transform.OfPoint(target), HorizontalSide.Center, VerticalSide.Middle);
            for (int k = 0; k < ends.Count; k++)
                Tag.SetLeaderElbow(ends[k].Key, Transform.OfPoint(((target + localEnds[k]) * 0.5)));
        }

        public void ArrangeElbowIfLeader(ElbowMode mode)
        {
            if (Tag.HasLeader)
                ArrangeElbow(mode);
        }

        /// <summary>
        /// The direction is flipped to point from the handle towards the end, then turned both ways
        /// by angle about the view direction. The turn whose dot product with the span is larger
        /// becomes the second segment, and RealignLeader places the elbow where the two segments
        /// meet.
        /// </summary>
        public void RotateLeader(XYZ direction, double angle)
        {
            if (Tag.HasLeader == false)
                return;
            Triad geometry = BuildLeaderGeometry();
            XYZ span = geometry.Third - geometry.First;
            // A handle and end that coincide within tolerance give no usable span, so nothing
            // changes.
            if (LengthChecks.IsShorterThanTolerance(span.GetLength()))
                return;
            if (span.DotProduct(direction) < 0.0)
                direction = direction.Negate();
            XYZ viewDirection = IndependentTagExtensions.GetOwnerView(Tag).ViewDirection;
            Transform rotation = Transform.CreateRotation(viewDirection, angle);
            XYZ rotated = rotation.OfVector(direction);
            XYZ rotatedBack = rotation.Inverse.OfVector(direction);
            XYZ chosen = rotated.DotProduct(span) > rotatedBack.DotProduct(span) ? rotated : rotatedBack;
            RealignLeader(Transform.Inverse.OfVector(direction), Transform.Inverse.OfVector(chosen));
        }

        /// <summary>
        /// Mirrors each leader segment across a local diagonal: (1,1) when the span's local X and Y
        /// have the same sign, otherwise (1,-1). Turning a segment by twice its plane angle to the
        /// diagonal reflects it. For example, a segment along local X, at 45° to (1,1), ends up
        /// along local Y.
        /// </summary>
        public void BendLeader()
        {
            if (Tag.HasLeader == false || IndependentTagExtensions.IsElbowedLeader(Tag) == false)
                return;
            Triad geometry = BuildLeaderGeometry();
            XYZ span = Transform.Inverse.OfVector(geometry.Third - geometry.First);
            if (LengthChecks.IsShorterThanTolerance(span.GetLength()))
                return;
            XYZ diagonal = Transform.OfVector(new XYZ(1.0, span.X * span.Y > 0.0 ? 1 : -1, 0.0).Normalize());
            XYZ headSegment = (geometry.Second - geometry.First).Normalize();
            XYZ endSegment = (geometry.Third - geometry.Second).Normalize();
            XYZ viewDirection = IndependentTagExtensions.GetOwnerView(Tag).ViewDirection;
            double headAngle = headSegment.AngleOnPlaneTo(diagonal, viewDirection);
            double endAngle = endSegment.AngleOnPlaneTo(diagonal, viewDirection);
            headSegment = Transform.CreateRotation(viewDirection, 2.0 * headAngle).OfVector(headSegment);
            endSegment = Transform.CreateRotation(viewDirection, 2.0 * endAngle).OfVector(endSegment);
            RealignLeader(Transform.Inverse.OfVector(headSegment), Transform.Inverse.OfVector(endSegment));
        }
    }
}
