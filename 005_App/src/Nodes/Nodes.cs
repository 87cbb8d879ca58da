namespace Nodes {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using App.Strings;
	using NodeExtensions;
	using Composition;
	using Guards;
	using GuardMessages;

	#region Types
	/// <summary>
	/// Provides a common infrastructure for classes that represent a tree.
	/// </summary>
	public abstract class ContainerNode : DisposableBase, IRootNode {
		/// <summary>
		/// Holds the list of children for the current <see cref="ContainerNode"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<INode> children = new List<INode>();

		/// <summary>
		/// No-op constructor for <see cref="ContainerNode"/>.
		/// </summary>
		protected ContainerNode() {
		}

		/// <summary>
		/// The live list is exposed without a copy. Callers see children added later and could
		/// mutate it through a cast.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		IEnumerable<INode> IRootNode.Children {
			get => children;
		}

		/// <summary>
		/// No null or duplicate check is made here. The ContainerNodeExtensions.AddChild wrapper
		/// rejects null, but a direct interface call does not.
		/// </summary>
		void IRootNode.AddChild(INode element) => children.Add(element);

		/// <summary>
		/// Despite the name, nothing is removed. This is the hook CreateNode calls once, after all
		/// children are added, to run OnFinish.
		/// </summary>
		void IRootNode.RemoveAll() => OnFinish();

		/// <summary>
		/// Override this method to intercept the construction process of the current <see cref="ContainerNode"/> instance.
		/// </summary>
		protected virtual void OnFinish() {
		}
	}

	/// <summary>
	/// Provides a common infrastructure for classes that represent a child of a tree.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public abstract class ChildNodeBase : INode {
		/// <summary>
		/// Holds the parent of the current <see cref="ChildNodeBase"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly INodeConnection parent;

		/// <summary>
		/// Holds the list of children for the current <see cref="ChildNodeBase"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<INode> children = new List<INode>();

		/// <summary>
		/// Constructor for <see cref="ChildNodeBase"/>.
		/// </summary>
		protected ChildNodeBase(INodeConnection parent) {
			// The parent is fixed at construction and can never be null afterwards. This lets Link
			// and TypedChild.Owner rely on it.
			new ArgumentGuard().RequireNotNull(parent, StringTable.auT());
			this.parent = parent;
		}

		INodeConnection INode.Link {
			get => parent;
		}

		IEnumerable<INode> INode.Neighbors {
			get => children;
		}

		/// <summary>
		/// Null children are rejected. Duplicates are allowed, and the order of attachment is kept.
		/// </summary>
		void INode.Attach(INode child) {
			new ArgumentGuard().RequireNotNull(child, StringTable.aut());
			children.Add(child);
		}
	}

	/// <summary>
	/// Provides a common infrastructure that serves as basis for all tree hierarchies.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public abstract class NodeBase : INodeFactory {
		/// <summary>
		/// Holds the list of children for the current <see cref="NodeBase"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<INodeConnection> builders = new List<INodeConnection>();

		/// <summary>
		/// Holds the list of root nodes for the current <see cref="NodeBase"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IEnumerable<INode> seeds;

		/// <summary>
		/// No-op constructor for <see cref="NodeBase"/>.
		/// </summary>
		protected NodeBase() {
		}

		/// <summary>
		/// Constructor for <see cref="NodeBase"/>.
		/// </summary>
		/// <param name="seed"></param>
		protected NodeBase(IRootNode seed) {
			// The seed's Children sequence is stored, not a copy. Children added to the seed
			// before CreateNode runs will also be shared into the result.
			new ArgumentGuard().RequireNotNull(seed, StringTable.CachedString6085());
			seeds = seed.Children;
		}

		/// <summary>
		/// Constructor for <see cref="NodeBase"/>.
		/// </summary>
		/// <param name="element"></param>
		protected NodeBase(INode element) {
			// The element's Neighbors sequence is stored without copying, so it is read only at
			// build time.
			new ArgumentGuard().RequireNotNull(element, StringTable.CachedString6086());
			seeds = element.Neighbors;
		}

		IEnumerable<INodeConnection> INodeFactory.Nodes {
			get => builders;
		}

		/// <summary>
		/// Builders run in registration order. Registering the same builder twice builds its
		/// subtree twice.
		/// </summary>
		INodeFactory INodeFactory.Register(INodeConnection child) {
			new ArgumentGuard().RequireNotNull(child, StringTable.auT());
			builders.Add(child);
			return this;
		}

		/// <summary>
		/// Seeds stay null only with the parameterless constructor. In that case, null?.Count() ==
		/// 0 is false, so an empty builder list yields an empty TScope instead of throwing. Only a
		/// seeded factory with no seeds and no builders throws CompositionException.
		/// </summary>
		TScope INodeFactory.CreateNode<TScope>() {
			// Special-handling for leaf element trees.
			if (seeds?.Count() == 0 && this.GetBuilders().Count() == 0) throw new CompositionException(ErrorMessages.cVJ);
			// Seeds are added before builder output, so shared nodes come first in the result's
			// children. RemoveAll is called last, so OnFinish sees every child.
			TScope produce = new TScope();

			// Share related instances between trees.
			if (seeds?.Count() > 0) foreach (INode element in seeds) produce.AddChild(element);

			// Build trees for the recipe strands.
			foreach (INodeConnection node in builders) {
				// Each call builds a fresh subtree. Two CreateNode calls never share builder-made
				// nodes, unlike seed nodes, which the same instances share.
				INode element = node.CreateNode(this);

				// Fuse result onto the main strand.
				produce.AddChild(element);
			}

			// Run any post-construction steps.
			produce.RemoveAll();

			// Construction complete.
			return produce;
		}
	}

	/// <summary>
	/// Provides an abstract base class for children that know the <see cref="NodeFactoryBase"/> they were created by.
	/// </summary>
	/// <typeparam name="T">
	/// The type of the owning <see cref="NodeFactoryBase"/> implementation.
	/// </typeparam>
	public abstract class TypedChild<T> : ChildNodeBase
		where T : NodeFactoryBase {
		/// <summary>
		/// Returns the current <see cref="TypedChild{T}"/> implementation's designating <see cref="NodeFactoryBase"/>.
		/// </summary>
		public T Owner => ((INode)this).Link as T;

		/// <summary>
		/// No-op constructor for <see cref="TypedChild{T}"/>.
		/// </summary>
		protected TypedChild(INodeConnection parent)
			: base(parent) {
		}
	}
	#endregion

	#region Child-types
	/// <summary>
	/// Implements a way for <see cref="NodeFactoryBase"/> instances that wish to parent others of their own kind to parent themselves without knowing their own parent explicitly.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	public abstract class NodeFactoryBase : INodeConnection {
		/// <summary>
		/// Holds a list of children for the current <see cref="NodeFactoryBase"/> implementation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<INodeConnection> connections = new List<INodeConnection>();

		/// <summary>
		/// Builds a new <see cref="INode"/> instance for the recipe as constructed by the current <see cref="NodeFactoryBase"/> implementation.
		/// </summary>
		/// <param name="recipe">A recipe <see cref="INodeFactory"/> instance.</param>
		/// <returns>A new <see cref="INode"/> instance.</returns>
		protected abstract INode CreateNode2(INodeFactory recipe);

		/// <summary>
		/// Building is recursive over connections, so the connection graph must not contain a cycle
		/// or the recursion never ends. A factory connected in two places builds a separate subtree
		/// for each.
		/// </summary>
		INode INodeConnection.CreateNode(INodeFactory recipe) {
			// Update tree for this node according to the requested recipe.
			new ArgumentGuard().RequireNotNull(recipe, StringTable.aus());

			// Invoke new instance.
			INode produce = CreateNode2(recipe);
			// Subtrees are attached after CreateNode2 returns, so CreateNode2 sees a node with no
			// connection-built children yet. The same recipe is passed down to every level.
			foreach (INodeConnection strand in connections) produce.Attach(strand.CreateNode(recipe));
			return produce;
		}

		IEnumerable<INodeConnection> INodeConnection.Connections {
			get => connections;
		}

		/// <summary>
		/// Null is rejected and duplicates are kept. Each duplicate connection yields one more
		/// attached subtree.
		/// </summary>
		void INodeConnection.Connect(INodeConnection child) {
			new ArgumentGuard().RequireNotNull(child, StringTable.auT());
			connections.Add(child);
		}
	}
	#endregion
}
