using System;
using App.Contracts3;

namespace Analytics;

/// <summary>
/// Immutable closed range; the constructor does not check that low is at most high.
/// </summary>
public class Interval : IRecord, IDescribed
{
    private readonly double low;

    private readonly double high;

    public double Low
    {
        get
        {
            return low;
        }
    }

    public double High
    {
        get
        {
            return high;
        }
    }

    public Interval(double low, double high)
    {
        this.low = low;
        this.high = high;
    }

    /// <summary>
    /// True when the value lies in the interval, widened by the tolerance at both ends.
    /// </summary>
    public bool ContainsValue(double value, double tolerance = 0)
    {
        return value >= Low - tolerance && value <= High + tolerance;
    }

    /// <summary>
    /// Zero when the intervals touch or overlap; otherwise the distance between them, so [0,2] and
    /// [5,6] give 3.
    /// </summary>
    public double Gap(Interval other)
    {
        return Math.Max(0, Math.Max(other.Low - High, Low - other.High));
    }

    /// <summary>
    /// Union hull of two intervals: [1,3] + [5,6] gives [1,6], gap included. Null on either side
    /// yields null.
    /// </summary>
    public static Interval operator +(Interval a, Interval b)
    {
        if (a == null || b == null)
        {
            return null;
        }

        return new Interval(Math.Min(a.Low, b.Low), Math.Max(a.High, b.High));
    }
}
