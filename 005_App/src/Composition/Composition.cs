/*
 * Declares a node graph contract. An INodeConnection builds its INode through an INodeFactory and
 * links to other connections. The factory registers connections and creates IRootNode types that
 * have parameterless constructors.
 */
using System.Collections.Generic;

namespace Composition;

public interface INodeConnection
{
	INode CreateNode(INodeFactory factory);

	IEnumerable<INodeConnection> Connections { get; }

	void Connect(INodeConnection connection);
}
public interface INodeFactory
{
	IEnumerable<INodeConnection> Nodes { get; }

	T CreateNode<T>() where T : IRootNode, new();

	INodeFactory Register(INodeConnection connection);
}
public interface IRootNode
{
	IEnumerable<INode> Children { get; }

	void AddChild(INode child);

	void RemoveAll();
}
public interface INode
{
	INodeConnection Link { get; }

	IEnumerable<INode> Neighbors { get; }

	void Attach(INode node);
}
