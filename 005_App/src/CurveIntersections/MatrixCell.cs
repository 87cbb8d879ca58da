// A cell of the assignment solver's cost matrix (RoutePlanner): row Row and column Column; (-1, -1)
// when no cell is found.
namespace CurveIntersections
{
    public class MatrixCell
    {
        public int Row;

        public int Column;
    }
}
