/*
 * Wraps one value of the element type together with a string-keyed metadata dictionary that starts
 * empty.
 */
using System.Collections.Generic;
using App.Contracts3;

namespace Analytics;

public class Point2<A> : DataNode, IRecord
{
    private A data = default(A);

    private Dictionary<string, object> metadata = new Dictionary<string, object>();

    public virtual A Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    public virtual Dictionary<string, object> Metadata
    {
        get
        {
            return metadata;
        }
        set
        {
            metadata = value;
        }
    }

    /// <summary>
    /// Needs a cast, as in (Point2&lt;int&gt;)5, and builds a new point whose Data is the value and
    /// whose metadata is a fresh empty dictionary.
    /// </summary>
    public static explicit operator Point2<A>(A a)
    {
        return new Point2<A> { Data = a };
    }
}
