/*
 * Splits polylines at given X positions and adds winding weights for a point against one segment.
 * SplitPolyline rebuilds a polyline with extra corners wherever a segment crosses a split X, and
 * appends every corner of the result to insertedPoints with the polyline index and the corner's
 * position. AccumulateWinding classifies the point against the segment's end and start with
 * ClassifyPointOrder and adds weight to left, right or both.
 */
using System;
using System.Collections.Generic;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
	public static partial class GeometryExtensions
	{
		private static Polyline SplitPolyline(Polyline polyline, ref List<Tuple<Vector3D, int, int>> insertedPoints, List<double> splitXs, int polylineIndex, double tolerance)
		{
			Polyline result = new Polyline();
			result.Corners.Add(polyline.Corners[0]);
			insertedPoints.Add(new Tuple<Vector3D, int, int>(polyline.Corners[0], polylineIndex, result.Corners.Count - 1));
			// splitXs is assumed ascending, since each scan stops at the first value past the
			// segment's range.
			int index = 0;
			while (index < polyline.Corners.Count - 1)
			{
				Vector3D start = polyline.Corners[index];
				Vector3D end = polyline.Corners[index + 1];
				if (start.X < end.X)
				{
					// Shrinking the range by tolerance keeps splits at an endpoint from
					// duplicating that corner: for X from 0 to 10, tolerance 0.1 and splits {0, 5,
					// 10}, only 5 is inserted.
					double low = start.X + tolerance;
					double high = end.X - tolerance;
					int splitIndex = 0;
					while (splitIndex < splitXs.Count)
					{
						if (splitXs[splitIndex] < low)
						{
							splitIndex++;
							continue;
						}
						if (splitXs[splitIndex] > high)
						{
							break;
						}
						Vector3D point = GeometryExtensions3.InterpolateAtX(polyline.Corners[index], polyline.Corners[index + 1], splitXs[splitIndex], 0.000000001);
						result.Corners.Add(point);
						insertedPoints.Add(new Tuple<Vector3D, int, int>(point, polylineIndex, result.Corners.Count - 1));
						splitIndex++;
					}
				}
				else
				{
					// A descending segment scans splitXs backwards so inserted points follow
					// travel order; for a vertical segment low exceeds high, so nothing is
					// inserted.
					double low = end.X + tolerance;
					double high = start.X - tolerance;
					int splitIndex = splitXs.Count - 1;
					while (splitIndex >= 0)
					{
						if (splitXs[splitIndex] > high)
						{
							splitIndex--;
							continue;
						}
						if (splitXs[splitIndex] < low)
						{
							break;
						}
						Vector3D point = GeometryExtensions3.InterpolateAtX(polyline.Corners[index], polyline.Corners[index + 1], splitXs[splitIndex], 0.000000001);
						result.Corners.Add(point);
						insertedPoints.Add(new Tuple<Vector3D, int, int>(point, polylineIndex, result.Corners.Count - 1));
						splitIndex--;
					}
				}
				result.Corners.Add(polyline.Corners[index + 1]);
				insertedPoints.Add(new Tuple<Vector3D, int, int>(polyline.Corners[index + 1], polylineIndex, result.Corners.Count - 1));
				index++;
			}
			return result;
		}

		private static void AccumulateWinding(this Vector3D point, Vector3D start, Vector3D end, double weight, double tolerance, ref double left, ref double right)
		{
			// The end's class fills the ones digit and the start's class the tens digit, so point
			// right of start and left of end gives 20.
			int code = 0;
			code += GeometryExtensions.ClassifyPointOrder(point, end, tolerance);
			code += GeometryExtensions.ClassifyPointOrder(point, start, tolerance) * 10;
			if (code >= -1)
			{
				switch (code)
				{
					case 1:
					case 21:
					case 31:
						left = left + weight;
						break;
					case 10:
					case 12:
					case 13:
						right = right + weight;
						break;
					case 20:
					case 23:
					case 30:
						left = left + weight;
						right = right + weight;
						break;
					case 22:
						if (start.Y > end.Y)
						{
							left = left + weight;
							right = right + weight;
						}
						break;
					default:
						// Code 0 means the point lies left of both ends.
						if (code == 0)
						{
							if (end.Y > start.Y)
							{
								left += weight;
								right += weight;
							}
						}
						break;
				}
			}
			else
			{
				// Reached when the point matches either end within tolerance.
				Logger.Log(StringTable.GetCachedText742());
			}
		}

		private static int ClassifyPointOrder(Vector3D point, Vector3D other, double tolerance = 1E-06)
		{
			if (point.X + tolerance < other.X)
			{
				return 0;
			}
			if (point.X - tolerance > other.X)
			{
				return 2;
			}
			if (point.Y + tolerance < other.Y)
			{
				return 1;
			}
			if (point.Y - tolerance > other.Y)
			{
				return 3;
			}
			// -100 pushes any combined code below -1.
			return -100;
		}
	}
}
