/*
 * Extension methods that decide whether two component nodes can touch and measure the gap between
 * their edges, plus helpers that collect shapes or contacts from linked records. Overlaps is a
 * cheap filter with three stages: a direction comparison of the two Z axes, an out-of-plane
 * distance check against the Priority values, and an optional in-plane check against the node
 * extents. MinimumDistance runs Overlaps first and only then builds curves from each node's Links
 * and takes the smallest pairwise Length. Missing input is logged and answered with NaN, false,
 * null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Curves;
using App.Geometry;
using Geometry;
using Mechanics;
using Model.Tags;
using Records4;
using Resources;
using Model.Components;
using Model.Layout;
using Curve2 = Geometry.Curve2;
using Frame2 = Mechanics.Frame2;

namespace Geometry3
{
    public static class CollisionExtensions
    {
        /// <summary>
        /// Đo khoảng cách từ cạnh một đối tượng này đến cạnh một đối tượng khác (tham số c)
        /// </summary>
        public static double MinimumDistance(this ComponentNode b, ComponentNode c, double d = double.NaN, double e = 1e-06, double f = 1e-06)
        {
            // Both null input and a failed overlap return NaN, so callers must test with
            // double.IsNaN rather than compare the result.
            if (b == null || c == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingNodesMessage());
                return double.NaN;
            }

            if (!b.Overlaps(c, d, e, f))
            {
                Diagnostics.Logger.LogWarning(StringTable.NotOverlappingMessage());
                return double.NaN;
            }
            
            // If either node has no Links the loops never run and double.MaxValue is returned, not
            // NaN.
            double minDistance = double.MaxValue;
            Vector3D origin = b.Body.Rotation;
            // The plane sits at the first node's origin with its Z axis as normal; only the second
            // node's curves are rebased onto it, so both curve sets are compared in the first
            // node's frame.
            Pose plane = new Pose()
            {
                Location = origin,
                Normal = b.Body.AxisZ,
            };

            Frame2 frame = new Frame2();
            List<Curve2> firstCurves = b.NodeInfo.Links.Select(curve => GeometryExtensions2.TransformToInterval<Curve2>(curve, frame, b.Body)).ToList();
            List<Curve2> secondCurves = c.NodeInfo.Links.Select(curve => GeometryExtensions2.RebaseLoop(GeometryExtensions2.TransformToInterval<Curve2>(curve, frame, c.Body), plane)).ToList();

            foreach (Curve2 first in firstCurves)
            {
                foreach (Curve2 second in secondCurves)
                {
                    // The tolerance here is fixed at 1e-06 and does not follow the e or f
                    // arguments.
                    double distance = GeometryExtensions3.Length(first, second, 1e-06);
                    minDistance = Math.Min(minDistance, distance);
                }
            }

            return minDistance;
        }

        public static ShapeGroup FlattenShapes(this Group2 b)
        {
            // If b or Stages is null the whole chain short-circuits and CreateCollection receives
            // null.
            return GeometryFactory.CreateCollection(b?.Stages?.SelectMany(stage => stage?.Previews).Select(layout => layout?.Transformation));
        }

        public static ShapeGroup FlattenShapes(this Section b)
        {
            return GeometryFactory.CreateCollection(b?.Primary?.Select(record => record?.Offset));
        }

        public static Vector3D GetLocation(this ComponentNode b)
        {
            if (b == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingNodeMessage());
                return null;
            }

            if (b.Body == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingBodyMessage());
                return null;
            }

            // The body's Rotation is the value both Overlaps and MinimumDistance use as a node's
            // origin.
            return b.Body.Rotation;
        }

        public static bool IsCompatible(this ProjectItemLink b, ProjectItemLink c)
        {
            // Returns true for any arguments, null included.
            return true;
        }

        public static bool IsCompatible(this ComponentNode b, ComponentNode c)
        {
            // Returns true for any arguments, null included.
            return true;
        }

        public static bool Overlaps(this ComponentNode b, ComponentNode c, double d = double.NaN, double e = 1e-06, double f = 1e-06)
        {
            if (b == null || c == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingOverlapNodesMessage());
                return false;
            }

            // 1. kiểm tra chúng có thẳng hàng không?
            if (GeometryExtensions3.CompareDirection(b.Body.AxisZ, c.Body.AxisZ, f) == 0)
            {
                // A result of 0 from CompareDirection with tolerance f ends the test before any
                // distance is computed.
                return false;
            }

            Vector3D firstOrigin = b.Body.Rotation;
            Vector3D secondOrigin = c.Body.Rotation;
            Pose plane = new Pose()
            {
                Location = secondOrigin,
                Normal = c.Body.AxisZ,
            };

            // 2. tính khoảng các giữa đường thẳng chứa tag có tính kiểm tra và một tag ngẫu nhiên
            double distance = GeometryExtensions3.DistanceToPlane(firstOrigin, plane);
            // Half of each Priority is summed, e.g. Priorities 4 and 2 give a reach of 3, so an
            // origin 3.5 from the plane fails the next check.
            double reach = (b.Priority / 2d) + (c.Priority / 2d);

            // nếu đường thẳng chứa tag có tính kiểm tra và một tag ngẫu nhiên
            // mà không đủ độ dài thì chúng sẽ không cắt nhau, vì vậy miễn kiểm tra
            if (distance > reach + e)
            {
                return false;
            }

            // kiểm tra góc
            if (!double.IsNaN(d))
            {
                double firstExtent = b.GetExtent();
                double secondExtent = c.GetExtent();
                if (double.IsNaN(firstExtent) || double.IsNaN(secondExtent))
                {
                    // When either extent is unknown the in-plane test cannot be made, so the nodes
                    // are treated as overlapping.
                    return true;
                }

                Vector3D projected = GeometryExtensions2.ProjectPointOntoPlane(firstOrigin, plane);
                // Example: d 0 and extents 2 and 4 give a limit of 3 plus e; a projected point 5
                // from the second origin returns false.
                if ((d + ((firstExtent / 2) + (secondExtent / 2)) + e) < GeometryExtensions3.Distance(secondOrigin, projected))
                {
                    return false;
                }
            }

            return true;
        }

        private static double GetExtent(this ComponentNode b)
        {
            // A SingleCalibration's Primary is used directly as the extent.
            if (b.NodeInfo is SingleCalibration)
            {
                SingleCalibration calibration = (SingleCalibration)b.NodeInfo;
                return calibration.Primary;
            }
            else if (b.NodeInfo is ThreeValueIndexedSet)
            {
                ThreeValueIndexedSet set = (ThreeValueIndexedSet)b.NodeInfo;
                // The extent is the diagonal of Start and End, e.g. 3 and 4 give 5.
                return Math.Sqrt(Math.Pow(set.Start, 2) + Math.Pow(set.End, 2));
            }

            // NaN for any other NodeInfo type makes Overlaps return true without the in-plane
            // test.
            return double.NaN;
        }

        public static List<Contact> GetSegments(this ProjectItemLink b)
        {
            if (b == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingLinkMessage());
                // An empty list rather than null lets callers iterate without a null check.
                return new List<Contact>();
            }
            return GeometryExtensions3.ExpandInstrument(b.Target3).Cast<Contact>().ToList();
        }

        public static List<Contact> GetSegments(this Workspace b)
        {
            if (b == null)
            {
                Diagnostics.Logger.LogError(StringTable.MissingWorkspaceMessage());
                return new List<Contact>();
            }

            // Cast<Contact> throws if ExpandComponent yields an element that is not a Contact.
            return GeometryExtensions3.ExpandComponent(b.Source).Cast<Contact>().ToList();
        }
    }
}
