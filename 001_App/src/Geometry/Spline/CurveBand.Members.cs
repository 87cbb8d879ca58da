namespace Geometry.Spline
{
    // The sizes Extensions.ModelExtensions reads off a segment's band.
    // FeatureFactory.CreateArcRecord fills Inset/Top/Left with the areas of the frame's X/Y/Z
    // sections, as CreateAnnotatedSegment fills a CurveSegment's Depth/Spread/Roll, which the
    // ComplexPipe overloads read as length/height/width; the two nodes stand where that record's
    // Origin17/Pivot (length and width nodes) stand.
    public partial class CurveBand
    {
        public virtual double Length => Inset;
        public virtual double Width => Left;
        public virtual double Height => Top;
        public virtual App.Graph2.Node LengthNode => Start;
        public virtual App.Graph2.Node WidthNode => End;
        public virtual ControlFrame Tags => Frame;
    }
}
