using Geometry4;
using Ledger.Scaling;
using Pricing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDynamicFactorTests
    {
        [Fact]
        public void FactorsAttachedToARecordAreReadBackInTheirFixedOrderAndAnyValueOtherThanOneIsSeen()
        {
            IEdgeReference plain = new LineStyle();
            // No factor component attached: no values, nothing differs from one.
            Assert.Null(plain.ToValueArray());
            Assert.False(plain.HasNonUnitValue());

            // AddComponent attaches to a copy; the factors come back as Eta, Iota, Theta, Kappa, ...
            var factors = new TenFactors { Eta = 1, Iota = 2, Theta = 3, Kappa = 1, Mu = 1, Lambda = 1, Nu = 1, Xi = 1, Omicron = 1, Pi = 1 };
            var scaled = (IEdgeReference)Diagnostics.ObjectExtensions.AddComponent(plain, factors);
            Assert.Equal(new double[] { 1, 2, 3, 1, 1, 1, 1, 1, 1, 1 }, scaled.ToValueArray());
            Assert.True(scaled.HasNonUnitValue());
            Assert.Null(plain.ToValueArray());
        }
    }
}
