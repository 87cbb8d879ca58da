/*
 * Defines a two-level tree of described entities: a group owns a list of Node children, and each
 * Node holds a Label2 value and a numeric weight. Both types override the base Description with a
 * settable string, and both start it from the same string-table entry.
 */
using System.Collections.Generic;
using System.Diagnostics;

using App.Contracts3;
using App.Settings2;

namespace App.Profiles2
{
    public class NodeGroup : EntityBase
    {
        /// <summary>
        /// Evaluated once per instance at construction, so the getter returns the text stored then,
        /// not a fresh read of the string table.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();

        public override string Description
        {
            get => description;
            set => description = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Node> children = new List<Node>();

        /// <summary>
        /// The getter returns the live list, so adding or removing children through it changes the
        /// group itself.
        /// </summary>
        public virtual List<Node> Children
        {
            get => children;
            set => children = value;
        }
    }

    public class Node : EntityBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();

        public override string Description
        {
            get => description;
            set => description = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Label2 value = null;

        public virtual Label2 Value
        {
            get => this.value;
            // The this qualifier is required because the setter's implicit parameter is also named
            // value; without it the assignment would target the parameter and leave the field
            // null.
            set => this.value = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double weight = 0D;

        [SettingProfile24]
        public virtual double Weight
        {
            get => weight;
            set => weight = value;
        }
    }
}
