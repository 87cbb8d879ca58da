/*
 * Declares an element interface that holds a ColumnSpec, three item enumerations numbered from
 * zero, and IItemStore, whose lookups all take an integer id.
 */
using System.Collections.Generic;
using Core;

namespace Documents;

public interface IDocumentElement : IDocumentBase, IDescribable
{
	ColumnSpec Document { get; set; }
}
public enum ItemRole
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6,
	Value7,
	Value8,
	Value9,
	Value10,
	Value11,
	Value12,
	Value13
}
public enum ItemState
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5
}
public enum ItemKind
{
	Value0,
	Value1,
	Value2
}
/// <summary>
/// T is unconstrained in these generic members, so each call picks its own result type, including
/// value types.
/// </summary>
public interface IItemStore : IDescribable
{
	List<object> GetObjects(int id);

	T GetItem<T>(int id);

	List<T> GetList<T>(int id);

	List<List<T>> GetGroups<T>(int id);

	bool ContainsItem<T>(int id, T item);

	bool ContainsAll<T>(int id, IEnumerable<T> items);

	bool ContainsAllGroups<T>(int id, IEnumerable<IEnumerable<T>> groups);
}
