// Used by part 007's family loader (compiled in 001).
using System;
using Operators;

namespace ValueComparison
{
    /// <summary>
    /// Compares a parameter's value with a rule's value. The option is the comparison's setting: a
    /// StringComparison for text (ordinal when none), a tolerance for numbers (exact when none). Null is
    /// returned when the operator does not apply to the values' kind.
    /// </summary>
    public static class ValueComparer
    {
        public static bool? Matches(string actual, string text, ComparisonOperator comparison, object option)
        {
            var mode = option is StringComparison given ? given : StringComparison.Ordinal;
            switch (comparison)
            {
                case ComparisonOperator.Equal: return string.Equals(actual, text, mode);
                case ComparisonOperator.NotEqual: return !string.Equals(actual, text, mode);
                case ComparisonOperator.Contains: return actual != null && text != null && actual.IndexOf(text, mode) >= 0;
                case ComparisonOperator.LessThan: return string.Compare(actual, text, mode) < 0;
                case ComparisonOperator.GreaterThan: return string.Compare(actual, text, mode) > 0;
            }
            return null;
        }

        public static bool? MatchesValue(object actual, object value, ComparisonOperator comparison, object option)
        {
            if (IsNumber(actual) && IsNumber(value))
            {
                double a = Convert.ToDouble(actual), b = Convert.ToDouble(value);
                double tolerance = option is double t ? t : 0.0;
                switch (comparison)
                {
                    case ComparisonOperator.Equal: return Math.Abs(a - b) <= tolerance;
                    case ComparisonOperator.NotEqual: return Math.Abs(a - b) > tolerance;
                    case ComparisonOperator.LessThan: return a < b - tolerance;
                    case ComparisonOperator.GreaterThan: return a > b + tolerance;
                }
                return null;
            }
            if (actual is string || value is string) return Matches(actual?.ToString(), value?.ToString(), comparison, option);
            if (comparison == ComparisonOperator.Equal) return Equals(actual, value);
            if (comparison == ComparisonOperator.NotEqual) return !Equals(actual, value);
            return null;
        }

        private static bool IsNumber(object value) => value is double || value is float || value is int || value is long || value is short || value is decimal;
    }
}
