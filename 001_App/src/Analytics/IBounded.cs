namespace Analytics;

/// <summary>
/// A node of a spatial tree over values of type T; the tree builders and searches take any such
/// node and dispatch on its runtime type.
/// </summary>
public interface IBounded<T>
{
}
