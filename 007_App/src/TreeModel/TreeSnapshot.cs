/*
 * Holds a fixed view of a tree: root node, nodes, record entries and depth, all set once in the
 * constructor and exposed through getter-only properties. Only the display name stays writable,
 * starting from a string-table entry.
 */
using ShapeModels;
using App.Resources;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace TreeModel
{
    public class TreeSnapshot : ModelBase, IBounded, IEntity
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Node _rootNode = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Node> _nodes = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<RecordEntry> _records = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _depth = -1;

        virtual public Node RootNode => _rootNode;

        virtual public ReadOnlyCollection<Node> Nodes => _nodes;

        virtual public ReadOnlyCollection<RecordEntry> Records => _records;

        virtual public int Depth => _depth;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _displayName = StringTable.TextEntry10();

        public override string DisplayName { get => _displayName; set => _displayName = value; }

        /// <summary>
        /// All parameters are optional, so new TreeSnapshot() gives a null root, empty Nodes and
        /// Records, and depth -1.
        /// </summary>
        public TreeSnapshot(Node rootNode = null,
            ReadOnlyCollection<Node> nodes = null,
            ReadOnlyCollection<RecordEntry> records = null,
            int depth = -1
            )
        {
            this._rootNode = rootNode;
            // A null collection is replaced by an empty read-only wrapper, so the Nodes and
            // Records fields are non-null after construction while the root node may still be
            // null.
            this._nodes = nodes ?? new List<Node>().AsReadOnly();
            this._records = records ?? new List<RecordEntry>().AsReadOnly();
            // Depth is stored as passed, with no check against the node count or the root.
            this._depth = depth;
        }
    }
}
