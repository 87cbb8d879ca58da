namespace Geometry.Spline
{
    // Written (r21misc): the sections whose areas are the length (X), height (Y) and width (Z)
    // of the records built on this frame (see CurveBand.r21misc.cs).
    public partial class ControlFrame
    {
        public virtual App.Curves.INodeInfo LengthTag => Xaxis;
        public virtual App.Curves.INodeInfo WidthTag => Zaxis;
        public virtual App.Curves.INodeInfo HeightTag => Yaxis;
    }
}
