/*
 * Declares ConnectionKind, a three-member enumeration with default values zero to two.
 */
namespace Configuration2;

public enum ConnectionKind
{
	Value0,
	Value1,
	Value2
}
