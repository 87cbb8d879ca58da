/*
 * Builds a tree in which each Node has a Children list of Nodes, an Owner typed as TagRecordCache
 * (which Entity implements), an IsActive flag starting false, and Stats and Placement objects.
 */
using System.Collections.Generic;

using System.Diagnostics;
using ShapeModels;
using ModelBases;


namespace Model
{
    public class Node : ModelBase
    {

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private TagRecordCache owner = null;
        public virtual TagRecordCache Owner { get => owner; set => owner = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isActive = false;
        public virtual bool IsActive { get => isActive; set => isActive = value; }

        /// <summary>
        /// Transform and Style are created per Node, so a fresh Node has both non-null; Owner
        /// starts null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Stats transform = new Stats();
        public virtual Stats Transform { get => transform; set => transform = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Placement style = new Placement();
        public virtual Placement Style { get => style; set => style = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<Node> children = new List<Node>();
        public virtual List<Node> Children { get => children; set => children = value; }

    }
}
