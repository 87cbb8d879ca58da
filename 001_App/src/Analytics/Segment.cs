/*
 * A weighted link between two Point2 endpoints, with a string-keyed attribute bag that starts
 * empty.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class Segment<A> : DataNode, IRecord
{
    private Dictionary<string, object> attributes = new Dictionary<string, object>();

    /// <summary>
    /// Weight starts at 1.0, and nothing here limits its range.
    /// </summary>
    private double weight = 1.0;

    /// <summary>
    /// Each new segment gets its own two fresh endpoints, so no endpoint is shared with another
    /// segment until a setter assigns a shared point.
    /// </summary>
    private Point2<A> start = new Point2<A>();

    private Point2<A> end = new Point2<A>();

    public virtual Dictionary<string, object> Attributes
    {
        get
        {
            return attributes;
        }
        set
        {
            attributes = value;
        }
    }

    public virtual double Weight
    {
        get
        {
            return weight;
        }
        set
        {
            weight = value;
        }
    }

    public virtual Point2<A> Start
    {
        get
        {
            return start;
        }
        set
        {
            start = value;
        }
    }

    public virtual Point2<A> End
    {
        get
        {
            return end;
        }
        set
        {
            end = value;
        }
    }
}
