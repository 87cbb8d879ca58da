namespace Containers;

/// <summary>
/// Value6 is the default in IContainer; renumbering changes that default.
/// </summary>
public enum LookupMode
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6
}
public enum ScopeKind
{
	Default
}
