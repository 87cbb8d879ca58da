// The face conversions (ToPlanarFaceData, ToSurfaceData and their list forms): they read a face's
// outer loop through ElementExtensions.GetOuterCurveLoop.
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
        
    }
}
