using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Attribute used to identify a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyNameAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Holds StringTable.Text010() only until the constructor runs, which always overwrites it
        /// with the id, even when id is null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string name = StringTable.Text010();

        /// <summary>
        /// Identifier for the property.
        /// </summary>
        public virtual string Name
        {
            get => name;

            private set => name = value;
        }

        /// <summary>
        /// Constructor for the PropertyNameAttribute attribute.
        /// </summary>
        /// <param name="id">Identifier for the property.</param>
        public PropertyNameAttribute(string id)
        {
            // The setter is private, so the identifier is fixed once the attribute is built.
            Name = id;
        }
    }
}
