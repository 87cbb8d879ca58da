/*
 * Declares SyncState with four members, RetryPolicy with fourteen and BufferKind with two, each
 * numbered from zero.
 */
namespace Sync;

public enum SyncState
{
	Value0,
	Value1,
	Value2,
	Value3
}
public enum RetryPolicy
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
public enum BufferKind
{
	Value0,
	Value1
}
