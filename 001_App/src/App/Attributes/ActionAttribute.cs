using System;
using System.Diagnostics;
using App.Contracts3;
using Model.Sides;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = true)]
    public class ActionAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Route and Verb come from every constructor; Binding and Access keep their defaults
        /// unless an overload supplies them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly string route = StringTable.Text010();

        public virtual string Route
        {
            get => route;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly string verb = StringTable.Text010();

        public virtual string Verb
        {
            get => verb;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly AttributeBase binding = null;

        /// <summary>
        /// Attribute bound to this action.
        /// </summary>
        public virtual AttributeBase Binding
        {
            get => binding;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly SideKind access = SideKind.Default;

        public virtual SideKind Access
        {
            get => access;
        }

        /// <summary>
        /// Constructor for the ActionAttribute attribute.
        /// </summary>
        public ActionAttribute(string name, string description)
        {
            // The other overloads chain here, so route and verb are always assigned before
            // anything else.
            route = name;
            verb = description;
        }

        /// <summary>
        /// Constructor for the ActionAttribute attribute.
        /// </summary>
        public ActionAttribute(string name, string description, SideKind category) : this(name, description)
        {
            // Only the access category differs from the two-argument form; Binding stays null.
            access = category;
        }

        /// <summary>
        /// Constructor for the ActionAttribute attribute.
        /// </summary>
        /// <param name="type">A non-abstract attribute type derived from AttributeBase; an instance of it is created.</param>
        public ActionAttribute(string name, string description, Type type) : this(name, description)
        {
            // A null, abstract or non-AttributeBase type is silently ignored and Binding stays
            // null. Activator.CreateInstance needs a public parameterless constructor and throws
            // if the type has none.
            if (type != default && typeof(AttributeBase).IsAssignableFrom(type) && !type.IsAbstract)
            {
                binding = (AttributeBase)Activator.CreateInstance(type);
            }
        }

        /// <summary>
        /// Constructor for the ActionAttribute attribute.
        /// </summary>
        /// <param name="type">A non-abstract attribute type derived from AttributeBase; an instance of it is created.</param>
        public ActionAttribute(string name, string description, Type type, SideKind category) : this(name, description, type)
        {
            // Chaining runs the type check and instance creation first; only then is the category
            // applied.
            access = category;
        }

        /// <summary>
        /// Constructor for the ActionAttribute attribute.
        /// </summary>
        public ActionAttribute(string name, string description, AttributeBase attribute, SideKind category)
        {
            // Does not chain, so route and verb are assigned directly; the given instance is
            // stored as is, and null is allowed.
            route = name;
            verb = description;
            binding = attribute;
            access = category;
        }
    }
}
