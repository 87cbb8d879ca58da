/*
 * Converts Revit geometry into the app's data types and builds Revit solids back from app surface
 * data. Meshes and tessellated curves become a PointIndexSet whose positions pass through
 * XyzToPointData and whose ranges hold three indices, and transforms become a Matrix4x4. In the
 * other direction, ToSolidFromSurface and ToSolidFromSolidData feed faces into one open-shell
 * BRepBuilder. Node lists go back through TryAddShellFaces, constraint groups go to
 * TryAddPlanarFace, and anything else goes to a TryAddSurfaceFace overload picked at run time. The
 * first failed face makes the whole result null.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Geometry;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Options;
using Resources;

namespace RevitExtensions {
    public static partial class ElementConverters {

        public static PointIndexSet ToMeshData (this Mesh mesh) {
            if (mesh == null) return null;
            // Triangle ranges index into Positions, so the vertices are kept in the order the mesh
            // gives them.
            PointIndexSet result = new PointIndexSet {Positions = mesh.Vertices.Select (p => p.XyzToPointData ()).ToList ()};
            for (int i = 0; i < mesh.NumTriangles; i++)
                result.Ranges.Add (mesh.get_Triangle (i).ToTriangleData ());
            return result;
        }
        public static PointIndexSet CurveToMeshData (this Curve curve) {
            if (curve == null) return null;
            var points = curve.Tessellate ().ToList ();
            PointIndexSet result = new PointIndexSet {Positions = points.Select (p => p.XyzToPointData ()).ToList ()};
            // Each consecutive point pair becomes one segment range, so four tessellated points
            // give (0,1,1), (1,2,2) and (2,3,3), and fewer than two points give no ranges.
            for (int i = 0; i < points.Count - 1; i++)
                result.Ranges.Add (new IndexRange {
                SourceIndex = i, TargetIndex = i + 1, SourceOffset = i + 1
            });
            return result;
        }
       
        /// <summary>
        /// The three corner vertex indices are cast from the API's unsigned values to int and
        /// stored in SourceIndex, TargetIndex and SourceOffset, in that order.
        /// </summary>
        public static IndexRange ToTriangleData (this MeshTriangle triangle) => triangle == null ? null : new IndexRange {
                SourceIndex = (int) triangle.get_Index (0), TargetIndex = (int) triangle.get_Index (1), SourceOffset = (int) triangle.get_Index (2)
        };
        
        public static Vector3D ToPointData (this LocationPoint location) => location == null ? null : location.Point.XyzToPointData ();
        
        /// <summary>
        /// Each coordinate is multiplied by LengthUnitFactor, and ToVectorData applies the same
        /// scaling into a Vector3.
        /// </summary>
        public static Vector3D XyzToPointData (this XYZ point) => point == null ? null : new Vector3D {
            X = point.X * LengthUnitFactor, Y = point.Y * LengthUnitFactor, Z = point.Z * LengthUnitFactor
        };

        public static Matrix4x4 ToMatrixData (this Transform transform) {
            if (transform == null) return null;
            Matrix4x4 matrix = new Matrix4x4 ();
            // Basis vectors fill columns 0 to 2 of the upper 3x3 block unscaled, since they are
            // directions rather than lengths.
            matrix.Elements [0, 0] = transform.BasisX.X;
            matrix.Elements [1, 0] = transform.BasisX.Y;
            matrix.Elements [2, 0] = transform.BasisX.Z;
            matrix.Elements [0, 1] = transform.BasisY.X;
            matrix.Elements [1, 1] = transform.BasisY.Y;
            matrix.Elements [2, 1] = transform.BasisY.Z;
            matrix.Elements [0, 2] = transform.BasisZ.X;
            matrix.Elements [1, 2] = transform.BasisZ.Y;
            matrix.Elements [2, 2] = transform.BasisZ.Z;
            // The origin forms the translation column and, being a length, is converted through
            // ConvertToInternal with the length spec.
            matrix.Elements [0, 3] = ConvertToInternal (transform.Origin.X, SpecTypeId.Length);
            matrix.Elements [1, 3] = ConvertToInternal (transform.Origin.Y, SpecTypeId.Length);
            matrix.Elements [2, 3] = ConvertToInternal (transform.Origin.Z, SpecTypeId.Length);
            // In the bottom row, only [3,3] is set explicitly.
            matrix.Elements [3, 3] = 1;
            return matrix;
        }
        public static Vector3 ToVectorData (this XYZ point) => point == null ? null : new Vector3 {
            X = point.X * LengthUnitFactor, Y = point.Y * LengthUnitFactor, Z = point.Z * LengthUnitFactor
        };
        
        public static Solid ToSolidFromSurface (this Element2 surface) {
            BRepBuilder builder = new BRepBuilder (BRepType.OpenShell);
            // The dynamic cast lets the runtime pick the TryAddSurfaceFace overload that matches
            // the surface's actual type.
            bool added = surface is NodeList nodes ? TryAddShellFaces (builder, nodes)
                : surface is ConstraintGroup group ? TryAddPlanarFace (builder, group)
                : (bool) TryAddSurfaceFace (builder, (dynamic) surface);
            // On failure the builder is dropped without calling Finish, so no partial solid is
            // returned.
            if (!added)
                return null;
            builder.Finish ();
            // Finish can still leave no usable result, and in that case null is returned.
            return builder.IsResultAvailable () ? builder.GetResult () : null;
        }

        public static Solid ToSolidFromSolidData (this SampledCurve solid) {
            BRepBuilder builder = new BRepBuilder (BRepType.OpenShell);
            foreach (Element2 face in solid.Knots) {
                bool added = face is NodeList nodes ? TryAddShellFaces (builder, nodes)
                    : face is ConstraintGroup group ? TryAddPlanarFace (builder, group)
                    : (bool) TryAddSurfaceFace (builder, (dynamic) face);
                if (!added)
                    return null;
            }

            builder.Finish ();
            return builder.IsResultAvailable () ? builder.GetResult () : null;
        }
        static bool TryAddShellFaces (this BRepBuilder builder, NodeList shell) {
            foreach (Element2 face in shell.Nodes) {
                // Nested node lists recurse into the same builder, which flattens the tree into
                // one shell; the first failure stops the walk and returns false up the chain.
                bool added = face is NodeList nodes ? TryAddShellFaces (builder, nodes)
                    : face is ConstraintGroup group ? TryAddPlanarFace (builder, group)
                    : (bool) TryAddSurfaceFace (builder, (dynamic) face);
                if (!added)
                    return false;
            }
            return true;
        }
        static bool TryAddPlanarFace (this BRepBuilder builder, ConstraintGroup group) {
            try {
                // The plane is fitted to the parent loop's points within a 1e-6 tolerance.
                var pose = GeometryExtensions.FitPlaneDynamic (group.Parent, 1e-6);
                var plane = ToPlane (pose);

                BRepBuilderSurfaceGeometry surface = BRepBuilderSurfaceGeometry.Create (plane, null);
                var faceId = builder.AddFace (surface, false);
                // The parent becomes the outer loop and each child becomes an inner loop, all
                // oriented against the plane normal.
                AddOrientedLoop (builder, faceId, plane.Normal, group.Parent, true);
                foreach (Curve2 child in group.Children) {
                    AddOrientedLoop (builder, faceId, plane.Normal, child, false);
                }

                builder.FinishFace (faceId);
                return true;
            }
            catch {
                Logger.Log (StringTable.FaceCreationFailed ());
                return false;
            }
        }
    }
}
