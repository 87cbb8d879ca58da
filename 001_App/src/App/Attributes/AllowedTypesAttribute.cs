using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Holds a list of allowed types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AllowedTypesAttribute : Attribute, IDescribed, IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<Type> allowedTypes = new List<Type>();

        /// <summary>
        /// Lists the allowed types.
        /// </summary>
        public virtual List<Type> AllowedTypes
        {
            get => allowedTypes;

            private set => allowedTypes = value;
        }

        /// <summary>
        /// Constructor for AllowedTypesAttribute.
        /// </summary>
        /// <param name="validTypes">List of allowed types.</param>
        public AllowedTypesAttribute(List<Type> validTypes)
        {
            // Copies the caller's list; null throws ArgumentNullException.
            AllowedTypes = validTypes.ToList();
        }

        /// <summary>
        /// Constructor for AllowedTypesAttribute.
        /// </summary>
        /// <param name="validTypes">List of allowed types.</param>
        public AllowedTypesAttribute(params Type[] validTypes)
        {
            // With no arguments params gives an empty array, so AllowedTypes is empty; an explicit
            // null array throws.
            AllowedTypes = validTypes.ToList();
        }
    }
}
