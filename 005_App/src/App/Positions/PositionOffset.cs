/*
 * Mutable value type with three integer axis offsets and an integer rotation; assignment copies
 * all four fields.
 */
namespace App.Positions
{
    public struct PositionOffset
    {
        public int DX;
        public int DY;
        public int DZ;
        public int Rotation;
    }
}
