using System;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Adds no members; it only tags a target with an AttributeBase key, and several may sit on one
    /// member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
        AllowMultiple = true)]
    public class NameAttribute : AttributeBase, IDescribed, IRecord
    {
        /// <summary>
        /// Constructor for the NameAttribute attribute.
        /// </summary>
        public NameAttribute() : base()
        {
        }

        /// <summary>
        /// Constructor for the NameAttribute attribute.
        /// </summary>
        /// <param name="id">The key assigned to this attribute.</param>
        public NameAttribute(string id) : base(id)
        {
        }
    }
}
