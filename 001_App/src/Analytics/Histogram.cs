/*
 * Groups samples into buckets keyed by integer 3D grid points, next to a bandwidth that defaults
 * to 1.0. Nothing here assigns samples to buckets or reads the bandwidth.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class Histogram<A> : DataNode, IRecord
{
    private double bandwidth = 1.0;

    /// <summary>
    /// Keys use Point3D's value equality, so two distinct point objects with the same X, Y and Z
    /// find the same bucket.
    /// </summary>
    private Dictionary<Point3D, List<Sample<A>>> buckets = new Dictionary<Point3D, List<Sample<A>>>();

    public virtual double Bandwidth
    {
        get
        {
            return bandwidth;
        }
        set
        {
            bandwidth = value;
        }
    }

    public virtual Dictionary<Point3D, List<Sample<A>>> Buckets
    {
        get
        {
            return buckets;
        }
        set
        {
            buckets = value;
        }
    }
}
