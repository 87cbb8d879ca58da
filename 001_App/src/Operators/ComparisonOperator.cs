// Used by part 007's family loader (compiled in 001).
namespace Operators
{
    /// <summary>How a parameter value is compared with a rule's value.</summary>
    public enum ComparisonOperator { Equal = 0, NotEqual, LessThan, GreaterThan, Contains }

    public static class OperatorSupport
    {
        /// <summary>Equal and NotEqual: the operators that need no order, so they apply to ids and elements.</summary>
        public static bool IsEqualityOperator(ComparisonOperator comparison) => comparison == ComparisonOperator.Equal || comparison == ComparisonOperator.NotEqual;
    }
}
