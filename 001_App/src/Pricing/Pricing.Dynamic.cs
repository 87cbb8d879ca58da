// Members of the Pricing records under the names the dynamic dispatch
// (Geometry4.DynamicBindingHelpers.ComputeFilteredSum) reads them by: a group item's share ItemShare is
// its Factor, its value ItemValue its Bias.
namespace Pricing
{
    public partial class ScaleRecord
    {
        public virtual double ItemShare => Factor;

        public virtual double ItemValue => Bias;
    }
}
