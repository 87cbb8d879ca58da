using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// A polyline is both a Contour and a Polygon, so ToPointsDispatch's run-time choice between
        /// those two overloads was ambiguous; its corners are read as a contour's.
        /// </summary>
        public static List<Vector3D> ToPoints(this Polyline polyline, double tol = 0.000001, double sag = 0.000001) => ToPoints((Contour)polyline, tol, sag);
    }
}
