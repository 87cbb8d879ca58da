/*
 * Declares a type container contract. IContainer exposes its service type, store, per-type
 * instances, subtype lists and Id, along with criterion-based enumerate, count, register and
 * resolve calls. Two variant repository interfaces process pairs of IProperties items and convert
 * between them.
 */
using System;
using System.Collections.Generic;
using DataModel;
using Core;

namespace Containers;

public interface IContainer
{
	Type ServiceType { get; }

	IStoreFactory Store { get; }

	Dictionary<Type, object> Instances { get; }

	Dictionary<Type, List<Type>> Subtypes { get; }

	List<Type> Types { get; }

	Guid Id { get; }

	/// <summary>
	/// Defaults such as LookupMode.Value6 and ScopeKind.Default are copied into each call site at
	/// compile time, so changing one means rebuilding its callers.
	/// </summary>
	List<object> ResolveAll(IEnumerable<object> items, string name = "", LookupMode mode = LookupMode.Value6, TableModelBase options = null);

	IEnumerable<object> Enumerate(ElementCriterion criterion, ScopeKind scope = ScopeKind.Default, TableModelBase options = null);

	bool TryRegister(IContainer container, ElementCriterion criterion, ScopeKind scope = ScopeKind.Default, TableModelBase options = null, LookupMode mode = LookupMode.Value6, TableModelBase lookupOptions = null);

	int CountOf(ElementCriterion criterion, TableModelBase options = null);

	Pair<List<object>, bool> GetValidator(Collection collection, TableModelBase options = null);
}
public interface IPairHandler<in T> : IRepository where T : IProperties
{
	void Process(T first, T second);
}
public interface IConverter<in TSource, out TTarget> : IRepository where TSource : IProperties where TTarget : IProperties
{
	IEnumerable<TTarget> Convert(IEnumerable<TSource> items);
}
