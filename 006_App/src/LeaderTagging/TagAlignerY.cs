/*
 * Lays tags out in one column along the local Y axis of the first tag's transform, running through
 * a given origin. Tags are split by leader end into left and right, then upper and lower.
 * Upper-left and then upper-right tags are stacked moving in +Y from the origin. The cursor then
 * resets, and lower-left and then lower-right tags are stacked moving in -Y. Each placement moves
 * the head to the cursor, realigns the leader and advances by the bounding box height plus
 * spacing.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace LeaderTagging
{
    internal static class TagAlignerY
    {
        public static void AlignTagsAlongY(this List<TagLeader> tags, XYZ origin, double spacing)
        {
            // Returning here, before tags[0] is read, makes an empty list do nothing.
            if (tags.Count == 0) return;
            var transform = tags[0].Transform;
            var localOrigin = transform.Inverse.OfPoint(origin);
            // A leader end exactly on the origin's X counts as right, and one exactly on its Y
            // counts as upper.
            var left = tags.Where(t => t.LeaderEndLocal.X < localOrigin.X).ToList();
            var right = tags.Where(t => t.LeaderEndLocal.X >= localOrigin.X).ToList();
            var upperLeft = left.Where(t => t.LeaderEndLocal.Y >= localOrigin.Y).OrderBy(t => t.LeaderEndLocal.X).ToList();
            var lowerLeft = left.Where(t => t.LeaderEndLocal.Y < localOrigin.Y).OrderBy(t => t.LeaderEndLocal.X).ToList();
            var upperRight = right.Where(t => t.LeaderEndLocal.Y >= localOrigin.Y).OrderBy(t => t.LeaderEndLocal.X).ToList();
            var lowerRight = right.Where(t => t.LeaderEndLocal.Y < localOrigin.Y).OrderBy(t => t.LeaderEndLocal.X).ToList();
            // After reversing, the right lists run from the largest X down, so each right loop
            // starts with the tag farthest right; the left lists start with the smallest X.
            upperRight.Reverse();
            lowerRight.Reverse();
            var direction = XYZ.BasisY;
            // cursor.X never changes, so every head lands on the origin's local X and only Y
            // advances.
            var cursor = localOrigin;
            // Left tags get side 0 when no tag is on the right, otherwise 1; right tags get 2 when
            // none is on the left, otherwise 1.
            var side = (TagLeader.HorizontalSide)(right.Count == 0 ? 0 : 1);
            var flow = TagLeader.VerticalSide.Top;
            while (upperLeft.Count > 0)
            {
                var tag = upperLeft[0];
                // Collects tags whose leader end Y is below cursor.Y plus the default tag's anchor
                // offset Y; if there are any, the one among them with the largest X (nearest the
                // origin) is placed instead.
                var reached = upperLeft.Where(t => t.LeaderEndLocal.Y < cursor.Y + tag.AnchorOffset(side, flow).Y).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.X).ToList();
                    tag = reached.Last();
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisX, XYZ.BasisY, null, null, 0);
                // Example: with BoundingBox.Max.Y 1.2 and spacing 0.3, cursor.Y rises by 1.5;
                // removing the placed tag ends the loop after one pass per tag.
                cursor += (tag.BoundingBox.Max.Y + spacing) * direction;
                upperLeft.Remove(tag);
            }
            side = (TagLeader.HorizontalSide)(left.Count == 0 ? 2 : 1);
            // The cursor is not reset here, so upper-right tags stack above the last upper-left
            // tag in the same column.
            while (upperRight.Count > 0)
            {
                var tag = upperRight[0];
                var reached = upperRight.Where(t => t.LeaderEndLocal.Y < cursor.Y + tag.AnchorOffset(side, flow).Y).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.X).ToList();
                    // reached is ascending by X, so reached[0] is the smallest X among these right
                    // tags, the one nearest the origin.
                    tag = reached[0];
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisX, XYZ.BasisY, null, null, 0);
                cursor += (tag.BoundingBox.Max.Y + spacing) * direction;
                upperRight.Remove(tag);
            }
            // The lower half restarts at the origin, moves in -Y with flow Bottom, and its reach
            // tests use greater-than instead of less-than.
            cursor = localOrigin;
            direction *= -1;
            side = (TagLeader.HorizontalSide)(right.Count == 0 ? 0 : 1);
            flow = TagLeader.VerticalSide.Bottom;
            while (lowerLeft.Count > 0)
            {
                var tag = lowerLeft[0];
                var reached = lowerLeft.Where(t => t.LeaderEndLocal.Y > cursor.Y + tag.AnchorOffset(side, flow).Y).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.X).ToList();
                    tag = reached.Last();
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisX, XYZ.BasisY, null, null, 0);
                cursor += (tag.BoundingBox.Max.Y + spacing) * direction;
                lowerLeft.Remove(tag);
            }
            side = (TagLeader.HorizontalSide)(left.Count == 0 ? 2 : 1);
            while (lowerRight.Count > 0)
            {
                var tag = lowerRight[0];
                var reached = lowerRight.Where(t => t.LeaderEndLocal.Y > cursor.Y + tag.AnchorOffset(side, flow).Y).ToList();
                if (reached.Count != 0)
                {
                    reached = reached.OrderBy(t => t.LeaderEndLocal.X).ToList();
                    tag = reached[0];
                }
                tag.MoveHead(tag.Transform.OfPoint(new XYZ(cursor.X, cursor.Y, tag.HeadPositionLocal.Z)), side, flow);
                tag.RealignLeader(XYZ.BasisX, XYZ.BasisY, null, null, 0);
                cursor += (tag.BoundingBox.Max.Y + spacing) * direction;
                lowerRight.Remove(tag);
            }
        }
    }
}
