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
