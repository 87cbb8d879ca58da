// Member of Vector3D that no file holds, written from its caller (Routing GetState keeps the
// points of a segment network that are zero; issue 5 job 3).
namespace Geometry
{
    public partial class Vector3D
    {
        /// <summary>All three components are zero (exactly, as == compares).</summary>
        public bool IsZero => X == 0 && Y == 0 && Z == 0;
    }
}
