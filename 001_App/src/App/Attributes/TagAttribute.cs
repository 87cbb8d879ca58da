using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// Attribute that specifies grouping.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class TagAttribute : Attribute, IDescribed, IRecord
    {
        /// <summary>
        /// Usable on any target, but only once per target because AllowMultiple is not set.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string tag = StringTable.Text010();

        /// <summary>
        /// A string value that represents the grouping identifier.
        /// </summary>
        public virtual string Tag
        {
            get => tag;

            private set => tag = value;
        }

        /// <summary>
        /// Constructor for the TagAttribute attribute.
        /// </summary>
        /// <param name="id">The identifier for the grouping to which an object belongs.</param>
        public TagAttribute(string id)
        {
            // The grouping identifier is stored as given; no trimming or null check.
            Tag = id;
        }
    }
}
