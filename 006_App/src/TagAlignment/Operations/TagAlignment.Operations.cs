/*
 * Commands that edit tag leaders. Each is a static Execute that takes a TagPlacementSession and
 * makes its model changes inside one named Transaction. The work is done through the session's
 * TagLeader wrappers. Several commands first narrow the tags with session.FilterLeaderTags() and
 * return silently when nothing remains. Validation failures are reported through session.Reporter,
 * and a failure found inside a transaction rolls that transaction back so no partial edit is
 * committed. The spacing commands multiply a spacing by the view scale before passing it to
 * TagAlignerX or TagAlignerY.
 */
using App.Strings;
using Autodesk.Revit.DB;
using LengthTools;
using System;
using System.Collections.Generic;
using System.Linq;
using LeaderTagging;
using TagExtensions;

namespace TagAlignment.Operations
{
    internal static class RepairLeaders
    {
        public static void Execute(TagPlacementSession session)
        {
            // Both counts are taken before the transaction, so they describe the tags before
            // ApplyLeaderEnds changes them. The first count is tags without a leader. The second
            // is leadered tags whose LeaderElbow is null.
            session.Reporter.AddCount(StringTable.LazyString461(), session.Tags.Count((TagLeader leader) => !leader.Tag.HasLeader));
            session.Reporter.AddCount(StringTable.LazyString462(), session.Tags.Count((TagLeader leader) => leader.Tag.HasLeader && leader.LeaderElbow == null));
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString463()))
            {
                transaction.Start();
                foreach (TagLeader leader in session.Tags)
                {
                    // ApplyLeaderEnds runs on every session tag, including those counted above.
                    leader.ApplyLeaderEnds();
                }
                transaction.Commit();
            }
        }
    }

    internal static class AlignLeaderToTag
    {
        public static void Execute(TagPlacementSession session, IndependentTag referenceTag)
        {
            // The reference tag must have an elbowed leader, because its three leader points give
            // the two segment directions that are copied to the other tags.
            if (referenceTag == null || !referenceTag.HasLeader || !IndependentTagExtensions.IsElbowedLeader(referenceTag))
            {
                session.Reporter.AddMessage(StringTable.LazyString464());
                return;
            }
            List<TagLeader> leaders = session.FilterLeaderTags();
            if (leaders.Count == 0)
            {
                return;
            }
            // A separate TagLeader is built for the reference tag, so the reference does not have
            // to be one of the session's tags.
            List<TagLeader> referenceLeaders = TagLeaderFactory.BuildLeaders(session.Document, new List<IndependentTag>
            {
                referenceTag
            });
            if (referenceLeaders.Count == 0)
            {
                session.Reporter.AddMessage(StringTable.LazyString465());
                return;
            }
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString466()))
            {
                transaction.Start();
                // The geometry is built after the transaction starts. A null result therefore
                // rolls back before any leader is touched.
                Triad triad = referenceLeaders[0].BuildLeaderGeometry();
                if (triad == null)
                {
                    transaction.RollBack();
                    session.Reporter.AddMessage(StringTable.LazyString465());
                    return;
                }
                XYZ firstDirection = (triad.Second - triad.First).Normalize();
                XYZ secondDirection = (triad.Third - triad.Second).Normalize();
                // A segment whose direction did not normalize to unit length, such as one between
                // coincident points, stops the whole command with nothing changed.
                if (!firstDirection.IsUnitLength() || !secondDirection.IsUnitLength())
                {
                    transaction.RollBack();
                    session.Reporter.AddMessage(StringTable.LazyString467());
                    return;
                }
                // Both directions are moved into the reference leader's local frame.
                // referenceOffset is triad.Third measured from the reference head in that frame,
                // and it is compared below with each leader's end-minus-head offset.
                Transform transform = referenceLeaders[0].Transform;
                XYZ localFirstDirection = transform.Inverse.OfVector(firstDirection);
                XYZ localSecondDirection = transform.Inverse.OfVector(secondDirection);
                XYZ referenceOffset = transform.Inverse.OfPoint(triad.Third) - referenceLeaders[0].HeadPositionLocal;
                foreach (TagLeader leader in leaders)
                {
                    XYZ offset = leader.LeaderEndLocal - leader.HeadPositionLocal;
                    // When a leader's end lies on the other side of its head on an axis, that
                    // component of both directions is negated. For example, reference offset X = 2
                    // and leader offset X = -1.5 give flipX, so (0.6, 0.8, 0) becomes (-0.6, 0.8,
                    // 0).
                    bool flipX = AreOpposite(referenceOffset.X, offset.X);
                    bool flipY = AreOpposite(referenceOffset.Y, offset.Y);
                    leader.RealignLeader(Mirror(localFirstDirection, flipX, flipY), Mirror(localSecondDirection, flipX, flipY), null, null, 0);
                }
                transaction.Commit();
            }
        }

        private static bool AreOpposite(double first, double second)
        {
            // A negative product means the signs are strictly opposite. An offset within tolerance
            // of zero on that axis never counts as opposite, so that axis is not flipped.
            return first * second < 0.0 && LengthChecks.IsLongerThanTolerance(Math.Abs(first)) && LengthChecks.IsLongerThanTolerance(Math.Abs(second));
        }

        private static XYZ Mirror(XYZ vector, bool flipX, bool flipY)
        {
            // Only X and Y are mirrored; Z is kept.
            return new XYZ(flipX ? (-vector.X) : vector.X, flipY ? (-vector.Y) : vector.Y, vector.Z);
        }
    }

    internal static class SetLeaderPoints
    {
        public static void Execute(TagPlacementSession session, XYZ startPoint, XYZ endPoint, double firstValue, double secondValue, double thirdValue, double fourthValue)
        {
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString468()))
            {
                transaction.Start();
                // ArrangeAlongLine returns null on success and an error text otherwise. The four
                // values and the view scale are passed through unchanged.
                string error = TagArrangeExtensions.ArrangeAlongLine(session.Tags, startPoint, endPoint, firstValue, secondValue, thirdValue, fourthValue, session.View.Scale);
                if (error != null)
                {
                    transaction.RollBack();
                    session.Reporter.AddMessage(error);
                    return;
                }
                transaction.Commit();
            }
        }
    }

    internal static class ClearLeaderAnchors
    {
        public static void Execute(TagPlacementSession session)
        {
            // Only elbowed leaders with both a head position and a leader end are bent. If none
            // qualify, a message is reported and no transaction is opened.
            List<TagLeader> leaders = session.Tags.Where((TagLeader leader) => leader.Tag.HasLeader && IndependentTagExtensions.IsElbowedLeader(leader.Tag) && leader.HeadPosition != null && leader.LeaderEnd != null).ToList();
            if (leaders.Count == 0)
            {
                session.Reporter.AddMessage(StringTable.LazyString469());
                return;
            }
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString470()))
            {
                transaction.Start();
                foreach (TagLeader leader in leaders)
                {
                    leader.BendLeader();
                }
                transaction.Commit();
            }
        }
    }

    internal static class SnapLeaderToAxis
    {
        public static void Execute(TagPlacementSession session)
        {
            List<TagLeader> leaders = session.FilterLeaderTags();
            if (leaders.Count == 0)
            {
                return;
            }
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString471()))
            {
                transaction.Start();
                foreach (TagLeader leader in leaders)
                {
                    // The bend point is the elbow, converted into the leader's local frame, when
                    // the leader is elbowed. Otherwise it is the local leader end.
                    XYZ bendPoint = IndependentTagExtensions.IsElbowedLeader(leader.Tag) ? leader.Transform.Inverse.OfPoint(IndependentTagExtensions.GetLeaderElbowPoint(leader.Tag)) : leader.LeaderEndLocal;
                    // The larger component of the head-to-bend offset decides which axis the first
                    // segment follows, and a tie goes to Y. For example, an offset of (3, 1) gives
                    // X then Y, while (1, 1) gives Y then X.
                    if (Math.Abs(XYZ.BasisX.DotProduct(bendPoint - leader.HeadPositionLocal)) > Math.Abs(XYZ.BasisY.DotProduct(bendPoint - leader.HeadPositionLocal)))
                    {
                        leader.RealignLeader(XYZ.BasisX, XYZ.BasisY, null, null, 0);
                    }
                    else
                    {
                        leader.RealignLeader(XYZ.BasisY, XYZ.BasisX, null, null, 0);
                    }
                }
                transaction.Commit();
            }
        }
    }

    internal static class RotateTagLeaders
    {
        public static void Execute(TagPlacementSession session, double angle, double length)
        {
            List<TagLeader> leaders = session.FilterLeaderTags();
            if (leaders.Count == 0)
            {
                return;
            }
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString472()))
            {
                transaction.Start();
                // One direction is computed from the first leader's frame and used for every
                // leader. The angle rotates local X about Z and is then mapped to the model. For
                // example, π/2 gives that frame's local Y.
                XYZ direction = leaders[0].Transform.OfVector(Transform.CreateRotation(XYZ.BasisZ, angle).OfVector(XYZ.BasisX));
                foreach (TagLeader leader in leaders)
                {
                    leader.RotateLeader(direction, length);
                }
                transaction.Commit();
            }
        }
    }

    internal static class ShiftLeadersPrimary
    {
        public static void Execute(TagPlacementSession session)
        {
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString473()))
            {
                transaction.Start();
                foreach (TagLeader leader in session.Tags)
                {
                    leader.ArrangeElbow(TagLeader.ElbowMode.AlignY);
                }
                // Regenerating between the two passes lets the second pass work from model
                // geometry that the first pass has updated.
                session.Document.Regenerate();
                foreach (TagLeader leader in session.Tags)
                {
                    leader.ArrangeElbowIfLeader(TagLeader.ElbowMode.AlignY);
                }
                transaction.Commit();
            }
        }
    }

    internal static class ShiftLeadersSecondary
    {
        public static void Execute(TagPlacementSession session)
        {
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString474()))
            {
                transaction.Start();
                foreach (TagLeader leader in session.Tags)
                {
                    leader.ArrangeElbow(TagLeader.ElbowMode.AlignX);
                }
                // Same two-pass order as ShiftLeadersPrimary, using AlignX.
                session.Document.Regenerate();
                foreach (TagLeader leader in session.Tags)
                {
                    leader.ArrangeElbowIfLeader(TagLeader.ElbowMode.AlignX);
                }
                transaction.Commit();
            }
        }
    }

    internal static class ScaleTagSpacing
    {
        public static void Execute(TagPlacementSession session, XYZ point, double spacing)
        {
            // The spacing is multiplied by the view scale. For example, 0.01 at scale 100 gives
            // 1.0.
            double drawingUnits = spacing * session.View.Scale;
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString475()))
            {
                transaction.Start();
                TagAlignerX.AlignTagsAlongX(session.Tags, point, drawingUnits);
                transaction.Commit();
            }
        }
    }

    internal static class ScaleTagSpacingAlternate
    {
        public static void Execute(TagPlacementSession session, XYZ point, double spacing)
        {
            double drawingUnits = spacing * session.View.Scale;
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString476()))
            {
                transaction.Start();
                TagAlignerY.AlignTagsAlongY(session.Tags, point, drawingUnits);
                transaction.Commit();
            }
        }
    }

    internal static class ResetUnleaderedTags
    {
        public static void Execute(TagPlacementSession session)
        {
            // The count covers tags with no elbowed leader and is taken before ReattachLeaderEnd
            // runs on every session tag.
            session.Reporter.AddCount(StringTable.LazyString477(), session.Tags.Count((TagLeader leader) => !leader.Tag.HasLeader || !IndependentTagExtensions.IsElbowedLeader(leader.Tag)));
            using (Transaction transaction = new Transaction(session.Document, StringTable.LazyString478()))
            {
                transaction.Start();
                foreach (TagLeader leader in session.Tags)
                {
                    leader.ReattachLeaderEnd();
                }
                transaction.Commit();
            }
        }
    }
}
