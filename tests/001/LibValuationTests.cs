using App.Metrics;
using Forces;
using Valuation;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibValuationTests
    {
        [Fact]
        public void PositionIsValuedByTheOverloadOfItsExtentsRuntimeType()
        {
            // Coefficients4: First + Second - 0.5 Fourth - Third (the example of the source: 13).
            var bar = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new Coefficients4(10, 5, 1, 2) };
            Assert.Equal(13, bar.ComputeValue(), 9);
            // QuintetValues: First + Second + Third - Fifth - 2 Fourth.
            var quintet = new LinkedPosition { Schedule = new Mechanics.Frame2(), Exposure = new QuintetValues(10, 5, 1, 2, 1) };
            Assert.Equal(11, quintet.ComputeValue(), 9);
            // A position without its frame is reported and valued 0.
            Assert.Equal(0, new LinkedPosition().ComputeValue());
            // The factory refuses a leading size under 1e-06 before building the record.
            Assert.Null(ShapeFactory.CreateCoefficients4(0, 5, 1, 2));
        }
    }
}
