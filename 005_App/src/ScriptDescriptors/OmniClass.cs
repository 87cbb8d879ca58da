using System.Collections.Generic;

namespace ScriptDescriptors
{
    /// <summary>
    /// Model for a script entry.
    /// </summary>
    public class ScriptEntry : Core.IDescribable
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public virtual string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public virtual string Description { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        public virtual string Tag { get; set; }

        /// <summary>
        /// Gets a value indicating whether enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Model for the Method.
    /// </summary>
    public class MethodEntry : Core.RecordBase
    {
        /// <summary>
        /// Gets the method info.
        /// </summary>
        public virtual System.Reflection.MethodInfo? TargetMethod { get; set; }

        /// <summary>
        /// Gets the method name.
        /// </summary>
        public virtual string? MethodName { get; set; }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        public virtual string? DisplayName { get; set; }
    }

    /// <summary>
    /// Model for the execution settings.
    /// </summary>
    public class ExecutionSettings : Core.RecordBase, IConfigurable, Core.IStringSet, Core.IDescribable
    {
        /// <summary>
        /// Gets a value indicating whether the settings are enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// Gets the steps.
        /// </summary>
        public virtual List<App.Scheduling.ScheduleSort> Steps { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionSettings"/> class.
        /// </summary>
        public ExecutionSettings()
        {
            // New settings start disabled with no steps until they are configured.
            Enabled = false;
            Steps = new List<App.Scheduling.ScheduleSort>();
        }
    }

    /// <summary>
    /// Model for the argument lists.
    /// </summary>
    public class ArgumentLists : Core.RecordBase, IConfigurable, Core.IStringSet, Core.IDescribable
    {
        /// <summary>
        /// Gets the names.
        /// </summary>
        public virtual List<string> Names { get; set; }

        /// <summary>
        /// Gets the aliases.
        /// </summary>
        public virtual List<string> Aliases { get; set; }

        public ArgumentLists()
        {
            // Lists start empty rather than null so callers can add to them at once.
            Names = new List<string>();
            Aliases = new List<string>();
        }
    }

    /// <summary>
    /// Model for the method entry list.
    /// </summary>
    public class MethodEntryList : Core.RecordBase, IConfigurable, Core.IStringSet, Core.IDescribable
    {
        /// <summary>
        /// Gets the <see cref="MethodEntry"/> collection.
        /// </summary>
        public virtual List<MethodEntry> Methods { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodEntryList"/> class.
        /// </summary>
        public MethodEntryList() => Methods = new List<MethodEntry>();
    }
}
