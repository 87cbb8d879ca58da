using System.Collections.Generic;
using App.Conditions;
using App.Graph;
using Model.Choices;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibConditionTests
    {
        public class Duct
        {
            public string Name { get; set; }
            public double Width { get; set; }
            public List<double> Sizes { get; set; }
        }

        private static Binding2 Rule(string path, object data, ChoiceSlot mode) =>
            new Binding2 { Owner = new TextNode { Text = path }, Data = data, Mode = mode };

        [Fact]
        public void ValueConditionsCompareTheResolvedMemberUnderTheirMode()
        {
            var duct = new Duct { Name = "Supply-1", Width = 0.5, Sizes = new List<double> { 0.2, 0.4 } };

            // Numbers compare within the tolerance; text by its own modes; paths index lists.
            Assert.True(duct.Evaluate((IGraphNode)Rule("Width", 0.5000001, ChoiceSlot.Equal)));
            Assert.False(duct.Evaluate((IGraphNode)Rule("Width", 0.5000001, ChoiceSlot.Greater)));
            Assert.True(duct.Evaluate((IGraphNode)Rule("Name", "Supply", ChoiceSlot.BeginsWith)));
            Assert.True(duct.Evaluate((IGraphNode)Rule("Sizes[1]", "0.4", ChoiceSlot.GreaterOrEqual)));

            // A member the object lacks leaves the condition undecided.
            Assert.Null(duct.Evaluate((IGraphNode)Rule("Height", 1.0, ChoiceSlot.Equal)));

            // The type condition is an exact type match.
            Assert.True(duct.Evaluate(new Wrapper { Payload = typeof(Duct) }));
            Assert.False(duct.Evaluate(new Wrapper { Payload = typeof(object) }));

            // Ordering modes do not apply to booleans, and a missing value equals only a missing one.
            Assert.Null(ConditionEvaluator.CompareLoosely(true, false, ChoiceSlot.Less, 0));
            Assert.True(ConditionEvaluator.CompareLoosely(null, null, ChoiceSlot.Equal, 0));
            Assert.True(ConditionEvaluator.CompareLoosely(null, 1, ChoiceSlot.NotEqual, 0));
        }

        [Fact]
        public void WholeNumbersAreFormattedAsNumbersLikeTheEqualDouble()
        {
            // 2500 with Minimum 1000 is scaled to 2.5, whatever numeric type holds it.
            var limits = new Metadata.NumericLimits { Minimum = 1000 };
            var expected = 2500.0.ToNumericText(limits);

            Assert.Equal(expected, 2500.ToNumericText(limits));
            Assert.Equal(expected, 2500L.ToNumericText(limits));
            Assert.Equal(expected, 2500m.ToNumericText(limits));
        }
    }
}
