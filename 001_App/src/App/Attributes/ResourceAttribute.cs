/*
 * Attribute for classes, enums, methods and interfaces carrying a key and a culture string, each
 * set once in its constructor.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Interface)]
    public class ResourceAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string culture = StringTable.Text010();

        public virtual string Culture
        {
            get => culture;

            private set => culture = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string key = StringTable.DefaultDescription();

        public virtual string Key
        {
            get => key;

            private set => key = value;
        }

        /// <summary>
        /// Constructor for the ResourceAttribute attribute.
        /// </summary>
        public ResourceAttribute(string description, string name = "")
        {
            // description fills Key and the optional name fills Culture, so both field
            // initializers are always overwritten here.
            Culture = name;
            Key = description;
        }
    }
}
