namespace Diagram.Model
{
    public partial class Curve2
    {
        // The length of the curve's polyline (HasLongPart compares the longest part with the
        // target's length).
        public virtual double Length => App.Geometry.GeometryExtensions3.PathLength(Curvature);
    }
}
