// Used by part 007's family loader (compiled in 001).
using Tolerances;

namespace Context
{
    public static class ContextDefaults
    {
        /// <summary>The given tolerance, or a default one when none is given.</summary>
        public static GeometryTolerance OrDefault(GeometryTolerance tolerance) => tolerance ?? new GeometryTolerance();
    }
}
