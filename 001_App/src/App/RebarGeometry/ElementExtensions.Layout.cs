using App.Contracts3;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The value an entity holds under a key in its string-keyed values (Attributes2), as
        /// text; null when it holds none (for HasEntries).
        /// </summary>
        public static string GetValue(this EntityBase entity, string key)
        {
            return entity.Attributes2 != null && entity.Attributes2.TryGetValue(key, out object value) ? value?.ToString() : null;
        }
    }
}
