// Used by part 007's family loader (compiled in 001): the distance
// tolerance of the geometry checks.
namespace Tolerances
{
    /// <summary>The distance (internal units) below which two points or lengths count as equal.</summary>
    public class GeometryTolerance
    {
        public virtual double Tolerance { get; set; } = 1e-6;
    }
}
