// Missing own type written from its callers (RoutePlanner's assignment solver): a cell of the cost
// matrix, row DbS and column Dbs; (-1, -1) when no cell is found.
namespace CurveIntersections
{
    public class hp
    {
        public int DbS;

        public int Dbs;
    }
}
