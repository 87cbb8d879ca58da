/*
 * Attribute for classes, enums, methods and interfaces that describes a provider by name,
 * category, handler type and note. All four values come from the one constructor through private
 * setters.
 */
using System;
using System.Diagnostics;
using App.Contracts3;
using Resources;

namespace App.Attributes
{
    /// <summary>
    /// AllowMultiple is left at its default, so one target takes at most one of these.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Interface)]
    public class ProviderAttribute : Attribute, IDescribed, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string category = StringTable.Text010();

        public virtual string Category
        {
            get => category;

            private set => category = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string name = StringTable.DefaultDescription();

        public virtual string Name
        {
            get => name;

            private set => name = value;
        }

        /// <summary>
        /// Stored as given with no check on the type; it stays null when no type is passed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Type handlerType = default;

        public virtual Type HandlerType
        {
            get => handlerType;

            private set => handlerType = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string note = StringTable.Text010();

        public virtual string Note
        {
            get => note;

            private set => note = value;
        }

        /// <summary>
        /// Constructor for the ProviderAttribute attribute.
        /// </summary>
        public ProviderAttribute(string description, string category = "", Type type = default, string name = "")
        {
            // Arguments map out of name order: description goes to Name and the parameter called
            // name goes to Note, so callers using named arguments must take care.
            Category = category;
            Name = description;
            HandlerType = type;
            Note = name;
        }
    }
}
