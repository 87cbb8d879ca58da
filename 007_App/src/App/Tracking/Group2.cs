/*
 * Groups ElementRef members with a list of Node objects, an optional anchor, a CategoryGroup mode
 * and a list of name strings. Each list starts empty per instance and is handed out live, while
 * the anchor starts null. Nothing here ties members to nodes or names to either list, so their
 * counts can differ.
 */
namespace App.Tracking
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Group2 : ModelBase, IPersistable, ElementFilterItem, IEntity, IReferenceGroup<ElementRef, Node>, IValidatable, IItemChangeNotifier, IChangeNotifier, IHierarchyChangeNotifier
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementRef> members = new List<ElementRef>(); 
        
        public virtual List<ElementRef> Members
        {
            get
            {
                return members; 
            }

            set
            {
                members = value; 
            }
        }
        
        /// <summary>
        /// These are App.Tracking.Node objects, the Node class declared in this namespace, not
        /// ShapeModels.Node, because ShapeModels is not imported here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Node> nodes = new List<Node>(); 
        
        public virtual List<Node> Nodes
        {
            get
            {
                return nodes; 
            }

            set
            {
                nodes = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HostTypeSource anchor = null; 
        
        public virtual HostTypeSource Anchor
        {
            get
            {
                return anchor; 
            }

            set
            {
                anchor = value; 
            }
        }
        
        /// <summary>
        /// Starts at CategoryGroup.Default until a caller picks a mode.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CategoryGroup mode = CategoryGroup.Default; 
        
        public virtual CategoryGroup Mode
        {
            get
            {
                return mode; 
            }

            set
            {
                mode = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> names = new List<string>(); 
        
        public virtual List<string> Names
        {
            get
            {
                return names; 
            }

            set
            {
                names = value; 
            }
        }
        public Group2()
        {
        }
    }
}
