using System;
using System.Collections.Generic;
using App.Model;
using KellermanSoftware.CompareNetObjects;

namespace Builders
{
    /// <summary>
    /// Rule helpers that <see cref="ComparisonExtensions"/> calls: which
    /// triggers a value answers and the outcome of a rule node.
    /// </summary>
    internal static class ConditionHelpers
    {
        /// <summary>Equal and not equal: the only triggers that types, booleans and other objects answer.</summary>
        public static bool IsEqualityTrigger(Trigger trigger) => trigger == Trigger.aDj || trigger == Trigger.aDK;

        /// <summary>The six numeric triggers (equality and ordering).</summary>
        public static bool IsNumericTrigger(Trigger trigger) => trigger <= Trigger.aDL;

        /// <summary>The outcome of the rule <paramref name="node"/> for <paramref name="value"/>.</summary>
        public static bool? GetOutcome(object value, INode node) => value.ResolveOperand(node)?.Enabled;

        /// <summary>A leaf that holds nothing asks only whether there is a value.</summary>
        public static bool? HasValue(object value, EmptyNode node) => value != null;
    }

    /// <summary>
    /// Equality of two objects under a comparison setting: objects of different runtime types
    /// differ, others are compared member by member (CompareNETObjects), leaving out the members
    /// the setting lists under <see cref="QueryOptions.Includes"/> (as 003's
    /// ObjectComparison/ComparisonExtensions.cs passes them).
    /// </summary>
    public class ComparerAdapter<T> : IEqualityComparer<T>
    {
        private readonly QueryOptions options;

        public ComparerAdapter(QueryOptions options) => this.options = options;

        public bool Equals(T first, T second)
        {
            if (first == null || second == null)
                return first == null && second == null;
            if (first.GetType() != second.GetType())
                return false;
            var logic = new CompareLogic();
            logic.Config.MaxDifferences = 1;
            logic.Config.MembersToIgnore = options?.Includes ?? new List<string>();
            return logic.Compare(first, second).AreEqual;
        }

        public int GetHashCode(T value) => value?.GetType().GetHashCode() ?? 0;
    }
}
