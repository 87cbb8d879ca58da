using System;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Implements IRecord but not IDescribed, unlike the other attributes here, so code that
    /// filters on IDescribed will not find it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ComponentAttribute : Attribute, IRecord
    {
        /// <summary>
        /// Constructor for the ComponentAttribute attribute.
        /// </summary>
        public ComponentAttribute() : base()
        {
        }
    }
}
