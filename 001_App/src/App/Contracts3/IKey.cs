/*
 * A key with a code and a label that is ordered against other keys through IComparable<IKey>.
 */
using System;

namespace App.Contracts3
{
  public interface IKey : IComparable<IKey>, IRecord
  {
    string Code { get; }

    string Label { get; }

    string ToString();

    bool Equals(object obj);

    int GetHashCode();
  }
}
