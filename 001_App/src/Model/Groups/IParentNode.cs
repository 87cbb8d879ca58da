/*
 * An Attribute2 record exposing KeyValueItem children; the property has no setter, but the IList
 * it returns can still be changed.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Model.Groups
{
  public interface IParentNode : Attribute2, IRecord
  {
    IList<KeyValueItem> Children { get; }
  }
}
