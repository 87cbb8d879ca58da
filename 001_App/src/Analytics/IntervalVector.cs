using System.Linq;
using App.Contracts3;

namespace Analytics;

/// <summary>
/// One interval per dimension, added element by element.
/// </summary>
public class IntervalVector : IRecord
{
    private Interval[] intervals = null;

    public Interval[] Intervals
    {
        get
        {
            return intervals;
        }
        set
        {
            intervals = value;
        }
    }

    /// <summary>
    /// The first dimension as a single value: reads the low end of the first interval, and a set
    /// makes that interval the point [value, value].
    /// </summary>
    public double X
    {
        get => Intervals[0].Low;
        set => SetPoint(0, value);
    }

    /// <summary>
    /// The second dimension as a single value, as <see cref="X"/> is the first.
    /// </summary>
    public double Y
    {
        get => Intervals[1].Low;
        set => SetPoint(1, value);
    }

    private void SetPoint(int dimension, double value)
    {
        if (intervals == null || intervals.Length <= dimension)
        {
            var grown = new Interval[dimension + 1];
            for (int i = 0; i < grown.Length; i++) grown[i] = intervals != null && i < intervals.Length ? intervals[i] : new Interval(0, 0);
            intervals = grown;
        }
        intervals[dimension] = new Interval(value, value);
    }

    /// <summary>
    /// Null operand or different lengths yield null instead of throwing; a null Intervals array on
    /// either side throws.
    /// </summary>
    public static IntervalVector operator +(IntervalVector a, IntervalVector b)
    {
        if (a == null || b == null)
        {
            return null;
        }

        if (a.Intervals.Length != b.Intervals.Length)
        {
            return null;
        }

        // Each result interval is the hull of the pair at the same index, e.g. ([0,1],[2,3]) +
        // ([1,4],[0,1]) gives ([0,4],[0,3]).
        return new IntervalVector { Intervals = a.Intervals.Zip(b.Intervals, (a, b) => a + b).ToArray() };
    }
}
