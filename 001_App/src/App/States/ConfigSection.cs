/*
 * Holds a named, switchable group of settings entries as plain data. ConfigSection carries a list
 * of ConfigEntry items plus a name, tags and an enabled flag. Each ConfigEntry carries a kind, a
 * ratio and a description. Both types only store values through virtual properties with no checks,
 * so callers may replace any list or set it to null.
 */
using MongoDB.Bson;

using System.Collections.Generic;

using static Resources.StringTable;

namespace App.States
{
    public class ConfigSection : App.Contracts3.IRecord
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ConfigEntry> entries = new List<ConfigEntry>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool enabled = true;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> tags = new List<string>();



        /// <summary>
        /// The getter hands out the live list, so a caller adding entries changes this section
        /// directly. The setter swaps in another list and stores null as given.
        /// </summary>
        public virtual List<ConfigEntry> Entries
        {
            get => entries;
            set => entries = value;
        }

        public virtual string Name
        {
            get => name;
            set => name = value;
        }

        public virtual List<string> Tags
        {
            get => tags;
            set => tags = value;
        }

        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }

    public class ConfigEntry : App.Contracts3.EntityBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TaskState kind = TaskState.Idle;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double ratio = 1.0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = Text010();

        public virtual double Ratio
        {
            get => ratio;
            set => ratio = value;
        }

        public virtual TaskState Kind
        {
            get => kind;
            set => kind = value;
        }

        /// <summary>
        /// Exposes the private description field, which starts from the same string-table text as a
        /// section's name.
        /// </summary>
        public virtual string Description3
        {
            get => description;
            set => description = value;
        }
    }
}
