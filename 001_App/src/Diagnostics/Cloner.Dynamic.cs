using System;
using System.Linq;
using App.Contracts3;

namespace Diagnostics
{
    // Members the dynamic dispatch (Geometry4.DynamicBindingHelpers) calls.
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

        /// <summary>
        /// The key type the records are matched by: the given one when it is a value holder, else
        /// the type of the first value holder the entity carries (null when it carries none).
        /// </summary>
        public static Type ResolveKeyType(IEntity entity, Type keyType)
        {
            if (keyType != null) return typeof(IValueHolder).IsAssignableFrom(keyType) ? keyType : null;
            return entity?.Origin?.OfType<IValueHolder>().FirstOrDefault()?.GetType();
        }
    }
}
