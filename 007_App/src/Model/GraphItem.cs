#pragma warning disable 1591

namespace Model {
    using System.Diagnostics;

    /// <summary>
    /// Base item that the sorting steps key results on; every list starts empty and the flags start
    /// false.
    /// </summary>
    public class GraphItem : x6a2cd1f8a574f009.ModelBase {
        
        /// <summary>
        /// Origin, owner, parent and layout start null, and callers must check them before use.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.DirectionVector origin = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ElementOwners.OwnerInfo owner = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.Anchor parent = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        x22e585460b2c5857.Caption layout = null;
        
        /// <summary>
        /// Each collection starts as an empty list, never null, but its public setter can replace
        /// it with null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Segment> segments = new System.Collections.Generic.List<x22e585460b2c5857.Segment>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Anchor> children = new System.Collections.Generic.List<x22e585460b2c5857.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Node> nodes = new System.Collections.Generic.List<x22e585460b2c5857.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Anchor> childItems = new System.Collections.Generic.List<x22e585460b2c5857.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Node> nodeLinks = new System.Collections.Generic.List<x22e585460b2c5857.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Anchor> childLinks = new System.Collections.Generic.List<x22e585460b2c5857.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Node> anchors = new System.Collections.Generic.List<x22e585460b2c5857.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Anchor> anchorChildren = new System.Collections.Generic.List<x22e585460b2c5857.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Node> labels = new System.Collections.Generic.List<x22e585460b2c5857.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<x22e585460b2c5857.Anchor> labelChildren = new System.Collections.Generic.List<x22e585460b2c5857.Anchor>();
        
        /// <summary>
        /// Maps each node to its connected nodes; a node with no entry has no recorded edges.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<x22e585460b2c5857.Node, System.Collections.Generic.List<x22e585460b2c5857.Node>> nodeEdges = new System.Collections.Generic.Dictionary<x22e585460b2c5857.Node, System.Collections.Generic.List<x22e585460b2c5857.Node>>();
        
        /// <summary>
        /// The nine flags are independent booleans, and no rule ties one to another here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isEnabled = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isLocked = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isHidden = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isSelected = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isExpanded = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isReadOnly = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isDirty = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isMarked = false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool isFrozen = false;

        /// <summary>
        /// Every property is virtual, so subclasses may add behaviour to any getter or setter.
        /// </summary>
        public virtual bool IsEnabled {
            get => isEnabled;
            set => isEnabled = value;
        }

        public virtual bool IsLocked {
            get => isLocked;
            set => isLocked = value;
        }

        public virtual bool IsHidden {
            get => isHidden;
            set => isHidden = value;
        }

        public virtual bool IsSelected {
            get => isSelected;
            set => isSelected = value;
        }

        public virtual bool IsExpanded {
            get => isExpanded;
            set => isExpanded = value;
        }

        public virtual bool IsReadOnly {
            get => isReadOnly;
            set => isReadOnly = value;
        }

        public virtual bool IsDirty {
            get => isDirty;
            set => isDirty = value;
        }

        public virtual bool IsMarked {
            get => isMarked;
            set => isMarked = value;
        }

        public virtual bool IsFrozen {
            get => isFrozen;
            set => isFrozen = value;
        }

        public virtual x22e585460b2c5857.DirectionVector Origin {
            get => origin;
            set => origin = value;
        }

        public virtual ElementOwners.OwnerInfo Owner {
            get => owner;
            set => owner = value;
        }

        public virtual x22e585460b2c5857.Anchor Parent {
            get => parent;
            set => parent = value;
        }

        public virtual x22e585460b2c5857.Caption Layout {
            get => layout;
            set => layout = value;
        }

        /// <summary>
        /// The getter returns the live list, so changes made through it alter this item directly.
        /// </summary>
        public virtual System.Collections.Generic.List<x22e585460b2c5857.Segment> Segments {
            get => segments;
            set => segments = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Anchor> Children {
            get => children;
            set => children = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Node> Nodes {
            get => nodes;
            set => nodes = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Anchor> ChildItems {
            get => childItems;
            set => childItems = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Node> NodeLinks {
            get => nodeLinks;
            set => nodeLinks = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Anchor> ChildLinks {
            get => childLinks;
            set => childLinks = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Node> Anchors {
            get => anchors;
            set => anchors = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Anchor> AnchorChildren {
            get => anchorChildren;
            set => anchorChildren = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Node> Labels {
            get => labels;
            set => labels = value;
        }

        public virtual System.Collections.Generic.List<x22e585460b2c5857.Anchor> LabelChildren {
            get => labelChildren;
            set => labelChildren = value;
        }

        /// <summary>
        /// Replacing this dictionary drops every recorded edge at once.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<x22e585460b2c5857.Node, System.Collections.Generic.List<x22e585460b2c5857.Node>> NodeEdges {
            get => nodeEdges;
            set => nodeEdges = value;
        }
    }
}
#pragma warning restore 1591
