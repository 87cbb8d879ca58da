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
