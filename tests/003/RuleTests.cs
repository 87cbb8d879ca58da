using App.Model;
using Builders;
using Xunit;

namespace Tests.Part003
{
    /// <summary>Object comparison and rule scripting (Builders/ComparisonExtensions.cs).</summary>
    public class Part003RuleTests
    {
        /// <summary>A schema rule's expression is compiled and run as a C# script; its outcome is the rule's flag.</summary>
        [Fact]
        public void SchemaRuleRunsItsExpressionAsACSharpScript()
        {
            Assert.True(new object().Evaluate(new SchemaNode { Root = new SchemaField { Name = "2 * 3 > 5" } }).Flag);
            Assert.False(new object().Evaluate(new SchemaNode { Root = new SchemaField { Name = "2 * 3 > 7" } }).Flag);
            // A field with no name rejects the whole schema: undecided.
            var unnamed = new SchemaNode { Root = new SchemaField { Name = "true" } };
            unnamed.Properties.Add("Width", new SchemaField { Name = " " });
            Assert.Null(new object().Evaluate(unnamed).Flag);
        }

        /// <summary>Numbers compare within the tolerance (text that reads as a number too), text by the text triggers, other kinds only by equality.</summary>
        [Fact]
        public void ComparisonsFollowTheKindOfTheValues()
        {
            Assert.True(1.0.EvaluateComparison("1.0000005", Trigger.aDj, null));
            Assert.False(1.0000005.EvaluateComparison(1.0, Trigger.aDM, null));
            Assert.True(5.0.EvaluateComparison(4.0, Trigger.aDM, 0.5));
            Assert.True("wall-type".EvaluateComparison("wall", Trigger.aDN, null));
            Assert.True(true.EvaluateComparison("1", Trigger.aDj, null));
            Assert.Null(true.EvaluateComparison(false, Trigger.aDM, null));
            Assert.False(((object)null).EvaluateComparison(2, Trigger.aDj, null));
        }
    }
}
