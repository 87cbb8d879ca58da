/*
 * A read-only record with a Condition, a code string and a DateTime stamp.
 */
using System;
using App.Contracts3;

namespace App.Trees
{
  public interface IStamped : IRecord
  {
    Condition Condition { get; }

    string Code { get; }

    DateTime Stamp { get; }
  }
}
