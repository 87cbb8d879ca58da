using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Base class for attributes that carry a key.
    /// </summary>
    public abstract class AttributeBase : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Readonly: the parameterless constructor keeps StringTable.Text010(), while the string
        /// constructor replaces it, null included.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly string key = StringTable.Text010();

        /// <summary>
        /// Constructor for the AttributeBase attribute.
        /// </summary>
        public AttributeBase()
        {
        }

        /// <summary>
        /// Constructor for the AttributeBase attribute.
        /// </summary>
        /// <param name="id">Key for the attribute.</param>
        public AttributeBase(string id)
        {
            // No validation, so null or empty keys are stored as given.
            key = id;
        }

        /// <summary>
        /// Key for the attribute.
        /// </summary>
        public virtual string Key
        {
            get => key;
        }
    }
}
