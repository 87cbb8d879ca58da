using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method,
        AllowMultiple = true)]
    public class ArgumentAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string key = StringTable.Text010();

        public virtual string Key
        {
            get => key;

            private set => key = value;
        }

        /// <summary>
        /// Value can be any object, including null, and is stored without copying.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private object value = default;

        public virtual object Value
        {
            get => this.value;

            private set => this.value = value;
        }

        /// <summary>
        /// Specifies an inherited attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly AttributeBase source = null;

        public virtual AttributeBase Source
        {
            get => source;
        }

        /// <summary>
        /// Constructor for ArgumentAttribute.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <param name="attribute">Optional inherited attribute.</param>
        public ArgumentAttribute(string name, object value, AttributeBase attribute = default)
        {
            // Source is the caller's instance, stored unchanged; null is the default.
            Key = name;
            Value = value;
            source = attribute;
        }

        /// <summary>
        /// Constructor for ArgumentAttribute.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the parameter.</param>
        /// <param name="type">
        /// Optional type that specifies an
        /// inherited attribute type.
        /// </param>
        public ArgumentAttribute(string name, object value, Type type = default)
        {
            // Passing null for the third argument matches both overloads, so the call is ambiguous
            // unless the argument is cast to a type.
            Key = name;
            Value = value;

            // Types that are null, abstract or not derived from AttributeBase are skipped and
            // Source stays null; creation throws without a public parameterless constructor.
            if (type != default && typeof(AttributeBase).IsAssignableFrom(type) && !type.IsAbstract)
            {
                source = (AttributeBase)Activator.CreateInstance(type);
            }
        }
    }
}
