/*
 * Provides Entity, which adds an enabled flag, a parent GraphItem and a Profile to ModelBase, plus
 * two list holders: Profile with ScaledItem entries and Root with Node trees.
 */
using System.Collections.Generic;

using ShapeModels;
using System.Diagnostics;
using ModelBases;



namespace Model
{
    public class Entity : ModelBase, TagRecordCache
    {

        /// <summary>
        /// Starts true, so a new entity is enabled until cleared; Parent and Profile start null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isEnabled = true;
        public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private GraphItem parent = null;
        public virtual GraphItem Parent { get => parent; set => parent = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Profile profile = null;
        public virtual Profile Profile { get => profile; set => profile = value; }


    }

    public class Profile : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<ScaledItem> entries = new List<ScaledItem>();
        public virtual List<ScaledItem> Entries { get => entries; set => entries = value; }

    }

    /// <summary>
    /// Nodes holds only the top-level Nodes; deeper ones sit in each Node's Children.
    /// </summary>
    public class Root : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Node> nodes = new List<Node>();
        public virtual List<Node> Nodes { get => nodes; set => nodes = value; }

    }

}
