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
    }
}
