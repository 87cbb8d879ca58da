// Members of the Pricing records under the names the dynamic dispatch
// (Geometry4.DynamicBindingHelpers.ComputeFilteredSum) reads them by: a group item's share DVq is
// its Factor, its value DVx its Bias.
namespace Pricing
{
    public partial class ScaleRecord
    {
        public virtual double DVq => Factor;

        public virtual double DVx => Bias;
    }
}
