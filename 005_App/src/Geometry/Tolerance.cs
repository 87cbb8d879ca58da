/*
 * Holds shared tolerance constants from Epsilon (1E-09) to LargeTolerance (0.001);
 * DefaultTolerance equals SmallTolerance.
 */
namespace Geometry;

public static class Tolerance
{
	public const double Epsilon = 1E-09;

	public const double SmallTolerance = 1E-06;

	public const double LargeTolerance = 0.001;

	public const double DefaultTolerance = 1E-06;
}
