using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using App.Contracts3;
using App.Models3;
using App.Quoting;
using App.Ranges;
using Diagnostics;
using Drawing;
using Geometry;
using Geometry.Sections;
using Records4;
using Resources;
using Placement = Drawing.Placement;
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static List<Vector3D> GetPointsAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.PointsAtSource()))
                return null;

            List<Vector3D> points = new List<Vector3D>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (ElementNode node in nodes)
                    if (position < 0d || node.OffsetX <= position && node.ScaleX >= position)
                        points.AddRange(GetPolygonFeatures(node, nodeOffset, lines, openings));
            }

            return points;
        }

        public static List<Curve2> GetLinesAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.LinesAtSource()))
                return null;

            List<Curve2> curves = new List<Curve2>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (Placement placement in placements)
                    if (position < 0d || placement.Rotation <= position && placement.Scale9 >= position)
                        curves.AddRange(GetLineFeatures(placement, placementOffset, lines, openings));
            }

            return curves;
        }

        public static List<Component> GetFeaturesAt(this ParameterSet parameters, double position = -1d)
        {
            if (Validate((IAnalysisMetrics)parameters, StringTable.Text010(), StringTable.FeaturesSource()))
                return null;

            List<Component> features = new List<Component>();
            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                foreach (ElementNode node in nodes)
                    if (position < 0d || node.OffsetX <= position && node.ScaleX >= position)
                        features.AddRange(GetPolygonFeatures(node, nodeOffset, lines, openings));

                foreach (Placement placement in placements)
                    if (position < 0d || placement.Rotation <= position && placement.Scale9 >= position)
                        features.AddRange(GetLineFeatures(placement, placementOffset, lines, openings));
            }

            return features;
        }

        public static List<Curve2> GetRouteFeatures(this DataRecord record)
        {
            if (Validate(record, StringTable.Text010(), StringTable.FeaturesSource()))
                return null;

            List<Curve2> features = new List<Curve2>();
            // The as cast leaves parameters null when Schedule is not a ParameterSet, and
            // TryGetSegments then decides whether anything is built.
            ParameterSet parameters = record.Schedule as ParameterSet;

            if (TryGetSegments(parameters, out List<Curve2> lines, out List<Curve2> openings, out List<ElementNode> nodes, out List<Placement> placements, out double nodeOffset, out double placementOffset))
            {
                // The transform and length are computed once per record and shared by every node
                // and placement.
                Matrix4x4 transform = GetTransform(record);
                double length = ShapeExtensions.GetLength(record);

                foreach (ElementNode node in nodes)
                    features.AddRange(BuildPgOffsets(node, nodeOffset, lines, openings, length, transform));

                foreach (Placement placement in placements)
                    features.AddRange(BuildPiSpacing(placement, placementOffset, lines, openings, length, transform));
            }

            return features;
        }
}
}
