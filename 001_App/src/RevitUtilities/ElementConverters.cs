using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AngleUtils;
using App.Configuration;
using App.Geometry;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Options;
using Resources;

namespace RevitExtensions {
    public static partial class ElementConverters {

        public static SettingEntry ToGridEntity (this MultiSegmentGrid grid, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null) {
            root = ModelExtensions.EnsureRoot (root);
            // A cached entry keyed by the element id is returned as is, so repeated calls within
            // one conversion share one entity and the parameters are applied only once.
            var cached = ElementExtensions.GetSingleElementByKey <SettingEntry> (cache, grid.Id);
            if (cached != null) return cached;
            var grids = grid.GetGridIds ().Select (id => grid.Document.GetElement (id) as Grid).ToList ();
            if (grids.Count == 0) return null;
            // A multi-segment grid with a single member is converted as that plain grid, so it
            // gets the plain grid's cached entry rather than one keyed by the multi-segment id.
            if (grids.Count == 1) return ToGridEntity (grids [0], root, cache);

            // Each grid segment becomes curve data and segments whose ends lie within 1e-6 are
            // joined; anything other than exactly one merged chain means the segments do not form
            // a single path, so the grid is logged and skipped.
            var chains = GeometryExtensions.MergeCloseChains (grids.Select (g => ToCurveData (g.Curve)).ToList (), 1e-6);
            if (chains.Count != 1) {
                Logger.Log (string.Format (StringTable.GridProcessingFailed (), grid.Id));
                return null;
            }
            var entity = SectionFactory.CreateLabel (chains [0], StringTable.Text010 ());
            entity.Description = grid.Name;
            PointTransforms.CopyElementInfo (entity, grid);
            PointTransforms.ApplyParameters (entity, grid, root.Templates);
            PointTransforms.ApplyTypeParameters (entity, grid, root.Templates);

            // Only entities that converted successfully are cached; a null result is not stored,
            // so a failing element is retried on the next call.
            PointTransforms.AddToCache (cache, grid.Id, entity);
            return entity;
        }

        public static ValuedSetting ToLevelEntity (this Level level, ConfigRoot root = null, Dictionary<string, List<IEntity>> cache = null) {
            root = ModelExtensions.EnsureRoot (root);
            var cached = ElementExtensions.GetSingleElementByKey <ValuedSetting> (cache, level.Id);
            if (cached != null) return cached;
            var entity = SectionFactory.CreateDimension (ConvertToInternal (level.ProjectElevation, SpecTypeId.Length));
            entity.Description = level.Name;
            PointTransforms.CopyElementInfo (entity, level);
            PointTransforms.ApplyParameters (entity, level, root.Templates);
            PointTransforms.ApplyTypeParameters (entity, level, root.Templates);

            PointTransforms.AddToCache (cache, level.Id, entity);
            return entity;
        }

        public static PointIndexSet ToMeshData (this Mesh mesh) {
            if (mesh == null) return null;
            PointIndexSet result = new PointIndexSet {Positions = mesh.Vertices.Select (p => p.XyzToPointData ()).ToList ()};
            for (int i = 0; i < mesh.NumTriangles; i++)
                result.Ranges.Add (mesh.get_Triangle (i).ToTriangleData ());
            return result;
        }
        public static PointIndexSet CurveToMeshData (this Curve curve) {
            if (curve == null) return null;
            var points = curve.Tessellate ().ToList ();
            PointIndexSet result = new PointIndexSet {Positions = points.Select (p => p.XyzToPointData ()).ToList ()};
            // Consecutive tessellation points become segments: three points give ranges (0,1) and
            // (1,2). A curve that tessellates to a single point yields positions but no ranges.
            for (int i = 0; i < points.Count - 1; i++)
                result.Ranges.Add (new IndexRange {
                SourceIndex = i, TargetIndex = i + 1, SourceOffset = i + 1
            });
            return result;
        }
       
        public static IndexRange ToTriangleData (this MeshTriangle triangle) => triangle == null ? null : new IndexRange {
                SourceIndex = (int) triangle.get_Index (0), TargetIndex = (int) triangle.get_Index (1), SourceOffset = (int) triangle.get_Index (2)
        };
        
        public static Vector3D ToPointData (this LocationPoint location) => location == null ? null : location.Point.XyzToPointData ();
        
        public static Vector3D XyzToPointData (this XYZ point) => point == null ? null : new Vector3D {
            X = point.X * LengthUnitFactor, Y = point.Y * LengthUnitFactor, Z = point.Z * LengthUnitFactor
        };

        public static ConstraintGroup ToPlanarFaceData (this PlanarFace face) {
            if (face == null) return null;
            var outer = ToCompositeCurve (ElementExtensions.GetOuterCurveLoop (face));
            var origin = GeometryExtensions3.BoundsOfShapeGroup (outer);
            CompositeCurve[] loops = face.GetEdgesAsCurveLoops ().Select (l => ToCompositeCurve (l)).ToArray ();
            // A hole is any edge loop whose bounds differ from the outer loop's bounds; the outer
            // loop itself is dropped this way, and any other loop with exactly the same bounds is
            // dropped too.
            var inner = loops.Where (l => !Equals (GeometryExtensions3.BoundsOfShapeGroup (l), origin)).Cast <Curve2> ().ToList ();
            return new ConstraintGroup (outer, inner);
        }

        public static Element2 ToSurfaceData (this Face face) {
            if (face is PlanarFace planar) return planar.ToPlanarFaceData ();
            return ReportUnsupportedFace (face);
        }

        private static Element2 ReportUnsupportedFace (this Face face) {
            Logger.Log (string.Format (StringTable.UnsupportedFaceType (), face.GetType ()));
            return null;
        }
        
        public static List<Element2> ToSurfaceDataList (this List<Face> faces) =>
            faces?.Select (f => f.ToSurfaceData ()).ToList ();
        
        public static List<Element2> ToSurfaceDataFromArray (this FaceArray faces) {
            if (faces == null) return null;
            List<Element2> result = new List<Element2> ();
            foreach (Face face in faces)
                result.Add (face.ToSurfaceData ());
            return result;
        }
        
        public static Matrix4x4 ToMatrixData (this Transform transform) {
            if (transform == null) return null;
            Matrix4x4 matrix = new Matrix4x4 ();
            matrix.Elements [0, 0] = transform.BasisX.X;
            matrix.Elements [1, 0] = transform.BasisX.Y;
            matrix.Elements [2, 0] = transform.BasisX.Z;
            matrix.Elements [0, 1] = transform.BasisY.X;
            matrix.Elements [1, 1] = transform.BasisY.Y;
            matrix.Elements [2, 1] = transform.BasisY.Z;
            matrix.Elements [0, 2] = transform.BasisZ.X;
            matrix.Elements [1, 2] = transform.BasisZ.Y;
            matrix.Elements [2, 2] = transform.BasisZ.Z;
            // The basis vectors are unitless directions and are copied unchanged; only the origin
            // is a length and goes through unit conversion.
            matrix.Elements [0, 3] = ConvertToInternal (transform.Origin.X, SpecTypeId.Length);
            matrix.Elements [1, 3] = ConvertToInternal (transform.Origin.Y, SpecTypeId.Length);
            matrix.Elements [2, 3] = ConvertToInternal (transform.Origin.Z, SpecTypeId.Length);
            // Row 3 stays 0 apart from this cell, giving the homogeneous last row (0, 0, 0, 1) of
            // an affine transform.
            matrix.Elements [3, 3] = 1;
            return matrix;
        }
        public static Vector3 ToVectorData (this XYZ point) => point == null ? null : new Vector3 {
            X = point.X * LengthUnitFactor, Y = point.Y * LengthUnitFactor, Z = point.Z * LengthUnitFactor
        };
        
        public static Solid ToSolidFromSurface (this Element2 surface) {
            BRepBuilder builder = new BRepBuilder (BRepType.OpenShell);
            // Node lists are walked recursively and constraint groups become planar faces; any
            // other surface type is resolved at run time by the overloads of TryAddSurfaceFace, so
            // a type without an overload throws here rather than returning false.
            bool added = surface is NodeList nodes ? TryAddShellFaces (builder, nodes)
                : surface is ConstraintGroup group ? TryAddPlanarFace (builder, group)
                : (bool) TryAddSurfaceFace (builder, (dynamic) surface);
            // One face that cannot be added abandons the whole shell, so a partial solid is never
            // returned.
            if (!added)
                return null;
            builder.Finish ();
            // Finish can still leave no usable result, for example when the faces do not fit
            // together, and that case also comes back as null.
            return builder.IsResultAvailable () ? builder.GetResult () : null;
        }

        public static Solid ToSolidFromSolidData (this SampledCurve solid) {
            BRepBuilder builder = new BRepBuilder (BRepType.OpenShell);
            // All faces go into one open-shell builder, so the result is a single shell and not
            // one solid per face.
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
                // The plane is fitted to the outer loop alone, and the holes are projected onto
                // that same plane.
                var pose = GeometryExtensions.BestFitPlane (group.Parent, 1e-6);
                var plane = ToPlane (pose);

                BRepBuilderSurfaceGeometry surface = BRepBuilderSurfaceGeometry.Create (plane, null);
                var faceId = builder.AddFace (surface, false);
                // The outer loop is added as the outer boundary and the holes with the opposite
                // flag, all relative to the fitted plane's normal, so the face keeps its holes.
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
