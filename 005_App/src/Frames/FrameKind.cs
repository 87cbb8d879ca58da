/*
 * Declares FrameKind, a four-member enumeration with default values zero to three.
 */
namespace Frames;

public enum FrameKind
{
	Value0,
	Value1,
	Value2,
	Value3
}
