// GetHostObjectParts (RevitExtensions/ElementConverters.Parts) translates the inner loops of a host's
// face map, which the map holds as groups wrapping one loop each (ElementExtensions.BuildElementMap),
// and keeps the results as curves.
using Geometry;

namespace App.Geometry {
    public static partial class GeometryExtensions2 {
        /// <summary>The group's loop (its Parent) moved by the offset.</summary>
        public static Curve2 TranslatePrimitive(this ConstraintGroup group, Vector3 offset) => TranslatePrimitive(group?.Parent, offset);
    }
}
