// Used by part 007's family loader (compiled in 001): the rule
// tree of an element filter (and, or, not, and the rule that names one element).
using System;
using System.Collections.Generic;
using System.Linq;

namespace RuleTree
{
    public abstract class RuleNode { }

    public abstract class GroupRule : RuleNode
    {
        public virtual List<RuleNode> Children { get; set; } = new List<RuleNode>();
    }

    public class OrRule : GroupRule { }

    public class AndRule : GroupRule { }

    public class NotRule : RuleNode
    {
        public virtual RuleNode Operand { get; set; }
    }

    /// <summary>Names one element of the document by its name and its category's name.</summary>
    public class ElementRule : RuleNode
    {
        public virtual string Name { get; set; }

        public virtual string Category { get; set; }
    }

    public static class RuleQuery
    {
        /// <summary>The nodes of the tree (the root included), depth first, that are of the given type.</summary>
        public static List<RuleNode> FindAll(RuleNode rule, Type type)
        {
            var found = new List<RuleNode>();
            Collect(rule, type, found);
            return found;
        }

        private static void Collect(RuleNode rule, Type type, List<RuleNode> found)
        {
            if (rule == null) return;
            if (type.IsInstanceOfType(rule)) found.Add(rule);
            if (rule is NotRule not) Collect(not.Operand, type, found);
            if (rule is GroupRule group) foreach (var child in group.Children) Collect(child, type, found);
        }

        /// <summary>The group's own list of children: removing from it removes from the group.</summary>
        public static List<RuleNode> GetChildren(GroupRule group) => group.Children;
    }

    public static class RuleSplitter
    {
        /// <summary>
        /// The branches of the tree: an or-group that holds a rule of the given type is split into its
        /// children (nested or-groups too); any other tree is one branch.
        /// </summary>
        public static List<RuleNode> SplitBy(RuleNode rule, Type type)
        {
            if (rule is OrRule or && RuleQuery.FindAll(or, type).Count != 0)
                return or.Children.SelectMany(child => SplitBy(child, type)).ToList();
            return new List<RuleNode> { rule };
        }
    }

    public static class RuleSimplifier
    {
        /// <summary>
        /// The tree without empty parts: a not without operand and an empty group drop out, a group of
        /// one child becomes that child. Null when nothing is left.
        /// </summary>
        public static RuleNode Simplify(RuleNode rule)
        {
            if (rule is NotRule not)
            {
                not.Operand = Simplify(not.Operand);
                return not.Operand == null ? null : not;
            }
            if (rule is GroupRule group)
            {
                group.Children = group.Children.Select(Simplify).Where(child => child != null).ToList();
                if (group.Children.Count == 0) return null;
                if (group.Children.Count == 1) return group.Children[0];
            }
            return rule;
        }
    }
}
