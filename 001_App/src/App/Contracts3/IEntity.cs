/*
 * The settable base record shape that most contracts here extend: identity, name, a tag set, a map
 * of extra values and an origin.
 */
using System;
using System.Collections.Generic;

namespace App.Contracts3
{
  public interface IEntity : IRecord
  {
    HashSet<string> Tags { get; set; }

    string Name { get; set; }

    Guid Id { get; set; }

    Dictionary<string, object> Extras { get; set; }

    TypeKeyedCollection Origin { get; set; }
  }
}
