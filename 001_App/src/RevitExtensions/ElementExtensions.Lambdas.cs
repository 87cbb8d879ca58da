// Members of ElementExtensions' lambda cache (ElementExtensions.Delegates.cs) that its callers name.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        private sealed partial class DelegateCache
        {
            /// <summary>A half-space cut leaves no solid when the whole solid lies on the cut side.</summary>
            internal bool IsSolidPresent(Solid solid) => solid != null;

            /// <summary>Catalog materials by structural kind (FindMaterialByName): the asset classes that
            /// ElementConverters.GetMaterialAsset builds for concrete, steel, aluminium and wood.</summary>
            internal bool IsScoreRecord(App.Contracts3.IEntity entity) => entity is Annotations3.ScoreRecord;

            internal bool IsShapeSummary(App.Contracts3.IEntity entity) => entity is Annotations3.ShapeSummary;

            internal bool IsSolidVolumeGeometry(App.Contracts3.IEntity entity) => entity is Annotations3.Annotation;

            internal bool IsShapeDetail(App.Contracts3.IEntity entity) => entity is Annotations3.ShapeDetail;

            internal double GetPointValue(KeyValuePair<XYZ, double> entry) => entry.Value;

            internal XYZ GetPointKey(KeyValuePair<XYZ, double> entry) => entry.Key;

            /// <summary>GetPlanarFaceLoops (.FaceLoops) keeps the planar faces of a host.</summary>
            internal bool IsPlanarFace(Face face) => face is PlanarFace;

            /// <summary>GetPlanarFaceLoops (.FaceLoops): an inner loop as a region of its own, without holes.</summary>
            internal Geometry.ConstraintGroup WrapSegmentNode(Geometry.Curve2 loop) => new Geometry.ConstraintGroup(loop, new List<Geometry.Curve2>());
        }
    }
}
