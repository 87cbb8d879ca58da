// Used by part 007's family loader (compiled in 001).
using System;
using System.Collections;
using System.Linq;
using ModelBases;

namespace Bindings
{
    public static class Relations
    {
        /// <summary>
        /// The first record of type T that the item holds in one of its properties (directly or in a
        /// list) and that passes the filter (any when none); null when it holds none.
        /// </summary>
        public static T FindRelated<T>(ElementFilterItem item, Func<T, bool> filter) where T : class
        {
            if (item == null) return null;
            foreach (var property in item.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(item);
                var candidates = value is T single ? new object[] { single } : value is IEnumerable list && !(value is string) ? list.Cast<object>() : Enumerable.Empty<object>();
                var found = candidates.OfType<T>().FirstOrDefault(related => filter == null || filter(related));
                if (found != null) return found;
            }
            return null;
        }
    }
}
