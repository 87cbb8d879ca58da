// Member of ElementExtensions.19.cs moved out unchanged: it needs the closure class
// ElementExtensions.GroupKeyMatcher, which no file holds, and nothing calls it (see the README,
// Part 001). This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Graph;

#nullable disable
namespace RevitExtensions
{
  public static partial class ElementExtensions
  {
      private sealed partial class DelegateCache
      {
        /// <summary>
        /// The helper object carries the group entry into the filter predicate, so each call
        /// captures its own entry and calls do not share state.
        /// </summary>
        internal IEnumerable<Element> GetGroupElements(KeyValuePair<FilterItem, List<Element>> entry)
      {
        ElementExtensions.GroupKeyMatcher matcher = new ElementExtensions.GroupKeyMatcher();
        matcher.GroupEntry = entry;
        // An entry with an empty element list yields an empty sequence rather than null.
        return Enumerable.Where<Element>((IEnumerable<Element>) matcher.GroupEntry.Value, new Func<Element, bool>(matcher.MatchesGroupKey));
      }
      }
  }
}
