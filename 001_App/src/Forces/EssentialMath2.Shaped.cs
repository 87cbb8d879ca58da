// IShaped's members stand in ValuedPosition and TimedPosition under other names, in the same order
// and with the same attributes: Anchor = Curve, Offset = Rate, Shape = Discount, Scale = Volatility.
// RevitExtensions.ElementConverters reads a bar through IShaped (its curve, nominal size and radius).
// IExtent's two bounds have no counterpart in the coefficient sets: as in the App.Metrics records
// (see App/Metrics/App.Metrics.Extent.cs) they are plain stored values, 0 when unset.
using App.Graph2;
using Geometry;

namespace Forces
{
    public partial class ValuedPosition
    {
        Curve2 IShaped.Anchor { get => Curve; set => Curve = value; }
        double IShaped.Offset { get => Rate; set => Rate = value; }
        Node IShaped.Shape { get => Discount; set => Discount = value; }
        double IShaped.Scale { get => Volatility; set => Volatility = value; }
    }

    public partial class TimedPosition
    {
        Curve2 IShaped.Anchor { get => Curve; set => Curve = value; }
        double IShaped.Offset { get => Rate; set => Rate = value; }
        Node IShaped.Shape { get => Discount; set => Discount = value; }
        double IShaped.Scale { get => Volatility; set => Volatility = value; }
    }
}

namespace App.Metrics
{
    public partial class Coefficients3
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Coefficients4
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Coefficients5
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class CoefficientsSet5
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class Coefficients6
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }

    public partial class CoefficientsSet6
    {
        public double Upper { get; set; }
        public double Lower { get; set; }
    }
}
