/*
 * Contact tests and distance measurement between Quote objects, built from each quote's Holdings
 * origin and direction, its Score and the size held in its Config, plus conversions of sheets,
 * groups, samples and documents into geometry. MinimumDistance runs only after Touches accepts the
 * pair, so any rejection there becomes NaN. Null inputs are logged through Logger and answered
 * with a sentinel instead of an exception: NaN, false, null or an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.Contracts;
using App.Quotes;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Entities;
using Geometry;
using Geometry.Model;
using Models2;
using RecordContracts;

namespace Extensions
{
    public static class CollisionExtensions
    {
        /// <summary>
        /// 计算两个对象轮廓之间的最小距离。
        /// </summary>
        /// <param name="first">第一个对象。</param>
        /// <param name="second">第二个对象。</param>
        /// <param name="clearance">允许的额外间距，默认值为NaN。</param>
        /// <param name="tolerance">距离容差，默认值为0.000001。</param>
        /// <param name="angleTolerance">方向比较容差，默认值为0.000001。</param>
        /// <returns>两个对象轮廓之间的最小距离。</returns>
        public static double MinimumDistance(this Quote first, Quote second, double clearance = double.NaN, double tolerance = 0.000001, double angleTolerance = 0.000001)
{
    if (first == null || second == null)
    {
        Logger.LogError(StringTable.MinimumDistanceArgumentNull());
        return double.NaN;
    }

    // 首先检查两个对象是否接触
    if (!first.Touches(second, clearance, tolerance, angleTolerance))
    {
        Logger.LogWarning(StringTable.MinimumDistanceNotTouching());
        return double.NaN;
    }

    // Starts at MaxValue so the first pair always replaces it; if either quote has no curves,
    // MaxValue is returned unchanged.
    double minVerticalError = double.MaxValue;
    // The axis is built from the first quote's placement, and only the second quote's curves pass
    // through DynamicApplyContext with it.
    Point2 dir = first.Holdings.Origin;
    Line2 axis = new Line2()
    {
        Origin = dir,
        Direction = first.Holdings.Direction
    };

    Frame planarisation = new Frame();

    // Every curve is placed through the same empty Frame and the quote's Holdings, so both lists
    // share one coordinate system before they are compared.
    List<Curve3> verticesA = first.Config.Curves.Select(v => CurveExtensions2.ApplyPlacement<Curve3>(v, planarisation, first.Holdings)).ToList();
    List<Curve3> verticesB = second.Config.Curves.Select(v => CurveExtensions2.DynamicApplyContext(CurveExtensions2.ApplyPlacement<Curve3>(v, planarisation, second.Holdings), axis)).ToList();

    // Brute-force pairing: n curves against m curves gives n×m distance calls, and the smallest
    // one wins.
    foreach (var vertexA in verticesA)
    {
        foreach (var vertexB in verticesB)
        {
            double verticalError = GeometryExtensions3.Distance(vertexA, vertexB, 0.000001);
            minVerticalError = Math.Min(minVerticalError, verticalError);
        }
    }

    return minVerticalError;
}

        public static Face3 ToSegments(this Sheet sheet)
        {
            // The null-conditional chain stops at a null sheet or Regions and hands null to
            // CurveFactory.Create.
            return CurveFactory.Create(sheet?.Regions?.SelectMany(region => region?.Footers).Select(layout => layout?.Margin));
        }

        public static Face3 ToContacts(this Group group)
        {
            return CurveFactory.Create(group?.Blocks?.Select(block => block?.Translation));
        }

        public static Point2 GetPosition(this Quote quote)
        {
            if (quote == null)
            {
                Logger.LogError(StringTable.PositionQuoteNull());
                return null;
            }

            if (quote.Holdings == null)
            {
                Logger.LogError(StringTable.PositionHoldingsNull());
                return null;
            }

            return quote.Holdings.Origin;
        }

        public static bool CanInteractBundle(this Sample first, Sample second)
        {
            return true;
        }


        public static bool CanInteract(this Quote first, Quote second)
        {
            return true;
        }

        /// <summary>
        /// 判断两个对象是否接触。
        /// </summary>
        /// <param name="first">对象first。</param>
        /// <param name="second">对象second。</param>
        /// <param name="clearance">允许的额外间距，默认值为NaN时不检查。</param>
        /// <param name="tolerance">默认值为0.000001的距离容差。</param>
        /// <param name="angleTolerance">默认值为0.000001的方向比较容差。</param>
        /// <returns>如果两个对象接触，则返回true；否则返回false。</returns>
        public static bool Touches(this Quote first, Quote second, double clearance = double.NaN, double tolerance = 0.000001, double angleTolerance = 0.000001)
{
    // Touches reads Holdings on both quotes without a null check, so each quote needs a placement.
    if (first == null || second == null)
    {
        Logger.LogError(StringTable.TouchesArgumentNull());
        return false;
    }

    // A direction comparison that yields 0 within angleTolerance rules out contact before any
    // distance is measured.
    if (GeometryExtensions3.CompareDirections(first.Holdings.Direction, second.Holdings.Direction, angleTolerance) == 0)
    {
        return false;
    }

    Point2 dirB = first.Holdings.Origin;
    Point2 dirC = second.Holdings.Origin;
    Line2 axis = new Line2()
    {
        Origin = dirC,
        Direction = second.Holdings.Direction
    };

    double distance = GeometryExtensions3.Distance(dirB, axis);
    // Scores act as widths, and half of each counts toward the gap: scores 4 and 6 allow a
    // distance of 5, so 5.0000005 still passes with the default tolerance.
    double thresholdDistance = (first.Score / 2d) + (second.Score / 2d);

    if (distance > thresholdDistance + tolerance)
    {
        return false;
    }

    // The second stage runs only when a clearance is supplied, and it measures along the second
    // quote's axis instead of across it.
    if (!double.IsNaN(clearance))
    {
        double heightB = first.GetHeight();
        double heightC = second.GetHeight();

        // If a height is unknown, the lateral test alone decides and the quotes count as touching.
        if (double.IsNaN(heightB) || double.IsNaN(heightC))
        {
            return true;
        }

        Point2 projection = CurveExtensions2.ProjectPointOntoLine(dirB, axis);

        // Example: clearance 1 and heights 2 and 4 allow the projected point to lie up to 4 plus
        // tolerance from the second origin along its axis.
        if (clearance + ((heightB / 2d) + (heightC / 2d)) + tolerance < GeometryExtensions3.Distance(dirC, projection))
        {
            return false;
        }
    }

    return true;
}


/// <summary>
/// 计算给定Quote对象的高度。
/// </summary>
/// <param name="quote">Quote对象。</param>
/// <returns>Quote对象的高度。</returns>
private static double GetHeight(this Quote quote)
{
    // A single value is used directly; with two values the height is their Euclidean length, so 3
    // and 4 give 5. Any other Config, including null, yields NaN.
    if (quote.Config is SingleValueSeries)
        return ((SingleValueSeries)quote.Config).Value1;
    else if (quote.Config is ThreeValueTaggedSeries)
        return Math.Sqrt(Math.Pow(((ThreeValueTaggedSeries)quote.Config).Value1, 2) + Math.Pow(((ThreeValueTaggedSeries)quote.Config).Value2, 2));
    return double.NaN;
}

        public static List<Coordinate> ToItemListFromBundle(this Sample sample)
        {
            if (sample == null)
            {
                Logger.LogError(StringTable.BundleNull());
                return new List<Coordinate>();
            }

            // Each coordinate is cast individually, so any element that is not a Coordinate throws
            // InvalidCastException.
            return ((IEnumerable)GeometryExtensions3.GetCoordinates(sample.Path)).Cast<Coordinate>().ToList();
        }

        public static List<Coordinate> ToItemListFromBatch(this Document2 document)
        {
            if (document == null)
            {
                Logger.LogError(StringTable.BatchNull());
                return new List<Coordinate>();
            }

            // Same conversion as for a sample, but it reads the document's Metadata instead of a
            // path.
            return ((IEnumerable)GeometryExtensions3.GetCoordinates(document.Metadata)).Cast<Coordinate>().ToList();
        }
    }
}
