using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Attribute used to label a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class LabelAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Always replaced by the constructor argument; the default is only visible if the
        /// constructor changes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string label = StringTable.Text010();

        /// <summary>
        /// Label text.
        /// </summary>
        public virtual string Label
        {
            get => label;

            private set => label = value;
        }

        /// <summary>
        /// Constructor for the LabelAttribute attribute.
        /// </summary>
        /// <param name="type">Label text.</param>
        public LabelAttribute(string type)
        {
            // The label is stored unchanged, and null is allowed.
            Label = type;
        }
    }
}
