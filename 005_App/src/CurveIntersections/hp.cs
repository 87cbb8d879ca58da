// A cell of the assignment solver's cost matrix (RoutePlanner): row DbS and column Dbs; (-1, -1)
// when no cell is found.
namespace CurveIntersections
{
    public class hp
    {
        public int DbS;

        public int Dbs;
    }
}
