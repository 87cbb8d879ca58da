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
