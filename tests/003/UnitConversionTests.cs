using UnitConversion;
using UnitNameEnums;
using Xunit;

namespace Tests.Part003
{
    public class Part003UnitConversionTests
    {
        [Fact]
        public void DensityIsConvertedToTheBaseUnitAndAnUnknownUnitGivesNaN()
        {
            // QZ is grams per cubic centimetre: 1 g/cm3 is 1000 kg/m3, and back again.
            Assert.Equal(1000.0, 1.0.ToDensity(DensityUnitCode.QZ), 6);
            Assert.Equal(1.0, 1000.0.FromDensity(DensityUnitCode.QZ), 6);
            Assert.True(double.IsNaN(1.0.ToDensity("no such unit")));
            Assert.True(double.IsNaN(double.PositiveInfinity.ToDensity(DensityUnitCode.QZ)));
        }
    }
}
