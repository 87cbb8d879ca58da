/*
 * Holds one query outcome: a pattern entry plus read-only views of the given value and child-node
 * lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Entries;
using App.Contracts3;

namespace App.Conditions2
{
  public class QueryResult : IDescribed, IRecord
  {
    public virtual ConfigEntry Pattern { get; }

    public virtual ReadOnlyCollection<object> Values { get; }

    public virtual ReadOnlyCollection<ConditionNode> Children { get; }

    public QueryResult(ConfigEntry pattern, IList<object> values, IList<ConditionNode> children)
    {
      Pattern = pattern;
      // These wrappers do not copy the lists, so later changes to the caller's lists show through,
      // and a null list throws.
      Values = new ReadOnlyCollection<object>(values);
      Children = new ReadOnlyCollection<ConditionNode>(children);
    }
  }
}
