// Outline helpers part 007's family loader (compiled in 001) calls.
using App.Geometry;
using Geometry;
using xdd93ef9b37ce4bb4;

namespace Geometry.Extensions
{
    public static class TransformOps
    {
        /// <summary>The transform that carries coordinates given in the first frame to the same coordinates in the second.</summary>
        public static Matrix4x4 GetTransform(ScheduleItem from, ScheduleItem to) => GeometryFactory.FrameToMatrix(to) * GeometryFactory.InverseFrameMatrix(from);
    }
}
