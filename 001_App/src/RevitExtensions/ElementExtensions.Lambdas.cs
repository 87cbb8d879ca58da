// Members of ElementExtensions' lambda cache (ElementExtensions.19.cs) that its callers name and no
// file holds, written from those callers.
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

            internal double GetPointValue(KeyValuePair<XYZ, double> entry) => entry.Value;

            internal XYZ GetPointKey(KeyValuePair<XYZ, double> entry) => entry.Key;

            /// <summary>GetPlanarFaceLoops (.15) keeps the planar faces of a host.</summary>
            internal bool IsPlanarFace(Face face) => face is PlanarFace;

            /// <summary>GetPlanarFaceLoops (.15): an inner loop as a region of its own, without holes.</summary>
            internal Geometry.ConstraintGroup WrapSegmentNode(Geometry.Curve2 loop) => new Geometry.ConstraintGroup(loop, new List<Geometry.Curve2>());
        }
    }
}
