using System;
using System.Collections.Generic;
using System.Linq;
using Diagram.Model;
using Geometry;
using App.Geometry;
using Configuration2;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static List<Curve2> OrderByProjection(
            this List<Curve2> curves,
            Vector3 axis,
            Vector3D origin)
        {
            var projections = new List<double>();
            foreach (Curve2 curve in curves)
            {
                Vector3D midpoint = curve.Curvature.PointAt(0.5);
                Vector3 offset = midpoint - origin;
                Vector3 projected = offset.ProjectVectorOntoVector(axis);
                projections.Add(projected.Dot(axis));
            }

            var keys = projections.ToArray();
            var sorted = curves.ToArray();
            // Array.Sort with a key array reorders the curves in step with their projections, so
            // the curves come back nearest-first along the axis. Equal keys may come back in any
            // order, because this sort is not stable.
            Array.Sort(keys, sorted);

            return sorted.ToList();
        }

        public static List<Vector3> GetStartDirections(
            this Layer layer,
            Table table)
        {
            List<Vector3> directions = new List<Vector3>();
            Vector3 axis = layer.Style.Axis.GetLineDirection();
            // When the axis is not aligned with the header, the start runs along the axis
            // projected onto the footer. Otherwise both footer directions are tried.
            if (axis.AcuteVectorAngle(table.Header) > 1e-06)
            {
                directions.Add(axis.ProjectVectorOntoVector(table.Footer).Normalize());
            }
            else
            {
                directions.Add(table.Footer);
                directions.Add(-table.Footer);
            }

            return directions;
        }

        public static List<Vector3> GetCandidateDirections(
            this Layer layer,
            Table table,
            Vector3 start,
            Vector3 axis)
        {
            Vector3 guide = layer.Style.Guide?.GetLineDirection();
            List<Vector3> directions = new List<Vector3>();
            // A guide parallel to the start direction leaves no room to offset sideways, so no
            // directions are returned.
            if (guide != null && guide.IsParallel(start, 1e-06))
                return new List<Vector3>();
            if (guide != null) directions.Add(guide);
            else
            {
                if (axis.IsParallel(table.Footer, 1e-06) == false)
                {
                    guide = axis.ProjectVectorOntoVector(table.Header).Normalize();
                    directions.Add(guide);
                }
                else
                {
                    directions.Add(table.Header);
                    directions.Add(-table.Header);
                }
            }

            return directions;
        }
    }
}
