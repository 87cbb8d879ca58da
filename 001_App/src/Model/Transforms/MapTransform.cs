/*
 * A delegate that takes a string-keyed map of values and returns a map of the same type.
 */
using System.Collections.Generic;

namespace Model.Transforms
{
  public delegate Dictionary<string, object> MapTransform(Dictionary<string, object> values);
}
