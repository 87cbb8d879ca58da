using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
    public class ScopeAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Group keeps StringTable.Text010() when the single-argument constructor is used; Scope is
        /// always assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string group = StringTable.Text010();

        public virtual string Group
        {
            get => group;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string scope = StringTable.Text010();

        public virtual string Scope
        {
            get => scope;
        }

        /// <summary>
        /// Inherited attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AttributeBase binding = null;

        /// <summary>
        /// Inherited attribute.
        /// </summary>
        public virtual AttributeBase Binding
        {
            get => binding;
        }

        /// <summary>
        /// Constructor for the ScopeAttribute attribute.
        /// </summary>
        public ScopeAttribute(string description)
        {
            // Only scope is set here; group and binding keep their defaults.
            scope = description;
        }

        /// <summary>
        /// Constructor for the ScopeAttribute attribute.
        /// </summary>
        public ScopeAttribute(string name, string description)
        {
            group = name;
            scope = description;
        }

        /// <summary>
        /// Constructor for the ScopeAttribute attribute.
        /// </summary>
        /// <param name="type">A non-abstract attribute type derived from AttributeBase; an instance of it is created.</param>
        public ScopeAttribute(string name, string description, Type type) : this(name, description)
        {
            // Rejected types leave Binding null; CreateInstance throws without a public
            // parameterless constructor.
            if (type != default && typeof(AttributeBase).IsAssignableFrom(type) && !type.IsAbstract)
            {
                binding = (AttributeBase)Activator.CreateInstance(type);
            }
        }

        /// <summary>
        /// Constructor for the ScopeAttribute attribute.
        /// </summary>
        /// <param name="attribute">The optional inherited attribute.</param>
        public ScopeAttribute(string name, string description, AttributeBase attribute) : this(name, description)
        {
            // Stores the caller's instance unchanged, and null is allowed.
            binding = attribute;
        }
    }
}
