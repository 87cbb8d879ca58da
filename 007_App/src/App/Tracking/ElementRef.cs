/*
 * Declares three link types. ElementRef holds one CurveSegment target, and Container pairs an
 * OwnerShape owner with a list of IndexList items. Node gathers ElementRef lists for children and
 * links, together with parent and source references, an offset and a StatusKind. These types only
 * store values: nothing here keeps Children, Links, Parent or Source consistent with one another,
 * so any linking between nodes is left to the caller.
 */
using ShapeModels;
namespace App.Tracking
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class ElementRef : ModelBase, IPersistable, ElementFilterItem, IEntity, IReferenceTarget, IValidatable, IReferenceChangeNotifier, IChangeNotifier
    {
        /// <summary>
        /// Defaults to a new ShapeModels.Node rather than null; the namespace is needed because a
        /// plain Node here would mean App.Tracking.Node, declared below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private CurveSegment target = new ShapeModels.Node(); 
        
        public virtual CurveSegment Target
        {
            get
            {
                return target; 
            }

            set
            {
                target = value; 
            }
        }
        public ElementRef()
        {
        }
    }
    
    public class Container : ModelBase, IPersistable, ElementFilterItem, IEntity
    {
        /// <summary>
        /// Unlike the list field, the owner starts as null, so code that reads Owner on a new
        /// Container must allow for null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OwnerShape owner = null; 
        
        public virtual OwnerShape Owner
        {
            get
            {
                return owner; 
            }

            set
            {
                owner = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IndexList> items = new List<IndexList>(); 
        
        public virtual List<IndexList> Items
        {
            get
            {
                return items; 
            }

            set
            {
                items = value; 
            }
        }
        public Container()
        {
        }
    }
    
    public class Node : ModelBase, IPersistable, ElementFilterItem, IEntity, IReferenceCollection<ElementRef>, IValidatable, IItemChangeNotifier, IChangeNotifier, IHierarchyChangeNotifier
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementRef> children = new List<ElementRef>(); 
        
        /// <summary>
        /// Children and Links are separate lists of the same type, and List keeps duplicates with
        /// nothing here checking them, so one ElementRef may appear in both lists or more than once
        /// in either.
        /// </summary>
        public virtual List<ElementRef> Children
        {
            get
            {
                return children; 
            }

            set
            {
                children = value; 
            }
        }
        
        /// <summary>
        /// Parent and Source both start null and change only when a caller sets them, so a new Node
        /// has neither.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HostTypeSource parent = null; 
        
        public virtual HostTypeSource Parent
        {
            get
            {
                return parent; 
            }

            set
            {
                parent = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offset = 0d; 
        
        public virtual double Offset
        {
            get
            {
                return offset; 
            }

            set
            {
                offset = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ElementRef> links = new List<ElementRef>(); 
        
        public virtual List<ElementRef> Links
        {
            get
            {
                return links; 
            }

            set
            {
                links = value; 
            }
        }
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private HostTypeSource source = null; 
        
        public virtual HostTypeSource Source
        {
            get
            {
                return source; 
            }

            set
            {
                source = value; 
            }
        }
        
        /// <summary>
        /// Named Kind but typed StatusKind, the same enum as Statistics.Status, and it likewise
        /// starts at None.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StatusKind kind = StatusKind.None; 
        
        public virtual StatusKind Kind
        {
            get
            {
                return kind; 
            }

            set
            {
                kind = value; 
            }
        }
        public Node()
        {
        }
    }
}
