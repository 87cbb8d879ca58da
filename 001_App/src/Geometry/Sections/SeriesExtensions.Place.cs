namespace Geometry.Sections
{
    public static partial class SeriesExtensions
    {
        /// <summary>
        /// The component with its point set to the given point (GraphFactory places copies of a
        /// template node with it).
        /// </summary>
        public static Records4.IComponent PlaceAt(this Records4.IComponent c, Vector3D point) => c.WithGeometry(point);
    }
}

namespace Geometry.Sections
{
    /// <summary>
    /// The copy-with members under the names GeoClustering (and Geometry.Offsetting) call them by.
    /// </summary>
    public static partial class SeriesExtensions
    {
        public static Records4.IPersistable WithSegments(this Records4.IPersistable c, System.Collections.Generic.List<Records4.Contact> d) => WithLeafNodes(c, d);

        public static Records4.IPersistable WithEdges(this Records4.IPersistable c, System.Collections.Generic.List<Records4.Contact> d) => WithLeafNodes(c, d);

        public static Records4.IPersistable RebuildFromPoints(this Records4.IPersistable c, System.Collections.Generic.List<Records4.Contact> d) => WithLeafNodes(c, d);

        public static Records4.IPersistable WithHoles(this Records4.IPersistable c, System.Collections.Generic.List<Records4.IPersistable> d) => WithSubRegions(c, d);

        public static Records4.Contact WithCurve(this Records4.Contact c, Curve2 d) => WithGeometry(c, d);
    }
}
