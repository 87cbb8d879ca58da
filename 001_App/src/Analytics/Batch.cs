/*
 * Holds two independent mutable lists for one element type: points and segments. Both start empty,
 * and each setter replaces its list outright, so a list holds null if a caller assigns null.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class Batch<A> : DataNode, IRecord
{
    private List<Point2<A>> points = new List<Point2<A>>();

    private List<Segment<A>> segments = new List<Segment<A>>();

    public virtual List<Point2<A>> Points
    {
        get
        {
            return points;
        }
        set
        {
            points = value;
        }
    }

    public virtual List<Segment<A>> Segments
    {
        get
        {
            return segments;
        }
        set
        {
            segments = value;
        }
    }
}
