/*
 * Transforms connection, cluster and pipe-section objects. Each method validates its input first,
 * logging and returning null on failure. It then edits the result of Cloner.Clone instead of the
 * object it was given. The TranslateSegment overloads move both end nodes and re-derive Roughness
 * from the moved geometry, so that value stays consistent with the new ends.
 */
using System;
using System.Collections.Generic;
using App.Layouts;
using App.Clusters;
using Chains;
using Geometry;
using Geometry.Model;
using Diagnostics2;
using Contouring.Text;

namespace Hydraulics.Extensions
{
    public static class TransformExtensions
    {
        #region st.fx
        /// <summary>
        /// The curve must be closed within 0.000001. Its first point is picked onto HoleProfile and
        /// its last point onto StructProfile.
        /// </summary>
        public static IConnection ScaleShape(
            this IConnection connection,
            Curve3 curve)
        {
            if (!GeometryExtensions3.DynamicIsClosed(curve, 0.000001))
            {
                Logger.LogError(StringTable.CurveNotClosed());
                return null;
            }
            //--
            IConnection copy = Cloner.Clone(connection);
            copy.HoleProfile = CurveExtensions2.PickPoint(copy.HoleProfile, GeometryExtensions3.GetFirstPoint(curve));
            copy.StructProfile = CurveExtensions2.PickPoint(copy.StructProfile, GeometryExtensions3.GetLastPoint(curve));
            return copy;
        }
        #endregion 

        #region UX.eB
        public static Cluster ScaleCurveChain(this Cluster cluster, Point2 center, List<Point2> members)
        {
            // Null arguments return null without logging, unlike the member-count check below,
            // which logs an error.
            if (cluster == null || center == null || members == null) return null;
            if (members.Count < 2)
            {
                Logger.LogError(StringTable.TooFewMembers());
                return null;
            }
            var copy = Cloner.Clone(cluster);
            copy.Center = center;
            // The given member list and centre are stored as they are, replacing the cloned
            // values.
            copy.Members = members;
            return copy;
        }
        #endregion

        #region Cp.qh
        /// <summary>
        /// ♦ 射线框结构体-偏移指定向量
        /// </summary>
        public static PipeSection TranslateSegment(
            this PipeSection section,
            Transform2 transform,
            double tolerance = 0.000001)
        {
            // The tolerance applies only to the transform validity check and defaults to 0.000001.
            if (!GeometryExtensions3.IsValidTransform(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            PipeSection copy = Cloner.Clone(section);
            copy.StartNode = CurveExtensions2.Apply(copy.StartNode, transform);
            copy.EndNode = CurveExtensions2.Apply(copy.EndNode, transform);

            // The offset point is built from the original section's ends and Roughness, before the
            // move, and is then transformed. This puts it in the same frame as the moved ends.
            var shifted = CurveExtensions2.Apply(GeometryExtensions3.ComputeOffsetPoint(
                new Segment
                {
                    Start = section.StartNode,
                    End = section.EndNode
                }, section.Roughness), transform);
            // Roughness is recomputed from the moved point and the moved segment, so its value
            // follows the new geometry instead of being carried over.
            copy.Roughness = ChainClustering.ComputeRate(shifted, new Segment
            {
                Start = copy.StartNode,
                End = copy.EndNode
            });

            return copy;
        }

        /// <summary>
        /// ♦ 射线框结构体-偏移指定向量
        /// </summary>
        public static ConnectorSection TranslateSegment(
            this ConnectorSection section,
            Transform2 transform,
            double tolerance = 0.000001)
        {
            if (!GeometryExtensions3.IsValidTransform(transform, tolerance))
            {
                Logger.LogError(StringTable.InvalidTransform());
                return null;
            }

            ConnectorSection copy = Cloner.Clone(section);
            copy.StartNode = CurveExtensions2.Apply(copy.StartNode, transform);
            copy.EndNode = CurveExtensions2.Apply(copy.EndNode, transform);

            // Applies the same reasoning as the PipeSection overload: the offset point comes from
            // the untransformed ends, is moved, and Roughness is then recomputed against the moved
            // segment.
            var shifted = CurveExtensions2.Apply(GeometryExtensions3.ComputeOffsetPoint(
               new Segment
               {
                   Start = section.StartNode,
                   End = section.EndNode
               }, section.Roughness), transform);
            copy.Roughness = ChainClustering.ComputeRate(shifted, new Segment
            {
                Start = copy.StartNode,
                End = copy.EndNode
            });

            return copy;
        }
        #endregion
    }
}
