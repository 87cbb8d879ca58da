namespace Geometry.Spline
{
    // As CurveBand's; FeatureFactory.CreateCurve fills Radius/Outer/Trail with the areas of the
    // frame's X/Y/Z sections.
    public partial class CurveEdge
    {
        public virtual double Length => Radius;
        public virtual double Width => Trail;
        public virtual double Height => Outer;
        public virtual App.Graph2.Node LengthNode => Start;
        public virtual App.Graph2.Node WidthNode => End;
        public virtual ControlFrame Tags => Frame;
    }
}
