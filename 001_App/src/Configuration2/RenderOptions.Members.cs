// RenderOptions members under the names the Routing code reads them by (issue 5).
namespace Configuration2
{
    public partial class RenderOptions
    {
        // The ray angle step; -1, Floor's default, is what CreateCandidatePairs treats as unset.
        public virtual double Angle { get => Floor; set => Floor = value; }
        // The route gap; NaN, Width's default, is what GenerateSegments/FindEdgeDirection treat as unset.
        public virtual double Gap { get => Width; set => Width = value; }
    }
}
