using System.Linq;
using App.Contracts3;

namespace Diagnostics
{
    // Members the dynamic dispatch (Geometry4.DynamicBindingHelpers) calls; written from their callers.
    public static partial class Cloner
    {
        /// <summary>
        /// The component of type T attached to the entity (its Origin, where AddComponent puts it),
        /// or null when none is attached.
        /// </summary>
        public static T GetComponent<T>(this IEntity entity) where T : class
        {
            return entity?.Origin?.OfType<T>().FirstOrDefault();
        }
    }
}
