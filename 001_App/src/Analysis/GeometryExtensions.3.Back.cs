namespace Analysis {
    public static partial class GeometryExtensions {
        public static System.Collections.Generic.List<bool> IntersectsPlanesOf(this App.Models4.Document2 document, double tolerance, System.Collections.Generic.List<Geometry.Vector3D> points, bool inclusive = false) {
            return GraphBuilding.GraphExtensions.CheckPointsNearNode((Model.Nodes.ITargeted)document, tolerance, points, inclusive);
        }
    
}
}
