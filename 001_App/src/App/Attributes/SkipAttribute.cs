using System;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Marker attribute for a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SkipAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Constructor for the SkipAttribute attribute.
        /// </summary>
        public SkipAttribute()
        {
        }
    }
}
