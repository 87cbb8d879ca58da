using System;
using System.Diagnostics;
using App.Contracts3;

namespace App.Attributes
{
    /// <summary>
    /// Specifies a list of aliases.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property,
        AllowMultiple = true)]
    public class AliasesAttribute : AttributeBase, IDescribed, IRecord
    {
        /// <summary>
        /// Starts as an empty array, so Aliases stays non-null whenever a constructor receives
        /// null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string[] aliases = new string[0];

        /// <summary>
        /// Specified aliases.
        /// </summary>
        public virtual string[] Aliases
        {
            get => aliases;
        }

        /// <summary>
        /// Constructor for the AliasesAttribute attribute.
        /// </summary>
        public AliasesAttribute() : base()
        {
        }

        /// <summary>
        /// Constructor for the AliasesAttribute attribute.
        /// </summary>
        /// <param name="types">Aliases.</param>
        public AliasesAttribute(string[] types)
        {
            // A null array keeps the empty default. A non-null array is stored by reference, so
            // later changes to it by the caller show through Aliases.
            if (types != default)
                aliases = types;
        }

        /// <summary>
        /// Constructor for the AliasesAttribute attribute.
        /// </summary>
        /// <param name="id">Key for this attribute.</param>
        /// <param name="enabledForTypes">Aliases.</param>
        public AliasesAttribute(string id, string[] enabledForTypes = default) : base(id)
        {
            // Same null rule as the single-argument constructor; here the key also comes from the
            // base class.
            if (enabledForTypes != default)
                aliases = enabledForTypes;
        }
    }
}
