/*
 * Holds a graph element's state as plain mutable data: four single references, ten lists, one
 * node-to-nodes map and nine boolean flags. Each is exposed through a virtual property that reads
 * or writes its backing field directly. Every backing field is hidden from the debugger, so
 * inspection shows only the properties, which subclasses may override. Nothing here computes,
 * validates or keeps the collections consistent with each other; that is left to the code that
 * fills them. DataLoader uses GraphItem as the key type of its result dictionaries.
 */
#pragma warning disable 1591

namespace Model {
    using System.Diagnostics;

    public class GraphItem : ModelBases.ModelBase {
        
        /// <summary>
        /// The four single references start null and stay null until assigned, so code reading
        /// Origin, Owner, Parent or Layout must handle null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.DirectionVector origin = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ElementOwners.OwnerInfo owner = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.Anchor parent = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ShapeModels.Caption layout = null;
        
        /// <summary>
        /// Each list starts empty rather than null, so callers can add to it at once; the setter
        /// can still swap in another list, or null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Segment> segments = new System.Collections.Generic.List<ShapeModels.Segment>();
        
        /// <summary>
        /// Children, ChildItems, ChildLinks, AnchorChildren and LabelChildren all hold Anchor
        /// elements but are separate lists, so adding an anchor to one leaves the others unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Anchor> children = new System.Collections.Generic.List<ShapeModels.Anchor>();
        
        /// <summary>
        /// Nodes, NodeLinks, Anchors and Labels are likewise independent lists of Node; note that
        /// Anchors holds Node items, not Anchor items.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Node> nodes = new System.Collections.Generic.List<ShapeModels.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Anchor> childItems = new System.Collections.Generic.List<ShapeModels.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Node> nodeLinks = new System.Collections.Generic.List<ShapeModels.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Anchor> childLinks = new System.Collections.Generic.List<ShapeModels.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Node> anchors = new System.Collections.Generic.List<ShapeModels.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Anchor> anchorChildren = new System.Collections.Generic.List<ShapeModels.Anchor>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Node> labels = new System.Collections.Generic.List<ShapeModels.Node>();
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.List<ShapeModels.Anchor> labelChildren = new System.Collections.Generic.List<ShapeModels.Anchor>();
        
        /// <summary>
        /// Maps a node to a list of nodes using the key type's equality. A new key gets no list
        /// automatically, so a caller must insert one before adding to it; Add with an existing key
        /// throws, while the indexer overwrites the old list.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        System.Collections.Generic.Dictionary<ShapeModels.Node, System.Collections.Generic.List<ShapeModels.Node>> nodeEdges = new System.Collections.Generic.Dictionary<ShapeModels.Node, System.Collections.Generic.List<ShapeModels.Node>>();
        
        /// <summary>
        /// The nine flags all start false and are independent: nothing here makes IsLocked imply
        /// IsReadOnly, or makes IsFrozen block any setter.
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
        /// The base getters and setters only read and assign the field, with no checks or change
        /// notification; an override can add behavior.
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

        public virtual ShapeModels.DirectionVector Origin {
            get => origin;
            set => origin = value;
        }

        public virtual ElementOwners.OwnerInfo Owner {
            get => owner;
            set => owner = value;
        }

        public virtual ShapeModels.Anchor Parent {
            get => parent;
            set => parent = value;
        }

        public virtual ShapeModels.Caption Layout {
            get => layout;
            set => layout = value;
        }

        /// <summary>
        /// Setting a list property replaces the reference instead of copying items, so code still
        /// holding the old list keeps seeing the old contents. The getter returns the live list, so
        /// edits made through it change this item directly.
        /// </summary>
        public virtual System.Collections.Generic.List<ShapeModels.Segment> Segments {
            get => segments;
            set => segments = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Anchor> Children {
            get => children;
            set => children = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Node> Nodes {
            get => nodes;
            set => nodes = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Anchor> ChildItems {
            get => childItems;
            set => childItems = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Node> NodeLinks {
            get => nodeLinks;
            set => nodeLinks = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Anchor> ChildLinks {
            get => childLinks;
            set => childLinks = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Node> Anchors {
            get => anchors;
            set => anchors = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Anchor> AnchorChildren {
            get => anchorChildren;
            set => anchorChildren = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Node> Labels {
            get => labels;
            set => labels = value;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Anchor> LabelChildren {
            get => labelChildren;
            set => labelChildren = value;
        }

        /// <summary>
        /// Returns the live dictionary, so entries added or removed through the getter change this
        /// item directly; the setter likewise replaces the whole map.
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<ShapeModels.Node, System.Collections.Generic.List<ShapeModels.Node>> NodeEdges {
            get => nodeEdges;
            set => nodeEdges = value;
        }
    }
}
#pragma warning restore 1591
