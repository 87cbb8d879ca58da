/*
 * Lays tags out in one row along the local X axis of the first tag's transform, running through a
 * given origin. Tags are split into four groups by where their leader end lies relative to the
 * origin. The two left groups are placed one after another, moving in -X from the origin. The
 * cursor then resets to the origin and the two right groups are placed moving in +X. Each
 * placement moves the head to the cursor, realigns the leader and advances the cursor by the tag's
 * bounding box plus spacing.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace LeaderTagging
{
    internal static class TagAlignerX
    {
        public static void AlignTagsAlongX(this List<TagLeader> tags, XYZ origin, double spacing)
        {
            // Returning here, before tags[0] is read, makes an empty list do nothing.
            if (tags.Count == 0) return;
            var transform = tags[0].Transform;
            var localOrigin = transform.Inverse.OfPoint(origin);
            // A leader end exactly on the origin's Y counts as above, and one exactly on its X
            // counts as right.
            var below = tags.Where(t => t.LeaderEndLocal.Y < localOrigin.Y).ToList();
            var above = tags.Where(t => t.LeaderEndLocal.Y >= localOrigin.Y).ToList();
            var lowerLeft = below.Where(t => t.LeaderEndLocal.X < localOrigin.X).OrderBy(t => t.LeaderEndLocal.Y).ToList();
            var lowerRight = below.Where(t => t.LeaderEndLocal.X >= localOrigin.X).OrderBy(t => t.LeaderEndLocal.Y).ToList();
            var upperLeft = above.Where(t => t.LeaderEndLocal.X < localOrigin.X).OrderBy(t => t.LeaderEndLocal.Y).ToList();
            var upperRight = above.Where(t => t.LeaderEndLocal.X >= localOrigin.X).OrderBy(t => t.LeaderEndLocal.Y).ToList();
            // After reversing, the upper lists run from the highest Y down, so each upper loop
            // starts with the tag farthest above; the lower lists start with the lowest Y.
            upperLeft.Reverse();
            upperRight.Reverse();
            var direction = -XYZ.BasisX;
            // cursor.Y never changes, so every head lands on the origin's local Y and only X
            // advances.
            var cursor = localOrigin;
            var side = TagLeader.HorizontalSide.Left;
            // When nothing is above the origin the lower tags get vertical side 0, otherwise 1;
            // the upper loops use 2 when nothing lies below.
            var flow = (TagLeader.VerticalSide)(above.Count == 0 ? 0 : 1);
            while (lowerLeft.Count > 0)
            {
                var tag = lowerLeft[0];
                // Collects tags whose leader end X exceeds cursor.X plus the default tag's anchor
                // offset X; if there are any, the one among them with the highest Y (nearest the
                // origin) is placed instead of the default.
                var reached = lowerLeft.Where(t => t.LeaderEndLocal.X > cursor.X + tag.AnchorOffset(side, flow).X).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.Y).ToList();
                    tag = reached.Last();
                }
                // The head keeps its own local Z, takes the cursor's X and Y, and is mapped back
                // to model coordinates with the tag's own transform.
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisY, XYZ.BasisX, null, null, 0);
                // Example: with BoundingBox.Max.X 2.5 and spacing 0.5, cursor.X drops by 3.0;
                // removing the placed tag ends the loop after one pass per tag.
                cursor += (tag.BoundingBox.Max.X + spacing) * direction;
                lowerLeft.Remove(tag);
            }
            flow = (TagLeader.VerticalSide)(below.Count == 0 ? 2 : 1);
            // The cursor is not reset here, so upper-left tags continue the same row beyond the
            // last lower-left tag.
            while (upperLeft.Count > 0)
            {
                var tag = upperLeft[0];
                var reached = upperLeft.Where(t => t.LeaderEndLocal.X > cursor.X + tag.AnchorOffset(side, flow).X).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.Y).ToList();
                    // reached is ascending by Y, so reached[0] is the lowest of these upper tags,
                    // the one nearest the origin's Y.
                    tag = reached[0];
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisY, XYZ.BasisX, null, null, 0);
                cursor += (tag.BoundingBox.Max.X + spacing) * direction;
                upperLeft.Remove(tag);
            }
            // The right side restarts at the origin and moves in +X, so its reach tests use
            // less-than instead of greater-than.
            cursor = localOrigin;
            direction *= -1;
            side = TagLeader.HorizontalSide.Right;
            flow = (TagLeader.VerticalSide)(above.Count == 0 ? 0 : 1);
            while (lowerRight.Count > 0)
            {
                var tag = lowerRight[0];
                var reached = lowerRight.Where(t => t.LeaderEndLocal.X < cursor.X + tag.AnchorOffset(side, flow).X).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.Y).ToList();
                    tag = reached.Last();
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisY, XYZ.BasisX, null, null, 0);
                cursor += (tag.BoundingBox.Max.X + spacing) * direction;
                lowerRight.Remove(tag);
            }
            flow = (TagLeader.VerticalSide)(below.Count == 0 ? 2 : 1);
            while (upperRight.Count > 0)
            {
                var tag = upperRight[0];
                var reached = upperRight.Where(t => t.LeaderEndLocal.X < cursor.X + tag.AnchorOffset(side, flow).X).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.Y).ToList();
                    tag = reached[0];
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisY, XYZ.BasisX, null, null, 0);
                cursor += (tag.BoundingBox.Max.X + spacing) * direction;
                upperRight.Remove(tag);
            }
        }
    }
}
