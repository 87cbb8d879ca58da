namespace Geometry
{
    // The constructor GetSymbolProfile (App.RebarGeometry.ElementExtensions.6) calls with a solid's
    // centroid coordinates; the parameterless one keeps the object initializers of every other caller.
    public partial class Vector3D
    {
        public Vector3D()
        {
        }

        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
