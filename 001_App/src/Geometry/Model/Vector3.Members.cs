namespace Geometry
{
    public partial class Vector3
    {
        /// <summary>The length of the vector (Routing's ApplyRouteDetails reads it as Length).</summary>
        public double Length => App.Geometry.GeometryExtensions3.Magnitude(this);
    }
}
