using System;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Marker with no data; its presence on a class is the only information.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Constructor for the EntityAttribute attribute.
        /// </summary>
        public EntityAttribute()
        {
        }
    }
}
