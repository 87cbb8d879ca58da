namespace NodeExtensions {
	using System.Collections.Generic;
	using App.Strings;
	using Composition;
	using Guards;
	using Nodes;

	/// <summary>
	/// Provides extension methods for <see cref="NodeBase"/> instances.
	/// </summary>
	public static class NodeBaseExtensions {
		/// <summary>
		/// Returns the builders registered with the current <see cref="NodeBase"/> instance.
		/// </summary>
		/// <param name="node">An extension method operand.</param>
		/// <returns>The registered builders.</returns>
		public static IEnumerable<INodeConnection> GetBuilders(this NodeBase node) {
			// The registered list is returned live, so it reflects builders added after this call.
			new ArgumentGuard().RequireNotNull(node, StringTable.aus());
			return ((INodeFactory)node).Nodes;
		}

		/// <summary>
		/// Registers a builder with the current <see cref="NodeBase"/> instance.
		/// </summary>
		/// <param name="node">An extension method operand.</param>
		/// <param name="builder">The builder to register.</param>
		public static void AddBuilder(this NodeBase node, INodeConnection builder) {
			// The node is checked before the builder, so when both are null the error names the
			// node.
			new ArgumentGuard().RequireNotNull(node, StringTable.aus()).RequireNotNull(builder, StringTable.auT());
			((INodeFactory)node).Register(builder);
		}

		/// <summary>
		/// Builds the result tree for the current <see cref="NodeBase"/> instance.
		/// </summary>
		/// <typeparam name="TScope">The type of result scope to build.</typeparam>
		/// <param name="node">An extension method operand.</param>
		/// <returns>The built result scope.</returns>
		public static TScope Build<TScope>(this NodeBase node)
			where TScope : IRootNode, new() {
			new ArgumentGuard().RequireNotNull(node, StringTable.aus());
			return ((INodeFactory)node).CreateNode<TScope>();
		}
	}

	/// <summary>
	/// Provides extension methods for <see cref="ContainerNode"/> instances.
	/// </summary>
	public static class ContainerNodeExtensions {
		/// <summary>
		/// Returns the children of the current <see cref="ContainerNode"/> instance.
		/// </summary>
		/// <param name="container">An extension method operand.</param>
		/// <returns>The children.</returns>
		public static IEnumerable<INode> GetChildren(this ContainerNode container) {
			// The container is checked before its children are read. The returned sequence is the
			// live child list.
			new ArgumentGuard().RequireNotNull(container, StringTable.Text104());
			return ((IRootNode)container).Children;
		}

		/// <summary>
		/// Adds a child to the current <see cref="ContainerNode"/> instance.
		/// </summary>
		/// <param name="container">An extension method operand.</param>
		/// <param name="child">The child to add.</param>
		public static void AddChild(this ContainerNode container, INode child) {
			new ArgumentGuard().RequireNotNull(container, StringTable.Text104()).RequireNotNull(child, StringTable.aut());
			((IRootNode)container).AddChild(child);
		}
	}

	/// <summary>
	/// Provides extension methods for <see cref="ChildNodeBase"/> instances.
	/// </summary>
	public static class ChildNodeExtensions {
		/// <summary>
		/// Returns the parent of the current <see cref="ChildNodeBase"/> instance.
		/// </summary>
		/// <param name="node">An extension method operand.</param>
		/// <returns>The parent.</returns>
		public static INodeConnection GetParent(this ChildNodeBase node) {
			// Link is never null, because the ChildNodeBase constructor guards it.
			new ArgumentGuard().RequireNotNull(node, StringTable.aut());
			return ((INode)node).Link;
		}

		/// <summary>
		/// Returns the children of the current <see cref="ChildNodeBase"/> instance.
		/// </summary>
		/// <param name="node">An extension method operand.</param>
		/// <returns>The children.</returns>
		public static IEnumerable<INode> GetChildren(this ChildNodeBase node) {
			new ArgumentGuard().RequireNotNull(node, StringTable.aut());
			return ((INode)node).Neighbors;
		}

		/// <summary>
		/// Adds a child to the current <see cref="ChildNodeBase"/> instance.
		/// </summary>
		/// <param name="node">An extension method operand.</param>
		/// <param name="child">The child to add.</param>
		public static void AddChild(this ChildNodeBase node, INode child) {
			new ArgumentGuard().RequireNotNull(node, StringTable.aut()).RequireNotNull(child, StringTable.auU());
			((INode)node).Attach(child);
		}
	}

	/// <summary>
	/// Provides extension methods for <see cref="NodeFactoryBase"/> instances.
	/// </summary>
	public static class NodeFactoryExtensions {
		/// <summary>
		/// Builds a new <see cref="INode"/> instance for a recipe.
		/// </summary>
		/// <param name="factory">An extension method operand.</param>
		/// <param name="recipe">A recipe <see cref="INodeFactory"/> instance.</param>
		/// <returns>The built node.</returns>
		public static INode Build(this NodeFactoryBase factory, INodeFactory recipe) {
			// The factory is checked before the recipe. CreateNode checks the recipe again before
			// building.
			new ArgumentGuard().RequireNotNull(factory, StringTable.auT()).RequireNotNull(recipe, StringTable.aus());
			return ((INodeConnection)factory).CreateNode(recipe);
		}

		/// <summary>
		/// Returns the builders connected to the current <see cref="NodeFactoryBase"/> instance.
		/// </summary>
		/// <param name="factory">An extension method operand.</param>
		/// <returns>The connected builders.</returns>
		public static IEnumerable<INodeConnection> GetBuilders(this NodeFactoryBase factory) {
			new ArgumentGuard().RequireNotNull(factory, StringTable.auT());
			return ((INodeConnection)factory).Connections;
		}

		/// <summary>
		/// Connects a builder to the current <see cref="NodeFactoryBase"/> instance.
		/// </summary>
		/// <param name="factory">An extension method operand.</param>
		/// <param name="builder">The builder to connect.</param>
		public static void AddBuilder(this NodeFactoryBase factory, INodeConnection builder) {
			// Connections added here affect every later Build on this factory, including builds
			// reached through parent factories.
			new ArgumentGuard().RequireNotNull(factory, StringTable.auT()).RequireNotNull(builder, StringTable.auU());
			((INodeConnection)factory).Connect(builder);
		}
	}
}
