/*
 * Lays out a group of leader tags in a row along the line from start to end, working in a local
 * frame taken from the first tag's transform. A series of checks each return a message string on
 * failure. It then works out which way the leader's horizontal run points, two tilted elbow
 * directions, which sides of the head the leader attaches to, and whether tags are stacked by X or
 * Y extent. A loop then picks the next tag by its leader end, moves that tag's head to a running
 * origin and realigns its leader. The origin then advances by that tag's extent plus a scaled gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Autodesk.Revit.DB;
using LengthTools;
using TagExtensions;

namespace LeaderTagging;

internal static class TagArrangeExtensions
{
    /// <summary>
    /// Tolerance on 1 - |dot| between the horizontal run and the line direction; below it the two
    /// count as parallel.
    /// </summary>
    private const double ParallelismEpsilon = 0.00174532925199433;

    /// <summary>
    /// Returns null on success, otherwise a message from StringTable; the tags themselves are moved
    /// in place. angle turns BasisX into the horizontal run, and elbowAngle tilts that run each way
    /// to give the two elbow directions.
    /// </summary>
    public static string
        ArrangeAlongLine(
            this List<TagLeader> tags,
            XYZ start,
            XYZ end,
            double angle,
            double elbowAngle,
            double horizontalGap,
            double verticalGap,
            double scale
        )
    {
        if (tags.Count == 0)
            return StringTable.LazyString483();

        var direction = end - start;
        if (LengthChecks.IsShorterThanTolerance(direction.GetLength()))
            return StringTable.LazyString484();

        var normalizedDirection = direction.Normalize();
        var rotateHorizontal = Transform.CreateRotation(XYZ.BasisZ, angle);
        var horizontalDirection = rotateHorizontal.OfVector(XYZ.BasisX);

        // Every tag is mapped with the first tag's inverse transform, so all leader ends and the
        // start point are compared in that single frame.
        var transformToInvertOfView = tags[0].Transform.Inverse;
        var tagNormalInViewCoordinates = transformToInvertOfView.OfVector(normalizedDirection);
        // With the run parallel to the line, the cross products used below to tell sides apart
        // would be near zero.
        if (1 - Math.Abs(horizontalDirection.DotProduct(tagNormalInViewCoordinates))
            < ParallelismEpsilon)
            return StringTable.LazyString485();

        var originInViewCoordinates = transformToInvertOfView.OfPoint(start);
        if (!GeometryHelpers.AllOnSameSide(
                tags.Select(i => i.LeaderEndLocal).ToList(),
                originInViewCoordinates,
                tagNormalInViewCoordinates)
           )
            return StringTable.LazyString486();

        // po's Z sign tells on which turn of the line the first leader end lies; the run is
        // flipped if needed so it turns the same way, pointing from the line toward that leader
        // end.
        var po = tagNormalInViewCoordinates.CrossProduct(tags[0].LeaderEndLocal - originInViewCoordinates).Normalize();
        if (po.Z * tagNormalInViewCoordinates.CrossProduct(horizontalDirection).Z < 0)
            horizontalDirection *= -1;

        var rotateVertical = Transform.CreateRotation(XYZ.BasisZ, elbowAngle);

        var rotatedHorizontal = rotateVertical.OfVector(horizontalDirection);
        var rotatedHorizontalInverse = rotateVertical.Inverse.OfVector(horizontalDirection);

        // s is the orientation sign that makes each cross-product test below a side test,
        // whichever way the line runs.
        var s = horizontalDirection.CrossProduct(tagNormalInViewCoordinates).Z;
        // The tilted direction lying on the same turn of the run as the line becomes
        // firstDirection; it is used for tags that are not beyond the origin, and the other
        // direction for tags beyond it.
        var firstVertical = horizontalDirection.CrossProduct(rotatedHorizontal).Z * s > 0;
        var (firstDirection, secondDirection) =
            firstVertical
            ? (rotatedHorizontal, rotatedHorizontalInverse)
            : (rotatedHorizontalInverse, rotatedHorizontal);

        // Applying the inverse of a rotation by the angle from BasisX to a direction gives a frame
        // whose X runs along that direction, so a point's Y there is its offset across that
        // direction; the loop sorts tags by this value.
        var firstVerticalSlopeAngleTransform =
            Transform.CreateRotation(
                XYZ.BasisZ,
                XYZ.BasisX
                   .AngleOnPlaneTo(
                       firstDirection,
                       XYZ.BasisZ
                   )
            );
        var secondVerticalSlopeAngleTransform =
            Transform.CreateRotation(
                XYZ.BasisZ,
                XYZ.BasisX
                   .AngleOnPlaneTo(
                       secondDirection,
                       XYZ.BasisZ
                   )
            );

        // Both side choices depend only on the line direction and s, so every tag gets the same
        // attachment sides.
        var horizontalSide = XYZ.BasisX.CrossProduct(tagNormalInViewCoordinates).Z * s > 0
                                 ? TagLeader.HorizontalSide.Left
                                 : TagLeader.HorizontalSide.Right;
        var verticalSide = XYZ.BasisY.CrossProduct(tagNormalInViewCoordinates).Z * s > 0
                               ? TagLeader.VerticalSide.Bottom
                               : TagLeader.VerticalSide.Top;

        // When X and Y differ in sign, X is negated so they agree; for example (-0.6, 0.8, 0)
        // becomes (0.6, 0.8, 0).
        XYZ inverseTagNormal;
        if (tagNormalInViewCoordinates.X * tagNormalInViewCoordinates.Y > 0)
            inverseTagNormal = tagNormalInViewCoordinates;
        else
        {
            inverseTagNormal =
                new(
                    -tagNormalInViewCoordinates.X,
                    tagNormalInViewCoordinates.Y,
                    tagNormalInViewCoordinates.Z
                );
        }

        // The Z of a cross product with BasisY equals inverseTagNormal.X.
        var inverseTagNormalDotViewY =
            inverseTagNormal
                .CrossProduct(XYZ.BasisY)
                .Z;

        // Averages each tag's BoundingBox.Max rather than its centre; the average picks the elbow
        // mode and sets the probe offset used in the loop.
        var placementCenters = XYZ.Zero;
        foreach (var tag in tags)
            placementCenters += tag.BoundingBox.Max;

        placementCenters /= tags.Count;

        // The sign of that X times the Z of inverseTagNormal × placementCenters picks the mode:
        // AlignX stacks tags by X extent with horizontalGap, and AlignY stacks by Y extent with
        // verticalGap.
        TagLeader.ElbowMode elbowMode;
        if (inverseTagNormalDotViewY
            * inverseTagNormal
              .CrossProduct(
                  placementCenters
              )
              .Z
            > 0
           )
            elbowMode = TagLeader.ElbowMode.AlignX;
        else
            elbowMode = TagLeader.ElbowMode.AlignY;

        double horizontalPlacementNormalAngle;
        double spacing;

        bool hasPaddingOnFirstPosition;
        if (elbowMode == TagLeader.ElbowMode.AlignX)
        {
            // Reciprocal of |cos| of the line's angle from BasisX, giving the distance along the
            // line per unit of X; a line at 60° gives 2, so moving 1 in X takes 2 along it. The
            // AlignY branch uses sin to do the same for Y.
            horizontalPlacementNormalAngle =
                1.0 / Math.Abs(
                    Math.Cos(
                        XYZ.BasisX.AngleOnPlaneTo(
                            tagNormalInViewCoordinates,
                            XYZ.BasisZ
                        )
                    )
                );

            spacing =
                horizontalGap
                * scale;

            var pointsAlongX = tagNormalInViewCoordinates.DotProduct(XYZ.BasisX) > 0;

            // When set, a tag's extent is added to the origin before its head is placed; otherwise
            // it is added after.
            hasPaddingOnFirstPosition = pointsAlongX && horizontalSide == TagLeader.HorizontalSide.Left
                                        || !pointsAlongX && horizontalSide == TagLeader.HorizontalSide.Right;
        }
        else
        {
            horizontalPlacementNormalAngle =
                1.0 / Math.Abs(
                    Math.Sin(
                        XYZ.BasisX.AngleOnPlaneTo(
                            tagNormalInViewCoordinates,
                            XYZ.BasisZ
                        )
                    )
                );

            spacing =
                verticalGap
                * scale;

            var pointsAlongY = tagNormalInViewCoordinates.DotProduct(XYZ.BasisY) > 0;

            hasPaddingOnFirstPosition = pointsAlongY && verticalSide == TagLeader.VerticalSide.Bottom
                                        || !pointsAlongY && verticalSide == TagLeader.VerticalSide.Top;
        }

        // This is a probe offset along the line: the origin is pushed by it only to classify tags,
        // then pulled back.
        var movedNormalAmount =
            (elbowMode == TagLeader.ElbowMode.AlignX
                 ? placementCenters.X
                 : placementCenters.Y
            ) * horizontalPlacementNormalAngle * tagNormalInViewCoordinates;

        var currentList = tags.ToList();
        // Each pass places and removes one tag, so the loop runs tags.Count times.
        while (currentList.Count > 0)
        {
            originInViewCoordinates += movedNormalAmount;

            // Tags whose leader end lies on the far side of the horizontal run through the probed
            // origin, using s to keep the test independent of orientation.
            var beyondOrigin =
                currentList
                    .Where(
                        c =>
                            horizontalDirection.CrossProduct(c.LeaderEndLocal - originInViewCoordinates).Z
                          * s < 0
                    )
                    .ToList();

            TagLeader nearbyPointTag;
            if (beyondOrigin.Count != 0)
            {
                beyondOrigin =
                    beyondOrigin
                        .OrderBy(
                            i => secondVerticalSlopeAngleTransform.Inverse.OfPoint(i.LeaderEndLocal).Y
                        )
                        .ToList();

                // Takes the smallest offset across secondDirection when s is positive, and the
                // largest otherwise.
                nearbyPointTag = s > 0
                                     ? beyondOrigin[0]
                                     : beyondOrigin.Last();
            }
            else
            {
                // beyondOrigin is empty here, so the filter keeps every remaining tag.
                var ordered =
                    currentList
                        .Where(i => !beyondOrigin.Contains(i))
                        .OrderBy(
                            i => firstVerticalSlopeAngleTransform.Inverse.OfPoint(i.LeaderEndLocal).Y
                        )
                        .ToList();

                nearbyPointTag = s > 0
                                     ? ordered[0]
                                     : ordered.Last();
            }

            // Undoing the probe leaves only the tag extents to advance the origin.
            originInViewCoordinates -= movedNormalAmount;

            if (hasPaddingOnFirstPosition)
                originInViewCoordinates += (
                    (elbowMode == TagLeader.ElbowMode.AlignX
                         ? nearbyPointTag.BoundingBox.Max.X
                         : nearbyPointTag.BoundingBox.Max.Y)
                    + spacing
                )
                * horizontalPlacementNormalAngle
                * tagNormalInViewCoordinates;

            // The head goes to the running origin but keeps its own local Z, and is mapped back
            // with that tag's own transform.
            nearbyPointTag.MoveHead(
                nearbyPointTag.Transform.OfPoint(
                    new XYZ(
                        originInViewCoordinates.X,
                        originInViewCoordinates.Y,
                        nearbyPointTag.HeadPositionLocal.Z
                    )
                ),
                horizontalSide,
                verticalSide
            );

            // Tags picked from beyond the origin get secondDirection as their elbow, and the rest
            // get firstDirection.
            nearbyPointTag.RealignLeader(
                horizontalDirection,
                beyondOrigin.Count == 0
                    ? firstDirection
                    : secondDirection,
                null,
                null,
                0
            );

            // Advancing by this tag's extent plus spacing, scaled onto the line, starts the next
            // head past it.
            if (!hasPaddingOnFirstPosition)
                originInViewCoordinates += (
                    (elbowMode == TagLeader.ElbowMode.AlignX
                         ? nearbyPointTag.BoundingBox.Max.X
                         : nearbyPointTag.BoundingBox.Max.Y)
                    + spacing
                )
                * horizontalPlacementNormalAngle
                * tagNormalInViewCoordinates;

            currentList.Remove(nearbyPointTag);
        }

        // null tells the caller that every tag was placed.
        return null;
    }
}
