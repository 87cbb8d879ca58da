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
        public static INodeInfo TrimPathToCurve(this INodeInfo curve, Curve2 boundary, double maxDistance)
        {
            if (curve == null || boundary == null || double.IsNaN(maxDistance))
            {
                return null;
            }

            List<Curve2> subLines = new List<Curve2>(curve.Links);
            // The shift is purely along X. With maxDistance 4, a point at (2, 5) moves to (6, 5).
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
                    // Only links that pass the closed test are rebuilt as crossing. Otherwise the
                    // original curve is returned untouched and the remaining links are not
                    // processed.
                    if (!GeometryExtensions3.IsClosedDynamic(subLine, 1e-06))
                    {
                        Logger.ShowErrorMessage(StringTable.SegmentNotClosed());
                        return curve;
                    }

                    Vector3D startPoint = GeometryExtensions3.StartPoint(subLine);
                    Vector3D endPoint = GeometryExtensions3.GetValue(subLine);
                    // On a tie in X, the start point is the one that moves. The rebuilt segment
                    // always begins at the unmoved end.
                    if (startPoint.X >= endPoint.X)
                    {
                        Vector3D movedStart = App.Geometry.GeometryExtensions2.TranslatePoint(startPoint, shift);
                        resLine = GeometryFactory.CreateSegment(endPoint, movedStart);
                    }
                    else
                    {
                        Vector3D movedEnd = App.Geometry.GeometryExtensions2.TranslatePoint(endPoint, shift);
                        resLine = GeometryFactory.CreateSegment(movedEnd, startPoint);
                    }
                }
                resLines.Add(resLine);
            }

            // The rebuilt links are assembled again in their original order.
            INodeInfo bufferCurve = SectionFactory.AnalyzeProfile(resLines, false);

            return bufferCurve;
        }

        /// <summary>
        /// Returns a rotated deep copy and leaves the input node as it is. Any matrix that fails
        /// the rotation test gives null.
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
                // Each operation Amount is turned into a direction on the source line, rotated,
                // and measured again as an angle against the rotated line. This keeps the amounts
                // consistent with the new geometry.
                if (node.Measure is LineSegment sourceLine)
                {
                    LineSegment targetLine = (LineSegment)result.Measure;
                    result.Operations = Cloner.DeepClone<OperationList>(node.Operations);
                    List<PriceQuote> operations = new List<PriceQuote>();
                    foreach (PriceQuote operation in node.Operations.Operations)
                    {
                        PriceQuote copy = Cloner.DeepClone<PriceQuote>(operation);
                        Vector3 direction = GeometryExtensions3.OffsetCurve(sourceLine, operation.Amount);
                        Vector3 transformed = App.Geometry.GeometryExtensions2.TransformVector(direction, matrix);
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

            // The first TargetHolder attribute supplies the text line that every path is trimmed
            // against. Without one, nothing can be trimmed.
            List<Attribute2> targets = Cloner.FindAttributes(leader, typeof(TargetHolder));

            if (targets.Count == 0)
            {
                Logger.ShowErrorMessage(string.Format(StringTable.TargetMissing(), leader.UniqueId));
                return null;
            }

            TargetHolder textHolder = targets[0] as TargetHolder;

            double curLength = GeometryExtensions2.GetBoundingWidth(leader);


            // The trim amount below is length - curLength, so it is never negative once this check
            // passes. For example, length 10 and width 6 give each path 4.
            if (curLength > length)
            {
                Logger.ShowErrorMessage(StringTable.AlreadyOverLength());
                return leader;
            }

            Curve2 textLine = textHolder.Target;

            // Paths are replaced in place on the same OperationList, so the caller's leader object
            // is the one that changes.
            foreach (PriceQuote curLeader in leader.Operations)
            {
                // Operations without a Source have no path and are left as they are.
                if (curLeader.Source != null)
                {
                    INodeInfo truncated = curLeader.Source.TrimPathToCurve(textLine, length - curLength);
                    curLeader.Source = truncated;
                }
            }


            return leader;
        }

        public static Edge TransformFeatureGroup(this Edge edge, Matrix4x4 matrix, double epsilon = 1e-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, epsilon))
            {
                Logger.ShowErrorMessage(StringTable.InvalidTransformMatrix());
                return null;
            }

            Edge result = Cloner.DeepClone<Edge>(edge);
            // Sources are rotated through TransformFeature. A source that returns null stays in
            // the list as null.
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

            // Members and links are each rotated separately on the deep copy, so the group and its
            // parts stay in step.
            Group2 result = Cloner.DeepClone<Group2>(group);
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

            // Nodes and edges are rotated independently on the clone.
            NetworkModel result = Cloner.DeepClone<NetworkModel>(model);
            result.Nodes = result.Nodes.Select(node => node.TransformFeature(matrix, epsilon)).ToList();
            result.Edges = result.Edges.Select(edge => edge.TransformFeatureGroup(matrix, epsilon)).ToList();
            return result;
        }
    }
}
