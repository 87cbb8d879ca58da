namespace Geometry
{
    // The box's corners under the names the tag placement callers give them: GetProjectedFacingDirection
    // reads a cell label's centreline from Start to End, the diagonal Min to Max.
    public partial class BoundingBox
    {
        public virtual Vector3D Start { get => Min; set => Min = value; }
        public virtual Vector3D End { get => Max; set => Max = value; }
    }
}
