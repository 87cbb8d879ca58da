/*
 * Declares seven small enumerations numbered from zero. Density is the largest, with thirteen
 * members, and Visibility2's second member is Metric, valued 1.
 */
namespace Modes;

public enum ThemeMode
{
	Value0,
	Value1
}
public enum CursorShape
{
	Value0,
	Value1,
	Value2
}
public enum Orientation
{
	Value0,
	Value1
}
public enum Visibility2
{
	Value0,
	Metric
}
public enum Priority
{
	Value0,
	Value1,
	Value2
}
public enum Alignment
{
	Value0,
	Value1,
	Value2
}
public enum Density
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
	Value12
}
