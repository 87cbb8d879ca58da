namespace Geometry.Spline
{
    // The sections whose areas are the length (X), height (Y) and width (Z) of the records built
    // on this frame (CurveBand and CurveEdge read them so).
    public partial class ControlFrame
    {
        public virtual App.Curves.INodeInfo LengthTag => Xaxis;
        public virtual App.Curves.INodeInfo WidthTag => Zaxis;
        public virtual App.Curves.INodeInfo HeightTag => Yaxis;
    }
}
