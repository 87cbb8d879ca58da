using System.Linq;
using App.Contracts3;

namespace Diagnostics
{
    // Member the Analysis label filters (GetDistinctLabels, FilterByLabel2) call on an order.
    public static partial class Cloner
    {
        /// <summary>
        /// The value of a host parameter as the entity keeps it: the converters
        /// (PointTransforms.WriteParameters) write each parameter of the element into the entity's
        /// Extras under the parameter's name. With fromComponents, the components attached to the
        /// entity (where the type's parameters are written too) are searched after it (as the
        /// host's FindParameterOrTypeParameter also searches the type). Null when none holds the name.
        /// </summary>
        public static object GetParameterValue(this IEntity entity, string name, bool fromComponents = false)
        {
            if (entity == null || name == null) return null;
            if (entity.Extras != null && entity.Extras.TryGetValue(name, out object value)) return value;
            if (!fromComponents || entity.Origin == null) return null;
            return entity.Origin.OfType<IEntity>()
                .Where(component => component.Extras != null && component.Extras.ContainsKey(name))
                .Select(component => component.Extras[name]).FirstOrDefault();
        }
    }
}
