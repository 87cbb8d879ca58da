using System;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Marker with no data; only its presence on a property matters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OptionalAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Constructor for the OptionalAttribute attribute.
        /// </summary>
        public OptionalAttribute()
        {
        }
    }
}
